/*
 * Base for towers with a single WeaponSystem. Five times a second it enables or disables firing
 * from SystemChecks, and when the checks pass and no target is held, it picks the closest
 * Enemy-tagged object.
 */
using System.Collections;
using UnityEngine;

public class BaseWeaponSystemTower : BaseTower {
	[HideInInspector]
	public WeaponSystem weaponSystem;
	
	[HideInInspector]
	public FindClosestTarget findClosestTarget;
	
	protected override void Start() {
		base.Start();
		
		weaponSystem = GetComponent<WeaponSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		
		findClosestTarget.targetTag = "Enemy";
		
		StartCoroutine(TowerUpdate());
	}
	
	private IEnumerator TowerUpdate() {
		// Each pass waits 0.2 s, then starts a new copy, so the loop runs for the tower's whole
		// life.
		yield return new WaitForSeconds(0.2f);
		
		if(!SystemChecks()) {
			weaponSystem.canFire = false;
		}
		else {
			weaponSystem.canFire = true;
			
			
			// A held target is kept. A new scan happens only after the current target is gone.
			if(weaponSystem.target == null) {
				
				weaponSystem.target = findClosestTarget.Scan();
				
			}
		}
		
		StartCoroutine(TowerUpdate());
	}
}
