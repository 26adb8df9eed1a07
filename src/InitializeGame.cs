using UnityEngine;

public class InitializeGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Device deta: Do not allow the screen to dim
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		
		// First game setup.
		if (PlayerPrefs.GetInt("GameInitialized") != 1) {
			// Wipes every saved key only on first run, detected by GameInitialized not being 1.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("GameInitialized", 1);
			GameSettings.SetDefaultPrefs();
		}
	}
}
