/*
 * Places a pointer on a circle of radius stopRadius around the camera's position at wake, on the
 * side facing its target, and turns it toward the target. It returns itself to the queue once the
 * target is gone or lies within stopRadius + 20 of that center.
 */
using UnityEngine;

public class EnemyPointer : TortavioQueueBehaviour {
	
	public GameObject target;
	
	public float stopRadius = 50;
	
	Vector3 center;
	
	override protected void Awake() {
		base.Awake();
		
		// The center is captured once here, so later camera moves do not shift it.
		center = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
		transform.position = center;
	}
	
	void Start() {
		Vector3 heading = Heading();
		
		float angle = Vector3.Angle(heading, Vector3.up);
		
		// Vector3.Angle is unsigned, so the sign of x picks which way to turn about the z axis.
		if(heading.x >= 0) {
			transform.Rotate(Vector3.forward, angle);
		} else {
			transform.Rotate(-Vector3.forward, angle);
		}
	}
	
	void Update () {
		if(isActive)  {
		
			if (!target) {
				DestroyToQueue(false);
				return;
			}
		
			Vector3 toTarget = Heading();
			transform.position = center + toTarget;
			
			AimAtTarget(toTarget);
			
			float distance = Vector3.Distance(center, target.transform.position);
			
			if(distance < stopRadius + 20) {
				DestroyToQueue(false);
			}
		}
	}
	
	public void SetTarget(GameObject t) {
		target = t;
	}
	
	Vector3 Heading() {
		if (target) {
			return ((target.transform.position - center).normalized * stopRadius);
		} else {
			return Vector3.zero;
		}
	}
	
	void AimAtTarget(Vector3 heading) {
		heading.z = transform.position.z;
		
		Quaternion oldRotation = transform.rotation;
		Quaternion newRotation = Quaternion.LookRotation(heading, transform.up);
		Quaternion lerpRotation = Quaternion.Slerp(oldRotation, newRotation, 0.1f);
		
		transform.eulerAngles = new Vector3(oldRotation.eulerAngles.x, oldRotation.eulerAngles.y, lerpRotation.eulerAngles.z);
	}
	
	public void OnDestroyToQueue() {
		transform.parent = null;
		target = null;
	}
}
