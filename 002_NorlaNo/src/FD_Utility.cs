/// <summary>
/// Starts the online SDK when the menu opens.
/// </summary>
public class FD_Utility
{
	public static void StartPlayRivals()
	{
		NorlaNo.AldaRex.Initialise();
	}
}
