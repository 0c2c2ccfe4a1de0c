/*
 * Steps one highlight object across darkened markers every half second, wrapping at the end and
 * starting at a random marker each time it is enabled.
 */
using UnityEngine;
using System;
using System.Collections;
public class LoadingAnimation : MonoBehaviour
{
	[SerializeField] private GameObject[] darkened;
	[SerializeField] private GameObject lightened;

	private int currentIndex = -1;

	void OnEnable()
	{
		Cleanup();
		StartCycle();
	}

	void Cleanup()
	{
		// Range(-1, Length) gives -1 to Length-1, so the first step lands on any marker, 0
		// included.
		currentIndex = UnityEngine.Random.Range(-1, darkened.Length);
		NGUITools.SetActive(lightened, false);
		lightened.transform.localPosition = darkened[0].transform.localPosition;
	}

	void StartCycle()
	{
		NGUITools.SetActive(lightened, true);
		StartCoroutine(UpdateLightened());
	}

	IEnumerator UpdateLightened()
	{
		yield return new WaitForSeconds(0.5f);

		currentIndex = ++currentIndex % darkened.Length;
		lightened.transform.localPosition = darkened[currentIndex].transform.localPosition;

		StartCoroutine(UpdateLightened());
	}

	void OnDisable()
	{
		Cleanup();
		StopAllCoroutines();
		CancelInvoke();
	}
}
