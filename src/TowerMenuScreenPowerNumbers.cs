/*
 * Shows the modified power of the tower two levels up the hierarchy, at once in Start and then
 * every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class TowerMenuScreenPowerNumbers : MonoBehaviour 
{
	private NumberSystem numberSystem;
	private BaseSystem towerBaseSystem;
	// Use this for initialization
	void Start () 
	{
		numberSystem = GetComponent<NumberSystem>();

		// The parent's parent holds the tower's BaseSystem.
		towerBaseSystem = transform.parent.transform.parent.GetComponent<BaseSystem>();
		if(numberSystem){
			numberSystem.UpdateNumbers(towerBaseSystem.ModifiedPower());
		}
		StartCoroutine(UpdateNumbers());
	}
	
	/// <summary>
	/// Each pass reads ModifiedPower again, so upgrades show within 0.2 seconds.
	/// </summary>
	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.2f);
		if(numberSystem){
			numberSystem.UpdateNumbers(towerBaseSystem.ModifiedPower());
		}
		StartCoroutine(UpdateNumbers());
	}
}
