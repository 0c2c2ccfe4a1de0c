/// <summary>Kind of row a profile list shows.</summary>
public enum ProfileCellType
{
	PLAYER
}
