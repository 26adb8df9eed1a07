/*
 * Handles every button in the settings menu. Start sets toggle buttons to a frame that matches the
 * saved state. The press handlers flip PlayerPrefs values or the audio volume, then refresh that
 * frame. Others open help, reload the stage, load the main menu, quit, or destroy the parent menu.
 */
using UnityEngine;

public class SettingsMenuScreenAction : TortavioBehaviour 
{
	public GameObject helpPrefab;
	private GameObject help;
	private PackedSprite packedSprite;

	public bool isSoundButton;
	public bool isToggleButton;
	public bool isToggleEffectsbutton;
	
	void Start () 
	{
		// Fetches the sprite only when one is present, so buttons with no sprite leave
		// packedSprite unset.
		if(GetComponent<PackedSprite>()){
			packedSprite = GetComponent<PackedSprite>();
		}
		if(isSoundButton){
			SetSoundSprite();
		}
		if(isToggleButton){
			SetToggleSprite();
		}
		if(isToggleEffectsbutton){
			SetToggleEffectsSprite();
		}
	}

	/// <summary>
	/// Frame 0 means sound on and frame 1 means muted, held by pausing the animation.
	/// </summary>
	void SetSoundSprite(){
		if(AudioListener.volume > 0){
			packedSprite.PlayAnim(0, 0);
			packedSprite.PauseAnim();
		}
		else{
			packedSprite.PlayAnim(0, 1);
			packedSprite.PauseAnim();
		}
	}
	
	/// <summary>
	/// Frame 0 is the bottom menu position, and any other stored value shows frame 1.
	/// </summary>
	void SetToggleSprite(){
		if(PlayerPrefs.GetInt("MainMenuLocation") == 0){
			packedSprite.PlayAnim(0, 0);
			packedSprite.PauseAnim();
		}
		else{
			packedSprite.PlayAnim(0, 1);
			packedSprite.PauseAnim();
		}
	}
	
	/// <summary>
	/// Frame 0 matches EffectsQuality 0, and any other value shows frame 1.
	/// </summary>
	void SetToggleEffectsSprite(){
		if(PlayerPrefs.GetInt("EffectsQuality") == 0){
			packedSprite.PlayAnim(0, 0);
			packedSprite.PauseAnim();
		}
		else{
			packedSprite.PlayAnim(0, 1);
			packedSprite.PauseAnim();
		}
	}
	
	/// <summary>
	/// Flips between 0 and 1; any other stored value is left as is, though the sprite still
	/// refreshes.
	/// </summary>
	void EffectsToggleButton(){
		switch(PlayerPrefs.GetInt("EffectsQuality")){
			case 0: // Set current to 1
				PlayerPrefs.SetInt("EffectsQuality", 1);
				break;
			case 1: // Set current to 0
				PlayerPrefs.SetInt("EffectsQuality", 0);
				break;
		}
		SetToggleEffectsSprite();
	}

	/// <summary>
	/// Flips MainMenuLocation, then moves the object tagged MainScreen to match and updates this
	/// button's frame.
	/// </summary>
	void InterfaceToggleButton(){
		GameObject mainScreen = GameObject.FindGameObjectWithTag("MainScreen");
		
		switch(PlayerPrefs.GetInt("MainMenuLocation")){
			case 0: // Set current to 1
				PlayerPrefs.SetInt("MainMenuLocation", 1);
				break;
			case 1: // Set current to 0
				PlayerPrefs.SetInt("MainMenuLocation", 0);
				break;
		}
		
		mainScreen.GetComponent<MainScreenSetPosition>().SetPosition();
		// Set packed sprite
		SetToggleSprite();
	}

	/// <summary>
	/// Any nonzero volume counts as playing and is set to 0; only exactly 0 turns sound back on, at
	/// full volume 1.
	/// </summary>
	void SoundToggleButton(){
		if(AudioListener.volume == 0){ // Play
			AudioListener.volume = 1;
		}
		else{ // Stop
			AudioListener.volume = 0;
		}
		SetSoundSprite();
	}
	
	/// <summary>
	/// Creates help only while no instance is held, so repeated presses don't stack copies.
	/// </summary>
	void HelpButton(){
		if(help == null){
			help = Instantiate(helpPrefab) as GameObject;
			help.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Reloads the current stage using the level name stored on the Stage object's BaseStage.
	/// </summary>
	void ReplayButton(){
		// Load this level
		TortavioSystem.LoadLevel(GameObject.FindGameObjectWithTag("Stage").GetComponent<BaseStage>().thisLevel);
	}
	
	void QuitToMenuButton(){
		// Load main menu
		TortavioSystem.LoadLevel("MainMenu");
	}
	
	void QuitGameButton(){
		Application.Quit();
	}
	
	/// <summary>
	/// Destroys the parent object, which closes the menu this button belongs to.
	/// </summary>
	void CloseButton(){
		Destroy(transform.parent.gameObject);
	}
}
