/*
 * Holds the price tables for towers and research and writes the starting or fully unlocked save
 * data. The prices are static, mutable fields that the two lookups read by an exact,
 * case-sensitive name. The two pref methods also call StageUnlockSystem and ResearchSystem, so one
 * call resets or unlocks credits, stages and research together.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {
	
	/*
	 * Item costs
	 */
	public static int vulcanCost = 200;
	/// <summary>
	/// These are static, so any change made at runtime affects every later lookup until the game
	/// restarts.
	/// </summary>
	public static int harvestCost = 150;
	public static int powerCost = 500;
	public static int laserCost = 800;
	public static int rocketCost = 600;
	public static int repairCost = 800;
	public static int plasmaCost = 800;
	public static int matterCost = 900;

	/// <summary>
	/// Each research price is looked up by the same string that ResearchSystem uses as its
	/// PlayerPrefs key.
	/// </summary>
	public static int researchMotherShipHangarCost = 500;
	public static int researchMotherShipHullStrengthCost = 200;
	public static int researchMotherShipTurretsCost = 300;
	public static int researchMotherShipFusionCost = 300;
	public static int researchMotherShipShieldsCost = 500;
	public static int researchTowerPowerCost = 100;
	public static int researchTowerHarvestCost = 100;
	public static int researchTowerNebulaCost = 100;
	public static int researchTowerSolarCost = 300;
	public static int researchTowerRepairCost = 400;
	public static int researchTowerDestroyCost = 300;
	public static int researchTowerVulcanCost = 200;
	public static int researchTowerLaserCost = 300;
	public static int researchTowerShieldCost = 500;
	public static int researchTowerMissileCost = 200;
	public static int researchTowerAntMissileCost = 500;
	public static int researchTowerPlasmaCost = 400;
	public static int researchTowerEmpCost = 400;
	public static int researchTowerMatterCost = 600;
	public static int researchTowerRechargeCost = 600;

  /// <summary>
  /// The names match those that TowerTracker counts. Any other string, including a different case
  /// such as "vulcan", falls to the default and costs 0.
  /// </summary>
  public static int TowerCost (string tower) {
		switch (tower) {
			case "Vulcan":
				return vulcanCost;
			case "Harvest":
				return harvestCost;
			case "Power":
				return powerCost;
			case "Laser":
				return laserCost;
			case "Rocket":
				return rocketCost;
			case "Repair":
				return repairCost;
			case "Plasma":
				return plasmaCost;
			case "Matter":
				return matterCost;
			default:
				return 0;
		}
	}

  /// <summary>
  /// The key must be the full PlayerPrefs name. For example, "Research_Tower_Laser" returns 300. A
  /// short name like "Laser" returns 0, so an unknown key makes the item free.
  /// </summary>
  public static int ResearchCost (string research) {
		switch (research) {
			case "Research_MotherShip_Hangar":
				return researchMotherShipHangarCost;
			case "Research_MotherShip_HullStrength":
				return researchMotherShipHullStrengthCost;
			case "Research_MotherShip_Turrets":
		        return researchMotherShipTurretsCost;
			case "Research_MotherShip_Fusion":
	            return researchMotherShipFusionCost;
	        case "Research_MotherShip_Shields":
	            return researchMotherShipShieldsCost;
	        case "Research_Tower_Power":
	            return researchTowerPowerCost;
	        case "Research_Tower_Harvest":
	            return researchTowerHarvestCost;
	        case "Research_Tower_Nebula":
	            return researchTowerNebulaCost;
	        case "Research_Tower_Solar":
	            return researchTowerSolarCost;
	        case "Research_Tower_Repair":
	            return researchTowerRepairCost;
	        case "Research_Tower_Destroy":
	            return researchTowerDestroyCost;
	        case "Research_Tower_Vulcan":
	            return researchTowerVulcanCost;
	        case "Research_Tower_Laser":
	            return researchTowerLaserCost;
	        case "Research_Tower_Shield":
	            return researchTowerShieldCost;
	        case "Research_Tower_Missile":
	            return researchTowerMissileCost;
	        case "Research_Tower_AntMissile":
	            return researchTowerAntMissileCost;
	        case "Research_Tower_Plasma":
	            return researchTowerPlasmaCost;
	        case "Research_Tower_Emp":
	            return researchTowerEmpCost;
	        case "Research_Tower_Matter":
	            return researchTowerMatterCost;
	        case "Research_Tower_Recharge":
	            return researchTowerRechargeCost;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Overwrites the current save values with the starting state. It then calls
	/// StageUnlockSystem.SetDefaults and ResearchSystem.SetDefaults, which write only the keys they
	/// list, so a key outside those lists keeps its old value.
	/// </summary>
	public static void SetDefaultPrefs() {
		// Starting amount of credits
		PlayerPrefs.SetInt("Credits", 100);
		
		// Starting mothership appearance
		PlayerPrefs.SetInt("StageEvolution", 0);

		// Starting swipe location
		PlayerPrefs.SetInt("MainMenuLocation", 0);

		// Starting graphical quality (heavy)
		PlayerPrefs.SetInt("EffectsQuality", 0); // 0 = heavy, 1 = normal, 2 = light, 3 = minimal
		
		// Stage Defaults
		StageUnlockSystem.SetDefaults();
		
		// Research Defaults
		ResearchSystem.SetDefaults();		
	}

	/// <summary>
	/// Only raises credits and unlocks stages and research. StageEvolution, MainMenuLocation and
	/// EffectsQuality keep their current values.
	/// </summary>
	public static void EnableAllPrefs() {
		// Starting amount of credits
		PlayerPrefs.SetInt("Credits", 9999);

		// Unlock all stages
		StageUnlockSystem.EnableAll();
		
		// Unlock ALL research
		ResearchSystem.EnableAll();		
	}
}
