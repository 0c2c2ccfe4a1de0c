/*
 * Spawns effectPrefab under effectPos and destroys the previous copy first. Setting reset to false
 * makes the next Update respawn the effect. DestroyEffect removes it and sets reset, so no respawn
 * follows.
 */
using UnityEngine;

public class MakeEffect : MonoBehaviour
{
	/*Effect attributes*/
	public Transform effectPos;
	public GameObject effectPrefab;
	private GameObject previousEffect;
	public bool reset;
	
	/*Monobehavior functions*/
	public void Update ()
	{
		if(!reset)
			Reset();
	}
	
	public void Reset()
	{
		reset = true;
		if(previousEffect)
			NGUITools.Destroy(previousEffect);
		previousEffect = NGUITools.AddChild (effectPos.gameObject, effectPrefab);
	}
	
	public void DestroyEffect()
	{
		print("destroy effect");
		reset = true;
		if(previousEffect)
			NGUITools.Destroy(previousEffect);
	}
}
