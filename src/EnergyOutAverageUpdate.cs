/*
 * Shows the mother ship's average energy output through the NumberSystem on the same object,
 * refreshing it every 0.2 seconds from Start on.
 */
using UnityEngine;
using System.Collections;

public class EnergyOutAverageUpdate : MonoBehaviour 
{
	private MotherShip motherShip;
	private NumberSystem numberSystem;
	// Use this for initialization
	void Start () 
	{
		numberSystem = GetComponent<NumberSystem>();
		GameObject thisMotherShip = GameObject.FindGameObjectWithTag("MotherShip");
		motherShip = thisMotherShip.GetComponent<MotherShip>();
		StartCoroutine(UpdateNumbers());
	}
	
	/// <summary>
	/// Each pass starts a new copy of itself before it ends, which keeps the 0.2 second loop going.
	/// </summary>
	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.2f);
		if(numberSystem && motherShip){
			numberSystem.UpdateNumbers(motherShip.EnergyOutAverage());
		}
		StartCoroutine(UpdateNumbers());
	}
}
