/*
 * Fires a solar flare at flarePosition every flareRate seconds without end. Half a second after
 * Start, it gives the mothership 20000 energy. It also scales the health of every
 * MotherShip-tagged object to 75%.
 */
using UnityEngine;
using System.Collections;

public class Stage22 : BaseStage {

	public GameObject solarFlare;
	public Vector3 flarePosition;
	public float flareRate = 5f;
	
	public override void Start ()
	{
		base.Start ();
		
		StartCoroutine(Settings());
		StartCoroutine(Flare ());
	}
	
	private IEnumerator Settings() {
	
		yield return new WaitForSeconds (0.5f);
		
		GameObject mothership = GameObject.FindGameObjectWithTag("MotherShip");		
		mothership.GetComponent<MotherShip>().ReceiveEnergy(20000);
		
		GameObject[] damagepoints = GameObject.FindGameObjectsWithTag("MotherShip");
		foreach(GameObject d in damagepoints){
		
			int health = d.GetComponent<HealthAndDamage>().health;
			// The cast truncates: with 401 health, 401*0.75 = 300.75 becomes 300.
			d.GetComponent<HealthAndDamage>().health = (int)(health*0.75f);
		}
	}
	
	private IEnumerator Flare() {
	
		yield return new WaitForSeconds (flareRate);
		
		GameObject flare = Instantiate (solarFlare) as GameObject;
		flare.transform.position = flarePosition;
		
		StartCoroutine (Flare ());
	}
}
