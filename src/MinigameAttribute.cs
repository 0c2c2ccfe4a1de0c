/// <summary>
/// One mini game of the holder: its name and the atlas themed for the machine.
/// </summary>
[System.Serializable]
public class MinigameAttribute
{
	public string name;
	public UIAtlas themedAtlas;
}
