/*
 * Repair tower that every 0.2 s enables its RepairSystem only while SystemChecks pass. It does no
 * targeting of its own.
 */
using System.Collections;
using UnityEngine;

public class RepairTower : BaseTower {
	
	protected override void Start() {
		base.Start();
		
		StartCoroutine(RepairTowerUpdate());
	}
	
	private IEnumerator RepairTowerUpdate() {
		yield return new WaitForSeconds(0.2f);
		
		if(!SystemChecks()) {
			// The component is looked up on each pass rather than cached.
			GetComponent<RepairSystem>().canFire = false;
		}
		else {
			GetComponent<RepairSystem>().canFire = true;			
		}
		
		
		StartCoroutine(RepairTowerUpdate());
	}
}
