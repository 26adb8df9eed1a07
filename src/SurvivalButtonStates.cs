/*
 * In Awake, if the saved StageEvolution is below evolution and Tutorial is at most 1, holds sprite
 * index 2 and disables clicking, hovering and the collider.
 */
using UnityEngine;

public class SurvivalButtonStates : MonoBehaviour
{
	public int evolution;
	
	void Awake()
	{
		if (PlayerPrefs.GetInt("StageEvolution") < evolution && PlayerPrefs.GetInt("Tutorial") <= 1)
		{
			GetComponent<PackedSprite>().PlayAnim(0,2);
			GetComponent<PackedSprite>().PauseAnim();
			GetComponent<TortavioGuiObject>().enabled = false;
			GetComponent<TortavioGuiMouseOverButton>().enabled = false;
			GetComponent<BoxCollider>().enabled = false;			
		}
	}	
}
