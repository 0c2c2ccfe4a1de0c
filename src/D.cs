using UnityEngine;

/// <summary>
/// The game's logger: typeList holds the message types the debug panel's filters let through;
/// client errors are always logged.
/// </summary>
public class D
{
	public static string[] typeList = new string[0];

	public static void LogClientError(string message)
	{
		Debug.LogError("[ClientError] " + message);
	}
}
