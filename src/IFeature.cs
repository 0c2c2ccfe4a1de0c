/// <summary>
/// A manager that FD can register; IsAvailable says whether its feature is on for this player.
/// </summary>
public interface IFeature
{
	bool IsAvailable { get; }
}
