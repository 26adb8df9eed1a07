/*
 * Runs a shield around a weapon: every energyDrawRate seconds it draws energy from the mothership,
 * heals by healthHealAmount when any was drawn, and shows the shield only while health is above
 * 10%, with alpha following the health ratio. Its size comes from the parent WeaponSystem's base
 * distance, so the object must be a child of one.
 */
using UnityEngine;
using System.Collections;

public class ShieldSystem : BaseSystem 
{
	public float energyDrawRate;
	public int energyDrawAmount;
	public int healthHealAmount;
	
	bool shieldActive = false;
	
	MotherShip motherShip;
	HealthAndDamage healthAndDamage;
	PackedSprite packedSprite;
	WeaponSystem parentWeaponSystem;
	
    void Start()
    {
		this.motherShip = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
		this.healthAndDamage = base.GetComponent<HealthAndDamage>();
		this.packedSprite = GetComponent<PackedSprite>();
		this.parentWeaponSystem = transform.parent.GetComponent<WeaponSystem>();
		transform.position = transform.position + new Vector3(0, 0, -2);
		this.SetShieldSize();
		this.StartCoroutine(ShieldCheck());
    }
	
	int EnergyDrawAmount()
	{
		if(ResearchSystem.GetResearch("Research_Tower_Shield") > 0)
		{
			// Shield research lowers the draw by 2.25 per level, truncated: 10 at level 3 gives 10
			// − 6.75 = 3.25, so 3.
			return (int)(this.energyDrawAmount - (ResearchSystem.GetResearch("Research_Tower_Shield") * 2.25f));
		}
		return this.energyDrawAmount;
	}
	
    IEnumerator ShieldCheck()
    {
		yield return new WaitForSeconds(this.energyDrawRate);
		if(this.isActive)
		{
			int energyDrawn = this.motherShip.GiveEnergy(this.EnergyDrawAmount());
			if(energyDrawn > 0)
			{
				this.healthAndDamage.IncreaseHealth(this.healthHealAmount);
			}
			if(this.healthAndDamage.HealthRatio() > 0.1f)
			{
				this.shieldActive = true;
			}
			else
			{
				this.shieldActive = false;
			}
			if(this.shieldActive)
			{
				Color newColor = new Color(1, 1, 1, this.healthAndDamage.HealthRatio());
				this.packedSprite.SetColor(newColor);
				this.EnableShield();
			}
			else
			{
				this.DisableShield();
			}
		}
		this.StartCoroutine(ShieldCheck());
    }
	
	void SetShieldSize()
	{
		this.systemDistance = this.parentWeaponSystem.systemDistance;
		
		// Example: distance 50, level 2 and modifiedDistance 10 give 70, a 140 by 105 sprite and a
		// collider radius of 35.
		this.packedSprite.SetSize(this.ModifiedDistance() * 2, (int)((this.ModifiedDistance() * 2) * 0.75f));
		
		(this.collider as SphereCollider).radius = (float)(this.ModifiedDistance() * 0.5);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "EnemyFire")
		{
			this.packedSprite.PlayAnim(0, 0);
		}
	}

	public void DisableShield()
	{
		this.renderer.enabled = false;
		this.collider.enabled = false;
	}

	public void EnableShield()
	{
		this.renderer.enabled = true;
		this.collider.enabled = true;
		// Resizing on each enable keeps the shield matched to level changes.
		this.SetShieldSize();
	}
}
