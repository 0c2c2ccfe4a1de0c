/// <summary>
/// Scratch cards (not in this build): toggleIter is the debug panel's switch for revealing the
/// prizes in order instead of at random.
/// </summary>
public class ScratchCardHandler
{
	public static bool toggleIter { get; set; }
}
