using UnityEngine;

/// <summary>
/// The player's achievement level, saved in PlayerPrefs; registered with FD as an optional feature.
/// </summary>
public class AchievementLevelingManager : MonoSingletonSelfGenerating<AchievementLevelingManager>, IFeature
{
	public const string KEY_LEVEL_INDEX = "achievement_level_index";

	public bool IsAvailable
	{
		get { return true; }
	}

	public int CurrentLevelIndex
	{
		get { return PlayerPrefs.GetInt(KEY_LEVEL_INDEX, 0); }
	}

	private void Awake()
	{
		MonoSingletonSelfGenerating<FD>.Instance.RegisterManager(this);
	}
}
