/*
 * Every ModifiedRate seconds, while active and allowed to fire, spawns an empower beam at a target
 * within ModifiedDistance; the tick reschedules itself without end, and target and canFire are set
 * from outside.
 */
using UnityEngine;
using System.Collections;

public class EmpowerSystem : BaseSystem 
{
	[HideInInspector]
	public GameObject target;
	public GameObject empowerBeamPrefab;
	[HideInInspector]	
	public bool canFire = false;
	
	void Start()
	{
		this.StartCoroutine(EmpowerSystemTick());
	}

	public override int ModifiedPower()
	{
		int modPower = base.ModifiedPower();
		if(ResearchSystem.GetResearch("Research_Tower_Recharge") > 0)
		{
			// Recharge research multiplies power by its level, e.g. base 10 at level 3 gives 30.
			return modPower * ResearchSystem.GetResearch("Research_Tower_Recharge");
		}
		return modPower;
	}
	
    IEnumerator EmpowerSystemTick()
    {
		yield return new WaitForSeconds(this.ModifiedRate());
		
		if(this.isActive && this.canFire)
		{
			if(this.target)
			{
				float dist = Vector3.Distance(transform.position, this.target.transform.position);
				if(dist < this.ModifiedDistance())
				{
					ShootBeam();
				}
			}	
		}
		
		this.StartCoroutine(EmpowerSystemTick());
    }
	
	void ShootBeam()
	{
		GameObject beamInstance = Instantiate(this.empowerBeamPrefab, transform.position, transform.rotation) as GameObject;
		// ModifiedPower is read here, so any pending empower bonus goes into this beam and is
		// cleared.
		beamInstance.GetComponent<EmpowerBeam>().transform.parent = this.transform;
		beamInstance.GetComponent<EmpowerBeam>().target = this.target;
		beamInstance.GetComponent<EmpowerBeam>().empower = this.ModifiedPower();
	}
}
