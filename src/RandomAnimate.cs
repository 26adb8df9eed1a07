/*
 * Plays the sprite's first animation again after a fresh random 2–7 s wait each time, forever.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimate : MonoBehaviour {
	
	float animateDelay;
	PackedSprite packedSprite;
	
	void Start() {
		packedSprite = GetComponent<PackedSprite>();
		SetDelay();
		StartCoroutine(Animate());
	}
	
	void SetDelay() {
		// Random.Range with floats can return either end.
		animateDelay = Random.Range(2.0f, 7.0f);
	}
	
	IEnumerator Animate() {
		yield return new WaitForSeconds(animateDelay);
		
		packedSprite.PlayAnim(0, 0);
		
		SetDelay();
		StartCoroutine(Animate());
	}
}
