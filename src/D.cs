using UnityEngine;

/// <summary>
/// The game's logger. D.Log messages carry a type; while typeList (the debug panel's filters) is
/// empty every type is logged, otherwise only the listed ones. Client errors are always logged.
/// </summary>
public class D
{
	public static string[] typeList = new string[0];

	public static void Log(string type, object message)
	{
		if (typeList.Length > 0 && System.Array.IndexOf(typeList, type) < 0)
		{
			return;
		}
		Debug.Log("[" + type + "] " + message);
	}

	public static void LogClientError(string message)
	{
		Debug.LogError("[ClientError] " + message);
	}
}
