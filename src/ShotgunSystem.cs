/*
 * Every ModifiedRate seconds, when active, allowed to fire and not EMPed, fires shotgunBursts
 * pooled projectiles spread evenly around a full circle; it stops rescheduling once the game is
 * over.
 */
using UnityEngine;
using System.Collections;

public class ShotgunSystem : BaseSystem 
{
	public string weaponPrefabType;
	public int weaponSpeed;
	public int shotgunBursts;
	[HideInInspector]	
	public bool canFire = false;
	
	void Start()
	{
		this.StartCoroutine(Fire());
	}
	
    IEnumerator Fire()
    {	
		yield return new WaitForSeconds(this.ModifiedRate());
		
		if(this.isActive && this.canFire && !this.isBeingEMPed)
		{
			FireProjectiles();
		}
		
		if(!this.gameStatus.IsGameOver())
		{
			this.StartCoroutine(Fire());
		}
    }
	
	GameObject InstantiateWeapon()
	{
		GameObject projectileObject = this.queueSystem.Pop(this.weaponPrefabType);
		projectileObject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 5.0f);
		return projectileObject;
	}
	
	void FireProjectiles()
	{
		// Example: 4 bursts give 90, 180, 270 and 360 degrees, so the first angle is one segment,
		// not 0.
		float angleSeg = 360.0f / this.shotgunBursts;
		float angleCheck = 0.0f;
		
		for(int i = 0; i < this.shotgunBursts; i++)
		{
			GameObject projectileObject = this.InstantiateWeapon();
			DumbFireProjectile projectile = projectileObject.GetComponent<DumbFireProjectile>();
			angleCheck += angleSeg;
			Quaternion q = Quaternion.identity;
			q.eulerAngles = new Vector3(0.0f, 0.0f, angleCheck);
			projectile.moveVector = q * Vector3.up * this.weaponSpeed;
			// Power is read per projectile, so an empower bonus goes only to the first one.
			projectile.SetDamage(this.ModifiedPower());
		}
	}
}
