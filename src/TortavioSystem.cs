/*
 * Loads a scene indirectly: it stores the scene's name under LevelToLoad and then opens
 * LoadingScreen.
 */
using UnityEngine;

public class TortavioSystem : MonoBehaviour {

	public static void LoadLevel(string sceneName) {
	
		System.GC.Collect();
		
		PlayerPrefs.SetString("LevelToLoad", sceneName);
		Application.LoadLevel("LoadingScreen");
	}
}
