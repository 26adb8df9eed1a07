/*
 * Each StartRotate call flips the direction, then after rotationDelay turns the object 90° about
 * y: first -90, then +90, alternately. Each turn blends over about one second, and calls made
 * while a turn runs are ignored.
 */
using UnityEngine;
using System.Collections;

public class RotateOnY : MonoBehaviour {
	
	[HideInInspector]
	public bool isRotating;
	
	public float rotationDelay;
	
	int rotateDirection;
	
	Quaternion oldRotation;
	Quaternion newRotation;
	
	public void StartRotate() {
	
		if (isRotating)
			return;
	
		switch(rotateDirection) {
			case 0:
				rotateDirection = 1;
				break;
			case 1:
				rotateDirection = 0;
				break;
		}
		
		StartCoroutine(Rotate());
	}
	
	IEnumerator Rotate() {
		
		// Set before the delay, so calls during the wait are ignored too.
		isRotating = true;
		
		yield return new WaitForSeconds(rotationDelay);
		
		switch(rotateDirection) {
			
			case 0:
				oldRotation = transform.rotation;
				transform.Rotate (0, 90, 0);
				newRotation = transform.rotation;
				break;
			case 1:
				oldRotation = transform.rotation;
				transform.Rotate (0, -90, 0);
				newRotation = transform.rotation;
				break;
		}
		
		float t = 0;
		while (t <= 1) {
			transform.rotation = Quaternion.Slerp(oldRotation, newRotation, t);
			yield return null;
			t += Time.deltaTime;
		}
		
		// Snaps to the exact end, since the last blended step used a t of at most 1.
		transform.rotation = newRotation;
		
		isRotating = false;
		
	}
	
}
