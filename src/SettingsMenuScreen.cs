/*
 * Root of the settings menu. Start pauses the game if it isn't paused and puts the options prefab
 * under this object as the active screen. Other screens replace it through DestroyActive and
 * activeScreen.
 */
using UnityEngine;

public class SettingsMenuScreen : TortavioBehaviour 
{
	public GameObject optionsPrefab;
	[HideInInspector]
	public GameObject activeScreen;
	
	void Start () 
	{
		if(!gameStatus.IsGamePaused()){
			gameStatus.Pause ();
		}
		
		activeScreen = Instantiate(optionsPrefab) as GameObject;
		activeScreen.transform.parent = transform;
	}
	
	/// <summary>
	/// Destroys whatever screen was last registered in activeScreen.
	/// </summary>
	public void DestroyActive(){
		Destroy(activeScreen);
	}

	/// <summary>
	/// If the game still reports paused, Pause is called again.
	/// </summary>
	void OnDestroy(){
		if(gameStatus.IsGamePaused()){
			gameStatus.Pause ();
		}
	}
}
