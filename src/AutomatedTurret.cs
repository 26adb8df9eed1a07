/*
 * Keeps a turret's weapon aimed at the closest object found by FindClosestTarget. It looks for a
 * new target each frame the turret has none, and every 0.1 s from a self-restarting coroutine, but
 * only while the weapon's target is null. Every 20–40 s the weapon's target is dropped so the next
 * scan picks a fresh closest one.
 */
using UnityEngine;
using System.Collections;

public class AutomatedTurret : TortavioBehaviour {
    private GameObject target;    
    
	private WeaponSystem weaponSystem;
	private FindClosestTarget findClosestTarget;
	
	void Start () {
		weaponSystem = GetComponent<WeaponSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		
		// Adds a random offset in [0, 1] to the rate, so turrets built together get differing
		// rates.
		weaponSystem.systemRate += Random.value;
		weaponSystem.canFire = true;
		
		// Modify Power, based on Science
		weaponSystem.modifiedPower = weaponSystem.modifiedPower + (ResearchSystem.GetResearch("Research_MotherShip_Turrets") * 0.05f);
		
		StartCoroutine(TargetScan());
		StartCoroutine(RandomTargetClear());
	}
    
	void Update() {
		if (isActive && !target) {
			Scan();
		}
	}
    
	void Scan() {
		if(weaponSystem.target == null) {
			target = findClosestTarget.Scan();
			weaponSystem.target = target;
		}
	}
	
	IEnumerator TargetScan() {
		yield return new WaitForSeconds(0.1f);
		Scan();
		StartCoroutine(TargetScan());
	}
	
	IEnumerator RandomTargetClear() {
		yield return new WaitForSeconds(Random.Range(20.0f, 40.0f));
		weaponSystem.target = null;
		StartCoroutine(RandomTargetClear());
	}
}
