/*
 * Turns a dial needle to show the mother ship's stored energy every 0.2 seconds. A full turn
 * stands for 1.25 times the stage's required jump energy, and the needle only ever moves forward.
 */
using UnityEngine;
using System.Collections;

public class MothershipEnergyNeedle : MonoBehaviour 
{
	public int rotationOffset;
	float energyMax;
	MotherShip motherShip;
	
	void Start () 
	{
		GameObject thisMotherShip = GameObject.FindGameObjectWithTag("MotherShip");
		motherShip = thisMotherShip.GetComponent<MotherShip>();
		
		WinConditions winConditions = GameObject.FindGameObjectWithTag("Stage").GetComponent<WinConditions>();
		// With a requirement of 1000, a full turn is 1250, so the requirement sits at 288 degrees.
		energyMax = winConditions.requiredJumpEnergy*1.25f;
		
		transform.Rotate(0, 0, rotationOffset);
		StartCoroutine(UpdateNeedle());
	}
	
	float lastRadius = 0;
	IEnumerator UpdateNeedle(){
		yield return new WaitForSeconds(0.2f);
		// Stored energy of 500 out of 1250 gives 144 degrees.
		float radiusEnergy = motherShip.StoredEnergy()*360/(energyMax);
		// Don't go down
		if(radiusEnergy > lastRadius){
			// The needle keeps its highest angle, so losing stored energy does not move it back.
			transform.eulerAngles = new Vector3(0, 0, -(radiusEnergy+rotationOffset));
			lastRadius = radiusEnergy;
		}
		StartCoroutine(UpdateNeedle());
	}
}
