/*
 * Shows the mother ship's stored energy through the NumberSystem on the same object, refreshing it
 * every 0.2 seconds from Start on.
 */
using UnityEngine;
using System.Collections;

public class EnergyNumberUpdate : MonoBehaviour 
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
	/// Each pass starts a new copy of this coroutine before it ends, so the refresh keeps
	/// repeating.
	/// </summary>
	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.2f);
		// Unity's bool test fails for missing or destroyed components, so then the update is
		// skipped.
		if(numberSystem && motherShip){
			numberSystem.UpdateNumbers(motherShip.StoredEnergy());
		}
		StartCoroutine(UpdateNumbers());
	}
}
