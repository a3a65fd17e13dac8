// Stand-in of Unity's audio, cameras, rendering and particles. Nothing is drawn or heard: each keeps the state
// the scripts set and read (clip, volume, playing time; camera projection; material colour and offsets;
// particle counts), and advances it with time. WWW answers from the replacement servers of stubs/www.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here unless its length is set internally; in Unity a clip's
		/// length is the duration of its sound.
		/// </summary>
		public float length { get; internal set; } = 1f;
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour, Runtime.IEngineTick
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		[NonSerialized] bool playing, paused;
		[NonSerialized] float playTime;

		public bool isPlaying { get { return playing && !paused; } }
		public float time { get { return playTime; } }

		// The clips started with PlayOneShot, newest last (kept for the frame they start in and while they play).
		[NonSerialized] internal readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

		public void Play()
		{
			playing = clip != null;
			paused = false;
			playTime = 0f;
		}

		public void Stop() { playing = false; paused = false; playTime = 0f; }

		public void Pause() { paused = true; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// volumeScale is ignored: only the clip and its remaining seconds are kept, whereas
			// Unity plays the one-shot at that scaled volume.
			if (clip != null) oneShots.Add(new KeyValuePair<AudioClip, float>(clip, clip.length));
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		internal override void OnAttach() { Runtime.tickers.Add(this); }

		bool Runtime.IEngineTick.Alive { get { return !destroyed; } }

		void Runtime.IEngineTick.Tick(float deltaTime, float realDeltaTime)
		{
			for (int i = oneShots.Count - 1; i >= 0; i--)
			{
				float left = oneShots[i].Value - realDeltaTime * pitch;
				if (left <= 0f) oneShots.RemoveAt(i);
				else oneShots[i] = new KeyValuePair<AudioClip, float>(oneShots[i].Key, left);
			}
			if (!playing || paused || clip == null) return;
			playTime += realDeltaTime * pitch;
			if (playTime >= clip.length)
			{
				if (loop) playTime %= clip.length;
				else { playing = false; playTime = 0f; }
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		[NonSerialized] static readonly List<Camera> all = new List<Camera>();

		// The first enabled camera tagged "MainCamera" on an active object.
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				foreach (Camera c in all)
				{
					if (c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				}
				return null;
			}
		}

		internal override void OnAttach() { all.Add(this); }

		Vector3 HalfExtents(float distance)
		{
			float halfH = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(halfH * aspect, halfH, distance);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 h = HalfExtents(position.z);
			var local = new Vector3((position.x * 2f - 1f) * h.x, (position.y * 2f - 1f) * h.y, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector3 h = HalfExtents(local.z);
			float vx = h.x == 0f ? 0.5f : local.x / h.x * 0.5f + 0.5f;
			float vy = h.y == 0f ? 0.5f : local.y / h.y * 0.5f + 0.5f;
			return new Vector3(vx * pixelWidth, vy * pixelHeight, local.z);
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			// Any name gives a shader, made on first request and then shared; Unity's Shader.Find
			// gives null for a shader it cannot find.
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		public int width = 256, height = 256;
	}

	public class Texture2D : Texture
	{
		public TextureFormat format { get; set; } = TextureFormat.RGBA32;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		internal Texture2D() { }
	}

	public class RenderTexture : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

		/// <summary>
		/// The copy takes only the listed properties, so values set with SetFloat or SetTexture
		/// stay behind, whereas Unity's copy constructor copies all of the source material's
		/// properties.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			renderQueue = source.renderQueue;
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float v) ? v : 0f; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		bool enabledFlag = true;
		public Material sharedMaterial;
		[NonSerialized] Material instance;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

		public Material material
		{
			get
			{
				if (instance == null) instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
				return instance;
			}
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }

		/// <summary>
		/// Empty here: no normals are computed or kept, unlike Unity, which rebuilds them from the
		/// mesh's triangles and vertices.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh instance;

		public Mesh mesh
		{
			get
			{
				if (instance == null)
				{
					instance = new Mesh { name = sharedMesh != null ? sharedMesh.name : "" };
					if (sharedMesh != null) instance.vertices = sharedMesh.vertices;
				}
				return instance;
			}
			set { instance = value; }
		}
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	public class ParticleSystem : Component, Runtime.IEngineTick
	{
		/// <summary>
		/// Fixed at one second and read-only here; in Unity the duration is the one set on the
		/// particle system.
		/// </summary>
		public float duration { get; } = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float startLifetime = 1f;
		public float emissionRate = 10f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public bool enableEmission { get; set; } = true;
		[NonSerialized] bool playing, autoPlayed;
		[NonSerialized] float playTime, emitDebt;
		[NonSerialized] readonly List<float> ages = new List<float>();

		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return ages.Count; } }

		public void Play()
		{
			autoPlayed = true;
			playing = true;
			playTime = 0f;
		}

		public void Stop() { playing = false; }

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++) ages.Add(0f);
		}

		internal override void OnAttach() { Runtime.tickers.Add(this); }

		bool Runtime.IEngineTick.Alive { get { return !destroyed; } }

		void Runtime.IEngineTick.Tick(float deltaTime, float realDeltaTime)
		{
			if (!gameObject.activeInHierarchy) return;
			// playOnAwake starts the system on its first tick while its object is active, not when
			// the component wakes as in Unity.
			if (!autoPlayed) { autoPlayed = true; if (playOnAwake) Play(); }
			for (int i = ages.Count - 1; i >= 0; i--)
			{
				ages[i] += deltaTime;
				if (ages[i] >= startLifetime) ages.RemoveAt(i);
			}
			if (!playing) return;
			playTime += deltaTime;
			if (enableEmission)
			{
				emitDebt += emissionRate * deltaTime;
				int n = (int)emitDebt;
				emitDebt -= n;
				Emit(n);
			}
			if (!loop && playTime >= duration && ages.Count == 0) playing = false;
		}
	}

	// Legacy particle emitter (a concrete component here): its particles live maxEnergy seconds.
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float maxEnergy = 1f;
		[NonSerialized] internal float lastEmitTime = -1f;

		/// <summary>
		/// Only the time is recorded and no particles are made, unlike Unity's legacy emitter,
		/// which spawns a burst of particles.
		/// </summary>
		public void Emit() { lastEmitTime = Time.time; }
	}

	// Legacy particle animator: with autodestruct, its object goes once the emitter's particles have died.
	public class ParticleAnimator : Component, Runtime.IEngineTick
	{
		public bool autodestruct;

		internal override void OnAttach() { Runtime.tickers.Add(this); }

		bool Runtime.IEngineTick.Alive { get { return !destroyed; } }

		void Runtime.IEngineTick.Tick(float deltaTime, float realDeltaTime)
		{
			ParticleEmitter emitter = gameObject.GetComponent<ParticleEmitter>();
			if (autodestruct && emitter != null && emitter.lastEmitTime >= 0f && !emitter.emit && Time.time > emitter.lastEmitTime + emitter.maxEnergy)
			{
				Destroy(gameObject);
			}
		}
	}

	// A web request, answered by the replacement servers copied beside the game (www/HOST/PATH, from stubs/www) and
	// never by the network: a URL with no file there answers as a server's "404 Not Found" does.
	public class WWW
	{
		readonly string body;

		public WWW(string url)
		{
			var uri = new Uri(url);
			string file = Path.Combine(AppContext.BaseDirectory, "www", uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
			if (File.Exists(file)) body = File.ReadAllText(file);
			else error = "404 Not Found";
		}

		/// <summary>
		/// The file was read in the constructor, so a request is done at once; Unity's WWW loads in
		/// the background and isDone turns true later.
		/// </summary>
		public bool isDone { get { return true; } }

		public string error { get; private set; }

		public string text { get { return body ?? ""; } }
	}
}
