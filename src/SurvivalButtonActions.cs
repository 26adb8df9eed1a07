/*
 * Each SurvivalStageN handler loads SurvivalN only when the saved StageEvolution is at least N, so
 * a missing key, read as 0, loads none; otherwise the click does nothing.
 */
using UnityEngine;

public class SurvivalButtonActions : MonoBehaviour
{
	private void BackButton()
	{
		Application.LoadLevel("MainMenu");
	}
	
	private void SurvivalStage1()
	{
		if (PlayerPrefs.GetInt("StageEvolution") >= 1)
		{
			TortavioSystem.LoadLevel("Survival1");
		}
	}

	private void SurvivalStage2()
	{
		if (PlayerPrefs.GetInt("StageEvolution") >= 2)
		{
			TortavioSystem.LoadLevel("Survival2");
		}
	}
	
	private void SurvivalStage3()
	{
		if (PlayerPrefs.GetInt("StageEvolution") >= 3)
		{
			TortavioSystem.LoadLevel("Survival3");
		}
	}
	
	private void SurvivalStage4()
	{
		if (PlayerPrefs.GetInt("StageEvolution") >= 4)
		{
			TortavioSystem.LoadLevel("Survival4");
		}
	}
}
