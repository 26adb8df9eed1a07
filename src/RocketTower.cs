/*
 * Rocket tower whose combat mode fires a WeaponSystem at the closest enemy and whose other mode
 * runs an AntiMissileSystem instead. Each 0.2 s pass first copies the weapon range to the
 * anti-missile system. It then enables the current mode's system and disables the other.
 */
using System.Collections;
using UnityEngine;

public class RocketTower : BaseTower {
	private WeaponSystem weaponSystem;
	
	private FindClosestTarget findClosestTarget;
	
	private AntiMissileSystem antiMissileSystem;
	
	
	protected override void Start() {
		base.Start();
		
		weaponSystem = GetComponent<WeaponSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		
		antiMissileSystem = GetComponent<AntiMissileSystem>();

		findClosestTarget.targetTag = "Enemy";

		StartCoroutine(TowerUpdate());
	}
	
	private IEnumerator TowerUpdate() {
		yield return new WaitForSeconds(0.2f);
		
		// The range is copied before the checks, so the anti-missile range follows the weapon
		// range even while the tower is unpowered or busy.
		antiMissileSystem.systemDistance = weaponSystem.systemDistance;
		
		
		// When the checks fail, only the current mode's system is disabled.
		if(!SystemChecks()) {
			if(combatMode) {
				weaponSystem.canFire = false;
			}
			else {
				antiMissileSystem.canFire = false;
			}

		}
		else if(combatMode){
			
			weaponSystem.canFire = true;
			antiMissileSystem.canFire = false;
			
			
			if(weaponSystem.target == null) {
				
				weaponSystem.target = findClosestTarget.Scan();
				
			}
		}
		else {
			antiMissileSystem.canFire = true;
			weaponSystem.canFire = false;
		}
		
		StartCoroutine(TowerUpdate());
	}
}
