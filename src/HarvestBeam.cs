/*
 * Draws a line from this object to target for shootingTime seconds, then destroys itself. It goes
 * away at once if the target no longer exists.
 */
using UnityEngine;

public class HarvestBeam : TortavioBehaviour {
	public GameObject target;
	private float shootingTimer;
	public float shootingTime = 1.5f;
	
	void Update() {
		//destroy if target fades out
		if(!target) {
			Destroy(gameObject);
			return;
		}
		
		shootingTimer += Time.deltaTime;
		if(shootingTimer >= shootingTime) {
			// Destroy takes effect after this Update, so the line below is still updated once
			// more.
			Destroy(gameObject);
		}
		
		GetComponent<LineRenderer>().SetVertexCount(2);
		GetComponent<LineRenderer>().SetPosition(0, transform.position);
		GetComponent<LineRenderer>().SetPosition(1, target.transform.position);
	}
}
