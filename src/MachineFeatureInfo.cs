/*
 * Fills two labels with bulleted, localized descriptions of the current level's mini-game and reel
 * type. SetUp reads LevelManager.CurrentLevel and feeds each value into a method that maps it to a
 * localization key. Reel types without an explicit case get a key built from their enum name.
 * Mini-games without a case keep the "minigame_info_error" text. None and Scratch produce an empty
 * string, so their label is blank.
 */
using System;
using System.Text;
using UnityEngine;

public class MachineFeatureInfo : MonoBehaviour
{
	public UILabel minigameLabel;
	public UILabel reelsetLabel;
	
	public void SetUp()
	{
		// LevelManager.CurrentLevel must already hold the level to describe when this runs.
		minigameLabel.text = SetMinGameInfo(LevelManager.CurrentLevel.miniGame);
		reelsetLabel.text = SetReelSetInfo(LevelManager.CurrentLevel.machineType);
	}
	
    /// <summary>
    /// Returns the text rather than assigning it; SetUp does the assignment. The default branch
    /// covers every other value, so the initial "reelset_info_error" is always replaced.
    /// </summary>
    public string SetReelSetInfo(SlotMachine.MachineType reelset)
    {
        string reelInfoText = "reelset_info_error";
        switch (reelset)
        {
            // ReelsOne needs its own case because ConvertMachineNameToKeyName would build
            // "reel_reels_one_info" rather than "reel_one_info".
            case SlotMachine.MachineType.ReelsOne:
                // Explicit cases pass an empty second argument to Localize, while the default
                // branch passes a message that names the missing key.
                reelInfoText = "• " + Localization.Localize("reel_one_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Stacked:
                reelInfoText = "• " + Localization.Localize("reel_stacked_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.BlazingSevens:
                reelInfoText = "• " + Localization.Localize("reel_blazing_sevens_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.FiveStar:
                reelInfoText = "• " + Localization.Localize("reel_five_star_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Knight:
                reelInfoText = "• " + Localization.Localize("reel_knight_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Pyramid:
                reelInfoText = "• " + Localization.Localize("reel_pyramid_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Starburst:
                reelInfoText = "• " + Localization.Localize("reel_starburst_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.AtlantisCity:
                reelInfoText = "• " + Localization.Localize("reel_atlantis_city_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.BirthdayParty:
                reelInfoText = "• " + Localization.Localize("reel_birthday_party_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Plato:
                reelInfoText = "• " + Localization.Localize("reel_plato_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Werewolf:
            // Both werewolf types share one description key.
            case SlotMachine.MachineType.Werewolf2:
                reelInfoText = "• " + Localization.Localize("reel_werewolf_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Casino:
                reelInfoText = "• " + Localization.Localize("reel_casino_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.Chicken:
                reelInfoText = "• " + Localization.Localize("reel_chicken_info", string.Empty, false);
                break;
            // The explicit key uses "wheels", while the generated key would be
            // "reel_fortunate_wheel_info".
            case SlotMachine.MachineType.FortunateWheel:
                reelInfoText = "• " + Localization.Localize("reel_fortunate_wheels_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.WaysOne:
                reelInfoText = "• " + Localization.Localize("reel_ways_one_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.MysteryStacks:
                reelInfoText = "• " + Localization.Localize("reel_mystery_stacks_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.FlamingPhoenix:
                reelInfoText =  "• " + Localization.Localize("reel_flaming_phoenix_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.GoldenDragon:
                reelInfoText = "• " + Localization.Localize("reel_golden_dragon_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.WealthGod:
                reelInfoText = "• " + Localization.Localize("reel_wealth_god_info", string.Empty, false);
                break;
            case SlotMachine.MachineType.SuperWoman:
                reelInfoText = "• " + Localization.Localize("reel_super_woman_info", string.Empty, false);
                break;
            default:
                // For example, a type named WealthGod would give "reel_wealth_god_info".
                string text = ConvertMachineNameToKeyName(reelset);
                reelInfoText = "• " + Localization.Localize(text, "'" + text + "' key not found", false);
                break;
        }
        return reelInfoText;
    }

    /// <summary>
    /// Any value not listed keeps "minigame_info_error", which is shown as raw text.
    /// </summary>
    public string SetMinGameInfo(LevelManager.MiniGame minigame)
    {
        string minGameText = "minigame_info_error";
        switch (minigame)
        {
            // None and Scratch both return an empty string, so no bullet is shown.
            case LevelManager.MiniGame.None:
                minGameText = "";
                break;
            case LevelManager.MiniGame.Catch:
                // Picks one of two catch descriptions by whether the Catch attribute's themed
                // atlas name contains "romance" in any letter case.
                if (MiniGameLoadAtlas.GrabMinigameHolder().GetAttributeFromName("Catch").themedAtlas.name.ToLower().Contains("romance"))
                {
                    minGameText = "• " + Localization.Localize("minigame_catch_1_info", string.Empty, false);
                }
                else
                {
                    minGameText = "• " + Localization.Localize("minigame_catch_2_info", string.Empty, false);
                }
                break;
            case LevelManager.MiniGame.Hunt:
                minGameText = "• " + Localization.Localize("minigame_hunt_info", string.Empty, false);
                break;
            case LevelManager.MiniGame.Luck:
                minGameText = "• " + Localization.Localize("minigame_luck_info", string.Empty, false);
                break;
            case LevelManager.MiniGame.Match:
                minGameText = "• " + Localization.Localize("minigame_match_info", string.Empty, false);
                break;
            case LevelManager.MiniGame.Scratch:
                minGameText = "";
                break;
            case LevelManager.MiniGame.Stairway:
                minGameText = "• " + Localization.Localize("minigame_stairway_info", string.Empty, false);
                break;
            case LevelManager.MiniGame.Tap:
                minGameText = "• " + Localization.Localize("minigame_tap_info", string.Empty, false);
                break;
            case LevelManager.MiniGame.Wheel:
                minGameText = "• " + Localization.Localize("minigame_wheel_info", string.Empty, false);
                break;
        }
        return minGameText;
    }

    /// <summary>
    /// Puts an underscore before each uppercase letter except the first character, then lowercases
    /// the result. "MysteryStacks" becomes "Mystery_Stacks" and then "reel_mystery_stacks_info".
    /// Digits are not split, so "Werewolf2" becomes "reel_werewolf2_info". A run of capitals gets
    /// an underscore before each one.
    /// </summary>
    private string ConvertMachineNameToKeyName(SlotMachine.MachineType machineType)
    {
        string initialMachineName = machineType.ToString();
        StringBuilder builder = new StringBuilder();

        foreach (char c in initialMachineName)
        {
            if (Char.IsUpper(c) && builder.Length > 0)
                builder.Append('_');
            builder.Append(c);
        }

        return "reel_" + builder.ToString().ToLower() + "_info";
    }
	
}
