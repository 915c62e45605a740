// Stand-in for the parts of the Unity engine that only hold state here: renderers, materials,
// cameras, textures, sound, particles, terrain, Resources, the immediate-mode GUI, WWW and the
// UnityEngine.UI Text and Image. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader, made on first request and shared after that; Unity's
		/// Shader.Find returns null for a name it does not know.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } internal byte[] data; }
	public class MovieTexture : Texture { public bool isPlaying; public void Play() => isPlaying = true; }
	public class Sprite : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		public Shader shader = Shader.Find("Diffuse");
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		/// <summary>
		/// Values set with SetFloat are not carried over to the copy, unlike Unity's copy
		/// constructor, which copies every property.
		/// </summary>
		public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
		public bool HasProperty(string property) => property == "_Color" || property == "_MainTex" || floats.ContainsKey(property);
		public void SetFloat(string property, float value) => floats[property] = value;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		Material shared = new Material();
		bool copied;
		// The first read makes this renderer's own copy, as Unity does.
		public Material material
		{
			get { if (!copied) { shared = new Material(shared); copied = true; } return shared; }
			set { shared = value; copied = true; }
		}
		public Material sharedMaterial { get => shared; set { shared = value; copied = false; } }
		/// <summary>
		/// The bounds are centred on the transform with the lossy scale as their size; Unity takes
		/// a renderer's bounds from its mesh.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => Host.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		// A pinhole camera on this transform: the screen's centre looks along forward.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float half = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (p.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height, y = (p.y / Screen.height * 2 - 1) * half;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1)));
		}
	}

	public class AudioClip : Object { public float length = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float startedAt = -1;
		bool paused;
		public bool isPlaying => startedAt >= 0 && !paused && (clip == null || Time.time - startedAt < clip.length / Math.Max(pitch, 1e-3f));
		public void Play() { startedAt = Time.time; paused = false; }
		public void Stop() => startedAt = -1;
		public void Pause() => paused = true;
		public static readonly List<(AudioClip clip, Vector3 at)> playedAtPoint = new List<(AudioClip, Vector3)>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => playedAtPoint.Add((clip, position));
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true, playOnAwake = true;
		public float startLifetime = 5;
		bool playing;
		bool awake;
		public bool isPlaying { get { if (!awake) { awake = true; playing = playOnAwake; } return playing; } }
		public void Play() { awake = true; playing = true; }
		public void Stop() { awake = true; playing = false; }
		public void Clear() { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000, 600, 1000);
		public int heightmapWidth = 129, heightmapHeight = 129, detailWidth = 128, detailHeight = 128, alphamapWidth = 128, alphamapHeight = 128, alphamapLayers = 4;
		float[,] heights;
		float[,,] alphamaps;
		readonly Dictionary<int, int[,]> details = new Dictionary<int, int[,]>();
		public Vector3 heightmapScale => new Vector3(size.x / (heightmapWidth - 1), size.y, size.z / (heightmapHeight - 1));

		float[,] Heights => heights ??= new float[heightmapHeight, heightmapWidth];

		public float[,] GetHeights(int x, int y, int w, int h)
		{
			var r = new float[h, w];
			for (int i = 0; i < h; i++) for (int j = 0; j < w; j++) r[i, j] = Heights[y + i, x + j];
			return r;
		}
		public void SetHeights(int x, int y, float[,] values)
		{
			for (int i = 0; i < values.GetLength(0); i++) for (int j = 0; j < values.GetLength(1); j++) Heights[y + i, x + j] = Mathf.Clamp01(values[i, j]);
		}
		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			alphamaps ??= new float[alphamapHeight, alphamapWidth, alphamapLayers];
			for (int i = 0; i < map.GetLength(0); i++) for (int j = 0; j < map.GetLength(1); j++) for (int k = 0; k < Math.Min(map.GetLength(2), alphamapLayers); k++) alphamaps[y + i, x + j, k] = map[i, j, k];
		}
		public int[,] GetDetailLayer(int x, int y, int w, int h, int layer)
		{
			var r = new int[h, w];
			if (details.TryGetValue(layer, out int[,] d)) for (int i = 0; i < h; i++) for (int j = 0; j < w; j++) r[i, j] = d[y + i, x + j];
			return r;
		}
		public void SetDetailLayer(int x, int y, int layer, int[,] values)
		{
			if (!details.TryGetValue(layer, out int[,] d)) details[layer] = d = new int[detailHeight, detailWidth];
			for (int i = 0; i < values.GetLength(0); i++) for (int j = 0; j < values.GetLength(1); j++) d[y + i, x + j] = values[i, j];
		}

		// x and y are 0..1 across the terrain; bilinear over the height samples, in world units.
		public float GetInterpolatedHeight(float x, float y)
		{
			float fx = Mathf.Clamp01(x) * (heightmapWidth - 1), fy = Mathf.Clamp01(y) * (heightmapHeight - 1);
			int x0 = Math.Min((int)fx, heightmapWidth - 2), y0 = Math.Min((int)fy, heightmapHeight - 2);
			float tx = fx - x0, ty = fy - y0;
			float a = Mathf.Lerp(Heights[y0, x0], Heights[y0, x0 + 1], tx), b = Mathf.Lerp(Heights[y0 + 1, x0], Heights[y0 + 1, x0 + 1], tx);
			return Mathf.Lerp(a, b, ty) * size.y;
		}

		// The slope in degrees, from the height differences one sample either way.
		public float GetSteepness(float x, float y)
		{
			float dx = 1f / (heightmapWidth - 1), dy = 1f / (heightmapHeight - 1);
			float gx = (GetInterpolatedHeight(x + dx, y) - GetInterpolatedHeight(x - dx, y)) / (2 * heightmapScale.x);
			float gy = (GetInterpolatedHeight(x, y + dy) - GetInterpolatedHeight(x, y - dy)) / (2 * heightmapScale.z);
			return (float)Math.Atan(Math.Sqrt(gx * gx + gy * gy)) * Mathf.Rad2Deg;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float SampleHeight(Vector3 p)
		{
			Vector3 local = p - transform.position;
			return terrainData.GetInterpolatedHeight(local.x / terrainData.size.x, local.z / terrainData.size.z);
		}
	}

	public static class Resources
	{
		// The art is not shipped: each name gives one blank placeholder of that type.
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue(path, out Object o) && o) return o;
			if (type == typeof(GameObject)) o = Host.Prefab(new GameObject(path));
			else o = (Object)Activator.CreateInstance(type);
			o.name = path;
			return loaded[path] = o;
		}
		/// <summary>
		/// Unity's one-argument Load returns whatever asset is at the path, while here it always
		/// gives a GameObject.
		/// </summary>
		public static Object Load(string path) => Load(path, typeof(GameObject));
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static GUISkin skin;
		internal static List<string> drawn = new List<string>();
		internal static void Begin() => drawn = new List<string>();
		static void Draw(object content) { if (content is string s) drawn.Add(s); else if (content is Object o && o) drawn.Add("[" + o.name + "]"); }
		public static void Box(Rect r, string text) => Draw(text);
		public static void Box(Rect r, Texture image) => Draw(image);
		public static void Label(Rect r, string text) => Draw(text);
		public static bool Button(Rect r, string text)
		{
			Draw(text);
			if (Host.click is Vector2 p && r.Contains(p)) { Host.click = null; return true; }
			return false;
		}
	}

	public class WWW
	{
		public string url;
		public bool isDone;
		public Texture2D texture { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			// A url that is not absolute fails the download instead of throwing here.
			Task.Run(() => new HttpClient().GetByteArrayAsync(url)).ContinueWith(t =>
			{
				if (!t.IsFaulted) texture = new Texture2D(0, 0) { name = url, data = t.Result };
				isDone = true;
			});
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; public Color color = Color.white; }
	public class Image : Behaviour { public Sprite sprite; public Color color = Color.white; }
}
