/*
 * Each test starts a fresh world, attaches a tween to a component member with the Tween helper,
 * plays it and advances simulated time with Host.Run. It then checks the member's value and calls
 * the tween's evaluate directly.
 */
using UnityEngine;
using Xunit;

// The game's vector and rotation tweens and their playable base.
public class TweenTests
{
	/// <summary>
	/// Adds a T to the target's object and points it at the named member; the fixed name "Slide" is
	/// what the ToString test expects.
	/// </summary>
	static T Tween<T, V>(Component target, string member, V from, V to) where T : dfTweenComponent<V>
	{
		var t = target.gameObject.AddComponent<T>();
		t.Target = new dfComponentMemberInfo { Component = target, MemberName = member };
		t.StartValue = from;
		t.EndValue = to;
		t.TweenName = "Slide";
		return t;
	}

	[Fact]
	public void VectorTweensMoveTheirMemberOverTheirLength()
	{
		World.Start();
		var label = Kit.Add<dfLabel>("lbl");
		var v2 = Tween<dfTweenVector2, Vector2>(label, "RelativePosition", Vector2.zero, new Vector2(10, 20));
		var v3 = Tween<dfTweenVector3, Vector3>(label.transform, "localPosition", Vector3.zero, new Vector3(3, 6, 9));
		v2.Play();
		v3.Play();
		// The asserts treat the length as about one second: halfway, (10, 20) gives (5, 10) and z
		// is 4.5.
		Host.Run(0.5f);
		Assert.Equal(5, label.RelativePosition.x, 0.5);
		Assert.Equal(10, label.RelativePosition.y, 0.5);
		Assert.Equal(4.5f, label.transform.localPosition.z, 0.5);
		Host.Run(0.6f);
		Assert.Equal(new Vector2(10, 20), label.RelativePosition);
		Assert.Equal(new Vector3(3, 6, 9), label.transform.localPosition);
		Assert.False(v2.IsPlaying);
		// A quarter of the way from zero to (4, 8, 12, 16) is (1, 2, 3, 4).
		Assert.Equal(new Vector4(1, 2, 3, 4), v3.gameObject.AddComponent<dfTweenVector4>().evaluate(new Vector4(0, 0, 0, 0), new Vector4(4, 8, 12, 16), 0.25f));
	}

	[Fact]
	public void RotationTweenGoesTheShorterWayRound()
	{
		World.Start();
		var spin = Kit.Obj("spin");
		var tween = Tween<dfTweenRotation, Quaternion>(spin.transform, "localRotation", Quaternion.Euler(0, 350, 0), Quaternion.Euler(0, 10, 0));
		tween.Play();
		Host.Run(0.5f);
		Assert.True(Quaternion.Angle(Quaternion.identity, spin.transform.localRotation) < 2);
		// From 10 to 340 degrees, the shorter way runs 30 degrees back through 0, so halfway is
		// 355, not 175.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 355, 0), tween.evaluate(Quaternion.Euler(0, 10, 0), Quaternion.Euler(0, 340, 0), 0.5f)) < 0.1f);
	}

	[Fact]
	public void DisabledTweenHoldsAndItsNameLeadsToString()
	{
		World.Start();
		var label = Kit.Add<dfLabel>("lblFade");
		var fade = Tween<dfTweenFloat, float>(label, "Opacity", 0f, 1f);
		Assert.Equal("Slide - lblFade (dfTweenFloat)", fade.ToString());
		fade.Play();
		// Disabled right after Play, opacity stays 0 over 2 s; once enabled, 1.1 s brings it to 1.
		fade.Disable();
		Host.Run(2);
		Assert.Equal(0, label.Opacity);
		fade.Enable();
		Host.Run(1.1f);
		Assert.Equal(1, label.Opacity);
	}
}
