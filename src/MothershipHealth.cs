/*
 * Shows the mother ship's current health through the NumberSystem on the same object, refreshing
 * it every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class MothershipHealth : MonoBehaviour 
{
	HealthAndDamage motherShipHealth;
	private NumberSystem numberSystem;
	// Use this for initialization
	void Start () 
	{
		numberSystem = GetComponent<NumberSystem>();
		GameObject thisMotherShip = GameObject.FindGameObjectWithTag("MotherShip");
		motherShipHealth = thisMotherShip.GetComponent<HealthAndDamage>();
		StartCoroutine(UpdateNumbers());
	}
	
	/// <summary>
	/// Each pass starts a new copy of itself before it ends, so the 0.2 second loop repeats.
	/// </summary>
	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.2f);
		// Skips the update when either component is missing or destroyed.
		if(numberSystem && motherShipHealth){
			numberSystem.UpdateNumbers(motherShipHealth.health);
		}
		StartCoroutine(UpdateNumbers());
	}
}
