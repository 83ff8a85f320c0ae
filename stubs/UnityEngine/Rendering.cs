// Stand-in for the Unity engine: rendering types that keep their state and draw nothing, and Camera projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] mats = new Material[0];
		public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		public Material material
		{
			// Unity's material getter gives the renderer its own copy of the material on first
			// read; this returns the shared one, so a change reaches every renderer holding it.
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length > 0) mats[0] = value; else mats = new[] { value }; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh shared;
		[NonSerialized] bool own;
		public Mesh sharedMesh { get { return shared; } set { shared = value; own = false; } }
		// Like Unity, the first read of mesh gives this filter its own copy of the shared mesh.
		public Mesh mesh
		{
			get { if (!own) { shared = shared == null ? new Mesh() : shared.Copy(); own = true; } return shared; }
			set { shared = value; own = true; }
		}
	}

	public class Mesh : Object
	{
		readonly List<int[]> subMeshes = new List<int[]> { new int[0] };
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public int subMeshCount
		{
			get { return subMeshes.Count; }
			set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); subMeshes.RemoveRange(value, subMeshes.Count - value); }
		}
		public int[] triangles { get { return subMeshes.SelectMany(t => t).ToArray(); } }
		public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = (int[])triangles.Clone(); }
		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }
		public void Clear() { verts = new Vector3[0]; uvs = new Vector2[0]; subMeshes.Clear(); subMeshes.Add(new int[0]); }
		internal Mesh Copy()
		{
			var m = new Mesh { name = name + " Instance", verts = verts, uvs = uvs };
			m.subMeshes.Clear();
			m.subMeshes.AddRange(subMeshes);
			return m;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
		}
		public Texture mainTexture { get; set; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	public enum TextureFormat { RGBA32 }

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void Apply() { }

		// Lays the textures on a square grid of equal cells, resizes this texture to hold them
		// (scaled down to maxSize) and returns each one's rectangle in UV space.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048)
		{
			// Only the atlas size and the rectangles are worked out and no pixels are copied,
			// while Unity copies each texture into the atlas.
			int cols = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(textures.Length)));
			int cell = textures.Select(t => t == null ? 0 : Math.Max(t.width, t.height)).DefaultIfEmpty(0).Max() + padding;
			float side = Math.Max(1, cols * cell);
			width = height = (int)Math.Min(side, maximumAtlasSize);
			var rects = new Rect[textures.Length];
			for (int i = 0; i < textures.Length; i++)
				if (textures[i] != null)
					rects[i] = new Rect(i % cols * cell / side, i / cols * cell / side, textures[i].width / side, textures[i].height / side);
			return rects;
		}
	}

	public class Camera : Behaviour
	{
		const float near = 0.3f;
		public float fieldOfView = 60;

		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		static float Aspect { get { return Screen.width / (float)Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = TanHalf;
			var local = new Vector3((2 * position.x / Screen.width - 1) * t * Aspect, (2 * position.y / Screen.height - 1) * t, 1);
			Quaternion rot = transform.rotation;
			return new Ray(transform.position + rot * (local * near), rot * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = TanHalf;
			return new Vector3((l.x / (l.z * t * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * t) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class AudioListener : Behaviour { }

	public class Animation : Behaviour
	{
		[NonSerialized] string playing;
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		/// <summary>
		/// Any name counts as playing and returns true, and nothing ends until Stop; Unity returns
		/// false for a missing clip and ends a non-looping clip on its own.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) { playing = animation; }
		public void Stop() { playing = null; }
	}

	public class ParticleSystem : Component
	{
		[field: NonSerialized] public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after Play, while Unity's turns false once a non-looping system has
		/// finished.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Clear() { }
	}
}
