// Stand-in for the Unity engine (no rendering): GameObject with its components, activation (which runs
// Awake/OnEnable/OnDisable through EngineHost), component lookups, messages and GameObject.Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		internal bool keepOnLoad;

		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = trans; !ReferenceEquals(t, null); t = t.parentT)
				{
					if (!t.go.activeSelfFlag)
					{
						return false;
					}
				}
				return true;
			}
		}

		// In the running scene (not a prefab asset), not destroyed, and active: messages reach it.
		internal bool IsLive
		{
			get { return !destroyed && activeInHierarchy && !trans.root.go.isAsset; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			activeSelfFlag = value;
			EngineHost.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				return trans;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}
			Component c = AttachNew(componentType);
			if (c is MonoBehaviour)
			{
				EngineHost.Refresh((MonoBehaviour)c);
			}
			return c;
		}

		internal Component AttachNew(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			Collect(trans, includeInactive, result);
			return result.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !t.go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in t.go.components)
			{
				if (c is T)
				{
					result.Add((T)(object)c);
				}
			}
			foreach (Transform child in t.children)
			{
				Collect(child, includeInactive, result);
			}
		}

		public void SendMessage(string methodName) { EngineHost.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineHost.Send(this, methodName, true, value, options, false); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { EngineHost.Send(this, methodName, false, null, options, true); }

		// Would pose the object as the clip is at `time`; clips here carry no curves, so there is no pose.
		public void SampleAnimation(AnimationClip clip, float time)
		{
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new char[] { '/' }, 2);
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (go.name != parts[0] || !go.IsLive)
				{
					continue;
				}
				if (parts.Length == 1)
				{
					return go;
				}
				Transform found = go.trans.Find(parts[1]);
				if (!ReferenceEquals(found, null) && found.go.activeInHierarchy)
				{
					return found.go;
				}
			}
			return null;
		}
	}
}
