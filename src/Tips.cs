using UnityEngine;

public class Tips : MonoBehaviour {
	/// <summary>
	/// These are the tips the picker chooses from. The empty entries can be chosen too.
	/// </summary>
	private static string[] tips = {
		"Tip: Towers can only be placed within a specific range from the mothership or other power source.",
		"",
		"Tip: Towers use energy.  Destroy a tower if you don't have enough power.",
		"",
		"Tip: Touch and drag to scroll around.",
		"",
	};
	
	public static string RandomTip() {
		// The int overload of UnityEngine.Random.Range leaves out its upper bound. With 6 entries
		// it picks indices 0 to 4.
		return tips[Random.Range(0, (tips.Length - 1))];
	}
}
