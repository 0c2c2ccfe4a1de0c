using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Saves a dictionary as a JSON file under Application.persistentDataPath and reads it back;
/// a missing or unreadable file loads as null.
/// </summary>
public class DataStoring
{
	public void SaveData(IDictionary<string, object> data, string fileName)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath(fileName), Json.Serialize(data));
	}

	public object LoadData(string fileName)
	{
		string path = FilePath(fileName);
		if (!File.Exists(path))
		{
			return null;
		}
		try
		{
			return Json.Deserialize(File.ReadAllText(path));
		}
		catch (IOException e)
		{
			Debug.LogException(e);
			return null;
		}
	}

	private string FilePath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}
}
