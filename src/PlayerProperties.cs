/*
 * Keeps the player's profile and record values in PlayerPrefs under keys starting with
 * "player_prop_". Player.LoadState calls Load, and Player.SaveState calls Save before
 * PlayerPrefs.Save, so Save alone does not flush to disk.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's profile and record values, saved with the player in PlayerPrefs.
/// </summary>
public class PlayerProperties
{
	private const string PREFIX = "player_prop_";

	public string profile_name = string.Empty;
	public string profile_location = string.Empty;
	public int profile_avatar_id;
	public string offline_fb_id = string.Empty;
	public int SeasonGift;

	public decimal best_balance { get; internal set; }
	public decimal biggest_win { get; internal set; }

	internal void Load()
	{
		profile_name = PlayerPrefs.GetString(PREFIX + "name", string.Empty);
		profile_location = PlayerPrefs.GetString(PREFIX + "location", string.Empty);
		profile_avatar_id = PlayerPrefs.GetInt(PREFIX + "avatar_id", 0);
		offline_fb_id = PlayerPrefs.GetString(PREFIX + "offline_fb_id", string.Empty);
		SeasonGift = PlayerPrefs.GetInt(PREFIX + "season_gift", 0);
		// Missing or unparsable text gives 0. Player.LoadState and AddCredits raise best_balance
		// afterwards whenever credits exceed it.
		best_balance = Player.GetDecimal(PREFIX + "best_balance", 0);
		biggest_win = Player.GetDecimal(PREFIX + "biggest_win", 0);
	}

	internal void Save()
	{
		// A null string is saved as empty, so the next Load reads "" rather than null.
		PlayerPrefs.SetString(PREFIX + "name", profile_name ?? string.Empty);
		PlayerPrefs.SetString(PREFIX + "location", profile_location ?? string.Empty);
		PlayerPrefs.SetInt(PREFIX + "avatar_id", profile_avatar_id);
		PlayerPrefs.SetString(PREFIX + "offline_fb_id", offline_fb_id ?? string.Empty);
		PlayerPrefs.SetInt(PREFIX + "season_gift", SeasonGift);
		// Written in invariant culture to match GetDecimal's parse, so "1234.5" reads back the
		// same on any device locale.
		PlayerPrefs.SetString(PREFIX + "best_balance", best_balance.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(PREFIX + "biggest_win", biggest_win.ToString(CultureInfo.InvariantCulture));
	}
}
