/*
 * Turns a dial needle every 0.2 seconds to show the mother ship's health as a share of its
 * maximum, where a full turn is full health.
 */
using UnityEngine;
using System.Collections;

public class MothershipHealthNeedle : MonoBehaviour 
{
	public int rotationOffset;
	HealthAndDamage motherShipHealth;
	
	// Use this for initialization
	void Start () 
	{
		GameObject thisMotherShip = GameObject.FindGameObjectWithTag("MotherShip");
		motherShipHealth = thisMotherShip.GetComponent<HealthAndDamage>();
		
		transform.Rotate(0, 0, rotationOffset);
		StartCoroutine(UpdateNeedle());
	}
	
	/// <summary>
	/// Starting at 360, a full turn, lets the first reading below full health move the needle.
	/// </summary>
	float lastRadiusHealth = 360;
	IEnumerator UpdateNeedle(){
		yield return new WaitForSeconds(0.2f);
		// Health 75 of 100 gives 270 degrees.
		float radiusHealth = motherShipHealth.health*360/(motherShipHealth.maxHealth);
		// Don't go up
		if(radiusHealth < lastRadiusHealth){
			// Positive angle, unlike the energy needles, and only applied when lower than before,
			// so the needle only moves down.
			transform.eulerAngles = new Vector3(0, 0, radiusHealth+rotationOffset);
			lastRadiusHealth = radiusHealth;
		}
		StartCoroutine(UpdateNeedle());
	}
}
