// Stand-in for the Unity engine (no rendering): Time, Debug, Application, Random, Input, LayerMask,
// attributes, enums, and the plain stand-ins for Animation, ParticleSystem, textures and Android Java calls.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double timeD;
		static float scale = 1f;

		public static float time { get { return (float)timeD; } }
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
			timeD += (double)dt * scale;
		}

		internal static void Reset()
		{
			timeD = 0;
			scale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}

	public sealed class Debug
	{
		public static void Log(object message) { EngineHost.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + message); }
		public static void LogError(object message) { EngineHost.Write("Error: " + message); }
		public static void LogException(Exception exception)
		{
			EngineHost.Write("Exception: " + exception.GetType().FullName + ": " + exception.Message, exception.StackTrace);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public sealed class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; } = "";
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
		static readonly System.Random rng = new System.Random();

		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public enum KeyCode
	{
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

	// No keyboard here: no key is ever held.
	public sealed class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI2D", "NGUI2D_Reels" };

		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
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

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	// Inspector-only: shown in the editor, nothing at run time.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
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

		// With its children, as Unity's Play() does.
		public void Play()
		{
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
			{
				ps.playing = true;
			}
		}

		// Removes the emitted particles; none are simulated here, so there is nothing to remove.
		public void Clear()
		{
		}
	}

	// Holds no pixels: nothing reads them here.
	public class Texture2D : Object
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}
	}

	// No Java runtime here: each call is logged and answers an empty string, a stand-in object or a default.
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className)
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
