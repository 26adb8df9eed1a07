/*
 * Turns a dial needle once a second to show the mother ship's average energy intake, smoothed
 * against the previous reading.
 */
using UnityEngine;
using System.Collections;

public class MothershipEnergyInNeedle : MonoBehaviour 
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
		// A full turn stands for energyMax: with energyMax 100 and an average of 50, the angle is
		// 180.
		float radiusEnergy = motherShip.EnergyInAverage()*360/(energyMax);
		// Averages with the last angle: starting from 0, steady readings of 180 give 90, then 135,
		// then 157.5, and so on.
		radiusEnergy = (lastRadius+radiusEnergy)*0.5f;
		lastRadius = radiusEnergy;
		
		// Sets the absolute angle, so the offset is added here again and the negative sign turns
		// the needle clockwise.
		transform.eulerAngles = new Vector3(0, 0, -(radiusEnergy+rotationOffset));
		
		StartCoroutine(UpdateNeedle());
	}
}
