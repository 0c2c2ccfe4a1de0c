/*
 * Drives slot-machine UI components through EngineHost taps, frames and time advances, and checks
 * what they show: the max-bet button and its tooltip, the machine-level info tip, feature info
 * texts, special-symbol effects, symbol positions across the reels and game cameras, and win-box
 * line colours. Each test builds its GameObjects by hand, wires their references, selects a level
 * through LevelManager, then asserts on labels, sprite names, transforms and analytics events.
 * Several components are created inactive so that every reference is set before they wake.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MachineTests : EngineTest
{
	/// <summary>
	/// Adds a child GameObject under parent with a UISprite that draws from the given atlas, so the
	/// G5 effect sprites share the symbol atlas and can resolve its sprite names.
	/// </summary>
	static UISprite Sprite(GameObject parent, UIAtlas atlas)
	{
		UISprite sprite = NGUITools.AddChild(parent).AddComponent<UISprite>();
		sprite.atlas = atlas;
		return sprite;
	}

	/// <summary>
	/// Formats with the game's integer number format, so expected label text follows whatever
	/// grouping that format applies instead of a hard-coded string.
	/// </summary>
	static string Num(decimal value)
	{
		return value.ToString(Game.numberFormatInt);
	}

	[Fact]
	public void G1_MaxBetRaisesToHighestAffordableAndTracksOnce()
	{
		LevelManager.Instance.SetCurrentLevel("classic7s", false);
		// Adding the difference leaves exactly 3000 credits whatever the earlier balance was; 2500
		// is then the highest bet the test expects to be affordable.
		App.Player.AddCredits(3000m - App.Player.credits);
		// Clearing the received events means the single MAX_BET_HIT found below can only come from
		// these taps.
		AnalyticsBackend.Received.Clear();
		new GameObject("GameControlUI").AddComponent<GameControlUI>();
		GameObject tipGo = Inactive("MaxBetTooltip");
		MaxBetTooltip tip = tipGo.AddComponent<MaxBetTooltip>();
		tip.betLabel = Label(tip);
		GameObject button = new GameObject("MaxBet");
		button.AddComponent<UIButton>();
		Set(button.AddComponent<MaxBetButton>(), "toolTip", tip);

		// Two taps: the first raises the bet from 100 to 2500; the second finds it already at the
		// top and, per the Single assertion, sends no second event.
		EngineHost.Tap(button);
		EngineHost.Tap(button);
		Assert.Equal(2500m, MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice);
		Assert.True(tipGo.activeSelf);
		Assert.Equal(Num(2500m), tip.betLabel.text);
		List<KeyValuePair<string, Dictionary<string, object>>> sent = AnalyticsBackend.Received.FindAll(e => e.Key == Events.MAX_BET_HIT);
		Assert.Single(sent);
		Assert.Equal(100m, sent[0].Value["initial bet"]);
		Assert.Equal(2500m, sent[0].Value["final bet"]);
		Assert.Equal("classic7s", sent[0].Value["machine"]);
		// The tooltip is expected to hide itself within 2.1 seconds of game time.
		EngineHost.Advance(2.1f);
		Assert.False(tipGo.activeSelf);
	}

	[Fact]
	public void G1_NoAffordableBetFallsToLowest()
	{
		SlotsEngine engine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		// Bet level 3 with only 50 credits leaves no affordable price, so the press is expected to
		// drop to the lowest price, 100, instead of keeping level 3.
		engine.SetBetLevel(3);
		App.Player.AddCredits(50m - App.Player.credits);
		new GameObject("GameControlUI").AddComponent<GameControlUI>().OnHighestAffordableBetPress();
		Assert.Equal(100m, engine.machine.currentPlayPrice);
	}

	[Fact]
	public void G3_TipRowsListLevelsAndBonusOneLowerAfterAnimate()
	{
		// Machine level 5 is stored under the machine's key before the level loads, so the tip
		// reads it as the current level.
		PlayerPrefs.SetInt("MachineLevel_classic7s", 5);
		LevelManager.Instance.SetCurrentLevel("classic7s", false);
		GameObject go = Inactive("MachineLevelingInfoTip");
		MachineLevelingInfoTip tip = go.AddComponent<MachineLevelingInfoTip>();
		tip.getMachineNoFromCurrentLevel = true;
		tip.buttonCollider = new GameObject("InfoButton").AddComponent<BoxCollider>();
		tip.tweenPosition = go.AddComponent<TweenPosition>();
		tip.rows = new MachineLevelingInfoTipRow[3];
		for (int i = 0; i < 3; i++)
		{
			tip.rows[i] = NGUITools.AddChild(go).AddComponent<MachineLevelingInfoTipRow>();
			tip.rows[i].levelNumber = Label(tip.rows[i]);
			tip.rows[i].levelCollectValue = Label(tip.rows[i]);
		}

		// No MachineLeveling yet: InstantiatorManager makes one on the next frame and calls back.
		go.SetActive(true);
		// While the tip is shown its button collider is off, and the rows stay blank until the
		// callback arrives one frame later.
		Assert.False(tip.buttonCollider.enabled);
		Assert.Equal("", tip.rows[0].levelNumber.text);
		EngineHost.Frame();
		// Rows list the current level and the next two; collect values rise by 500 per level,
		// 3000, 3500 and 4000.
		Assert.Equal(new[] { "5", "6", "7" }, System.Array.ConvertAll(tip.rows, r => r.levelNumber.text));
		Assert.Equal(new[] { Num(3000), Num(3500), Num(4000) }, System.Array.ConvertAll(tip.rows, r => r.levelCollectValue.text));

		// Hiding the tip turns the collider back on.
		go.SetActive(false);
		Assert.True(tip.buttonCollider.enabled);
		// After AnimateInfoTip the rows start one level lower, 4 to 6, and the first value follows
		// the same 500 step down to 2500.
		tip.AnimateInfoTip();
		EngineHost.Frame();
		Assert.True(go.activeSelf);
		Assert.Equal(new[] { "4", "5", "6" }, System.Array.ConvertAll(tip.rows, r => r.levelNumber.text));
		Assert.Equal(Num(2500), tip.rows[0].levelCollectValue.text);
	}

	[Fact]
	public void G4_FeatureInfoTextsForReelSetsAndMiniGames()
	{
		MachineFeatureInfo info = new GameObject("MachineFeatureInfo").AddComponent<MachineFeatureInfo>();
		info.minigameLabel = Label(info);
		info.reelsetLabel = Label(info);
		LevelManager.Instance.SetCurrentLevel("classic7s", false);
		info.SetUp();
		// classic7s supplies both a reel-set text and a mini-game text, each with a bullet prefix.
		Assert.Equal("• Blazing sevens multiply the line win", info.reelsetLabel.text);
		Assert.Equal("• Spin the wheel for a prize", info.minigameLabel.text);

		Assert.Equal("• At full moon wilds turn sticky", info.SetReelSetInfo(SlotMachine.MachineType.Werewolf2));
		// A reel set without a localized entry shows its lookup key inside the missing-key
		// message.
		Assert.Equal("• 'reel_thunder_buffalo_info' key not found", info.SetReelSetInfo(SlotMachine.MachineType.ThunderBuffalo));
		// None and Scratch both give an empty string.
		Assert.Equal("", info.SetMinGameInfo(LevelManager.MiniGame.None));
		Assert.Equal("", info.SetMinGameInfo(LevelManager.MiniGame.Scratch));

		// The Catch text depends on the name of the themed atlas registered for the "Catch"
		// attribute; renaming the same atlas switches hearts to coins.
		UIAtlas atlas = new GameObject("CatchRomanceAtlas").AddComponent<UIAtlas>();
		new GameObject("MinigameHolder").AddComponent<MinigameHolder>().attributes = new[] { new MinigameAttribute { name = "Catch", themedAtlas = atlas } };
		Assert.Equal("• Catch the falling hearts for prizes", info.SetMinGameInfo(LevelManager.MiniGame.Catch));
		atlas.name = "CatchCoinsAtlas";
		Assert.Equal("• Catch the falling coins for prizes", info.SetMinGameInfo(LevelManager.MiniGame.Catch));
	}

	[Fact]
	public void G5_SymbolChangeSetsEffectSpritesAndColours()
	{
		LevelManager.Instance.SetCurrentLevel("classic7s", false);
		new GameObject("ReelsManager").AddComponent<ReelsManager>();
		UIAtlas atlas = new GameObject("symbols").AddComponent<UIAtlas>();
		// Each sprite is 100 by 50 with 10 pixels of left padding, which sets the scale and offset
		// checked after SetSymbol.
		foreach (string name in new[] { "h1", "wi", "wi-text", "wi-text-glow", "wi-symbol-glow" })
		{
			atlas.spriteList.Add(new UIAtlas.Sprite { name = name, width = 100, height = 50, paddingLeft = 10 });
		}
		// The cell starts inactive so every effect reference is wired before the components wake
		// on SetActive(true).
		GameObject cell = Inactive("cell");
		ReelSymbol symbol = cell.AddComponent<ReelSymbol>();
		symbol.sprite = cell.AddComponent<UISprite>();
		symbol.sprite.atlas = atlas;
		GameObject fx = NGUITools.AddChild(cell);
		SpecialSymbolAnimation anim = fx.AddComponent<SpecialSymbolAnimation>();
		anim.reelSymbol = symbol;
		anim.symbolSprite = Sprite(fx, atlas);
		anim.symbolSpriteGlow = Sprite(fx, atlas);
		anim.textRoot = NGUITools.AddChild(fx).transform;
		anim.textSprite = Sprite(anim.textRoot.gameObject, atlas);
		anim.textGlowSprite = Sprite(anim.textRoot.gameObject, atlas);
		anim.textShadowSprite = Sprite(anim.textRoot.gameObject, atlas);
		anim.centerOnChildSpritePadding = anim.textRoot.gameObject.AddComponent<CenterOnChildSpritePadding>();
		anim.centerOnChildSpritePadding.sprite = anim.textSprite;
		anim.textAnimation = fx.AddComponent<Animation>();
		anim.textAnimation.clip = new AnimationClip();
		GameObject particlesGo = NGUITools.AddChild(fx);
		ParticleSystem particles = particlesGo.AddComponent<ParticleSystem>();
		SpecialSymbolParticleColor particleColor = particlesGo.AddComponent<SpecialSymbolParticleColor>();
		particleColor.reelSymbol = symbol;
		particleColor.specialSymbolAnimation = anim;
		cell.SetActive(true);
		EngineHost.Frame();
		// One frame after activation the effect root is expected at scale 1.1.
		Assert.Equal(1.1f, fx.transform.localScale.x, 3);

		symbol.SetSymbol("wi");
		// The level's special colour for "wi"; black is only the fallback argument.
		Color wild = LevelManager.CurrentLevel.GetSpecialSymbolColor("wi", Color.black);
		Assert.Equal("wi-text", anim.textSprite.spriteName);
		Assert.Equal("wi-symbol-glow", anim.symbolSpriteGlow.spriteName);
		// The text sprite takes the atlas sprite's size, 100 by 50, as its scale, and
		// CenterOnChildSpritePadding shifts it by half the 10-pixel left padding, giving x = 5.
		Assert.Equal(new Vector3(100, 50, 1), anim.textSprite.transform.localScale);
		Assert.Equal(5f, anim.textSprite.transform.localPosition.x);
		Assert.Equal(wild, anim.textGlowSprite.GetComponent<TweenColor>().from);
		Assert.Equal(wild, particles.startColor);
		Assert.True(anim.textAnimation.isPlaying);

		// Switching to h1, which is not special, hides the text root and both symbol sprites.
		symbol.SetSymbol("h1");
		Assert.False(anim.textRoot.gameObject.activeSelf);
		Assert.False(anim.symbolSprite.gameObject.activeSelf);
		Assert.False(anim.symbolSpriteGlow.gameObject.activeSelf);
	}

	[Fact]
	public void G5_LevelWithoutEffectsHidesThem()
	{
		// wildWest has no special-symbol effects, so a fresh SpecialSymbolAnimation disables
		// itself and deactivates its GameObject straight away.
		LevelManager.Instance.SetCurrentLevel("wildWest", false);
		SpecialSymbolAnimation anim = new GameObject("fx").AddComponent<SpecialSymbolAnimation>();
		Assert.False(anim.enabled);
		Assert.False(anim.gameObject.activeSelf);
	}

	[Fact]
	public void G6_CellsMapToGameCameraLinesPushOutLayersChange()
	{
		LevelManager.Instance.SetCurrentLevel("classic7s", false);
		Camera reels = new GameObject("ReelsCamera").AddComponent<Camera>();
		// Reels camera: size 2 at x = 10; game camera: size 1 at the origin. Cell (4,2) sits at
		// (12,1), an offset of (2,1) from the reels camera, which halved by the size ratio 1/2
		// gives the expected game-space (1, 0.5).
		reels.orthographicSize = 2f;
		reels.transform.position = new Vector3(10, 0, 0);
		Camera game = new GameObject("GameCamera").AddComponent<Camera>();
		game.orthographicSize = 1f;
		SymbolPositionManager spm = new GameObject("SymbolPositionManager").AddComponent<SymbolPositionManager>();
		spm.reelsCamera = reels;
		spm.gameCamera = game;
		// Five columns by three rows: IsReady stays false until all 15 cells are set, and each
		// cell becomes a child transform.
		spm.Init(5, 3);
		for (int c = 0; c < 5; c++)
		{
			for (int r = 0; r < 3; r++)
			{
				Assert.False(spm.IsReady);
				spm.SetItem(c, r, new Vector3(8 + c, r - 1, 0));
			}
		}
		Assert.True(spm.IsReady);
		Assert.Equal(15, spm.transform.childCount);
		Vector3 mapped = spm.GetPosition(SymbolPositionManager.E_CAMERA_SPACE.GAME, 4, 2);
		Assert.Equal(1f, mapped.x, 4);
		Assert.Equal(0.5f, mapped.y, 4);
		Assert.Equal(new Vector3(12, 1, 0), spm.GetPosition(SymbolPositionManager.E_CAMERA_SPACE.REELS, 4, 2));
		// Off-grid line positions are pushed out: column -1 lands at 6, two steps left of column 0
		// at 8, and column 5 at 14, two steps right of column 4 at 12; an on-grid column uses its
		// cell, column 1 at x = 9.
		Assert.Equal(new Vector3(6, 0, 0), spm.GetLinePosition(-1, 1));
		Assert.Equal(new Vector3(14, 0, 0), spm.GetLinePosition(5, 1));
		Assert.Equal(new Vector3(9, 0, 0), spm.GetLinePosition(1, 1));

		GameObject winbox = new GameObject("winbox");
		GameObject leaf = NGUITools.AddChild(NGUITools.AddChild(winbox));
		// For classic7s the win box belongs to game-camera space; the recursive layer change
		// reaches the grandchild as well as the root.
		Assert.Equal(SymbolPositionManager.E_CAMERA_SPACE.GAME, spm.GetWinboxCameraSpace());
		spm.RecursivelyChangeLayer(SymbolPositionManager.E_CAMERA_SPACE.REELS, winbox.transform);
		Assert.Equal(LayerMask.NameToLayer("NGUI2D_Reels"), leaf.layer);
		spm.RecursivelyChangeLayer(spm.GetWinboxCameraSpace(), winbox.transform);
		Assert.Equal(LayerMask.NameToLayer("NGUI2D"), leaf.layer);
		Assert.Equal(LayerMask.NameToLayer("NGUI2D"), winbox.layer);
	}

	[Fact]
	public void G7_NewLineColourRestartsTweensAndRecoloursOnlyWithUseColor()
	{
		LinesManager lines = new GameObject("LinesManager").AddComponent<LinesManager>();
		GameObject box = new GameObject("WinBox");
		box.AddComponent<UIWidget>();
		TweenAlpha tween = box.AddComponent<TweenAlpha>();
		OnDisableResetTweens reset = box.AddComponent<OnDisableResetTweens>();
		reset.tweens = new UITweener[] { tween };
		ParticleSystem particles = NGUITools.AddChild(box).AddComponent<ParticleSystem>();
		WinBoxParticleEffect effect = box.AddComponent<WinBoxParticleEffect>();
		// Set writes the effect's particle systems and tween reset by field name.
		Set(effect, "particleSystems", new[] { particles });
		Set(effect, "resetTweens", reset);
		effect.useColor = true;
		// Advancing 1.1 s lets the tween run out, so it is disabled before the first flash.
		EngineHost.Advance(1.1f);
		Assert.False(tween.enabled);

		lines.FlashLine(1);
		Assert.True(tween.enabled);
		Assert.Equal(0f, tween.tweenFactor);
		Assert.Equal(lines.GetLineColor(1), particles.startColor);
		Assert.True(particles.isPlaying);
		EngineHost.Advance(1.1f);

		// Line 6 has line 1's colour again: nothing restarts.
		lines.FlashLine(6);
		Assert.False(tween.enabled);

		effect.useColor = false;
		lines.FlashLine(2);
		Assert.True(tween.enabled);
		Assert.Equal(lines.GetLineColor(1), particles.startColor);
	}
}
