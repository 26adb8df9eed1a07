/*
 * Harvest tower. Five times a second it gates its HarvestSystem with SystemChecks and aims it at
 * the closest Energy-tagged object. A slower loop switches the top sprite to a damaged frame once
 * health falls below half.
 */
using System.Collections;
using UnityEngine;

public class HarvestTower : BaseTower {
	private HarvestSystem harvestSystem;
	
	private FindClosestTarget findClosestTarget;
	
	protected override void Start() {
		base.Start();
		
		harvestSystem = GetComponent<HarvestSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		
		findClosestTarget.targetTag = "Energy";

		// Starts on the paused PlayAnim(0,1) frame. CheckDamage later swaps it for PlayAnim(0,0).
		packedSprite.PlayAnim(0,1);
		packedSprite.PauseAnim();

		StartCoroutine(HarvestTowerUpdate());
		StartCoroutine(CheckDamage());
	}
	
	private IEnumerator HarvestTowerUpdate() {
		yield return new WaitForSeconds(0.2f);
		
		
		if(!SystemChecks()) {
			harvestSystem.canFire = false;
		}
		else {
			harvestSystem.canFire = true;
			
		}
		
		
		// Unlike the weapon towers, the scan runs even when the system cannot fire, so a target is
		// ready once the checks pass.
		if(harvestSystem.target == null) {
			
			harvestSystem.target = findClosestTarget.Scan();
			
		}
		
		StartCoroutine(HarvestTowerUpdate());
	}
	
	
	private IEnumerator CheckDamage() {
		yield return new WaitForSeconds(0.5f);
		
		// The loop stops rescheduling after it switches the frame, so the change is one-way. For
		// example, a ratio of 0.49 ends the loop.
		if(healthAndDamage.HealthRatio() < 0.5f) {
			packedSprite.PlayAnim(0,0);
			packedSprite.PauseAnim();
		}
		else {
			StartCoroutine(CheckDamage());
		}
		
	}

	
}
