/*
 * Sets a fixed marker once in Start at the angle of the stage's required jump energy.
 */
using UnityEngine;

public class MothershipEnergyTargetGlowNeedle : MonoBehaviour 
{
	public int rotationOffset;
	float energyMax;
	WinConditions winConditions;
	
	void Start () 
	{
		winConditions = GameObject.FindGameObjectWithTag("Stage").GetComponent<WinConditions>();
		
		energyMax = winConditions.requiredJumpEnergy*1.25f;
		
		// Since energyMax is 1.25 times the requirement, this is always 360 / 1.25 = 288 degrees,
		// the mark the stored energy needle reaches at the target.
		float radiusEnergy = winConditions.requiredJumpEnergy*360/(energyMax);
		transform.eulerAngles = new Vector3(0, 0, -(radiusEnergy+rotationOffset));
	}
}
