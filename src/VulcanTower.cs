/*
 * Vulcan tower whose combat mode fires a WeaponSystem at the closest enemy and whose other mode
 * uses a ShotgunSystem. Each 0.2 s pass enables only the current mode's system while SystemChecks
 * pass, and disables that system when they fail.
 */
using System.Collections;
using UnityEngine;

public class VulcanTower : BaseTower {
	private WeaponSystem weaponSystem;
	
	private ShotgunSystem shotgunSystem;
	
	private FindClosestTarget findClosestTarget;

	protected override void Start() {
		base.Start();
		
		weaponSystem = GetComponent<WeaponSystem>();
		shotgunSystem = GetComponent<ShotgunSystem>();
		
		findClosestTarget = GetComponent<FindClosestTarget>();

		findClosestTarget.targetTag = "Enemy";

		StartCoroutine(TowerUpdate());
	}

	private IEnumerator TowerUpdate() {
		yield return new WaitForSeconds(0.2f);
		
		if(!SystemChecks()) {
			if(combatMode) {
				weaponSystem.canFire = false;
			}
			else {
				shotgunSystem.canFire = false;
			}
		}
		else if(combatMode) {
			
			weaponSystem.canFire = true;
			
			// Scan runs only when no target is held, so a locked enemy stays targeted until it is
			// gone.
			if(weaponSystem.target == null) {
				
				weaponSystem.target = findClosestTarget.Scan();
				
			}
			
			shotgunSystem.canFire = false;
		}
		else {
			shotgunSystem.canFire = true;
			weaponSystem.canFire = false;
		}	
		
		StartCoroutine(TowerUpdate());
	}
}
