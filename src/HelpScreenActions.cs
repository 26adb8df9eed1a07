/*
 * Forwards help button presses from a child object to the HelpScreen on its parent.
 */
using UnityEngine;

public class HelpScreenActions : MonoBehaviour 
{
	void TowerHelpButton(){
		transform.parent.GetComponent<HelpScreen>().TowerHelpButton();
	}
	
	void MotherShipHelpButton(){
		transform.parent.GetComponent<HelpScreen>().MotherShipHelpButton();
	}
}
