/*
 * Drives a friendly ship that hunts objects tagged Enemy. Each frame it has no target, and every
 * 0.1 s, it takes the closest one, but it only hands that target to weapon and engine within
 * engageRange. The weapon target is dropped every 5–10 s so a fresh one is picked.
 */
using UnityEngine;
using System.Collections;

public class FriendlyShip : TortavioQueueBehaviour {

	public string		shipType;
	public int			zLayer;
	
	public float engageRange = 300;
	
	GameObject				target;
	WeaponSystem			weaponSystem;
	FindClosestTarget		findClosestTarget;
	EngineSystem			engineSystem;

	void Start () {
		
		weaponSystem = GetComponent<WeaponSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		engineSystem = GetComponent<EngineSystem>();
		
		findClosestTarget.targetTag = "Enemy";
		
		weaponSystem.canFire = true;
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
			
			// An out-of-range target still stays in the field, so Update stops scanning while
			// TargetScan keeps retrying.
			if (target != null && Vector3.Distance(transform.position, target.transform.position) <= engageRange) {
				weaponSystem.target = target;
				engineSystem.SetTarget(target);
			}
		}
	}
	
	IEnumerator TargetScan() {
		yield return new WaitForSeconds(0.1f);
		Scan();
		StartCoroutine(TargetScan());
	}
	
	IEnumerator RandomTargetClear() {
		yield return new WaitForSeconds(Random.Range(5.0f, 10.0f));
		weaponSystem.target = null;
		StartCoroutine(RandomTargetClear());
	}
	
	public void ApplyEMP(float delayTime) {
		weaponSystem.ApplyEMP(delayTime);
		engineSystem.ApplyEMP(delayTime);
	}
	
	void OnDestroyToQueue() {
		weaponSystem.canFire = false;
	}
	
	public void OnReset() {
		target = null;
		weaponSystem.canFire = true;
	}
}
