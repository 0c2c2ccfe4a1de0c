/// <summary>
/// Which of the machine's LevelDefinition colours a ColorMachineWidget applies.
/// </summary>
public enum ColorTheme
{
	ButtonColor,
	MachineLevelColor,
	ReelColor,
}
