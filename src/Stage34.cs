/*
 * Scatters four copies of each of three artifact prefabs at random positions. After
 * resourceStealTime seconds it empties the mothership's stored energy. It fails the mission once
 * the mothership's health is at or below half its maximum. The mothership and its health component
 * are looked up once in Start, so Update depends on Start having run.
 */
using UnityEngine;
using System.Collections;

public class Stage34 : BaseStage {

	public GameObject artifact1;
	public GameObject artifact2;
	public GameObject artifact3;
	public float resourceStealTime;
	
	private GameObject mothership;
	private HealthAndDamage healthAndDamage;
	
	public override void Start ()
	{
		base.Start ();

		mothership = GameObject.FindGameObjectWithTag("MotherShip");
		healthAndDamage = mothership.GetComponent<HealthAndDamage> ();
		
		for (int i = 0; i < 4; i++) {
		
			// Random.Range with int arguments excludes the upper bound, so x and y run from -200
			// to 199; z is fixed at -5.
			Vector3 p = new Vector3(Random.Range (-200,200),Random.Range (-200,200), -5);
		
			Instantiate (artifact1, p, Quaternion.identity);
		} 
		
		for (int i = 0; i < 4; i++) {
		
			Vector3 p = new Vector3(Random.Range (-200,200),Random.Range (-200,200), -5);
		
			Instantiate (artifact2, p, Quaternion.identity);
		} 
		
		for (int i = 0; i < 4; i++) {
		
			Vector3 p = new Vector3(Random.Range (-200,200),Random.Range (-200,200), -5);
		
			Instantiate (artifact3, p, Quaternion.identity);
		}
		
		StartCoroutine (ResourceSteal ());
	}
	
	private IEnumerator ResourceSteal() {
	
		yield return new WaitForSeconds (resourceStealTime);
	
		mothership.GetComponent<EnergyGenerator>().energyStored = 0;
	}
	
	private void Update() {
	
		// This is checked every frame, so once the threshold is crossed MissionFailed is written
		// again on every later frame.
		if (healthAndDamage.health <= healthAndDamage.maxHealth/2) {
		
			gameStatus.gameStatus = GameStatus.MissionFailed;
		}
	}
}
