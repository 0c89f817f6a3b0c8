// Plain stand-in of the rest of UnityEngine that the scripts call: Debug, Application, Time, Input,
// Resources, the yield instructions, WWW (a real HTTP GET), the serialization attributes, and
// assets and components that are plain holders (textures, sprites, materials, meshes, audio, lights,
// renderers, render settings). No renderer, no audio output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		// host-side: false silences Log (errors are always printed).
		public static bool verbose = true;
		public static void Log(object m) { if (verbose) Console.WriteLine(m); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogWarning(object m) { Log("Warning: " + m); }
		public static void LogError(object m) { Console.WriteLine("Error: " + m); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying = true, isMobilePlatform;
		// host-side: where ES2 keeps its file; the host can point it elsewhere.
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");
		// host-side: every URL OpenURL was given.
		public static List<string> openedURLs = new List<string>();
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); openedURLs.Add(url); }
		public static void LoadLevel(string name) { Host.Load(name); }
		public static void LoadLevel(int index) { Host.Load(index); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 0.02f;
		/// <summary>
		/// Setting the fixed step is ignored here, and reading it gives the host's step. In Unity,
		/// the assignment changes the physics step.
		/// </summary>
		public static float fixedDeltaTime { get { return Host.deltaTime; } set { } }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
	}


	public static class Input
	{
		// host-side: the state the scripts read; set it before running frames.
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static HashSet<string> keysDown = new HashSet<string>();
		public static bool[] mouseButtons = new bool[3];
		public static Vector3 mousePosition;
		internal static void Clear() { axes.Clear(); buttons.Clear(); keysDown.Clear(); mouseButtons = new bool[3]; mousePosition = Vector3.zero; }
		public static float GetAxis(string n) { float v; return axes.TryGetValue(n, out v) ? v : 0; }
		public static float GetAxisRaw(string n) { return GetAxis(n); }
		public static bool GetButton(string n) { return buttons.Contains(n); }
		/// <summary>
		/// True on every frame the button is held in this stub. In Unity it is true only in the
		/// frame of the press.
		/// </summary>
		public static bool GetButtonDown(string n) { return buttons.Contains(n); }
		public static bool GetKeyDown(string n) { return keysDown.Contains(n); }
		public static bool GetMouseButton(int b) { return mouseButtons[b]; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Resource(path); }
		public static T Load<T>(string path) where T : Object { return Host.Resource(path) as T; }
		public static Object Load(string path, Type t) { var o = Host.Resource(path); return t.IsInstanceOfType(o) ? o : null; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		internal long seq;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	// A real HTTP GET, done in the background; a coroutine that yields it waits until it is done.
	public class WWW : IDisposable
	{
		// host-side: the proxy the requests go through (null: none); set it to reach an answerer on this machine.
		public static IWebProxy proxy;
		public static TimeSpan timeout = TimeSpan.FromSeconds(10);
		Task task;
		byte[] data;
		public string url { get; private set; }
		public string error { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					var handler = new HttpClientHandler { Proxy = proxy, UseProxy = proxy != null };
					using (var client = new HttpClient(handler) { Timeout = timeout })
					{
						var r = await client.GetAsync(url);
						data = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { error = e.GetBaseException().Message; data = new byte[0]; }
			});
		}
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1 here. Unity reports the fraction downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public byte[] bytes { get { task.Wait(); return data; } }
		public string text { get { task.Wait(); return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void Dispose() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	// Holds its pixels; LoadImage keeps the bytes it was given (no image decoder).
	public class Texture2D : Texture
	{
		public Color[] pixels;
		public byte[] encoded;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		/// <summary>
		/// Out-of-range coordinates are always clamped here. Unity clamps or repeats them according
		/// to wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
		public void Apply() { }
		/// <summary>
		/// Width, height and pixels stay as they were. Unity's LoadImage resizes the texture to the
		/// decoded image.
		/// </summary>
		public bool LoadImage(byte[] data) { encoded = data; return data != null && data.Length > 0; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds { get { return new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		// pivot is given in 0..1 of the rect, as Unity's Sprite.Create takes it.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = "" };
		}
	}

	/// <summary>
	/// Never null here, even for an unknown shader name. Unity returns null in that case.
	/// </summary>
	public class Shader : Object { public static Shader Find(string n) { return new Shader { name = n }; } }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Material() { }
		public Material(Shader s) { shader = s; }
		/// <summary>
		/// The copy leaves out mainTextureOffset and mainTextureScale. Unity's copy constructor
		/// copies all properties.
		/// </summary>
		public Material(Material m) { name = m.name; color = m.color; mainTexture = m.mainTexture; shader = m.shader; }
	}

	public struct BoneWeight
	{
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
		public float weight0, weight1, weight2, weight3;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Bounds bounds { get { return Bounds.Around(vertices); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials = new Material[0];
		/// <summary>
		/// Gives the shared material itself. Unity hands back a copy made for this renderer on
		/// first access.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		/// <summary>
		/// Built from the transform's position and scale, not from any mesh. Unity gives the
		/// world-space bounds of the rendered geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
	}
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; public int fontSize; public Font font; }
	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length = 1;
		// host-side: a silent clip of that length.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, length = (float)lengthSamples / frequency }; }
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true, mute;
		float endTime = -1;
		// Playing until Stop or until the clip's length has passed (looping: until Stop).
		public bool isPlaying { get { return endTime >= 0 && (loop || Time.time < endTime); } }
		public void Play() { endTime = Time.time + (clip != null ? clip.length : 1f); }
		public void Stop() { endTime = -1; }
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color fogColor = Color.grey, ambientLight;
	}

	public class AnimationClip : Object { public float length = 1; public bool legacy; }
}
