/*
 * Saves stage progress in PlayerPrefs as an integer per stage name, where 0 means locked and 1 or
 * more means unlocked. The Tutorial key plus Stage1-1 through Stage4-5 make 21 keys.
 */
using UnityEngine;

public class StageUnlockSystem {
	
	/// <summary>
	/// Only the Tutorial starts open. The 20 numbered stages are written as locked.
	/// </summary>
	public static void SetDefaults () {
		PlayerPrefs.SetInt("Tutorial", 1);
	  	PlayerPrefs.SetInt("Stage1-1", 0);
	  	PlayerPrefs.SetInt("Stage1-2", 0);
	  	PlayerPrefs.SetInt("Stage1-3", 0);
	  	PlayerPrefs.SetInt("Stage1-4", 0);
	  	PlayerPrefs.SetInt("Stage1-5", 0);
	  	PlayerPrefs.SetInt("Stage2-1", 0);
	  	PlayerPrefs.SetInt("Stage2-2", 0);
	  	PlayerPrefs.SetInt("Stage2-3", 0);
	  	PlayerPrefs.SetInt("Stage2-4", 0);
	  	PlayerPrefs.SetInt("Stage2-5", 0);
	  	PlayerPrefs.SetInt("Stage3-1", 0);
	  	PlayerPrefs.SetInt("Stage3-2", 0);
	  	PlayerPrefs.SetInt("Stage3-3", 0);
		PlayerPrefs.SetInt("Stage3-4", 0);
	  	PlayerPrefs.SetInt("Stage3-5", 0);
	  	PlayerPrefs.SetInt("Stage4-1", 0);
	  	PlayerPrefs.SetInt("Stage4-2", 0);
	  	PlayerPrefs.SetInt("Stage4-3", 0);
	  	PlayerPrefs.SetInt("Stage4-4", 0);
	  	PlayerPrefs.SetInt("Stage4-5", 0);
	}

	public static void EnableAll () {
		PlayerPrefs.SetInt("Tutorial", 1);
	  	PlayerPrefs.SetInt("Stage1-1", 1);
	  	PlayerPrefs.SetInt("Stage1-2", 1);
	  	PlayerPrefs.SetInt("Stage1-3", 1);
	  	PlayerPrefs.SetInt("Stage1-4", 1);
	  	PlayerPrefs.SetInt("Stage1-5", 1);
	  	PlayerPrefs.SetInt("Stage2-1", 1);
	  	PlayerPrefs.SetInt("Stage2-2", 1);
	  	PlayerPrefs.SetInt("Stage2-3", 1);
	  	PlayerPrefs.SetInt("Stage2-4", 1);
	  	PlayerPrefs.SetInt("Stage2-5", 1);
	  	PlayerPrefs.SetInt("Stage3-1", 1);
	  	PlayerPrefs.SetInt("Stage3-2", 1);
	  	PlayerPrefs.SetInt("Stage3-3", 1);
		PlayerPrefs.SetInt("Stage3-4", 1);
	  	PlayerPrefs.SetInt("Stage3-5", 1);
	  	PlayerPrefs.SetInt("Stage4-1", 1);
	  	PlayerPrefs.SetInt("Stage4-2", 1);
	  	PlayerPrefs.SetInt("Stage4-3", 1);
	  	PlayerPrefs.SetInt("Stage4-4", 1);
	  	PlayerPrefs.SetInt("Stage4-5", 1);
	}

	/// <summary>
	/// A stage name that was never written reads as 0 and counts as locked.
	/// </summary>
	public static bool IsStageUnlocked (string stage) {
		if (PlayerPrefs.GetInt(stage) >= 1) {
			return true;
		} else {
	    	return false;
	  	}
	}

	/// <summary>
	/// Writes exactly 1, so a stage already raised above 1 by UpdateStage drops back to 1.
	/// </summary>
	public static void UnlockStage (string stage) {
		PlayerPrefs.SetInt(stage, 1);
	}

	/// <summary>
	/// Adds one to the stored value. For example, 2 becomes 3, and a locked stage at 0 becomes 1,
	/// which also unlocks it.
	/// </summary>
	public static void UpdateStage (string stage) {
		int starPoints = PlayerPrefs.GetInt(stage);
    	PlayerPrefs.SetInt(stage, ++starPoints);
	}
}
