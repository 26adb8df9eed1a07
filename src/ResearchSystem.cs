/*
 * Stores a research level from 0 to 5 for each skill under its own PlayerPrefs key. It checks
 * prerequisites before raising a level. UnlockResearch reads the current level, asks CanResearch
 * whether the prerequisites already hold a level above 0, and then adds one. Keys that are not
 * written read as 0 and count as not researched.
 */
using UnityEngine;

public class ResearchSystem {
	
	/// <summary>
	/// Each key written here ends at 0, except Harvest and Vulcan, which start at level 1, so those
	/// two can satisfy prerequisites from the start.
	/// </summary>
	public static void SetDefaults () {
		PlayerPrefs.SetInt("Research_MotherShip_Hangar", 0);
		PlayerPrefs.SetInt("Research_MotherShip_HullStrength", 0);
		PlayerPrefs.SetInt("Research_MotherShip_Turrets", 0);
		PlayerPrefs.SetInt("Research_MotherShip_Fusion", 0);
		PlayerPrefs.SetInt("Research_MotherShip_Shields", 0);
		PlayerPrefs.SetInt("Research_Tower_Power", 1);
		PlayerPrefs.SetInt("Research_Tower_Harvest", 1);
		PlayerPrefs.SetInt("Research_Tower_Solar", 0);
		PlayerPrefs.SetInt("Research_Tower_Repair", 0);
		PlayerPrefs.SetInt("Research_Tower_Power", 0);
		PlayerPrefs.SetInt("Research_Tower_Vulcan", 1);
		PlayerPrefs.SetInt("Research_Tower_Laser", 0);
		PlayerPrefs.SetInt("Research_Tower_Shield", 0);
		PlayerPrefs.SetInt("Research_Tower_Missile", 0);
		PlayerPrefs.SetInt("Research_Tower_AntMissile", 0);
		PlayerPrefs.SetInt("Research_Tower_Plasma", 0);
		PlayerPrefs.SetInt("Research_Tower_Emp", 0);
		PlayerPrefs.SetInt("Research_Tower_Matter", 0);
		PlayerPrefs.SetInt("Research_Tower_Recharge", 0);
	}

	public static void EnableAll () {
		PlayerPrefs.SetInt("Research_MotherShip_Hangar", 1);
		PlayerPrefs.SetInt("Research_MotherShip_HullStrength", 1);
		PlayerPrefs.SetInt("Research_MotherShip_Turrets", 1);
		PlayerPrefs.SetInt("Research_MotherShip_Fusion", 1);
		PlayerPrefs.SetInt("Research_MotherShip_Shields", 1);
		PlayerPrefs.SetInt("Research_Tower_Harvest", 1);
		PlayerPrefs.SetInt("Research_Tower_Solar", 1);
		PlayerPrefs.SetInt("Research_Tower_Repair", 1);
		PlayerPrefs.SetInt("Research_Tower_Power", 1);
		PlayerPrefs.SetInt("Research_Tower_Vulcan", 1);
		PlayerPrefs.SetInt("Research_Tower_Laser", 1);
		PlayerPrefs.SetInt("Research_Tower_Shield", 1);
		PlayerPrefs.SetInt("Research_Tower_Missile", 1);
		PlayerPrefs.SetInt("Research_Tower_AntMissile", 1);
		PlayerPrefs.SetInt("Research_Tower_Plasma", 1);
		PlayerPrefs.SetInt("Research_Tower_Emp", 1);
		PlayerPrefs.SetInt("Research_Tower_Matter", 1);
		PlayerPrefs.SetInt("Research_Tower_Recharge", 1);
	}

	/// <summary>
	/// A key that was never set returns 0.
	/// </summary>
	public static int GetResearch(string skill) {
		return PlayerPrefs.GetInt(skill);
	}

	/// <summary>
	/// Raises a skill by one level up to a cap of 5. For example, level 4 with its prerequisites
	/// met becomes 5 and returns true, and a skill already at 5 returns false. It neither checks
	/// nor spends credits, so callers pair it with ResearchCost and CreditSystem.
	/// </summary>
	public static bool UnlockResearch(string skill) {
	  if (GetResearch(skill) < 5) {
		  if (CanResearch(skill)) {
		    PlayerPrefs.SetInt(skill, (PlayerPrefs.GetInt(skill) + 1));
				return true;
		  } else {
				return false;
			}
		} else {
			return false; // maxed out
		}
	}

	/// <summary>
	/// Any level of 1 or more counts as researched.
	/// </summary>
	public static bool HasResearched(string skill) {
		if (PlayerPrefs.GetInt(skill) > 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// A prerequisite only needs level 1 or more, not the same level as the skill. Chains add up:
	/// Matter needs Missile and Plasma, Missile needs Vulcan, and Plasma needs Vulcan and Laser.
	/// </summary>
	private static bool CanResearch(string skill) {
		switch (skill) {
			case "Research_MotherShip_Hangar": // Requires Mothership Hull Strength
	    		if (HasResearched("Research_MotherShip_HullStrength")) {
						return true;
					} else {
						return false;
					}
			case "Research_MotherShip_Turrets":
				if (HasResearched("Research_MotherShip_HullStrength") && HasResearched("Research_MotherShip_Fusion")) {
					return true; // Requires Mothership Hull Strength, Mothership Fusion Chamber
				} else {
					return false;
				}
	      	case "Research_MotherShip_Shields": // Requires Mothership Fusion Chamber
		    	if (HasResearched("Research_MotherShip_Fusion")) {
					return true;
				} else {
					return false;
				}
			case "Research_Tower_Solar": // Requires Research Tower's Harvest and Power.
		    	if (HasResearched("Research_Tower_Harvest") && HasResearched("Research_Tower_Power")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_Missile":// Requires Research Tower's Vulcan
		    	if (HasResearched("Research_Tower_Vulcan")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_AntMissile":// Requires Research Tower's Missiles
		    	if (HasResearched("Research_Tower_Missile")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_Plasma": // Requires Vulcan and Laser
		    	if (HasResearched("Research_Tower_Vulcan") && HasResearched("Research_Tower_Laser")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_Emp":// Requires Plasma
		    	if (HasResearched("Research_Tower_Plasma")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_Shield": // Requires Lasers
		    	if (HasResearched("Research_Tower_Laser")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_Matter": // Requires Missiles and Plasma
		    	if (HasResearched("Research_Tower_Missile") && HasResearched("Research_Tower_Plasma")) {
					return true;
				} else {
					return false;
				}
	    	case "Research_Tower_Recharge": // Requires matter
				if (HasResearched("Research_Tower_Matter")) {
					return true;
				} else {
					return false;
				}	    	
			// This includes Hull Strength, Fusion, Power, Harvest, Nebula, Destroy, Repair, Vulcan
			// and Laser. It also includes any misspelled key, which is then raised from 0.
			default:
				return true; // Any research that we have no conditions for can be unlocked at any time.
		}
	}
}
