/*
 * Collects energy and forwards it to the object tagged MotherShip. Each ModifiedRate tick adds
 * solar energy per research level, then, with a target in range, fires a harvest beam and takes
 * energy from its Resource if storage has room. Stored energy is only cleared when the mothership
 * accepts it. A separate 0.1-second timer feeds FireRatio for display.
 */
using UnityEngine;
using System.Collections;

public class HarvestSystem : BaseSystem 
{
	public GameObject target;
	public GameObject harvestBeamPrefab;
	public bool canFire = false;
	
	public int storeCapacity = 5000;
	public int storedEnergy = 0;
	public int harvestAmount = 200;
	public int solarEnergyAmount = 50;
	public float harvestRate= 5.0f;
	public int storeCapacityModifier = 1000;
	float harvestTimer = 0;
	
	MotherShip mothership;
	
	void Start()
	{
		this.mothership = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
		this.StartCoroutine(HarvestTick());
		this.StartCoroutine(HarvestTimer());
	}
	
	public override int ModifiedPower()
	{
		if(this.isFriendlyObject)
		{
			int modPower = base.ModifiedPower();
			if(ResearchSystem.GetResearch("Research_Tower_Harvest") > 0)
			{
				// Harvest research adds 25% per level, e.g. 200 at level 2 gives 200 + 100 = 300.
				return modPower + (int)(modPower * 0.25f * ResearchSystem.GetResearch("Research_Tower_Harvest"));
			}
			return modPower;
		}
		return base.ModifiedPower();
	}
	
    IEnumerator HarvestTick()
    {
		yield return new WaitForSeconds(this.ModifiedRate());
		
		if(ResearchSystem.GetResearch("Research_Tower_Solar") > 0)
		{
			this.storedEnergy += ResearchSystem.GetResearch("Research_Tower_Solar") * this.solarEnergyAmount;
			SendToMotherShip();
		}

		if(this.target && this.canFire)
		{
			float distance = Vector3.Distance(transform.position, this.target.transform.position);
			if(distance < this.ModifiedDistance())
			{
				// Restarts the fire-ratio counter at each harvest attempt, filled or not.
				this.harvestTimer = 0;
				// Example: capacity 5000, stored 4900 and power 200 skip the shot, but the stored
				// energy is still offered to the mothership.
				if(this.storedEnergy + this.ModifiedPower() <= this.StoreCapacityModifier())
				{
					ShootBeam();
					int energy = this.target.GetComponent<Resource>().TakeEnergy(this.ModifiedPower()); 
					this.storedEnergy += energy;
				}
				SendToMotherShip();
			}
			
		}

		this.StartCoroutine(HarvestTick());
    }
	
	IEnumerator HarvestTimer()
	{
		yield return new WaitForSeconds(0.1f);
		// The timer stops climbing once it reaches the rate, so FireRatio tops out near 1.
		if(this.harvestTimer < this.ModifiedRate()) {this.harvestTimer += 0.1f;}
		this.StartCoroutine(HarvestTimer());
	}
	
	void ShootBeam()
	{
		GameObject beamInstance = Instantiate(this.harvestBeamPrefab, transform.position, transform.rotation) as GameObject;
		beamInstance.GetComponent<HarvestBeam>().target = this.target;
		beamInstance.transform.parent = transform;
	}
	
	void SendToMotherShip()
	{
		bool energyReceived = this.mothership.ReceiveEnergy(this.storedEnergy);
		if(energyReceived)
		{
			this.storedEnergy = 0;
		}
	}
	
	public float FireRatio()
	{
		return this.harvestTimer / this.ModifiedRate();
	}
	
	public int StoreCapacityModifier()
	{
		// Example: 5000 + level 2 × 1000 = 7000.
		return this.storeCapacity + this.hasLevel.Level() * this.storeCapacityModifier;
	}
}
