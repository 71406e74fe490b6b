/// <summary>
/// Starts the online SDK when the menu opens; a saved session loads its profile again.
/// </summary>
public class FD_Utility
{
	public static void StartPlayRivals()
	{
		NorlaNo.AldaRex.Initialise();
		if(NorlaNo.AldaRex.IsSessionValid())
			NorlaNo.AldaRex.GetGamerInfo(true);
	}
}
