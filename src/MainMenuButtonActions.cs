/*
 * Handlers either load a named scene or quit, except the helper handlers, which rewrite saved
 * PlayerPrefs values or call GameSettings.EnableAllPrefs and then reload MainMenu through
 * TortavioSystem.
 */
using UnityEngine;

/// <summary>
/// Handlers are private and reached by name through SendMessage from TortavioGuiObject.
/// </summary>
public class MainMenuButtonActions : MonoBehaviour
{
	
	private void StoryButton()
	{
		Application.LoadLevel("StageSelectScreen");
	}
	
	private void SurvivalButton()
	{
		Application.LoadLevel("SurvivalSelectScreen");
	}

	private void HelpButton()
	{
		Application.LoadLevel("HelpScreen");
	}
	
	private void ResearchButton()
	{
		Application.LoadLevel("ResearchScreen");
	}

	private void CreditsButton()
	{
		Application.LoadLevel("CreditsScreen");
	}

	private void QuitGameButton()
	{
		// Application.Quit is ignored when running inside the Unity editor.
		Application.Quit();
	}
	
	///// HELPER BUTTONS
	private void ResetButton()
	{
		PlayerPrefs.SetInt("GameInitialized", 0);
		TortavioSystem.LoadLevel("MainMenu");
	}
	
	private void GiveCreditsButton()
	{
		// Overwrites the Credits value rather than adding to it.
		PlayerPrefs.SetInt("Credits", 9999);
		TortavioSystem.LoadLevel("MainMenu");
	}
	
	private void GiveAllButton()
	{
		GameSettings.EnableAllPrefs();
		TortavioSystem.LoadLevel("MainMenu");
	}
}
