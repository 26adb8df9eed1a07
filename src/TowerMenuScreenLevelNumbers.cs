/*
 * Shows the level of the tower two levels up the hierarchy. It is set at once in Start and then
 * refreshed every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class TowerMenuScreenLevelNumbers : MonoBehaviour 
{
	private NumberSystem numberSystem;
	private HasLevel towerLevel;
	// Use this for initialization
	void Start () 
	{
		numberSystem = GetComponent<NumberSystem>();
		
		// The parent's parent is the tower that owns this menu.
		towerLevel = transform.parent.transform.parent.GetComponent<HasLevel>();
		if(numberSystem){
			// The first value is shown right away, so the display isn't blank during the first 0.2
			// seconds.
			numberSystem.UpdateNumbers(towerLevel.Level());
		}
		StartCoroutine(UpdateNumbers());
	}

	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.2f);
		if(numberSystem){
			numberSystem.UpdateNumbers(towerLevel.Level());
		}
		StartCoroutine(UpdateNumbers());
	}
}
