/*
 * Keeps a particle system's start colour matched to the special-symbol glow. Each
 * "OnSymbolChanged" from the watched ReelSymbol triggers a colour lookup through the linked
 * SpecialSymbolAnimation, so both effects use the same mapping. When the level has special-symbol
 * FX turned off, Awake disables the component before subscribing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class SpecialSymbolParticleColor : MonoBehaviour
{
	public ReelSymbol reelSymbol;
	ParticleSystem particles;
	
	public SpecialSymbolAnimation specialSymbolAnimation;
	
	void Awake()
	{
		if (!LevelManager.CurrentLevel.useSpecialSymbolFX)
		{
			enabled = false;
			return;
		}
		
		// reel symbol events
		if (reelSymbol != null)
		{
			this.AddEventListener("OnSymbolChanged", reelSymbol, OnSymbolChanged);
		}
		
		particles = GetComponent<ParticleSystem>();
	}

	void Start()
	{
		if (MonoSingleton<ReelsManager>.Instance == null) return;
	}

	void OnDestroy()
	{
		if (reelSymbol != null && reelSymbol.gameObject != null)
		{
			this.RemoveEventListener("OnSymbolChanged", reelSymbol, OnSymbolChanged);
		}
	}
	
	void OnSymbolChanged(IEventObject aEvent)
	{
		string symbolName = reelSymbol.sprite.spriteName;
		
		// startColor affects only particles emitted from now on. Particles already alive keep
		// their colour.
		particles.startColor = specialSymbolAnimation.GetSymbolColor(symbolName);
	}
}
