/*
 * On its first Update only, loads the scene named in PlayerPrefs "LevelToLoad", or "MainMenu" when
 * that key is missing.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	private bool firstUpdate = true;
	
	void Update () {
		if (firstUpdate) {
			firstUpdate = false;
			Application.LoadLevel(PlayerPrefs.GetString("LevelToLoad", "MainMenu"));
		}
	}
}
