/*
 * After startSabotage seconds, collects every Tower-tagged object that exists at that moment. Each
 * one gets an independent random 3 to 8 second delay and then takes 100000 damage. Towers placed
 * after the search are left alone.
 */
using UnityEngine;
using System.Collections;

public class Stage14 : BaseStage {

	public float startSabotage;

	public override void Start ()
	{
		base.Start ();

		StartCoroutine(Sabotage ());
	}
	
	private IEnumerator Sabotage() {
		
		yield return new WaitForSeconds (startSabotage);
		
		GameObject[] towers = GameObject.FindGameObjectsWithTag ("Tower");
		
		foreach (GameObject t in towers) {
			
			StartCoroutine(BlowUp (t, Random.Range (3f, 8f)));
		}
	}
	
	private IEnumerator BlowUp(GameObject t, float time) {
		
		yield return new WaitForSeconds (time);
		
		t.GetComponent<HealthAndDamage>().ApplyDamage(100000);
	}
}
