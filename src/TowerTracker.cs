using UnityEngine;

/// <summary>
/// Keeps a running count for each tower type, using the same eight names as GameSettings.TowerCost.
/// Increment, Decrement and GetCount match names exactly, so an unknown name changes nothing and
/// reads as 0.
/// </summary>
public class TowerTracker : MonoBehaviour {
	public int harvestCount = 0;
	public int laserCount = 0;
	public int matterCount = 0;
	public int plasmaCount = 0;
	public int powerCount = 0;
	public int repairCount = 0;
	public int rocketCount = 0;
	public int vulcanCount = 0;
	
public void Increment(string towerType) {
	switch (towerType) {
		 case "Harvest":
			harvestCount++;
			break;
		case "Laser":
			laserCount++;
			break;
		case "Matter":
			matterCount++;
			break;
		case "Plasma":
			plasmaCount++;
			break;
		case "Power":
			powerCount++;
			break;
		case "Repair":
			repairCount++;
			break;
		case "Rocket":
			rocketCount++;
			break;
		case "Vulcan":
			vulcanCount++;
			break;
	}
}

/// <summary>
/// Nothing stops a count from going below zero. A Decrement with no matching Increment leaves the
/// count at -1.
/// </summary>
public void Decrement(string towerType) {
	switch (towerType) {
		 case "Harvest":
			harvestCount--;
			break;
		case "Laser":
			laserCount--;
			break;
		case "Matter":
			matterCount--;
			break;
		case "Plasma":
			plasmaCount--;
			break;
		case "Power":
			powerCount--;
			break;
		case "Repair":
			repairCount--;
			break;
		case "Rocket":
			rocketCount--;
			break;
		case "Vulcan":
			vulcanCount--;
			break;
	}
}

public int GetCount(string towerType) {

		switch (towerType) {
			// Placing the default first does not change the matching: a listed name still returns
			// its own count.
			default:
    	        return 0;
			case "Harvest":
		        return harvestCount;
			case "Laser":
		        return laserCount;
			case "Matter":
		        return matterCount;
			case "Plasma":
		        return plasmaCount;
			case "Power":
		        return powerCount;
			case "Repair":
		        return repairCount;
			case "Rocket":
		        return rocketCount;
			case "Vulcan":
		        return vulcanCount;
  	    }
	}
}
