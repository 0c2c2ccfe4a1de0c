using UnityEngine;

/// <summary>
/// Wobbles its object around where it stands for a moment, then puts it back.
/// </summary>
public class shake : MonoBehaviour
{
	public float duration = 0.5f;
	public float amount = 4f;

	private Vector3 origin;
	private float timeLeft;

	public void Shake()
	{
		if (timeLeft <= 0f)
		{
			origin = transform.localPosition;
		}
		timeLeft = duration;
	}

	void Update()
	{
		if (timeLeft <= 0f)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		transform.localPosition = timeLeft > 0f ? origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f) : origin;
	}
}
