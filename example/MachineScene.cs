/*
 * Builds the parts of one machine screen in code and prints what each shows: max bet with tooltip,
 * leveling tip, feature labels, a reel cell with special symbol effects, symbol positions, the win
 * box, the free spins bar and the loading animation. The level, credits and machine level are set
 * first, so every later part reads the same machine and balance. Most parts are built inactive
 * until their references are wired, then frames run through EngineHost and labels are read back.
 * The win box takes its layer from the SymbolPositionManager set up just before it.
 */
using System;
using UnityEngine;

// A machine: max bet with its tooltip, the machine level tip, the feature info, special symbol
// effects on a reel cell, symbol positions, a win box lit by the flashing line, the free spins bar
// and the loading animation.
public static class MachineScene
{
	public static void Run()
	{
		LevelManager.Instance.SetCurrentLevel("classic7s", false);
		// Stores machine level 3 under the key for the machine chosen above.
		PlayerPrefs.SetInt("MachineLevel_classic7s", 3);
		// Adds the difference, so credits end at exactly 12000. If 5000 were loaded, 7000 is
		// added; if more than 12000, a negative amount is.
		App.Player.AddCredits(12000m - App.Player.credits);

		GameObject hud = new GameObject("GameControlUI");
		GameControlUI controls = hud.AddComponent<GameControlUI>();
		controls.betLabel = NGUITools.AddChild(hud).AddComponent<UILabel>();
		GameObject tipGo = NGUITools.AddChild(hud);
		// Inactive until MaxBetTooltip's label is set. The print then shows whether the tap
		// activated it.
		tipGo.SetActive(false);
		MaxBetTooltip tooltip = tipGo.AddComponent<MaxBetTooltip>();
		tooltip.betLabel = tipGo.AddComponent<UILabel>();
		GameObject maxBet = NGUITools.AddChild(hud);
		maxBet.AddComponent<UIButton>();
		// toolTip is non-public, so it is set by reflection.
		Program.Set(maxBet.AddComponent<MaxBetButton>(), "toolTip", tooltip);
		EngineHost.Tap(maxBet);
		Console.WriteLine("credits " + App.Player.credits + ", max bet tapped: bet label " + controls.betLabel.text + ", tooltip " + tooltip.betLabel.text + " (shown: " + tipGo.activeSelf + ")");

		GameObject levelTip = NGUITools.AddChild(hud);
		levelTip.SetActive(false);
		MachineLevelingInfoTip tip = levelTip.AddComponent<MachineLevelingInfoTip>();
		// The tip takes its machine from the current level set at the start.
		tip.getMachineNoFromCurrentLevel = true;
		tip.buttonCollider = NGUITools.AddChild(hud).AddComponent<BoxCollider>();
		tip.tweenPosition = levelTip.AddComponent<TweenPosition>();
		// Three rows, each with a level number label and a collect value label, read back after
		// the animation.
		tip.rows = new MachineLevelingInfoTipRow[3];
		for (int i = 0; i < tip.rows.Length; i++)
		{
			tip.rows[i] = NGUITools.AddChild(levelTip).AddComponent<MachineLevelingInfoTipRow>();
			tip.rows[i].levelNumber = NGUITools.AddChild(tip.rows[i].gameObject).AddComponent<UILabel>();
			tip.rows[i].levelCollectValue = NGUITools.AddChild(tip.rows[i].gameObject).AddComponent<UILabel>();
		}
		tip.AnimateInfoTip();
		// 0.1 s lets the tip fill its rows before they are printed.
		EngineHost.Advance(0.1f);
		foreach (MachineLevelingInfoTipRow row in tip.rows)
		{
			Console.WriteLine("machine level " + row.levelNumber.text + " pays " + row.levelCollectValue.text);
		}

		MachineFeatureInfo info = hud.AddComponent<MachineFeatureInfo>();
		info.reelsetLabel = NGUITools.AddChild(hud).AddComponent<UILabel>();
		info.minigameLabel = NGUITools.AddChild(hud).AddComponent<UILabel>();
		info.SetUp();
		Console.WriteLine("features: " + info.reelsetLabel.text + " / " + info.minigameLabel.text);

		new GameObject("ReelsManager").AddComponent<ReelsManager>();
		UIAtlas atlas = new GameObject("SymbolsAtlas").AddComponent<UIAtlas>();
		// Each of these sprites is 200 by 200, covering the symbols used below along with their
		// text and glow variants.
		foreach (string name in new[] { "h1", "wi", "wi-text", "wi-text-glow", "wi-symbol-glow", "jp", "jp-symbol-glow" })
		{
			atlas.spriteList.Add(new UIAtlas.Sprite { name = name, width = 200, height = 200 });
		}
		GameObject cell = new GameObject("Cell");
		// The cell stays inactive until the animation and particle parts are wired, then is
		// activated below.
		cell.SetActive(false);
		ReelSymbol symbol = cell.AddComponent<ReelSymbol>();
		symbol.sprite = cell.AddComponent<UISprite>();
		symbol.sprite.atlas = atlas;
		GameObject fx = NGUITools.AddChild(cell);
		SpecialSymbolAnimation anim = fx.AddComponent<SpecialSymbolAnimation>();
		anim.reelSymbol = symbol;
		// Index 0 is the symbol, 1 its glow, and 2 to 4 the text, text glow and text shadow.
		UISprite[] sprites = new UISprite[5];
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i] = NGUITools.AddChild(fx).AddComponent<UISprite>();
			sprites[i].atlas = atlas;
		}
		anim.symbolSprite = sprites[0];
		anim.symbolSpriteGlow = sprites[1];
		anim.textRoot = NGUITools.AddChild(fx).transform;
		anim.textSprite = sprites[2];
		anim.textGlowSprite = sprites[3];
		anim.textShadowSprite = sprites[4];
		// The three text sprites are moved under textRoot, so they move with it and the padding
		// component centres on textSprite.
		for (int i = 2; i < 5; i++)
		{
			sprites[i].transform.parent = anim.textRoot;
		}
		anim.centerOnChildSpritePadding = anim.textRoot.gameObject.AddComponent<CenterOnChildSpritePadding>();
		anim.centerOnChildSpritePadding.sprite = anim.textSprite;
		anim.textAnimation = fx.AddComponent<Animation>();
		anim.textAnimation.clip = new AnimationClip();
		SpecialSymbolParticleColor particleColor = NGUITools.AddChild(fx).AddComponent<ParticleSystem>().gameObject.AddComponent<SpecialSymbolParticleColor>();
		particleColor.reelSymbol = symbol;
		particleColor.specialSymbolAnimation = anim;
		cell.SetActive(true);
		EngineHost.Frame();
		// Text visibility uses activeInHierarchy, so it counts as hidden if textRoot is inactive.
		// Glow uses activeSelf.
		foreach (string s in new[] { "wi", "jp", "h1" })
		{
			symbol.SetSymbol(s);
			Console.WriteLine("symbol " + s + ": text " + (anim.textSprite.gameObject.activeInHierarchy ? anim.textSprite.spriteName : "hidden")
				+ ", glow " + (anim.symbolSpriteGlow.gameObject.activeSelf ? anim.symbolSpriteGlow.spriteName : "hidden")
				+ ", particles " + particleColor.GetComponent<ParticleSystem>().startColor);
		}

		Camera reelsCamera = new GameObject("ReelsCamera").AddComponent<Camera>();
		// The reels camera sits at x 100. The grid cells are set at x 98 to 102, so cell (4,0) is
		// at (102, 1, 0).
		reelsCamera.transform.position = new Vector3(100, 0, 0);
		Camera gameCamera = new GameObject("GameCamera").AddComponent<Camera>();
		gameCamera.orthographicSize = 2.5f;
		SymbolPositionManager positions = new GameObject("SymbolPositionManager").AddComponent<SymbolPositionManager>();
		positions.reelsCamera = reelsCamera;
		positions.gameCamera = gameCamera;
		// The grid must be sized to 5 columns and 3 rows before SetItem fills it.
		positions.Init(5, 3);
		for (int c = 0; c < 5; c++)
		{
			for (int r = 0; r < 3; r++)
			{
				positions.SetItem(c, r, new Vector3(98 + c, 1 - r, 0));
			}
		}
		// Line positions are asked for columns -1 and 5, one outside each end of the 0 to 4 grid.
		Console.WriteLine("positions ready: " + positions.IsReady + "; cell (4,0) reels " + positions.GetPosition(SymbolPositionManager.E_CAMERA_SPACE.REELS, 4, 0)
			+ " game " + positions.GetPosition(SymbolPositionManager.E_CAMERA_SPACE.GAME, 4, 0) + "; line ends " + positions.GetLinePosition(-1, 1) + " " + positions.GetLinePosition(5, 1));

		LinesManager lines = new GameObject("LinesManager").AddComponent<LinesManager>();
		GameObject box = new GameObject("WinBox");
		// The layer is set while the box has no children. NGUITools.AddChild later gives the
		// particle child its parent's layer.
		positions.RecursivelyChangeLayer(positions.GetWinboxCameraSpace(), box.transform);
		WinBoxParticleEffect effect = box.AddComponent<WinBoxParticleEffect>();
		effect.useColor = true;
		ParticleSystem boxParticles = NGUITools.AddChild(box).AddComponent<ParticleSystem>();
		// particleSystems is non-public, so the one particle system is set by reflection.
		Program.Set(effect, "particleSystems", new[] { boxParticles });
		for (int line = 0; line < 3; line++)
		{
			lines.FlashLine(line);
			Console.WriteLine("win box on layer " + LayerMask.LayerToName(box.layer) + ", line " + line + " particles " + boxParticles.startColor);
		}

		FreeSpinStatusBar status = new GameObject("FreeSpinStatusBar").AddComponent<FreeSpinStatusBar>();
		status.spinsRemainingLabel = status.gameObject.AddComponent<UILabel>();
		// An empty array gives the bar no extra spin labels to fill.
		status.moreSpinsRemainingLabel = new UILabel[0];
		CountUpLabel won = NGUITools.AddChild(status.gameObject).AddComponent<CountUpLabel>();
		won.label = won.gameObject.AddComponent<UILabel>();
		status.spinsTotalWonLabel = new[] { won };
		status.SetSpinsRemainingLabel(10);
		status.SetTotalWinLabel(2500m);
		// The won label is read after 0.5 s and again after 1.5 s, so it shows a count-up part way
		// and at the end.
		EngineHost.Advance(0.5f);
		Console.WriteLine("free spins left: " + status.spinsRemainingLabel.text + ", won so far: " + won.label.text);
		EngineHost.Advance(1f);
		Console.WriteLine("won at the end: " + won.label.text);

		GameObject loading = new GameObject("Loading");
		// Inactive until the non-public darkened and lightened fields are set by reflection.
		loading.SetActive(false);
		LoadingAnimation dots = loading.AddComponent<LoadingAnimation>();
		GameObject[] slots = new GameObject[4];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = NGUITools.AddChild(loading);
			// The slots sit at x 0, 20, 40 and 60. The highlight's x is printed after 0.5, 1.0 and
			// 1.5 s.
			slots[i].transform.localPosition = new Vector3(i * 20, 0, 0);
		}
		GameObject light = NGUITools.AddChild(loading);
		Program.Set(dots, "darkened", slots);
		Program.Set(dots, "lightened", light);
		loading.SetActive(true);
		for (int step = 0; step < 3; step++)
		{
			EngineHost.Advance(0.5f);
			Console.WriteLine("loading highlight at x = " + light.transform.localPosition.x);
		}
	}
}
