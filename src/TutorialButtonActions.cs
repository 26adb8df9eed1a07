/*
 * Its NextButton handler forwards to the TutorialStage on the object tagged Stage.
 */
using UnityEngine;

public class TutorialButtonActions : MonoBehaviour
{
	private TutorialStage tutorialStage;
	
	void Start()
	{
		tutorialStage = GameObject.FindGameObjectWithTag("Stage").GetComponent<TutorialStage>();
	}
	
	private void NextButton()
	{
		tutorialStage.NextButton();
	}
}
