// Stand-in for the Unity engine: plain physics. Bodies move by their velocity, colliders are boxes,
// and triggers send OnTriggerEnter/OnTriggerExit when boxes start or stop overlapping.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		[NonSerialized] public Vector3 velocity;
		[NonSerialized] internal Vector3 force;
		public bool useGravity = true, isKinematic;
		public float mass = 1;
		// ForceMode.Force: the force acts over the next physics step.
		public void AddForce(Vector3 force) { this.force += force; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public Vector3 center, size = Vector3.one;

		internal void Box(out Vector3 min, out Vector3 max)
		{
			// The box stays aligned to the world axes and ignores the transform's rotation, while
			// a Unity BoxCollider turns with its transform.
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale) / 2;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s;
			max = c + s;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Pair> touching = new HashSet<Pair>();

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 min, max;
				c.Box(out min, out max);
				var p = new Vector3(Math.Max(min.x, Math.Min(position.x, max.x)), Math.Max(min.y, Math.Min(position.y, max.y)), Math.Max(min.z, Math.Min(position.z, max.z)));
				return (p - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		static Collider[] Colliders() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray(); }

		internal static void Step(float dt)
		{
			foreach (var r in Object.FindObjectsOfType<Rigidbody>())
			{
				if (r.isKinematic) { r.force = Vector3.zero; continue; }
				// There is no drag and no collision response, so solid colliders never stop or
				// push a body here as they do in Unity.
				r.velocity += r.force / r.mass * dt + (r.useGravity ? gravity * dt : Vector3.zero);
				r.force = Vector3.zero;
				r.transform.position += r.velocity * dt;
			}
			Collider[] cs = Colliders();
			var boxes = cs.Select(c => { Vector3 min, max; c.Box(out min, out max); return new[] { min, max }; }).ToArray();
			var now = new HashSet<Pair>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
					if ((cs[i].isTrigger || cs[j].isTrigger) && Overlap(boxes[i], boxes[j])) now.Add(new Pair(cs[i], cs[j]));
			var ended = touching.Where(p => !now.Contains(p)).ToList();
			var started = now.Where(p => !touching.Contains(p)).ToList();
			touching = now;
			foreach (var p in ended) p.Send("OnTriggerExit");
			foreach (var p in started) p.Send("OnTriggerEnter");
		}

		static bool Overlap(Vector3[] a, Vector3[] b)
		{
			return a[0].x < b[1].x && b[0].x < a[1].x && a[0].y < b[1].y && b[0].y < a[1].y && a[0].z < b[1].z && b[0].z < a[1].z;
		}

		internal static void Reset() { touching.Clear(); }

		struct Pair : IEquatable<Pair>
		{
			readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
			// As in the engine, a collider destroyed or switched off sends no exit, nor gets one.
			public void Send(string message)
			{
				if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
				a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
