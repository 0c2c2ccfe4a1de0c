/*
 * Hides the free spin start bar with a reverse fade, and turns its button back on whenever the
 * object is enabled again.
 */
using UnityEngine;

// handles plaques and look for the new free spin bar
public class FreeSpinStartBar : MonoBehaviour
{
	public UILabel spinsStartLabel;
	public Collider buttonCollider;
	public TweenAlpha[] tweenAlphas = new TweenAlpha[0];

	void OnEnable()
	{
		buttonCollider.enabled = true;
	}
	
	public void CloseAnimation()
	{
		buttonCollider.enabled = false;

		if(tweenAlphas.Length > 0)
		{
			for(int i = 0; i < tweenAlphas.Length; i++)
			{
				tweenAlphas[i].Play(false);
			}
			// Deactivation waits only on the first tween's delay and duration plus 0.05 s; with no
			// tweens, the object is never shut off here.
			Invoke("ShutOff", tweenAlphas[0].delay + tweenAlphas[0].duration + 0.05f);
		}
	}

	void ShutOff()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
