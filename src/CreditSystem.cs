/*
 * Keeps the player's credit balance in PlayerPrefs under "Credits", where a missing key reads as
 * 0. Adding has no cap.
 */
using UnityEngine;

public class CreditSystem {

	public static int GetAmount() {
		return PlayerPrefs.GetInt("Credits");
	}
	
	public static bool HasCredits(int credits) {
		if (PlayerPrefs.GetInt("Credits") >= credits) {
			return true;
		} else {
			return false;
		}
	}
	
	public static void AddCredits(int credits) {
		int newCredits = PlayerPrefs.GetInt("Credits");
			newCredits = newCredits + credits;
			PlayerPrefs.SetInt("Credits", newCredits);
	}
	
	/// <summary>
	/// The removal is never refused. For example, a balance of 50 minus 80 stores 0 and returns 0,
	/// so callers check HasCredits first.
	/// </summary>
	public static int RemoveCredits(int credits) {
		int newCredits = PlayerPrefs.GetInt("Credits");
		newCredits = newCredits - credits;
		if (newCredits >= 0) {
			PlayerPrefs.SetInt("Credits", newCredits);
			return newCredits;
		} else {                                 
			PlayerPrefs.SetInt("Credits", 0);
			return 0; // the remaining balance, as in the branch above
		}
	}
}
