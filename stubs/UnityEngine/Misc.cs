// Stand-in for the Unity engine (no rendering): Time, Debug, Application, Random, Input, LayerMask,
// attributes, enums, and the plain stand-ins for Animation, ParticleSystem, textures and Android Java calls.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double timeD;
		static double unscaledD;
		static float scale = 1f;

		public static float time { get { return (float)timeD; } }
		public static float unscaledTime { get { return (float)unscaledD; } }
		public static float realtimeSinceStartup { get { return (float)unscaledD; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = Math.Max(0f, value); }
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * scale;
			unscaledD += dt;
			timeD += (double)dt * scale;
		}

		internal static void Reset()
		{
			timeD = 0;
			unscaledD = 0;
			scale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}

	public sealed class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { EngineHost.Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { EngineHost.Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception)
		{
			EngineHost.Write("Exception: " + exception.GetType().FullName + ": " + exception.Message, exception.StackTrace);
		}
		public static void LogException(Exception exception, Object context) { LogException(exception); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public sealed class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// The GAME_DATA_PATH setting, else a folder under the system temp folder.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Path.GetTempPath(), "game-data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name)
		{
			EngineHost.LoadLevel(name);
		}

		// Nothing is closed here: the host reads EngineHost.QuitRequested and stops when it likes.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public sealed class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public enum KeyCode
	{
		None = 0,
		Plus = 43,
		Minus = 45,
		Equals = 61,
		KeypadMinus = 269,
		KeypadPlus = 270,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	// Keys are held through EngineHost.SetKey.
	public sealed class Input
	{
		public static bool GetKey(KeyCode key) { return EngineHost.keys.Contains(key); }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI2D", "NGUI2D_Reels" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }

		public static int NameToLayer(string layerName)
		{
			int i = string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
			return i;
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public readonly string componentMenu;

		public AddComponentMenu(string menuName) { componentMenu = menuName; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public readonly string menuItem;

		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
	}

	// Plays by the clock only: a clip "plays" for its length after Play (no curves are applied).
	public sealed class Animation : Behaviour
	{
		double playStart;
		bool playing;

		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null && Time.timeD - playStart < clip.length; }
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			playing = true;
			playStart = Time.timeD;
			return true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	// Keeps the state its callers set; no particles are simulated.
	public class ParticleSystem : Component
	{
		bool playing;

		public Color startColor { get; set; } = Color.white;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { SetPlaying(true, withChildren); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { SetPlaying(false, withChildren); }

		// Removes the emitted particles; none are simulated here, so there is nothing to remove.
		public void Clear()
		{
		}

		void SetPlaying(bool value, bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this })
			{
				ps.playing = value;
			}
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public readonly TextureFormat format;

		internal Texture2D() : this(1, 1)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}
	}

	// No Java runtime here: each call is logged and answers an empty string, a stand-in object or a default.
	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Answer<T>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Answer<T>(methodName, args);
		}

		T Answer<T>(string methodName, object[] args)
		{
			Debug.Log("AndroidJava: " + className + "." + methodName + "(" + string.Join(", ", args) + ") asked; no Java runtime");
			if (typeof(T) == typeof(string))
			{
				return (T)(object)"";
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(className + "." + methodName);
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
