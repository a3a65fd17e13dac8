// Stand-in of UnityEngine's static services (Time, Input, Screen, PlayerPrefs, Resources, Application,
// SystemInfo, Debug, Handheld, Profiler, GUI, Graphics), its yield instructions, enums and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		internal static bool inFixedStep;
		internal static float unscaledFrameTime;

		public static float time { get; private set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		/// <summary>
		/// Unlike Unity, which smooths the frame time over several frames, this stub returns the
		/// current deltaTime unchanged.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			frameCount++;
			// Unlike Unity, which measures the real clock, the stub advances a fixed step of one
			// frame at the target rate, or 1/30 s when no target is set, so time and
			// realtimeSinceStartup depend only on the number of frames.
			unscaledFrameTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			realtimeSinceStartup += unscaledFrameTime;
			frameDelta = unscaledFrameTime * timeScale;
			time += frameDelta;
		}

		internal static void Reset()
		{
			time = 0f; frameDelta = 0f; realtimeSinceStartup = 0f; frameCount = 0;
			fixedDeltaTime = 0.02f; timeScale = 1f; inFixedStep = false;
		}
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<Touch> touchList = new List<Touch>();

		public static bool multiTouchEnabled { get; set; }
		// The device as the host sets it: lying face up, its orientation unknown, until the input turns or tilts it.
		public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
		public static DeviceOrientation deviceOrientation { get; internal set; }

		/// <summary>
		/// Unlike Unity, which throws for a button not set up in the Input Manager, this stub
		/// answers for any name given to Press or Release.
		/// </summary>
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("Mouse" + button); }
		public static bool anyKey { get { return held.Count > 0 || down.Count > 0; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }

		internal static void Press(string name) { held.Add(name); down.Add(name); }
		internal static void Release(string name) { held.Remove(name); up.Add(name); }

		internal static void Touch(int finger, Vector2 position, TouchPhase phase)
		{
			touchList.RemoveAll(t => t.fingerId == finger);
			touchList.Add(new Touch { fingerId = finger, position = position, phase = phase });
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++)
			{
				if (touchList[i].phase == TouchPhase.Began) touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
			}
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); touchList.Clear();
			acceleration = new Vector3(0f, 0f, -1f);
			deviceOrientation = DeviceOrientation.Unknown;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		static ScreenOrientation turned = ScreenOrientation.LandscapeLeft;

		// The screen turns as the game asks (a line printed when it does).
		public static ScreenOrientation orientation
		{
			get { return turned; }
			set
			{
				if (value == turned) return;
				turned = value;
				Runtime.Print("Screen.orientation: " + value);
			}
		}

		internal static void Reset() { turned = ScreenOrientation.LandscapeLeft; }

		/// <summary>
		/// The fullscreen argument is ignored here, while Unity applies it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	// Kept in a file under Application.persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = new Dictionary<string, string>();
					if (File.Exists(loadedFrom))
					{
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
					}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllLines(loadedFrom, values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R")); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out string v) && float.TryParse(v, out float f) ? f : 0f; }
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Text resources are read from the Resources folder beside the program; audio and textures are named
	// empty placeholders (the art is not part of the scripts).
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			if (loaded.TryGetValue(key, out Object o)) return o;
			if (systemTypeInstance == typeof(TextAsset))
			{
				string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
				if (file == null) return null;
				o = new TextAsset { text = File.ReadAllText(file) };
			}
			else if (systemTypeInstance == typeof(AudioClip)) o = new AudioClip();
			else if (typeof(Texture).IsAssignableFrom(systemTypeInstance)) o = new Texture2D();
			else return null;
			o.name = Path.GetFileName(path);
			loaded[key] = o;
			return o;
		}

		/// <summary>
		/// Unlike Unity, which returns every matching asset under the path, this stub returns at
		/// most the one asset that Load finds.
		/// </summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			Object o = Load(path, systemTypeInstance);
			return o == null ? new Object[0] : new[] { o };
		}

		/// <summary>
		/// Nothing is unloaded here; the operation is already done when it is returned.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath { get; internal set; } = ".";
		public static int targetFrameRate { get; set; } = 30;
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static NetworkReachability internetReachability
		{
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void LoadLevel(string name) { Runtime.LoadLevel(name); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Runtime.LoadLevelAdditiveAsync(levelName); }

		/// <summary>
		/// Here the URL is only printed, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Runtime.Print("OpenURL: " + url); }

		public static void Quit()
		{
			Runtime.Print("Application.Quit");
			// Unlike Unity, the program does not exit here; only a flag is set.
			Runtime.quitRequested = true;
		}
	}

	public static class SystemInfo
	{
		public static int processorCount { get; internal set; } = Environment.ProcessorCount;
		public static int graphicsShaderLevel { get; internal set; } = 20;
	}

	public static class Debug
	{
		/// <summary>
		/// Unlike Unity, where this is true in the editor and in development builds, this stub
		/// always returns false.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Runtime.Print("Vibrate"); }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
	}

	public class TouchScreenKeyboard
	{
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
	}

	public class GUIStyle { }

	public static class Graphics
	{
		/// <summary>
		/// Both Blit overloads have empty bodies, so dest is never written, while Unity copies
		/// source into it.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal bool done;
		internal int yieldFrame, yieldTick;
		internal float resumeTime;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ETC_RGB4 = 34 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32,
		Alpha1 = 49, Alpha2 = 50, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54,
		C = 99, G = 103, L = 108, M = 109, N = 110, R = 114, T = 116, U = 117, Y = 121
	}
}
