// Stand-in for the Unity engine (no rendering): UnityEngine.Object with Unity's "fake null" for
// destroyed objects, Destroy, Instantiate (deep clone with reference remapping) and the Find helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		internal bool dying;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value ?? ""; }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (!ReferenceEquals(other, null) && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString()
		{
			return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				EngineHost.ScheduleDestroy(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (!IsNull(go))
			{
				// The flag is set on a child object as well as a root, whereas Unity keeps only
				// root GameObjects across loads and logs a warning when given anything else.
				go.keepOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			// Only a GameObject can be cloned here: any other Object, a component included, fails
			// this cast, whereas Unity also accepts a component, cloning its GameObject and
			// returning the clone's matching component.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is Component && !(pair.Value is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			EngineHost.RefreshTree(clone);
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.layer = source.layer;
			clone.activeSelfFlag = source.activeSelf;
			Transform t = clone.transform;
			t.localPosition = source.transform.localPosition;
			t.localScale = source.transform.localScale;
			if (parent != null)
			{
				t.AttachTo(parent);
			}
			foreach (Component c in source.components.ToArray())
			{
				if (!(c is Transform))
				{
					map[c] = clone.AttachNew(c.GetType());
				}
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				CloneTree(child.gameObject, t, map);
			}
			return clone;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != null && !EngineHost.IsCoreType(type); type = type.BaseType)
			{
				// Every instance field that passes IsCopied is copied, private ones without
				// [SerializeField] and readonly ones included, whereas Unity's Instantiate copies
				// only serialized fields and leaves the others at the clone's own initial values.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsCopied(f))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			if (from is Behaviour)
			{
				((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
			}
		}

		// Copies what Unity serializes (values, strings, Object references, arrays, List<T>, [Serializable]
		// classes by reference); other collections, delegates and [NonSerialized] fields keep the clone's own
		// initial value, as they do in Unity.
		static bool IsCopied(FieldInfo f)
		{
			Type t = f.FieldType;
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(t))
			{
				return false;
			}
			if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return true;
			}
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Object mapped;
			if (!ReferenceEquals(obj, null))
			{
				return map.TryGetValue(obj, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type, true);
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T), false);
			T[] result = new T[found.Length];
			Array.Copy(found, result, found.Length);
			return result;
		}

		static Object[] FindObjectsOfType(Type type, bool firstOnly)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (!go.IsLive)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					result.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed)
					{
						result.Add(c);
					}
				}
				if (firstOnly && result.Count > 0)
				{
					break;
				}
			}
			return result.ToArray();
		}
	}
}
