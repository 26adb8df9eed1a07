/*
 * Slides the utility, combat and upgrade menus along x. The chosen menu moves toward forwardX and
 * the other two toward backX, each frame, while toggle is nonzero. Other scripts pick the menu by
 * setting toggle. Toggle goes back to 0 once all three have reached their ends.
 */
using UnityEngine;


public class TowerMenuToggle : MonoBehaviour 
{
	public GameObject combatMenu;
	public GameObject utilityMenu; 
	public GameObject upgradeMenu;
	/// <summary>
	/// backX is the hidden x position and forwardX the shown one.
	/// </summary>
	public float backX;
	public float forwardX;
	[HideInInspector]
	public int toggle; // 0-nothing, 1-utility, 2-combat, 3-upgrade
	[HideInInspector]
	public GameObject tower;

	public float toggleSpeed = 300f;
	
	/// <summary>
	/// Toggle 0 or any unknown value leaves every menu in place.
	/// </summary>
	void Update () 
	{
		switch(toggle){
			case 1:
				ShiftRight(utilityMenu);
				ShiftLeft(combatMenu);
				ShiftLeft(upgradeMenu);
				
				// Stop toggling
				if(utilityMenu.transform.position.x == forwardX){
					if(combatMenu.transform.position.x == backX){
						if(upgradeMenu.transform.position.x == backX){
							toggle = 0;	
						}
					}
				}
				break;
			case 2:
				ShiftRight(combatMenu);
				ShiftLeft(utilityMenu);
				ShiftLeft(upgradeMenu);
				
				// Stop toggling
				if(combatMenu.transform.position.x == forwardX){
					if(utilityMenu.transform.position.x == backX){
						if(upgradeMenu.transform.position.x == backX){
							toggle = 0;	
						}
					}
				}	
				break;
			case 3:
				ShiftRight(upgradeMenu);
				ShiftLeft(combatMenu);
				ShiftLeft(utilityMenu);
				
				// Stop toggling
				if(upgradeMenu.transform.position.x == forwardX){
					if(combatMenu.transform.position.x == backX){
						if(utilityMenu.transform.position.x == backX){
							toggle = 0;	
						}
					}
				}	
				break;
		}
	}

	/// <summary>
	/// Adds speed times frame time while short of forwardX. An overshoot is snapped back the next
	/// frame. With speed 300 and 0.02 s frames the step is 6: from 0 toward 10 it goes 6, 12, then
	/// 10.
	/// </summary>
	private void ShiftRight(GameObject menu){
		float toggleDistance = Time.deltaTime*toggleSpeed;
		Vector3 position = menu.transform.position;
		if(position.x < forwardX){
			position.x += toggleDistance;
		}
		else{
			position.x = forwardX;
		}
		menu.transform.position = position;
	}
	
	/// <summary>
	/// Mirrors ShiftRight toward backX: it steps left while above backX and snaps to backX once at
	/// or below it.
	/// </summary>
	private void ShiftLeft(GameObject menu){
		float toggleDistance = Time.deltaTime*toggleSpeed;
		Vector3 position = menu.transform.position;
		if(position.x > backX){
			position.x -= toggleDistance;
		}
		else{
			position.x = backX;
		}
		menu.transform.position = position;
	}
}
