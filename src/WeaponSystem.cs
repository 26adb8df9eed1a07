/*
 * Fires a tower or ship weapon. Every ModifiedRate seconds, when active, allowed to fire, not
 * EMPed and holding a target, it fires by weaponSystemType if the target is within
 * ModifiedDistance and otherwise drops the target. Friendly towers get research bonuses to power,
 * range and rate according to their tower flag; other objects use the base values. Projectiles
 * come from queueSystem by weaponPrefabType, while laser beams are instantiated from
 * laserBeamPrefab.
 */
using UnityEngine;
using System.Collections;

public class WeaponSystem : BaseSystem 
{
	public bool isVulcanTower;
	public bool isMissileTower;
	public bool isLaserTower;
	public bool isMatterTower;
	public bool isPlasmaTower;
	
	[HideInInspector]
	public GameObject target;
	public GameObject laserBeamPrefab;
	public string weaponSystemType;
	public string weaponPrefabType;
	public int weaponSpeed;
	
	[HideInInspector]	
	public bool canFire = false;
	
	public override int ModifiedPower()
	{
		if(this.isFriendlyObject)
		{
			int modPower = base.ModifiedPower();
			// Flags are checked in order, so a tower marked both missile and laser gets only the
			// missile bonus.
			if(this.isMissileTower)
			{
				if(ResearchSystem.GetResearch("Research_Tower_Missile") > 0)
				{
					// Example: power 40 at research level 2 gives 40 + 20 = 60.
					return modPower + (int)(modPower * 0.25f * ResearchSystem.GetResearch("Research_Tower_Missile"));
				}
				return modPower;	
			}
			if(this.isLaserTower)
			{
				if(ResearchSystem.GetResearch("Research_Tower_Laser") > 0)
				{
					return modPower + (int)(modPower * 0.25f * ResearchSystem.GetResearch("Research_Tower_Laser"));
				}
				return modPower;	
			}
			// Other tower types use the base power, read once so an empower bonus is kept.
			return modPower;
		}
		return base.ModifiedPower();
	}
	
	public override float ModifiedDistance()
	{
		if(this.isFriendlyObject)
		{
			float modDist = base.ModifiedDistance();
			if(this.isVulcanTower)
			{
				if(ResearchSystem.GetResearch("Research_Tower_Vulcan") > 0)
				{
					// Vulcan research adds 25% range per level: 100 at level 1 gives 125.
					return modDist + (modDist * 0.25f * ResearchSystem.GetResearch("Research_Tower_Vulcan"));
				}
				return modDist;	
			}
			if(this.isPlasmaTower)
			{
				if(ResearchSystem.GetResearch("Research_Tower_Plasma") > 0)
				{
					// Plasma research multiplies range by its level: 100 at level 3 gives 300.
					return modDist * ResearchSystem.GetResearch("Research_Tower_Plasma");
				}
				return modDist;	
			}
			return base.ModifiedDistance();
		}
		return base.ModifiedDistance();
	}
	
	public override float ModifiedRate()
	{
		if(this.isFriendlyObject)
		{
			float modRate = base.ModifiedRate();
			if(this.isMissileTower)
			{
				if(ResearchSystem.GetResearch("Research_Tower_Missile") > 0)
				{
					// Missile and laser research divide the interval by the research level, so
					// levels above 1 shorten it.
					return modRate / ResearchSystem.GetResearch("Research_Tower_Missile");
				}
				return modRate;	
			}
			if(this.isLaserTower)
			{
				if(ResearchSystem.GetResearch("Research_Tower_Laser") > 0)
				{
					return modRate / ResearchSystem.GetResearch("Research_Tower_Laser");
				}
				return modRate;	
			}
			return base.ModifiedRate();
		}
		return base.ModifiedRate();
	}
	
	void Start()
	{
		this.StartCoroutine(Fire());
	}
	
    IEnumerator Fire()
    {	
		yield return new WaitForSeconds(this.ModifiedRate());
		if(this.isActive && this.canFire && !this.isBeingEMPed && this.target)
		{
			float dist = Vector3.Distance(transform.position, this.target.transform.position);
			if(dist < this.ModifiedDistance())
			{
				switch(this.weaponSystemType)
				{
					case "Vulcan":
						// A Vulcan burst is four shots 0.1 seconds apart inside this coroutine, so
						// the next wait begins after the burst; unlisted types fire nothing.
						for(int i = 0; i < 4; i++)
						{
							FireProjectile();
							yield return new WaitForSeconds(0.1f);
						}
						break;
					case "Projectile":
						FireProjectile();
						break;
					case "Rocket":
						FireProjectile();
						break;
					case "Laser":
						FireBeam();
						break;
					case "Plasma":
						FireProjectile();
						break;
					case "Emp":
						FireProjectile();
						break;
				}	
			}
			else
			{
				// Clearing an out-of-range target leaves picking a new one to whatever sets
				// target.
				this.target = null;
			}
		}

		// Once the game is over the loop is not rescheduled, and the weapon stays silent.
		if(!this.gameStatus.IsGameOver())
		{
			this.StartCoroutine(Fire());
		}
    }
	
	GameObject InstantiateWeapon()
	{
		Vector3 vecPos = this.transform.position;
		// Projectiles and beams are placed at z 0, whatever the tower's depth.
		vecPos.z = 0.0f;
		GameObject projectileObject = this.queueSystem.Pop(this.weaponPrefabType);
		projectileObject.transform.position = vecPos;
		return projectileObject;
	}
	
	void FireProjectile()
	{
		GameObject projectileObject = InstantiateWeapon();
		projectileObject.transform.rotation = Quaternion.LookRotation(transform.forward);
		Projectile projectile = projectileObject.GetComponent<Projectile>();
		projectile.SetTarget(this.target);
		// Power is read per shot, so an empower bonus reaches only the first shot of a Vulcan
		// burst.
		projectile.SetDamage(this.ModifiedPower());
		projectile.speed = this.weaponSpeed;
	}
	
	void FireBeam()
	{
		Vector3 vecPos = this.transform.position;
		vecPos.z = 0.0f;
		GameObject beamInstance = (GameObject)Instantiate(this.laserBeamPrefab);
		beamInstance.transform.position = vecPos;
		LaserBeam beam = beamInstance.GetComponent<LaserBeam>();
		beam.SetTarget(this.target);
		beam.SetDamage(this.ModifiedPower());
	}
}
