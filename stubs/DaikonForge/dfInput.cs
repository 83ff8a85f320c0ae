/*
 * Stand-in for the Daikon Forge GUI library, written from the game's callers: the GUI and input
 * managers, the event arguments, event bindings, and plain declarations of the types that
 * FirstPass.cs names. dfInputManager's static Click, Type and Drag are where the host's input
 * enters: they raise the library's events in its order and send them as messages to every
 * component of the control's object, with (control, args) or no arguments.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

public class dfGUIManager : MonoBehaviour
{
	public Vector2 ScreenToGui(Vector2 position)
	{
		return new Vector2(position.x, Screen.height - position.y);
	}

	public void BringToFront(dfControl control)
	{
		control.BringToFront();
	}
}

public class dfInputManager : MonoBehaviour
{
	public int levelNumber;

	static bool Ready(dfControl control)
	{
		return control != null && control.IsVisible && control.IsEnabled && control.IsInteractive;
	}

	public static bool Click(dfControl control)
	{
		if (!Ready(control))
			return false;
		var args = new dfMouseEventArgs();
		Send(control, "OnMouseDown", args);
		if (control is dfTextbox)
			control.Focus();
		Send(control, "OnMouseUp", args);
		control.RaiseClick(args);
		return true;
	}

	// A textbox gets focus and the text, then submits it as Enter does; a slider is dragged to the
	// value the text gives.
	public static bool Type(dfControl control, string text)
	{
		if (!Ready(control))
			return false;
		var box = control as dfTextbox;
		if (box != null)
		{
			box.Focus();
			box.Text = text;
			box.Submit();
			return true;
		}
		var slider = control as dfSlider;
		float value;
		if (slider == null || !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return false;
		var args = new dfMouseEventArgs();
		Send(slider, "OnMouseDown", args);
		slider.Value = value;
		Send(slider, "OnMouseMove", args);
		Send(slider, "OnMouseUp", args);
		return true;
	}

	// The drag goes on only if a DragStart handler sets the state to Dragging; a drop nobody
	// accepts ends Cancelled.
	public static bool Drag(dfControl source, dfControl target)
	{
		if (!Ready(source))
			return false;
		var args = new dfDragEventArgs { Position = Input.mousePosition };
		Send(source, "OnDragStart", args);
		if (args.State != dfDragDropState.Dragging)
			return false;
		args.Target = target;
		if (target != null)
			Send(target, "OnDragDrop", args);
		if (args.State == dfDragDropState.Dragging)
			args.State = target == null ? dfDragDropState.CancelledNoTarget : dfDragDropState.Cancelled;
		Send(source, "OnDragEnd", args);
		return true;
	}

	internal static void Send(dfControl control, string message, object args)
	{
		foreach (var component in control.GetComponents<MonoBehaviour>())
			Host.Call(component, message, control, args);
	}
}

public class dfMouseEventArgs
{
}

public class dfFocusEventArgs
{
}

public class dfKeyEventArgs
{
}

public class dfTouchEventArgs
{
}

public class dfDragEventArgs
{
	public dfDragDropState State;
	public object Data;
	public dfControl Target;
	public Vector2 Position;
	public bool Used;

	public void Use()
	{
		Used = true;
	}
}

[Serializable]
public class dfComponentMemberInfo
{
	public Component Component;
	public string MemberName;
}

// Calls the target method, with the event's arguments (its last ones when the method takes fewer) or with
// none, whenever the source event fires.
public class dfEventBinding : MonoBehaviour, IDataBindingComponent
{
	public dfComponentMemberInfo DataSource, DataTarget;
	Delegate handler;

	void OnEnable()
	{
		Bind();
	}

	void Start()
	{
		Bind();
	}

	void OnDisable()
	{
		Unbind();
	}

	public void Bind()
	{
		if (handler != null || DataSource == null || DataTarget == null || DataSource.Component == null || DataTarget.Component == null)
			return;
		var ev = DataSource.Component.GetType().GetEvent(DataSource.MemberName);
		var ps = ev.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
		var m = DataTarget.Component.GetType().GetMethod(DataTarget.MemberName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		var mp = m.GetParameters();
		var args = mp.Length <= ps.Length ? mp.Select((p, i) => (Expression)Expression.Convert(ps[ps.Length - mp.Length + i], p.ParameterType)) : new Expression[0];
		handler = Expression.Lambda(ev.EventHandlerType, Expression.Call(Expression.Constant(DataTarget.Component), m, args), ps).Compile();
		ev.AddEventHandler(DataSource.Component, handler);
	}

	public void Unbind()
	{
		if (handler == null)
			return;
		DataSource.Component.GetType().GetEvent(DataSource.MemberName).RemoveEventHandler(DataSource.Component, handler);
		handler = null;
	}
}

public class dfEventCategoryAttribute : Attribute
{
	public dfEventCategoryAttribute(string category)
	{
	}
}

public class dfRenderData
{
}

public class dfList<T>
{
}

public class dfGestureBase
{
}

public class dfTouchInfo
{
}
