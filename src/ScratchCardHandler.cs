/// <summary>
/// Scratch cards. With toggleIter on (a QA cheat) each card reveals the next prize in order
/// instead of a random one.
/// </summary>
public class ScratchCardHandler
{
	public static bool toggleIter { get; set; }
}
