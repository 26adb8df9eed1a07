/*
 * Stage select handlers: CloseButton collapses every stage button's description, ResearchButton
 * and BackButton load menu scenes, and each remaining handler loads one fixed stage scene through
 * TortavioSystem. All are private and take no arguments, a form Unity's SendMessage can call by
 * name.
 */
using UnityEngine;

public class StageSelectButtonActions : MonoBehaviour
{
	private void CloseButton()
	{
		// SendMessage with no options requires a receiver, so each object tagged StageSelectButton
		// needs a ToggleDescriptionUp method or Unity logs an error.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("StageSelectButton");
		foreach (GameObject button in buttons)
		{
			button.SendMessage("ToggleDescriptionUp");
		}
	}	
	
	private void ResearchButton()
	{
		Application.LoadLevel("ResearchScreen");
	}
	
	private void BackButton()
	{
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Stages load through TortavioSystem, while the menu screens use Application.LoadLevel directly.
	/// </summary>
	private void LoadStageTutorial()
	{
		TortavioSystem.LoadLevel("TutorialStage");
	}
		
	/// <summary>
	/// Handler names drop the dash from the scene name: LoadStage11 loads Stage1-1 and LoadStage45
	/// loads Stage4-5.
	/// </summary>
	private void LoadStage11()
	{
		TortavioSystem.LoadLevel("Stage1-1");
	}
	
	private void LoadStage12()
	{
		TortavioSystem.LoadLevel("Stage1-2");
	}

	private void LoadStage13()
	{
		TortavioSystem.LoadLevel("Stage1-3");
	}

	private void LoadStage14()
	{
		TortavioSystem.LoadLevel("Stage1-4");
	}

	private void LoadStage15()
	{
		TortavioSystem.LoadLevel("Stage1-5");
	}

	private void LoadStage21()
	{
		TortavioSystem.LoadLevel("Stage2-1");
	}

	private void LoadStage22()
	{
		TortavioSystem.LoadLevel("Stage2-2");
	}

	private void LoadStage23()
	{
		TortavioSystem.LoadLevel("Stage2-3");
	}

	private void LoadStage24()
	{
		TortavioSystem.LoadLevel("Stage2-4");
	}

	private void LoadStage25()
	{
		TortavioSystem.LoadLevel("Stage2-5");
	}

	private void LoadStage31()
	{
		TortavioSystem.LoadLevel("Stage3-1");
	}

	private void LoadStage32()
	{
		TortavioSystem.LoadLevel("Stage3-2");
	}

	private void LoadStage33()
	{
		TortavioSystem.LoadLevel("Stage3-3");
	}

	private void LoadStage34()
	{
		TortavioSystem.LoadLevel("Stage3-4");
	}

	private void LoadStage35()
	{
		TortavioSystem.LoadLevel("Stage3-5");
	}

	private void LoadStage41()
	{
		TortavioSystem.LoadLevel("Stage4-1");
	}

	private void LoadStage42()
	{
		TortavioSystem.LoadLevel("Stage4-2");
	}

	private void LoadStage43()
	{
		TortavioSystem.LoadLevel("Stage4-3");
	}

	private void LoadStage44()
	{
		TortavioSystem.LoadLevel("Stage4-4");
	}

	private void LoadStage45()
	{
		TortavioSystem.LoadLevel("Stage4-5");
	}
}
