/*
 * Every 0.5 s, reads the parent object's health ratio and shows the matching frame, 0 to 9, of
 * this sprite's first animation, paused so it stays still. Updates are skipped while isActive is
 * false, but the coroutine still reschedules itself.
 */
using UnityEngine;
using System.Collections;

public class EnemyHealthBar : TortavioBehaviour {
	
	HealthAndDamage parentHealthAndDamage;
	PackedSprite packedSprite;
	
	void Start() {
		// Expects a HealthAndDamage on the parent, so the bar must be a child of the object it
		// reports on.
		parentHealthAndDamage = transform.parent.GetComponent<HealthAndDamage>();
		packedSprite = GetComponent<PackedSprite>();
		
		StartCoroutine(UpdateHealthBar());
	}
	
	IEnumerator UpdateHealthBar() {
		yield return new WaitForSeconds(0.5f);
		
		if(isActive) {
			float healthRatio = parentHealthAndDamage.HealthRatio();
			
			// Frame 9 is full health; each lower tenth goes down one frame, so 0.85 shows frame 7,
			// and 0.2 or below shows frame 0.
			if (healthRatio == 1.0f) {
				packedSprite.PlayAnim(0, 9);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.9) {
				packedSprite.PlayAnim(0, 8);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.8) {
				packedSprite.PlayAnim(0, 7);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.7) {
				packedSprite.PlayAnim(0, 6);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.6) {
				packedSprite.PlayAnim(0, 5);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.5) {
				packedSprite.PlayAnim(0, 4);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.4) {
				packedSprite.PlayAnim(0, 3);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.3) {
				packedSprite.PlayAnim(0, 2);
				packedSprite.PauseAnim();
			} else if (healthRatio > 0.2) {
				packedSprite.PlayAnim(0, 1);
				packedSprite.PauseAnim();
			} else {
				packedSprite.PlayAnim(0, 0);
				packedSprite.PauseAnim();
			}
		}
		
		// Starts a fresh copy of itself, so the poll repeats for the object's lifetime.
		StartCoroutine(UpdateHealthBar());
	
	}
}
