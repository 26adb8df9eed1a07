/*
 * Tower whose combat mode fires a WeaponSystem at enemies and whose other mode aims an
 * EmpowerSystem at towers. Both modes share one FindClosestTarget. Every 0.2 s pass therefore
 * re-sets the target tag, the rotation component's source system and which of the two systems may
 * fire.
 */
using System.Collections;
using UnityEngine;

public class MatterTower : BaseTower {
	private WeaponSystem weaponSystem;
	
	private EmpowerSystem empowerSystem;
	
	private FindClosestTarget findClosestTarget;
	
	private SetPackedSpriteFrameRotation setPackedSpriteFrameRotation;
	
	protected override void Start() {
		base.Start();
		
		weaponSystem = GetComponent<WeaponSystem>();
		empowerSystem = GetComponent<EmpowerSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		
		// The rotation component comes from a child named exactly "Matter(Clone)", the name Unity
		// gives an instance of a prefab called Matter.
		foreach(Transform child in transform) {
			if(child.name == "Matter(Clone)") {
				setPackedSpriteFrameRotation = child.GetComponent<SetPackedSpriteFrameRotation>();
			}
		}


		StartCoroutine(TowerUpdate());
	}
	
	private IEnumerator TowerUpdate() {
		yield return new WaitForSeconds(0.2f);
		
		// When the checks fail, only the current mode's system is stopped.
		if(!SystemChecks()) {
			if(combatMode) {
				weaponSystem.canFire = false;
			}
			else {
				empowerSystem.canFire = false;
			}
		}
		else if(combatMode) {
			
			setPackedSpriteFrameRotation.useWeaponTarget = true;
			setPackedSpriteFrameRotation.useEmpowerTarget = false;
			setPackedSpriteFrameRotation.SetSystem();
			
			// The tag must be set before Scan because the other mode switches it to Tower.
			findClosestTarget.targetTag = "Enemy";
			
			weaponSystem.canFire = true;
			empowerSystem.canFire = false;
			
			
			// An enemy target is kept until it is gone.
			if(weaponSystem.target == null) {
				
				weaponSystem.target = findClosestTarget.Scan();
				
			}
			
		}
		else {
			
			setPackedSpriteFrameRotation.useWeaponTarget = false;
			setPackedSpriteFrameRotation.useEmpowerTarget = true;
			setPackedSpriteFrameRotation.SetSystem();
			
			findClosestTarget.targetTag = "Tower";
			
			empowerSystem.canFire = true;
			weaponSystem.canFire = false;
			
			// The closest tower is rescanned on every pass, so the empower target follows
			// whichever tower is nearest.
			empowerSystem.target = findClosestTarget.Scan();
			
		}
		
		StartCoroutine(TowerUpdate());
	}
}
