// Stand-in for the Unity engine (no rendering): Resources.Load gives the prefabs registered with EngineHost,
// TextAssets read from the Resources folder beside the built assembly, and blank placeholders for other assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? ""))
		{
		}

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public byte[] bytes { get { return data; } }

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public override string ToString() { return text; }
	}

	public sealed class Resources
	{
		static readonly string[] extensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			path = EngineHost.NormalizePath(path);
			GameObject prefab = EngineHost.GetPrefab(path);
			if (prefab != null && type.IsAssignableFrom(typeof(GameObject)))
			{
				return prefab;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				return prefab != null ? prefab.GetComponent(type) : null;
			}
			if (type == typeof(GameObject))
			{
				return null;
			}
			string key = type.Name + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset)
			{
				return asset;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				if (file != null)
				{
					asset = new TextAsset(File.ReadAllBytes(file));
				}
			}
			else if (!type.IsAbstract)
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			if (asset == null)
			{
				return null;
			}
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[key] = asset;
			return asset;
		}

		// Forgets the loaded text files and placeholders; the next Load reads them again.
		public static void UnloadUnusedAssets()
		{
			loaded.Clear();
		}

		// Unity paths ignore case and drop the extension.
		static string FindFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir))
				{
					return null;
				}
				string next = null;
				foreach (string entry in i < parts.Length - 1 ? Directory.GetDirectories(dir) : Directory.GetFiles(dir))
				{
					string entryName = Path.GetFileName(entry);
					if (i < parts.Length - 1 ? string.Equals(entryName, parts[i], StringComparison.OrdinalIgnoreCase)
						: Array.IndexOf(extensions, Path.GetExtension(entryName).ToLowerInvariant()) >= 0
							&& string.Equals(Path.GetFileNameWithoutExtension(entryName), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						next = entry;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				dir = next;
			}
			return dir;
		}
	}
}
