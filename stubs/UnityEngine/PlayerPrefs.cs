// Stand-in for the Unity engine (no rendering): PlayerPrefs kept in memory, loaded on first use from and
// saved by Save() to PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					try
					{
						if (File.Exists(FilePath))
						{
							using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
							{
								foreach (JsonProperty p in doc.RootElement.EnumerateObject())
								{
									JsonElement v = p.Value.GetProperty("v");
									string t = p.Value.GetProperty("t").GetString();
									values[p.Name] = t == "i" ? (object)v.GetInt32() : t == "f" ? (object)v.GetSingle() : v.GetString();
								}
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
				return values;
			}
		}

		/// <summary>
		/// Only this call writes the file; Unity also saves PlayerPrefs on its own when the
		/// application quits, which nothing here does, so values not saved are lost when the
		/// process ends.
		/// </summary>
		public static void Save()
		{
			Dictionary<string, Dictionary<string, object>> file = new Dictionary<string, Dictionary<string, object>>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				Dictionary<string, object> entry = new Dictionary<string, object>();
				entry["t"] = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				entry["v"] = pair.Value;
				file[pair.Key] = entry;
			}
			try
			{
				File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// Forgets everything in memory without reading the file again (EngineHost.Reset).
		internal static void ClearMemory()
		{
			values = new Dictionary<string, object>();
		}

		public static void DeleteAll() { Values.Clear(); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}
}
