/*
 * Every 0.2 seconds after Start, pushes the tagged MotherShip's EnergyInAverage into this object's
 * NumberSystem; each coroutine pass starts a fresh copy of itself.
 */
using UnityEngine;
using System.Collections;

public class EnergyInAverageUpdate : MonoBehaviour {

	MotherShip motherShip;
	NumberSystem numberSystem;
	// Use this for initialization
	void Start () {

		numberSystem = GetComponent<NumberSystem>();

		GameObject motherShipGameObject = GameObject.FindGameObjectWithTag("MotherShip");
		motherShip = motherShipGameObject.GetComponent<MotherShip>();

		StartCoroutine(UpdateNumbers());
		
	}
	
	IEnumerator UpdateNumbers () {

		yield return new WaitForSeconds(0.2f);

		// Destroyed Unity objects test false, so a missing component skips that update while the
		// loop keeps running.
		if(numberSystem && motherShip) {

			numberSystem.UpdateNumbers(motherShip.EnergyInAverage());

		}

		StartCoroutine(UpdateNumbers());

	}
}
