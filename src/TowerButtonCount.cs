/*
 * Shows how many towers of the parent button's type exist, taken from the TowerTracker on the
 * GuiCamera object and refreshed every second.
 */
using UnityEngine;
using System.Collections;

public class TowerButtonCount : TortavioBehaviour 
{
	private TowerTracker towerTracker;

	void Start () 
	{
		towerTracker = GameObject.FindGameObjectWithTag("GuiCamera").GetComponent<TowerTracker>();	
		// The type is read once from the parent's TowerButtonAction and passed to every later
		// pass.
		string towerType = transform.parent.GetComponent<TowerButtonAction>().towerType;
		StartCoroutine(SetCount(towerType));
	}
	
	/// <summary>
	/// Each pass starts a new copy with the same type, so the count updates every second.
	/// </summary>
	IEnumerator SetCount(string towerType){
		yield return new WaitForSeconds(1f);
		GetComponent<NumberSystem>().UpdateNumbers(towerTracker.GetCount(towerType));
		StartCoroutine(SetCount(towerType));
	}
}
