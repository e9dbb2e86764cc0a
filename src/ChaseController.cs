/// <summary>
/// Exposes two public ChasePath references, a bottom path and an upper path.
/// </summary>
public class ChaseController : DieWithGloryScript
{
	public ChasePath bottomPath;
	public ChasePath upperPath;
}
