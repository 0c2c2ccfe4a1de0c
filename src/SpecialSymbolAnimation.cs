/*
 * Drives the effect drawn over a reel symbol. When the watched ReelSymbol raises
 * "OnSymbolChanged", it reads the new sprite name and hides the effect for line symbols. Otherwise
 * it shows only those "-text", "-text-glow" and "-symbol-glow" parts that exist in the text
 * sprite's atlas, recolours the glows and replays the text animation. Awake must run first: it
 * caches the two TweenColor components that SetColors uses, or switches the whole object off when
 * the current level has special-symbol FX turned off. Glow colours come from defaultColors, which
 * Start and SetupCustomMachineColors overwrite with per-level values before SetColors applies
 * them.
 */
using UnityEngine;

public class SpecialSymbolAnimation : MonoBehaviour
{
	public ReelSymbol reelSymbol;
	public UISprite symbolSprite;
	public UISprite symbolSpriteGlow;
	public Transform textRoot;
	public UISprite textSprite;
	public UISprite textGlowSprite;
	public UISprite textShadowSprite;
	public CenterOnChildSpritePadding centerOnChildSpritePadding;
	
	TweenColor textGlowSpriteTweener;
	TweenColor symbolGlowTweener;
	public Animation textAnimation;
	/// <summary>
	/// Fallback glow colour for each special symbol. SetupCustomMachineColors replaces each entry
	/// with the level's value, passing the current one as the default.
	/// </summary>
	public SpecialSymbolColors defaultColors = new SpecialSymbolColors();

	public UIAtlas jackpotSpecialSymbolAtlas200x200;
	public UIAtlas jackpotSpecialSymbolAtlas250x200;
	public UIAtlas jackpotSpecialSymbolAtlas200x150;
	UIAtlas jackpotFXAtlas = null;		// Which one of the above atlases to use
	
	
	/// <summary>
	/// Starts as "bo", so the SetColors call in Start has a name to colour from before the first
	/// OnSymbolChanged arrives.
	/// </summary>
	string symbolName = "bo";
	UIAtlas originalAtlas;
	float textRootOriginalZ;
	
	[System.Serializable]
	public class SpecialSymbolColors
	{
		public Color jpGlowColor = new Color(0.8f, 0.8f, 0.5f);		// pale yellow
		public Color boGlowColor = new Color(1.0f, 0.1f, 0.1f);		// Red
		public Color scGlowColor = new Color(1.0f, 0.8f, 0.5f);
		public Color wiGlowColor = new Color(1.0f, 0.7f, 0.5f);
	}
	
	// Use this for initialization
	void Awake()
	{
		// With FX off, nothing below runs: no listener is registered and the tweener fields stay
		// unset.
		if (!LevelManager.CurrentLevel.useSpecialSymbolFX)
		{
			enabled = false;
			NGUITools.SetActive(gameObject, false);
			return;
		}
		
		// reel symbol events
		if (reelSymbol != null)
		{
			this.AddEventListener("OnSymbolChanged", reelSymbol, OnSymbolChanged);
		}
		
		// GetOrAddComponent makes sure each glow sprite has a TweenColor. SetColors resets and
		// replays these tweeners on every colour change.
		textGlowSpriteTweener = textGlowSprite.transform.GetOrAddComponent<TweenColor>();
		symbolGlowTweener = symbolSpriteGlow.transform.GetOrAddComponent<TweenColor>();
		
		originalAtlas = symbolSprite.atlas;
		textRootOriginalZ = textRoot.localPosition.z;
		
		// Picks one of the three jackpot atlases from the level's symbol size.
		DetectSymbolResolution();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Without a ReelsManager instance, scale and colours are left untouched.
		if (MonoSingleton<ReelsManager>.Instance == null) return;
		
		// Uniform scale taken from the level's symbolScale.
		transform.localScale = new Vector3(
			LevelManager.CurrentLevel.symbolScale,
			LevelManager.CurrentLevel.symbolScale,
			LevelManager.CurrentLevel.symbolScale
			);
		
		SetupCustomMachineColors(false);
		
		SetColors();
	}
	
	/// <summary>
	/// Refreshes the four glow colours from the level, keyed "bo", "wi", "sc" and "jp". Start
	/// passes applyNow false because it calls SetColors itself right after; other callers pass true
	/// to re-tween immediately.
	/// </summary>
	public void SetupCustomMachineColors(bool applyNow)
	{
		defaultColors.boGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("bo", defaultColors.boGlowColor);
		defaultColors.wiGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("wi", defaultColors.wiGlowColor);
		defaultColors.scGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("sc", defaultColors.scGlowColor);
		defaultColors.jpGlowColor = LevelManager.CurrentLevel.GetSpecialSymbolColor("jp", defaultColors.jpGlowColor);
		
		if(applyNow)
		{
			SetColors();
		}
	}
	
	/// <summary>
	/// Stops the clip, then samples it at time 0, so the text is back in its first-frame pose when
	/// the object is enabled again.
	/// </summary>
	void OnDisable()
	{
		textAnimation.Stop();
		ResetRewindAnimation();
	}
	
	void OnDestroy()
	{
		if (reelSymbol != null && reelSymbol.gameObject != null)
		{
			this.RemoveEventListener("OnSymbolChanged", reelSymbol, OnSymbolChanged);
		}
	}
	
	/// <summary>
	/// Runs on each symbol change. The branches below decide in order: hide everything for line
	/// symbols; choose text visibility; hide parts whose sprites are missing; then assign sprites,
	/// colours and layout, and replay the animation.
	/// </summary>
	void OnSymbolChanged(IEventObject aEvent)
	{
		symbolName = reelSymbol.sprite.spriteName;
		
		ToggleJackpotAtlas(symbolName == "jp");
		
		// Line symbols get no overlay: text root, symbol sprite and glow are all hidden, and the
		// sprite names are left as they were.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsLineSymbol(symbolName))
		{
			SetEffectActive(false);
			return;
		}
		
		bool showText = true;
		
		// For ThunderBuffalo wilds, the text shows only during free spins. The sprite and its glow
		// are still switched on below.
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.ThunderBuffalo &&
		    MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsWild(symbolName))
		{
			showText = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN;
		}
		
		// The text root follows showText and both sprites are forced on. The existence checks
		// below can switch individual parts back off.
		SetEffectActive(showText, true);
		
		// All three lookups use the text sprite's atlas. For example, if only "wi-text" exists for
		// "wi", the text stays on while the text glow, shadow, symbol glow and symbol sprite are
		// all hidden.
		bool hasText =			textSprite.atlas.GetSprite(symbolName + "-text") != null;
		bool hasTextGlow =		textSprite.atlas.GetSprite(symbolName + "-text-glow") != null;
		bool hasSymbolGlow =	textSprite.atlas.GetSprite(symbolName + "-symbol-glow") != null;
		
		NGUITools.SetActive(textSprite.gameObject, hasText);
		NGUITools.SetActive(textGlowSprite.gameObject, hasTextGlow);
		// The shadow reuses the text-glow sprite, so its visibility follows hasTextGlow.
		NGUITools.SetActive(textShadowSprite.gameObject, hasTextGlow);
		NGUITools.SetActive(symbolSpriteGlow.gameObject, hasSymbolGlow);
		// The symbol sprite is tied to its glow sprite existing, not to its own name.
		NGUITools.SetActive(symbolSprite.gameObject, hasSymbolGlow);
		
		// If none of the three sprites exist, return before any sprite name is assigned.
		if (!hasText && !hasTextGlow && !hasSymbolGlow)
		{
			return;
		}
		
		// When showText is false, the text sprites keep their previous names.
		if (showText)
		{
			textSprite.spriteName = symbolName + "-text";
			textSprite.MakePixelPerfect();
			
			textGlowSprite.spriteName = symbolName + "-text-glow";
			textGlowSprite.MakePixelPerfect();
			
			textShadowSprite.spriteName = symbolName + "-text-glow";
			textShadowSprite.MakePixelPerfect();
		}
		
		symbolSprite.spriteName = symbolName;
		symbolSprite.MakePixelPerfect();
		
		symbolSpriteGlow.spriteName = symbolName + "-symbol-glow";
		symbolSpriteGlow.MakePixelPerfect();
		
		SetColors();
		
		// Reposition runs after MakePixelPerfect because the sprite sizes may have just changed.
		centerOnChildSpritePadding.Reposition();

		// play the animation for textGlowSprite before we're in the highlighting state.
		if (!MonoSingleton<ReelsManager>.Instance.isPreHighlighting && showText)
		{
			// The clip is rewound to frame 0 first, so Play always starts the text from its
			// initial pose.
			ResetRewindAnimation();
			textAnimation.Play();
		}
	}
	
	void ResetRewindAnimation()
	{
		// SampleAnimation applies the clip's pose at time 0 to the text root's object without
		// playing it.
		textRoot.gameObject.SampleAnimation(
			textAnimation.clip, 0f
			);
	}
	
	void ToggleJackpotAtlas(bool state)
	{
	}
	
	/// <summary>
	/// Only the text-glow tween gets a new "from" colour. The symbol-glow tween is just reset and
	/// replayed with whatever colours it already holds.
	/// </summary>
	void SetColors()
	{
		Color tweenFromColor = GetSymbolColor(symbolName);
		
		textGlowSpriteTweener.Reset();
		textGlowSpriteTweener.from = tweenFromColor;
		textGlowSpriteTweener.Play(true);
		
		symbolGlowTweener.Reset();
		symbolGlowTweener.Play(true);
	}

	/// <summary>
	/// Width is checked before height. A 250-wide level gets the 250x200 atlas whatever its height;
	/// a 150-high level of any other width gets 200x150; every other size gets 200x200.
	/// </summary>
	void DetectSymbolResolution()
	{
		LevelDefinition levelDef = LevelManager.CurrentLevel;
		
		if (levelDef.symbolWidth == 250)
		{
			jackpotFXAtlas = jackpotSpecialSymbolAtlas250x200;
		}
		else if (levelDef.symbolHeight == 150)
		{
			jackpotFXAtlas = jackpotSpecialSymbolAtlas200x150;
		}
		else
		{
			jackpotFXAtlas = jackpotSpecialSymbolAtlas200x200;
		}
	}
	

	
	/// <summary>
	/// Switches the text root, symbol sprite and symbol glow on or off together.
	/// </summary>
	void SetEffectActive(bool state)
	{
		NGUITools.SetActive(textRoot.gameObject, state);
		NGUITools.SetActive(symbolSprite.gameObject, state);
		NGUITools.SetActive(symbolSpriteGlow.gameObject, state);
	}

	/// <summary>
	/// Text root and sprites are switched separately. The sprite and its glow always share one
	/// state.
	/// </summary>
	void SetEffectActive(bool textState, bool spriteGlowState)
	{
		NGUITools.SetActive(textRoot.gameObject, textState);
		NGUITools.SetActive(symbolSprite.gameObject, spriteGlowState);
		NGUITools.SetActive(symbolSpriteGlow.gameObject, spriteGlowState);
	}

	/// <summary>
	/// The parameter shadows the symbolName field, so any name can be looked up. SYMBOL_SPECIAL and
	/// SYMBOL_FREESPIN share the "bo" colour, and any unmatched name gets white.
	/// </summary>
	public Color GetSymbolColor(string symbolName)
	{
		Color tweenFromColor = new Color();
		
		if (symbolName == SlotMachine.SYMBOL_JACKPOT)
		{
			tweenFromColor = defaultColors.jpGlowColor;
		}
		else if (symbolName == SlotMachine.SYMBOL_SPECIAL  || symbolName == SlotMachine.SYMBOL_FREESPIN)
		{
			tweenFromColor = defaultColors.boGlowColor;
		}
		else if (symbolName == SlotMachine.SYMBOL_WILD)
		{
			tweenFromColor = defaultColors.wiGlowColor;
		}
		else if (symbolName == SlotMachine.SYMBOL_SCATTER)
		{
			tweenFromColor = defaultColors.scGlowColor;
		}
		else
		{
			tweenFromColor = Color.white;
		}
		return tweenFromColor;
	}
}
