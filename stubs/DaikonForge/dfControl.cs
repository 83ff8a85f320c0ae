/*
 * Stand-in for the Daikon Forge GUI library, written from the game's callers: the base control and
 * the kinds of control the game uses. Nothing is drawn; a control keeps its state, its child
 * controls are the dfControls on its child transforms, IsVisible holds only while the control's
 * flag, its object's activity and every dfControl parent allow it, IsEnabled while its own and its
 * parents' flags do.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parent, Controls and GetManager are worked out afresh on each call by walking the transform
/// hierarchy, and GetManager falls back to any dfGUIManager in the scene when no ancestor has one.
/// BringToFront hands out z-orders from a single counter that every control shares.
/// </summary>
public class dfControl : MonoBehaviour
{
	static int topZOrder;
	bool isVisible = true, isEnabled = true;
	public bool IsInteractive = true;
	public float Opacity = 1;
	public Vector2 Size, RelativePosition;
	public Color Color = Color.white;
	public int ZOrder;

	public event MouseEventHandler Click;

	public bool IsVisible
	{
		get { return isVisible && gameObject.activeInHierarchy && (Parent == null || Parent.IsVisible); }
		set { isVisible = value; }
	}

	public bool IsEnabled
	{
		get { return isEnabled && (Parent == null || Parent.IsEnabled); }
		set { isEnabled = value; }
	}

	public void Enable()
	{
		IsEnabled = true;
	}

	public float Width
	{
		get { return Size.x; }
		set { Size.x = value; }
	}

	public dfControl Parent
	{
		get
		{
			for (var t = transform.parent; t != null; t = t.parent)
			{
				var c = t.GetComponent<dfControl>();
				if (c != null)
					return c;
			}
			return null;
		}
	}

	public List<dfControl> Controls
	{
		get
		{
			var list = new List<dfControl>();
			foreach (Transform t in transform)
			{
				var c = t.GetComponent<dfControl>();
				if (c != null)
					list.Add(c);
			}
			return list;
		}
	}

	public T AddControl<T>() where T : dfControl
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.parent = transform;
		return go.AddComponent<T>();
	}

	public void AddControl(dfControl child)
	{
		child.transform.parent = transform;
	}

	public dfControl AddPrefab(GameObject prefab)
	{
		var go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		return go.GetComponent<dfControl>();
	}

	public void RemoveControl(dfControl child)
	{
		if (child.transform.parent == transform)
			child.transform.parent = null;
	}

	public void BringToFront()
	{
		ZOrder = ++topZOrder;
	}

	public void Focus()
	{
		if (IsVisible && IsEnabled)
			dfInputManager.Send(this, "OnGotFocus", new dfFocusEventArgs());
	}

	public dfGUIManager GetManager()
	{
		for (var t = transform; t != null; t = t.parent)
		{
			var m = t.GetComponent<dfGUIManager>();
			if (m != null)
				return m;
		}
		return (dfGUIManager)FindObjectOfType(typeof(dfGUIManager));
	}

	internal void RaiseClick(dfMouseEventArgs args)
	{
		if (Click != null)
			Click(this, args);
		dfInputManager.Send(this, "OnClick", args);
	}
}

public class dfLabel : dfControl
{
	public string Text = "";
	public Color BackgroundColor = Color.white;
}

public class dfRichTextLabel : dfControl
{
	public string Text = "";

	public void ScrollToBottom()
	{
		// Nothing is laid out, so the whole text counts as shown.
	}
}

public class dfTextbox : dfControl
{
	string text = "";
	public event PropertyChangedEventHandler<string> TextChanged, TextSubmitted;

	public string Text
	{
		get { return text; }
		set
		{
			if (value == text)
				return;
			text = value;
			if (TextChanged != null)
				TextChanged(this, value);
		}
	}

	internal void Submit()
	{
		if (TextSubmitted != null)
			TextSubmitted(this, text);
	}
}

public class dfButton : dfControl
{
	public string Text = "", BackgroundSprite = "", FocusSprite = "";
}

public class dfPanel : dfControl
{
	public string BackgroundSprite = "";
	public Color BackgroundColor = Color.white;
}

public class dfScrollPanel : dfControl
{
}

public class dfScrollbar : dfControl
{
}

public class dfSlider : dfControl
{
	public float Value;
}

public class dfProgressBar : dfControl
{
	public float Value;
}

public class dfSprite : dfControl
{
	public string SpriteName = "";
}

public class dfSlicedSprite : dfSprite
{
}

public class dfTextureSprite : dfControl
{
}

public class dfTouchJoystick : dfControl
{
	static Dictionary<string, Vector2> positions = new Dictionary<string, Vector2>();

	public static Vector2 GetJoystickPosition(string joystickID)
	{
		Vector2 position;
		return positions.TryGetValue(joystickID, out position) ? position : Vector2.zero;
	}

	public static void SetJoystickPosition(string joystickID, Vector2 position)
	{
		positions[joystickID] = position;
	}
}
