/*
 * After startSabotage seconds, finds every Tower-tagged object present at that moment. Each one
 * gets its own random 3 to 8 second fuse and then takes 100000 damage. Towers built after the
 * search are not touched.
 */
using UnityEngine;
using System.Collections;

public class Stage12 : BaseStage {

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
