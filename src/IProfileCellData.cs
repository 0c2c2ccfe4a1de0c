/// <summary>Data of one row in the profile screen's lists.</summary>
public interface IProfileCellData
{
}
