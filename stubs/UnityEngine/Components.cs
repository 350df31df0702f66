// Stand-in for UnityEngine's built-in components and assets: colliders and Physics (axis-aligned
// boxes), Renderer/Material/Texture, Camera, Animator, audio, particles, TextMesh. Nothing is drawn
// or heard: each keeps the state the game reads back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The world box of the rotated, scaled box, as an axis-aligned box.
		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Quaternion r = t.rotation;
				Vector3 s = t.lossyScale;
				Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
				Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.TransformPoint(center), ext * 2f);
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		static readonly HashSet<long> overlapping = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			overlapping.Clear();
			pairs.Clear();
		}

		static bool Live(Collider c) { return c.enabled && !c.isDestroyed && !c.gameObject.IsPrefab && c.gameObject.activeInHierarchy; }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Engine.colliders.ToArray())
			{
				if (!Live(c)) continue;
				// Each box is tested as the axis-aligned box enclosing it, so a rotated collider
				// can be hit where Unity, which tests the oriented box, would miss.
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t;
				if (Slab(origin, d, b, out t) && t <= best)
				{
					best = t;
					hit.collider = c;
					hit.distance = t;
					hit.point = origin + d * t;
				}
			}
			return hit.collider != null;
		}

		static bool Slab(Vector3 o, Vector3 d, Bounds b, out float t)
		{
			float tmin = 0f, tmax = float.MaxValue;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < b.min[i] || o[i] > b.max[i]) return false;
					continue;
				}
				float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			t = tmin;
			return true;
		}

		static bool Listens(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour && (Engine.FindMethod(c.GetType(), "OnTriggerEnter") != null || Engine.FindMethod(c.GetType(), "OnTriggerExit") != null)) return true;
			return false;
		}

		/// <summary>Sends OnTriggerEnter/Exit when two boxes start or stop overlapping and one is a trigger.</summary>
		internal static void Step()
		{
			// Unlike Unity, no Rigidbody is needed for trigger messages here: two live colliders
			// on different objects, one a trigger, send them when their enclosing boxes overlap
			// and one of the objects has a script with either handler.
			List<Collider> live = new List<Collider>();
			foreach (Collider c in Engine.colliders) if (Live(c)) live.Add(c);
			Dictionary<Collider, Bounds> boxes = new Dictionary<Collider, Bounds>();
			foreach (Collider c in live) boxes[c] = c.bounds;
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in live)
			{
				if (!Listens(a.gameObject)) continue;
				foreach (Collider b in live)
				{
					if (ReferenceEquals(a, b) || ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger)) continue;
					if (!boxes[a].Intersects(boxes[b])) continue;
					long key = a.instanceID < b.instanceID ? ((long)a.instanceID << 32) | (uint)b.instanceID : ((long)b.instanceID << 32) | (uint)a.instanceID;
					if (!now.Add(key)) continue;
					if (!overlapping.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
					pairs[key] = new KeyValuePair<Collider, Collider>(a, b);
				}
			}
			List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
			foreach (long key in overlapping)
				if (!now.Contains(key))
				{
					KeyValuePair<Collider, Collider> p = pairs[key];
					if (Live(p.Key) && Live(p.Value)) exited.Add(p);
					pairs.Remove(key);
				}
			overlapping.Clear();
			overlapping.UnionWith(now);
			foreach (KeyValuePair<Collider, Collider> p in entered)
			{
				Send(p.Key, "OnTriggerEnter", p.Value);
				Send(p.Value, "OnTriggerEnter", p.Key);
			}
			foreach (KeyValuePair<Collider, Collider> p in exited)
			{
				Send(p.Key, "OnTriggerExit", p.Value);
				Send(p.Value, "OnTriggerExit", p.Key);
			}
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (to.isDestroyed || other.isDestroyed) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !c.isDestroyed) Engine.Call((MonoBehaviour)c, message, other);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// ReadPixels copies nothing here, unlike Unity, which reads from the active render target
		/// into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		/// <summary>A valid PNG of this size, all black: nothing is rendered here.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
			foreach (byte b in data) crc = Crc(crc, b);
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)(crc ^ 0xFFFFFFFF));
			s.Write(tail, 0, 4);
		}

		static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			return crc;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
			}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Vector3 size = Vector3.one;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }

		// Seen when the main camera looks at it: within its view box around the camera.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				// Visibility is a fixed box around the main camera's position, viewHalfWidth to
				// each side on x and from 2 behind to viewDepth ahead on z, ignoring its rotation
				// and other cameras, unlike Unity, which reports whether any camera renders it.
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 c = cam.transform.position;
				Bounds b = bounds;
				return b.max.x > c.x - Camera.viewHalfWidth && b.min.x < c.x + Camera.viewHalfWidth && b.max.z > c.z - 2f && b.min.z < c.z + Camera.viewDepth;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public bool autodestruct;
	}

	public class Camera : Behaviour
	{
		public static float viewHalfWidth = 12f, viewDepth = 25f;
		public float orthographicSize = 6f;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllSceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						// The camera component's own enabled flag is not checked here, while
						// Unity's Camera.main only returns an enabled camera.
						Camera c = go.GetComponent<Camera>();
						if (c != null) return c;
					}
				return null;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName == name; }
	}

	/// <summary>Keeps its parameters; no clips play. The host may set the current state's name.</summary>
	public class Animator : Behaviour
	{
		public string currentState = "";
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = currentState }; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot;
		/// <summary>
		/// isPlaying stays true until Stop, as no clip plays out here; in Unity it turns false when
		/// a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

}
