/*
 * A projectile moves in a straight line at moveVector per second. It damages an Enemy-tagged
 * collider it enters, explodes on Shield contact and blows up after despawnTime seconds. Some
 * shots, chosen by flakChance, instead burst into flak after a short random delay. Start and
 * OnReset run the same setup, so a reused copy gets a fresh timer and a fresh flak roll.
 */
using System.Collections;
using UnityEngine;

public class DumbFireProjectile : BaseWeapon {
	public string explosionPrefab;
	public string flakPrefab;
	
	private float spawnTime;
	
	public float despawnTime = 5;
	
	/// <summary>
	/// A value of 0 skips the roll. A value of 25 passes when Random.value * 100 is below 25, about
	/// a quarter of the time.
	/// </summary>
	public float flakChance; //percentage

	[HideInInspector]
	public Vector3 moveVector;
	
	void Start() {
		SetFlakChance();
		SetSpawnTime();
	}

	
	private void SetFlakChance() {
		if(flakChance == 0) { return; }
		
		if(Random.value * 100 < flakChance) {
			// The flak delay is drawn between 0.2 and 0.75 seconds.
			StartCoroutine(FlakDespawn(Random.Range(0.2f, 0.75f)));
		}
	}
	
	private IEnumerator FlakDespawn(float flakDespawnTime) {
		yield return new WaitForSeconds(flakDespawnTime);
		
		GameObject flak = queueSystem.Pop(flakPrefab);
		flak.transform.position = transform.position;
		
		DestroyToQueue(false);
	}
	
	void Update () {
		if(isActive) {
			//despawn after x seconds
			if(Time.time - spawnTime > despawnTime) {
				// For example, a projectile spawned at time 10 with despawnTime 5 blows up on the
				// first frame after time 15.
				BlowUp();
				DestroyToQueue(false);
			}
			
			// Translate moves in local space by default, so moveVector is applied relative to the
			// projectile's own rotation.
			transform.Translate(moveVector * Time.deltaTime);
		}
	}
	
	void SetSpawnTime() {
		spawnTime = Time.time;
	}


	void OnTriggerEnter(Collider other) {
		if(other.tag == "Enemy") {
			DoDamage(other.GetComponent<HealthAndDamage>());
		}
		else if(other.tag == "Shield") {
			BlowUp();
		}
	}
	
	void DoDamage(HealthAndDamage had) {
		// Exactly one of the two damage paths applies per hit.
		if(!doesDamageOverTime) {
			had.ApplyDamage(damage);
		}
		else {
			had.ApplyDamageOverTime(damageOverTime);
		}


		BlowUp();
	}
	
	public virtual void BlowUp() {
		GameObject exp = queueSystem.Pop(explosionPrefab);
		
		// Pop may return nothing, so the position is set only when an explosion object came back.
		if(exp) {
			exp.transform.position = transform.position;
		}
		
		DestroyToQueue(false);
	}
	
	/// <summary>
	/// Repeats the setup from Start, so a reset object restarts its despawn timer and rolls for
	/// flak again.
	/// </summary>
	void OnReset() {
		SetSpawnTime();
		SetFlakChance();
	}
}
