/*
 * Exercises in-game UI components through simulated frames and time. The free-spin start bar
 * closes by disabling its collider, playing its alpha tweens back and deactivating once the
 * slowest tween ends. The status bar fills its spin labels at once and counts its win label up
 * over about a second. Several small helpers are then checked for colour lookup, position
 * following, single-effect spawning and a stepping loading light.
 */
using UnityEngine;
using Xunit;

public class InGameTests : EngineTest
{
	[Fact]
	public void G2_StartBarClosesWithItsTweensAndStatusBarFillsItsLabels()
	{
		GameObject bar = Inactive("FreeSpinStartBar");
		FreeSpinStartBar start = bar.AddComponent<FreeSpinStartBar>();
		start.buttonCollider = bar.AddComponent<BoxCollider>();
		TweenAlpha fade = NGUITools.AddChild(bar).AddComponent<TweenAlpha>();
		fade.gameObject.AddComponent<UIWidget>();
		fade.from = 0f;
		fade.to = 1f;
		fade.delay = 0.2f;
		fade.duration = 0.5f;
		// With the factor at 1 and the tween disabled, the fade sits at its "to" end, so closing
		// plays it back towards "from".
		fade.tweenFactor = 1f;
		fade.enabled = false;
		start.tweenAlphas = new[] { fade };
		bar.SetActive(true);
		Assert.True(start.buttonCollider.enabled);

		start.CloseAnimation();
		Assert.False(start.buttonCollider.enabled);
		// The tween ends after its 0.2 delay plus 0.5 duration, 0.7 seconds in total: at 0.6 the
		// bar is still active, at 0.8 it is gone.
		EngineHost.Advance(0.6f);
		Assert.True(bar.activeSelf);
		EngineHost.Advance(0.2f);
		Assert.False(bar.activeSelf);
		// The widget's alpha ends at the tween's "from" value of 0.
		Assert.Equal(0f, fade.GetComponent<UIWidget>().alpha);

		FreeSpinStatusBar status = new GameObject("FreeSpinStatusBar").AddComponent<FreeSpinStatusBar>();
		status.spinsRemainingLabel = status.gameObject.AddComponent<UILabel>();
		status.moreSpinsRemainingLabel = new[] { Label(status) };
		CountUpLabel count = NGUITools.AddChild(status.gameObject).AddComponent<CountUpLabel>();
		count.label = count.gameObject.AddComponent<UILabel>();
		status.spinsTotalWonLabel = new[] { count };
		status.SetSpinsRemainingLabel(7);
		Assert.Equal("7", status.spinsRemainingLabel.text);
		// One count fills both the main label and every extra "more spins" label.
		Assert.Equal("7", status.moreSpinsRemainingLabel[0].text);

		status.SetTotalWinLabel(1500m);
		// Halfway through the count the label shows an intermediate value, strictly between 0 and
		// 1500.
		EngineHost.Advance(0.5f);
		decimal halfway = decimal.Parse(count.label.text, System.Globalization.NumberStyles.Number);
		Assert.InRange(halfway, 1m, 1499m);
		EngineHost.Advance(0.6f);
		// By 1.1 seconds the count has reached the target, formatted with group separators ("N0").
		Assert.Equal(1500m.ToString("N0"), count.label.text);
	}

	// MatchPosition copies the chosen axes, MakeEffect keeps one live copy, LoadingAnimation steps
	// every half second and wraps, SymbolColorSet takes the first match or white.
	[Fact]
	public void G8_SmallHelpers()
	{
		SymbolColorSet set = new GameObject("colors").AddComponent<SymbolColorSet>();
		set.colors = new[]
		{
			new SymbolColorSet.SymbolColorSetDef { symbolName = "WILD", tileColor = Color.red },
			new SymbolColorSet.SymbolColorSetDef { symbolName = "WILD", tileColor = Color.blue },
		};
		// Both entries are named "WILD"; the first one wins, so the result is red, not blue.
		Assert.Equal(Color.red, set.GetColor("WILD"));
		Assert.Equal(Color.white, set.GetColor("BAR"));

		GameObject parent = new GameObject("parent");
		parent.transform.position = new Vector3(100, 0, 0);
		GameObject target = NGUITools.AddChild(parent);
		target.transform.localPosition = new Vector3(1, 2, 3);
		GameObject follower = new GameObject("follower");
		follower.transform.position = new Vector3(9, 9, 9);
		MatchPosition match = follower.AddComponent<MatchPosition>();
		match.target = target.transform;
		match.x = true;
		match.z = true;
		EngineHost.Frame();
		// The target's world position is the parent's (100,0,0) plus (1,2,3), which is (101,2,3).
		// Only x and z are copied, so y keeps the follower's 9.
		Assert.Equal(new Vector3(101, 9, 3), follower.transform.position);
		match.isLocal = true;
		EngineHost.Frame();
		// In local mode the target's local (1,2,3) is used; the follower has no parent, so its
		// local position is the value checked.
		Assert.Equal(new Vector3(1, 9, 3), follower.transform.localPosition);

		MakeEffect maker = new GameObject("maker").AddComponent<MakeEffect>();
		maker.effectPrefab = EngineHost.CreatePrefab("fx/spark");
		maker.effectPos = NGUITools.AddChild(maker.gameObject).transform;
		EngineHost.Frame();
		EngineHost.Frame();
		Assert.Equal(1, maker.effectPos.childCount);
		maker.Reset();
		EngineHost.Frame();
		// Reset spawns a new effect but still leaves exactly one child under effectPos.
		Assert.Equal(1, maker.effectPos.childCount);
		maker.DestroyEffect();
		EngineHost.Frame();
		Assert.Equal(0, maker.effectPos.childCount);

		GameObject go = Inactive("loading");
		LoadingAnimation anim = go.AddComponent<LoadingAnimation>();
		GameObject[] slots = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			slots[i] = NGUITools.AddChild(go);
			slots[i].transform.localPosition = new Vector3(10 * i, 0, 0);
		}
		GameObject light = NGUITools.AddChild(go);
		Set(anim, "darkened", slots);
		Set(anim, "lightened", light);
		// The private fields are set while the object is inactive so the animation sees them when
		// it first starts.
		go.SetActive(true);
		Assert.Equal(0f, light.transform.localPosition.x);
		EngineHost.Advance(0.5f);
		// The slot reached after the first half second is read back from x (slots sit 10 apart)
		// instead of being assumed.
		int index = (int)(light.transform.localPosition.x / 10);
		for (int step = 1; step <= 3; step++)
		{
			// At 0.4 seconds into each half-second step the light has not moved yet; at 0.5 it
			// moves to the next slot, wrapping from slot 2 to slot 0.
			EngineHost.Advance(0.4f);
			Assert.Equal(10 * index, light.transform.localPosition.x);
			EngineHost.Advance(0.1f);
			index = (index + 1) % 3;
			Assert.Equal(10 * index, light.transform.localPosition.x);
		}
	}
}
