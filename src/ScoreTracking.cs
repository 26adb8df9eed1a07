/*
 * Counts the statistics of one game: towers built and lost, and energy gained and spent. Each
 * counter only changes while the inherited gameStatus reference reports Playing or Jumping.
 */
using UnityEngine;

// keeps track
public class ScoreTracking : TortavioBehaviour {
	[HideInInspector]
	public int motherShipHealth = 0;
	[HideInInspector]
	public int enemyShipsKilled = 0;
	[HideInInspector]
	public int towersBuilt = 0;
	[HideInInspector]
	public int towersLost = 0;
	[HideInInspector]
	public int totalAcquiredEnergy = 0;
	[HideInInspector]
	public int totalUsedEnergy = 0;
	[HideInInspector]
	public int finalScore = 0;
	[HideInInspector]
	public int finalCredits = 0;
	
	/// <summary>
	/// NoEnemies, Failing, Failed, Jumped and Paused all return false. Pausing through
	/// Time.timeScale does not change the state, so a paused game still counts as playing here.
	/// </summary>
	private bool GamePlaying() {
		if ((gameStatus.gameStatus == (int)GameStatus.gameStatusState.Playing) || (gameStatus.gameStatus == (int)GameStatus.gameStatusState.Jumping)) {
			return true;
		} else {
			return false;	
		}
	}
	
	public void IncTowersBuilt() {
		if (GamePlaying()) {
			towersBuilt++;
		}
	}
	
	public void IncTowersLost() {
		if (GamePlaying()) {
			towersLost++;
		}
	}
	
	/// <summary>
	/// The amount is added as given, so a negative amount lowers the total.
	/// </summary>
	public void IncEnergyIn (int amount) {
		if (GamePlaying()) {
			totalAcquiredEnergy = totalAcquiredEnergy + amount;
		}
	}	
	
	public void IncEnergyOut (int amount) {
		if (GamePlaying()) {
			totalUsedEnergy = totalUsedEnergy + amount;
		}
	}	
}
