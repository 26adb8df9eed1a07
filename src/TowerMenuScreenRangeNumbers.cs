/*
 * Shows the modified range of the tower two levels up the hierarchy, at once in Start and then
 * every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class TowerMenuScreenRangeNumbers : MonoBehaviour 
{
	private NumberSystem numberSystem;
	private BaseSystem towerBaseSystem;
	// Use this for initialization
	void Start () 
	{
		numberSystem = GetComponent<NumberSystem>();

		towerBaseSystem = transform.parent.transform.parent.GetComponent<BaseSystem>();
		if(numberSystem){
			// The cast truncates, so a range of 30.9 shows as 30.
			numberSystem.UpdateNumbers((int)towerBaseSystem.ModifiedDistance());
		}
		StartCoroutine(UpdateNumbers());
	}
	
	/// <summary>
	/// Each pass starts a new copy of itself, which keeps the refresh going.
	/// </summary>
	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.2f);
		if(numberSystem){
			numberSystem.UpdateNumbers((int)towerBaseSystem.ModifiedDistance());
		}
		StartCoroutine(UpdateNumbers());
	}
}
