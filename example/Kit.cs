// The host's part: small helpers that build scene objects and Daikon Forge controls in code, as a
// scene or prefab file would hold them, and bind a control's event to a handler as a scene's
// dfEventBinding does.
using UnityEngine;

public static class Kit
{
	public static GameObject Obj(string name, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = null)
	{
		var go = Obj(name, parent, tag);
		go.transform.position = position;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Obj(name, parent, tag).AddComponent<T>();
	}

	public static T Ctl<T>(string name, Component parent, string text = null, bool visible = true) where T : dfControl
	{
		var c = Add<T>(name, parent == null ? null : parent.transform);
		if (text != null)
		{
			if (c is dfLabel) ((dfLabel)(object)c).Text = text;
			else if (c is dfButton) ((dfButton)(object)c).Text = text;
			else if (c is dfTextbox) ((dfTextbox)(object)c).Text = text;
			else if (c is dfRichTextLabel) ((dfRichTextLabel)(object)c).Text = text;
		}
		c.IsVisible = visible;
		return c;
	}

	public static dfEventBinding Bind(Component source, Component target, string method, string evt = "Click")
	{
		var b = source.gameObject.AddComponent<dfEventBinding>();
		b.DataSource = new dfComponentMemberInfo { Component = source, MemberName = evt };
		b.DataTarget = new dfComponentMemberInfo { Component = target, MemberName = method };
		return b;
	}
}
