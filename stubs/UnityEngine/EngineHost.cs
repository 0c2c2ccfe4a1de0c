// Stand-in for the Unity engine (no rendering): the host side that plays the engine's part. It runs
// frames (Start, Update, Invoke, coroutines, LateUpdate, destroys), delivers taps as NGUI
// does, loads levels, holds the prefabs Resources.Load returns, and collects the Debug log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class InvokeCall
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
			public float rate;
		}

		public static readonly List<string> Logs = new List<string>();
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> levels = new List<string>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<Object> destroys = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingLevel;
		static bool inFrame;
		const double Eps = 1e-5;

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			prefabs.Clear();
			levels.Clear();
			foreach (Coroutine co in coroutines)
			{
				co.done = true;
			}
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			lock (Logs)
			{
				Logs.Clear();
			}
			pendingLevel = null;
			inFrame = false;
			QuitRequested = false;
			Time.Reset();
			PlayerPrefs.ClearMemory();
			Resources.UnloadUnusedAssets();
			Application.loadedLevelName = "";
			SetScreen(960, 640);
			SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		}

		public static void Frame(float deltaTime = 1f / 30f)
		{
			if (inFrame)
			{
				throw new InvalidOperationException("EngineHost.Frame called from inside a frame");
			}
			inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				foreach (MonoBehaviour mb in LiveBehaviours())
				{
					if (!mb.started && mb.isOn && !mb.destroyed)
					{
						mb.started = true;
						Call(mb, "Start");
					}
				}
				RunMessage("Update");
				RunInvokes();
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done)
					{
						continue;
					}
					if (co.waitFor != null)
					{
						if (co.waitFor.done)
						{
							co.waitFor = null;
							Step(co);
						}
					}
					else if (Time.frameCount >= co.resumeFrame && Time.timeD + Eps >= co.resumeTime)
					{
						Step(co);
					}
				}
				RunMessage("LateUpdate");
			}
			finally
			{
				EndEvent();
			}
		}

		public static void Advance(float seconds)
		{
			double elapsed = 0;
			while (elapsed < seconds - Eps)
			{
				float dt = (float)Math.Min(1f / 30f, seconds - elapsed);
				Frame(dt);
				elapsed += dt;
			}
		}

		public static void Tap(GameObject go)
		{
			if (ReferenceEquals(go, null) || !go.IsLive || Unhit(go))
			{
				return;
			}
			// The events go straight to go with no raycast, so an object covered by another
			// collider or outside every camera's view still gets them, unlike in NGUI.
			RunEvent(delegate
			{
				Send(go, "OnPress", true, true, SendMessageOptions.DontRequireReceiver, false);
				Send(go, "OnPress", true, false, SendMessageOptions.DontRequireReceiver, false);
				Send(go, "OnClick", false, null, SendMessageOptions.DontRequireReceiver, false);
			});
		}

		public static void Press(GameObject go, bool pressed)
		{
			if (Unhit(go))
			{
				return;
			}
			RunEvent(delegate { Send(go, "OnPress", true, pressed, SendMessageOptions.DontRequireReceiver, false); });
		}

		public static void Drag(GameObject go, Vector2 delta)
		{
			if (Unhit(go))
			{
				return;
			}
			RunEvent(delegate { Send(go, "OnDrag", true, delta, SendMessageOptions.DontRequireReceiver, false); });
		}

		// NGUI's raycast hits only an enabled collider; an object without one still takes the event.
		static bool Unhit(GameObject go)
		{
			Collider col = ReferenceEquals(go, null) || go.destroyed ? null : go.GetComponent<Collider>();
			return col != null && !col.enabled;
		}

		// Inside a frame the load happens at its end, as Application.LoadLevel does in Unity.
		public static void LoadLevel(string name)
		{
			if (inFrame)
			{
				pendingLevel = name;
				return;
			}
			RunEvent(delegate { DoLoadLevel(name); });
		}

		/// <summary>
		/// Loading creates no objects: it only destroys the root objects that are neither prefabs
		/// nor marked to be kept, whereas Unity's LoadLevel also builds the new level's objects.
		/// </summary>
		static void DoLoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (ReferenceEquals(go.transform.parentT, null) && !go.isAsset && !go.keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			if (!levels.Contains(name))
			{
				levels.Add(name);
			}
			// The index is where the name stands in the order levels were first loaded here,
			// counting from 0, whereas Unity passes the level's index in the build settings.
			int index = levels.IndexOf(name);
			Application.loadedLevelName = name;
			Debug.Log("Loading level " + name);
			foreach (GameObject go in objects.ToArray())
			{
				Send(go, "OnLevelWasLoaded", true, index, SendMessageOptions.DontRequireReceiver, false);
			}
		}

		public static GameObject CreatePrefab(string path)
		{
			path = NormalizePath(path);
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			go.isAsset = true;
			prefabs[path] = go;
			return go;
		}

		internal static GameObject GetPrefab(string path)
		{
			GameObject go;
			return prefabs.TryGetValue(NormalizePath(path), out go) ? go : null;
		}

		internal static string NormalizePath(string path)
		{
			return path.Replace('\\', '/').Trim().Trim('/');
		}

		public static void SetScreen(int w, int h)
		{
			Screen.width = w;
			Screen.height = h;
		}

		public static void SetReachability(NetworkReachability r)
		{
			Application.internetReachability = r;
		}

		internal static void Write(string line, string detail = null)
		{
			lock (Logs)
			{
				Logs.Add(line);
			}
			Console.WriteLine(detail == null ? line : line + "\n" + detail);
		}

		// Runs an input event as if inside a frame: destroys and level loads it asks for happen after it.
		static void RunEvent(Action action)
		{
			if (inFrame)
			{
				action();
				return;
			}
			inFrame = true;
			try
			{
				action();
			}
			finally
			{
				EndEvent();
			}
		}

		static void EndEvent()
		{
			try
			{
				FlushDestroys();
				while (pendingLevel != null)
				{
					string level = pendingLevel;
					pendingLevel = null;
					DoLoadLevel(level);
					FlushDestroys();
				}
			}
			finally
			{
				inFrame = false;
			}
		}

		static void FlushDestroys()
		{
			while (destroys.Count > 0)
			{
				Object target = destroys[0];
				destroys.RemoveAt(0);
				DestroyNow(target);
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.IsLive)
				{
					foreach (Component c in go.components)
					{
						if (c is MonoBehaviour)
						{
							result.Add((MonoBehaviour)c);
						}
					}
				}
			}
			return result;
		}

		static void RunMessage(string method)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.started && mb.isOn && !mb.destroyed)
				{
					Call(mb, method);
				}
			}
		}

		// ---- lifecycle ----

		internal static bool IsCoreType(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(GameObject);
		}

		// Brings one behaviour in line with its object's state: Awake on first activation, then
		// OnEnable/OnDisable as (enabled and active) changes; coroutines end when the object goes inactive.
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.dying || mb.go.dying)
			{
				return;
			}
			bool live = mb.go.IsLive;
			if (live && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				live = mb.go.IsLive && !mb.destroyed;
			}
			bool on = live && mb.enabledFlag && !mb.destroyed && !mb.dying;
			if (on && !mb.isOn)
			{
				mb.isOn = true;
				Call(mb, "OnEnable");
			}
			else if (!on && mb.isOn)
			{
				mb.isOn = false;
				Call(mb, "OnDisable");
			}
			if (!mb.go.IsLive)
			{
				StopCoroutines(mb);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Refresh((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				RefreshTree(child.go);
			}
		}

		// Inside a frame or event the object goes at its end, as in Unity.
		internal static void ScheduleDestroy(Object obj)
		{
			if (inFrame)
			{
				destroys.Add(obj);
			}
			else
			{
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed || obj.dying)
			{
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component c = obj as Component;
				if (c is MonoBehaviour)
				{
					Retire((MonoBehaviour)c);
				}
				if (!ReferenceEquals(c, null))
				{
					RemoveRef(c.go.components, c);
				}
				obj.destroyed = true;
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
			{
				g.dying = true;
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.isOn)
					{
						mb.isOn = false;
						Call(mb, "OnDisable");
					}
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour)
					{
						Retire((MonoBehaviour)c);
					}
					c.destroyed = true;
				}
				g.destroyed = true;
				RemoveRef(objects, g);
			}
			go.transform.AttachTo(null);
		}

		// OnDisable (if it was on) and OnDestroy (if it woke), then its coroutines and invokes end.
		static void Retire(MonoBehaviour mb)
		{
			if (mb.dying)
			{
				return;
			}
			mb.dying = true;
			if (mb.isOn)
			{
				mb.isOn = false;
				Call(mb, "OnDisable");
			}
			if (mb.awoken)
			{
				Call(mb, "OnDestroy");
			}
			StopCoroutines(mb);
			CancelInvokes(mb, null);
		}

		// List.Remove would match by Object.Equals, where every destroyed object equals null.
		internal static void RemoveRef<T>(List<T> list, T item) where T : Object
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0)
			{
				list.RemoveAt(i);
			}
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
			{
				CollectTree(child.go, tree);
			}
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name, bool hasArg, object arg)
		{
			MethodInfo[] candidates;
			if (!methodCache.TryGetValue((type, name), out candidates))
			{
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
						{
							found.Add(m);
						}
					}
				}
				candidates = found.ToArray();
				methodCache[(type, name)] = candidates;
			}
			if (hasArg)
			{
				foreach (MethodInfo m in candidates)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? (!ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null) : ps[0].ParameterType.IsInstanceOfType(arg)))
					{
						return m;
					}
				}
			}
			foreach (MethodInfo m in candidates)
			{
				if (m.GetParameters().Length == 0)
				{
					return m;
				}
			}
			return null;
		}

		internal static bool Call(MonoBehaviour target, string method)
		{
			return Call(target, method, false, null);
		}

		// Calls the named method on one behaviour; an IEnumerator result runs as a coroutine, and an
		// exception is logged while the caller goes on, as in Unity.
		internal static bool Call(MonoBehaviour target, string method, bool hasArg, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), method, hasArg, arg);
			if (m == null)
			{
				return false;
			}
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				// Any method reached through Call that returns an IEnumerator runs as a coroutine,
				// Update and LateUpdate included, which Unity rejects with an error.
				if (result is IEnumerator && target.go.IsLive)
				{
					StartCoroutine(target, (IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		// To the object itself, or with broadcast to it and all its children.
		internal static void Send(GameObject go, string method, bool hasArg, object arg, SendMessageOptions options, bool broadcast)
		{
			if (ReferenceEquals(go, null) || go.destroyed)
			{
				return;
			}
			List<GameObject> targets = new List<GameObject>();
			if (broadcast)
			{
				CollectTree(go, targets);
			}
			else
			{
				targets.Add(go);
			}
			bool received = false;
			foreach (GameObject g in targets)
			{
				if (!g.IsLive)
				{
					continue;
				}
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Call(mb, method, hasArg, arg))
					{
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (owner.destroyed || owner.dying || !owner.go.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the routine to its next yield and files it by what it waits for.
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				bool more;
				try
				{
					more = co.routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (co.done)
				{
					return;
				}
				if (!more)
				{
					Finish(co);
					return;
				}
				object current = co.routine.Current;
				co.resumeFrame = Time.frameCount + 1;
				co.resumeTime = 0;
				co.waitFor = null;
				if (current is WaitForSeconds)
				{
					co.resumeTime = Time.timeD + ((WaitForSeconds)current).seconds;
				}
				else if (current is IEnumerator || current is Coroutine)
				{
					Coroutine child = current as Coroutine;
					if (child == null)
					{
						child = new Coroutine();
						child.owner = co.owner;
						child.routine = (IEnumerator)current;
						coroutines.Add(child);
						Step(child);
					}
					if (child.done)
					{
						continue;
					}
					child.parent = co;
					co.waitFor = child;
				}
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			Coroutine p = co.parent;
			if (p != null && !p.done && p.waitFor == co)
			{
				p.waitFor = null;
				Step(p);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (ReferenceEquals(co.owner, owner))
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			if (FindMethod(owner.GetType(), method, false, null) == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			InvokeCall call = new InvokeCall();
			call.owner = owner;
			call.method = method;
			call.time = Time.timeD + time;
			call.rate = rate;
			invokes.Add(call);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(c => ReferenceEquals(c.owner, owner) && (method == null || c.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (!invokes.Contains(call) || Time.timeD + Eps < call.time)
				{
					continue;
				}
				if (call.owner.destroyed)
				{
					invokes.Remove(call);
					continue;
				}
				if (call.rate < 0f)
				{
					invokes.Remove(call);
				}
				else
				{
					call.time = Math.Max(call.time + call.rate, Time.timeD + (call.rate > 0f ? 0 : Eps));
				}
				Call(call.owner, call.method);
			}
		}
	}
}
