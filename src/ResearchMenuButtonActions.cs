/*
 * Holds one back handler, which loads the StageSelectScreen scene.
 */
using UnityEngine;

public class ResearchMenuButtonActions : MonoBehaviour
{
	
	private void BackButton()
	{
		Application.LoadLevel("StageSelectScreen");
	}
}
