/*
 * LoadTerminal spawns copies of the title and description prefabs and hands them to the
 * HelpTerminal on the tagged object, which then owns them; BackButton loads the MainMenu scene.
 */
using UnityEngine;

public class HelpMenuButtonActions : MonoBehaviour
{
	public GameObject helpTitle;
	public GameObject helpDesc;
	
	private HelpTerminal helpTerminal;
	
	void Start()
	{
		helpTerminal = GameObject.FindGameObjectWithTag("HelpTerminal").GetComponent<HelpTerminal>();
	}
	
	private void LoadTerminal()
	{
		GameObject newHelpTitle = Instantiate(helpTitle) as GameObject;
		GameObject newHelpDesc = Instantiate(helpDesc) as GameObject;
		helpTerminal.DisplayTopic(newHelpTitle, newHelpDesc);
	}

	private void BackButton()
	{
		Application.LoadLevel("MainMenu");
	}
}
