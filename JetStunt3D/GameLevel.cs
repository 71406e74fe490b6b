/*
 * Holds one level's goals and reward, filled by SetData from a Hashtable through PR_Utility
 * parsers. GameType is read as a string and converted with Enum.Parse, which throws if the name
 * matches no GameType member.
 */
using UnityEngine;
using System.Collections;

public class GameLevel {
	public double ID;
	public double RingsToPass;
	public double CoinsToCollect;
    public double Time;
	public double RewardCoins;
	public GameType gameType;
	
	public void SetData(Hashtable data, bool bDebug=false){
		ID = PR_Utility.ParseDouble (data, "ID");
		RingsToPass = PR_Utility.ParseDouble (data, "RingsToPass");
		CoinsToCollect = PR_Utility.ParseDouble (data, "CoinsToCollect");
		RewardCoins = PR_Utility.ParseDouble (data, "RewardCoins");
		Time = PR_Utility.ParseDouble (data, "Time");
		
		gameType = (GameType)System.Enum.Parse(typeof(GameType), PR_Utility.ParseString(data, "GameType"));
		
		if (bDebug){
			ShowDebugInfo ();
		}
	}
	
	public void ShowDebugInfo(){
		Debug.Log (string.Format("{0} : {1} : {2} : {3}", ID, RingsToPass, CoinsToCollect, Time));
	}
}
