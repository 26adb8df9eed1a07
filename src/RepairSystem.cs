/*
 * Every ModifiedRate seconds, while active and allowed to fire, picks the closest repair target
 * through FindClosestRepairTarget and sends a repair beam carrying ModifiedPower if that target is
 * within ModifiedDistance. The tick reschedules itself without end.
 */
using UnityEngine;
using System.Collections;

public class RepairSystem : BaseSystem 
{
	[HideInInspector]
	public GameObject target;
	public GameObject repairBeamPrefab;
	[HideInInspector]	
	public bool canFire = false;
	
	void Start()
	{
		this.StartCoroutine(RepairSystemTick());
	}
	
	public override int ModifiedPower()
	{
		int modPower = base.ModifiedPower();
		if(ResearchSystem.GetResearch("Research_Tower_Repair") > 0)
		{
			// Repair research multiplies power by its level, e.g. 20 at level 3 gives 60.
			return modPower * ResearchSystem.GetResearch("Research_Tower_Repair");
		}
		return modPower;
	}
	
    IEnumerator RepairSystemTick()
    {
		yield return new WaitForSeconds(this.ModifiedRate());
		
		if(this.isActive && this.canFire)
		{
			this.target = base.GetComponent<FindClosestRepairTarget>().Scan();
			if(this.target)
			{
				// When HealthDifference equals maxHealth, a second Scan replaces the target before
				// the range check.
				if(this.target.GetComponent<HealthAndDamage>().HealthDifference() == this.target.GetComponent<HealthAndDamage>().maxHealth)
				{
					this.target = base.GetComponent<FindClosestRepairTarget>().Scan();
				}
				float dist = Vector3.Distance(transform.position, this.target.transform.position);
				if(dist < this.ModifiedDistance())
				{
					ShootBeam();
				}
			}
		}
		
		this.StartCoroutine(RepairSystemTick());
    }
	
	void ShootBeam()
	{
		GameObject beamInstance = Instantiate(this.repairBeamPrefab, transform.position, transform.rotation) as GameObject;
		beamInstance.GetComponent<RepairBeam>().transform.parent = this.transform;
		beamInstance.GetComponent<RepairBeam>().target = this.target;
		// Power is read per beam, so a pending empower bonus goes into this one.
		beamInstance.GetComponent<RepairBeam>().repair = this.ModifiedPower();
	}
}
