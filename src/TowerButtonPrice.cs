/*
 * Shows the cost of the parent button's tower type once, 0.1 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class TowerButtonPrice : TortavioBehaviour 
{
	void Start () 
	{
		string towerType = transform.parent.GetComponent<TowerButtonAction>().towerType;
		StartCoroutine(SetCost(towerType));
	}
	
	/// <summary>
	/// Runs only once, since nothing starts it again.
	/// </summary>
	IEnumerator SetCost(string towerType){
		yield return new WaitForSeconds(0.1f);
		GetComponent<NumberSystem>().UpdateNumbers(GameSettings.TowerCost(towerType));
	}
}
