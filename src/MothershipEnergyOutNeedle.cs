/*
 * Turns a dial needle once a second to show the mother ship's average energy output, smoothed
 * against the previous reading.
 */
using UnityEngine;
using System.Collections;

public class MothershipEnergyOutNeedle : MonoBehaviour 
{
	public int rotationOffset;
	public float energyMax;
	MotherShip motherShip;
	
	float lastRadius = 0;
	void Start () 
	{
		GameObject thisMotherShip = GameObject.FindGameObjectWithTag("MotherShip");
		motherShip = thisMotherShip.GetComponent<MotherShip>();
		
		transform.Rotate(0, 0, rotationOffset);
		StartCoroutine(UpdateNeedle());
	}
	
	IEnumerator UpdateNeedle(){
		yield return new WaitForSeconds(1);
		// With energyMax 200 and an average of 100, this is 180 degrees before smoothing.
		float radiusEnergy = motherShip.EnergyOutAverage()*360/(energyMax);
		// Half the old angle plus half the new one: from 0, readings of 180 give 90, then 135.
		radiusEnergy = (lastRadius+radiusEnergy)*0.5f;
		lastRadius = radiusEnergy;
		
		transform.eulerAngles = new Vector3(0, 0, -(radiusEnergy+rotationOffset));
		
		StartCoroutine(UpdateNeedle());
	}
}
