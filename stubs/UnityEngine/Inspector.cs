// Stand-in for the Unity editor's inspector, for scenes built in code: fills a component's empty
// references (public or [SerializeField] fields of GameObject or component types, and their arrays)
// with new child objects named after the fields, as a prefab made in the editor would have them.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class Inspector
	{
		// Fill under an inactive parent: the new components wake up when it is activated. depth 2 also
		// fills the references of the components it makes.
		public static T Fill<T>(T target, int depth = 2) where T : Component
		{
			for (Type t = target.GetType(); !EngineHost.IsCoreType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || type.IsAbstract
						|| (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
					{
						continue;
					}
					if (!f.FieldType.IsArray)
					{
						if ((Object)f.GetValue(target) == null)
						{
							f.SetValue(target, Make(target, f.Name, type, depth));
						}
						continue;
					}
					Array array = (Array)f.GetValue(target) ?? Array.CreateInstance(type, 1);
					for (int i = 0; i < array.Length; i++)
					{
						if ((Object)array.GetValue(i) == null)
						{
							array.SetValue(Make(target, f.Name + i, type, depth), i);
						}
					}
					f.SetValue(target, array);
				}
			}
			return target;
		}

		static Object Make(Component owner, string name, Type type, int depth)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			if (type == typeof(GameObject) || type == typeof(Transform))
			{
				return type == typeof(GameObject) ? (Object)go : go.transform;
			}
			Component c = go.AddComponent(type);
			if (depth > 1)
			{
				Fill(c, depth - 1);
			}
			return c;
		}
	}
}
