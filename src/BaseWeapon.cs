/*
 * Shared state for pooled weapon objects: a damage value, optional damage-over-time parameters, a
 * cached target with its components, and an optional flare taken from the queue system. SpawnFlare
 * attaches a flare and DetachFlare returns it to the queue.
 */
using UnityEngine;

[System.Serializable]
public class WeaponDamageParams{
	[HideInInspector]
	public int damage;
	public int ticks;
	public float seconds;
}

public class BaseWeapon : TortavioQueueBehaviour {
	public bool isEnemyFire;
	
	public bool useWeaponFlare;
	
	public string weaponFlareType = string.Empty;
	
	[HideInInspector]
	public WeaponFlare flare;
	
	[HideInInspector]
	public GameObject target;
	[HideInInspector]
	public int damage;

	public bool doesDamageOverTime;	
	public WeaponDamageParams damageOverTime;
	
	[HideInInspector]
	public TortavioBehaviour targetTortavioBehaviour;
	[HideInInspector]
	public HealthAndDamage targetHealthAndDamage;

	
	
	
	public void SetDamage(int d) {
		// Writes the same value to both places, so direct hits and damage over time use one
		// figure.
		damageOverTime.damage = damage = d;
	}
	
	public virtual void SetTarget(GameObject t) {
		target = t;
		
		// A null target, or a missing component, leaves the previously cached components
		// unchanged.
		if(target) {
			if(target.GetComponent<TortavioBehaviour>()) {
				targetTortavioBehaviour = target.GetComponent<TortavioBehaviour>();
			}
			if(target.GetComponent<HealthAndDamage>()) {
				targetHealthAndDamage = target.GetComponent<HealthAndDamage>();
			}
		}
	}
	
	public void SpawnFlare() {
		// A flare is made only when flares are enabled, the EffectsQuality preference is 0 and
		// none is attached, so repeated calls do not stack flares.
		if(useWeaponFlare && PlayerPrefs.GetInt("EffectsQuality") == 0 && flare == null) {
			flare = queueSystem.Pop(weaponFlareType).GetComponent<WeaponFlare>();
			
			flare.target = gameObject;
			
			flare.isEnemyFire = isEnemyFire;
			flare.SetUp();
		}
	}
	
	public void DetachFlare() {
		if(flare != null) {
			flare.DestroyToQueue(false);
			// Clearing the field lets SpawnFlare attach a new flare later.
			flare = null;
		}
	}
}
