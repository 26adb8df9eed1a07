/*
 * Collapses or expands the tower buttons by starting RotateOnY on every object tagged TowerButton,
 * and switches its own sprite to match.
 */
using UnityEngine;

public class TowerMenuCollapseButton : MonoBehaviour 
{
	private bool isCollapsed;
	private PackedSprite packedSprite;
	void Start()
	{
		packedSprite = GetComponent<PackedSprite>();
		packedSprite.PlayAnim(0, 0);
		packedSprite.PauseAnim();
	}
	
	/// <summary>
	/// Presses that arrive while any button is still turning are ignored, so the buttons never get
	/// out of step.
	/// </summary>
	private void ButtonPressed()
	{
		GameObject[] towerButtons = GameObject.FindGameObjectsWithTag("TowerButton");
		bool notRotating = true;
		// Only allow rotation if buttons aren't rotating
		foreach(GameObject towerButton in towerButtons){
			if(towerButton.GetComponent<RotateOnY>().isRotating){
				notRotating = false;
			}
		}
		// Rotate tower buttons
		if(notRotating){
			// Expanding shows frame 0 of animation 0, paused.
			if(isCollapsed){
				packedSprite.PlayAnim(0, 0);
				packedSprite.PauseAnim();
				isCollapsed = false;
			}
			else{
				// Collapsing plays animation 1 with no pause.
				packedSprite.PlayAnim(1, 0);
				isCollapsed = true;
			}
			
			foreach(GameObject towerButton in towerButtons){
				towerButton.GetComponent<RotateOnY>().StartRotate();
			}
		}
	}
}
