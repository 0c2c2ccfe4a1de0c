// Stand-in for the Unity engine (no rendering): Resources.Load gives the prefabs registered with EngineHost
// and TextAssets read from the Resources folder beside the built assembly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string text)
		{
			content = text;
		}

		public string text { get { return content; } }

		public override string ToString() { return content; }
	}

	public sealed class Resources
	{
		/// <summary>
		/// Unity also loads .htm, .html, .yaml and .fnt files as TextAssets; files with those
		/// extensions are not found here.
		/// </summary>
		static readonly string[] extensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };
		static readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path)
		{
			path = EngineHost.NormalizePath(path);
			GameObject prefab = EngineHost.GetPrefab(path);
			return prefab != null ? prefab : LoadText(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (typeof(T) == typeof(TextAsset) ? LoadText(EngineHost.NormalizePath(path)) : Load(path)) as T;
		}

		static TextAsset LoadText(string path)
		{
			TextAsset asset;
			if (loaded.TryGetValue(path, out asset) && asset)
			{
				return asset;
			}
			string file = FindFile(path);
			if (file == null)
			{
				return null;
			}
			asset = new TextAsset(File.ReadAllText(file));
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[path] = asset;
			return asset;
		}

		// Forgets the loaded text files; the next Load reads them again.
		public static void UnloadUnusedAssets()
		{
			// Unity returns an AsyncOperation and frees unused assets of all kinds; this one
			// returns nothing.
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
