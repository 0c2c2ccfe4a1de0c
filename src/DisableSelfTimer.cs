using UnityEngine;

/// <summary>
/// Turns its own GameObject off once it has been active for 'time' seconds.
/// </summary>
public class DisableSelfTimer : MonoBehaviour
{
	public float time = 5f;
	float activeFor;

	void OnEnable()
	{
		activeFor = 0f;
	}

	void Update()
	{
		activeFor += Time.deltaTime;
		if (activeFor >= time)
		{
			gameObject.SetActive(false);
		}
	}
}
