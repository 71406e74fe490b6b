/// <summary>
/// Pairs an AchievementType with its name key, built as "ID_" plus the type's name plus "_Name", so
/// Rookie gives "ID_Rookie_Name".
/// </summary>
public class AchievementInfo
{
	public AchievementType type;
	public string textID;
	
	//-----------------------------------
	public AchievementInfo(AchievementType type)
	{
		this.type = type; 
		
		textID = "ID_" + type.ToString() + "_Name";
	}
}
