/*
 * A short-lived beam draws a line from its own object to a target. Once shootingTime seconds have
 * passed, it sends that target back to its queue and removes itself. SetTarget must run before the
 * first Update, because Update reads the cached queue component on every frame.
 */
using UnityEngine;

public class AmsBeam : TortavioBehaviour {
	private GameObject target;
	private TortavioQueueBehaviour targetTortavioQueueBehaviour;
	private float shootingTimer;
	public float shootingTime = 1.5f;

	public void SetTarget(GameObject t) {
		target = t;
		// Assumes the target has an TortavioQueueBehaviour; Update reads it every frame.
		targetTortavioQueueBehaviour = target.GetComponent<TortavioQueueBehaviour>();
	}
	
	void Update() {
		//destroy if target fades out
		if(!targetTortavioQueueBehaviour.isActive) {
			Destroy(gameObject);
		}
		else {
			// Accumulates frame time. With the default 1.5 s at 60 fps, the target is returned
			// after about 90 frames.
			shootingTimer += Time.deltaTime;
			if(shootingTimer >= shootingTime) {
				if(targetTortavioQueueBehaviour.isActive) {
					targetTortavioQueueBehaviour.DestroyToQueue(false);
				}
				Destroy(gameObject);
			}
			else {
				// Both ends are refreshed every frame so the line stays attached while either
				// object moves.
				GetComponent<LineRenderer>().SetVertexCount(2);
				GetComponent<LineRenderer>().SetPosition(0, transform.position);
				GetComponent<LineRenderer>().SetPosition(1, target.transform.position);
			}
		}
	}
}
