// The start's typed commands, one a line: click NAME, type NAME TEXT, drag NAME TARGET, tap X Y,
// joystick X Y [ID], button NAME 0|1, gui LABEL, guitype FIELD TEXT, send OBJECT METHOD [ARGS] (a name
// with spaces in quotes), wait SECONDS, show, scene (objects, meshes, playing sounds), quit. A wait
// or a tap holds back the next command for its frames. A control's NAME#N is the Nth of that name on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class Commands
{
	readonly TextWriter output;
	readonly Queue<Action> frames = new Queue<Action>();
	int waitFrames;
	/// <summary>When set, Run paces its frames in real time, as the start program does (for play with another process).</summary>
	public bool RealTime;

	public Commands(TextWriter output) { this.output = output; }

	/// <summary>True when no wait or tap holds back the next command.</summary>
	public bool Idle { get { return waitFrames == 0 && frames.Count == 0; } }

	/// <summary>Called after each frame: counts down a wait, or runs a tap's next step.</summary>
	public void FrameDone()
	{
		if (waitFrames > 0) waitFrames--;
		else if (frames.Count > 0) frames.Dequeue()();
	}

	/// <summary>Carries out one command; false for quit.</summary>
	public bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string rest = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : "";
		switch (w[0])
		{
			case "click": Say(dfInputManager.Click(Control(rest)), "clicked " + rest); break;
			case "type": Say(dfInputManager.Type(Control(w[1]), Tail(line, 2)), "typed into " + w[1]); break;
			case "drag": Say(dfInputManager.Drag(Control(w[1]), Control(w[2])), "dragged " + w[1] + " to " + w[2]); break;
			case "tap":
				var at = new Vector2(Num(w[1]), Num(w[2]));
				Input.SetMousePosition(at);
				Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
				frames.Enqueue(() => Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended }));
				frames.Enqueue(() => Input.SetTouches());
				break;
			case "joystick": dfTouchJoystick.SetJoystickPosition(w.Length > 3 ? w[3] : "LeftJoystick", new Vector2(Num(w[1]), Num(w[2]))); break;
			case "button": Input.SetButton(w[1], w[2] == "1"); break;
			case "gui": GUI.Press(rest); break;
			case "guitype": GUI.Type(w[1], Tail(line, 2)); break;
			case "send":
				string obj = w[1], after = Tail(line, 2);
				if (rest.StartsWith("\"")) { int q = rest.IndexOf('"', 1); obj = rest.Substring(1, q - 1); after = rest.Substring(q + 1); }
				string[] sw = after.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Send(obj, sw[0], sw.Skip(1).Select(Arg).ToArray()); break;
			case "wait": waitFrames += Mathf.Max(1, Mathf.RoundToInt(Num(w[1]) / Time.deltaTime)); break;
			case "show": Show(); break;
			case "scene": Scene(); break;
			case "quit": return false;
			default: output.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	/// <summary>Runs the commands, stepping frames for their waits, as the start program does.</summary>
	public void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Execute(line);
			while (!Idle)
			{
				Host.Step();
				FrameDone();
				if (RealTime) System.Threading.Thread.Sleep((int)(Time.deltaTime * 1000));
			}
		}
	}

	void Say(bool ok, string what) { output.WriteLine(ok ? what : "could not do: " + what); }

	static string Tail(string line, int words)
	{
		string s = line.Trim();
		for (int i = 0; i < words; i++)
		{
			int sp = s.IndexOf(' ');
			s = sp < 0 ? "" : s.Substring(sp + 1).TrimStart();
		}
		return s;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Arg(string s)
	{
		int i; float f; bool b;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(s, out b)) return b;
		return s;
	}

	/// <summary>The control with that object name, a visible one first; NAME#N is the Nth visible one, in show's order.</summary>
	public static dfControl Control(string name)
	{
		int hash = name.LastIndexOf('#'), n;
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n))
			return Shown().Where(c => c.name == name.Substring(0, hash)).ElementAtOrDefault(n - 1);
		var all = Object.FindObjectsOfType<dfControl>().Where(c => c.name == name).ToList();
		return all.FirstOrDefault(c => c.IsVisible) ?? all.FirstOrDefault();
	}

	void Send(string obj, string method, object[] args)
	{
		var go = GameObject.Find(obj) ?? Host.Objects.FirstOrDefault(g => g.name == obj);
		if (go == null) { output.WriteLine("no object " + obj); return; }
		bool any = false;
		foreach (var c in go.GetComponents<Component>()) any |= Host.Call(c, method, args);
		if (!any) output.WriteLine("no method " + method + " on " + obj);
	}

	void Show()
	{
		foreach (var c in Shown())
		{
			string text = c is dfLabel ? ((dfLabel)c).Text : c is dfButton ? ((dfButton)c).Text : c is dfTextbox ? ((dfTextbox)c).Text
				: c is dfRichTextLabel ? ((dfRichTextLabel)c).Text : c is dfSlider ? ((dfSlider)c).Value.ToString(CultureInfo.InvariantCulture)
				: c is dfProgressBar ? ((dfProgressBar)c).Value.ToString(CultureInfo.InvariantCulture) : null;
			string looks = (c is dfSprite ? ", sprite " + ((dfSprite)c).SpriteName : "") + Tint("colour", c.Color)
				+ Tint("background", c is dfLabel ? ((dfLabel)c).BackgroundColor : c is dfPanel ? ((dfPanel)c).BackgroundColor : Color.white);
			output.WriteLine("  " + c.name + " [" + c.GetType().Name + (c.IsEnabled ? "" : ", disabled") + looks + "]" + (string.IsNullOrEmpty(text) ? "" : ": " + text));
		}
		foreach (var e in GUI.LastFrame)
			output.WriteLine("  gui " + e.kind + ": " + e.text);
	}

	/// <summary>The visible controls that are not fully transparent, in creation order.</summary>
	static IEnumerable<dfControl> Shown() { return Object.FindObjectsOfType<dfControl>().Where(c => c.IsVisible && Seen(c)); }

	/// <summary>A colour other than the controls' default white, by its name where the game names it.</summary>
	static string Tint(string what, Color c)
	{
		if (c.Equals(Color.white)) return "";
		string name = c.Equals(Color.yellow) ? "yellow" : c.Equals(Color.red) ? "red" : c.Equals(Color.green) ? "green" : c.Equals(Color.grey) ? "grey"
			: string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", c.r, c.g, c.b, c.a);
		return ", " + what + " " + name;
	}

	/// <summary>False when the control or a parent is fully transparent (Opacity 0).</summary>
	static bool Seen(dfControl c) { for (; c != null; c = c.Parent) if (c.Opacity <= 0) return false; return true; }

	void Scene()
	{
		foreach (var go in Object.FindObjectsOfType<GameObject>().Where(g => g.GetComponent<dfControl>() == null))
		{
			var mf = go.GetComponent<MeshFilter>();
			Mesh m = mf != null ? mf.sharedMesh : null;
			string mesh = m != null ? ", mesh " + m.vertices.Length + " vertices " + m.triangles.Length / 3 + " triangles" : "";
			string sound = string.Concat(go.GetComponents<AudioSource>().Select(a => (a.isPlaying ? ", plays " + a.clip.name + " at " + a.volume.ToString(CultureInfo.InvariantCulture) : "")
				+ (a.lastOneShot != null ? ", last one-shot " + a.lastOneShot.name : "")));
			output.WriteLine("  " + go.name + " " + go.transform.position + mesh + sound);
		}
	}
}
