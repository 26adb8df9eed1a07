/*
 * A pooled homing projectile. Start, and OnReset when the projectile comes back from the queue,
 * record the spawn time and roll for flak. Each active frame it moves toward its target at speed
 * units per second. Within a randomly drawn 5 to 10 units, it applies damage and swaps itself for
 * a pooled explosion. It returns to the queue without doing damage if the target vanishes or goes
 * inactive, or once it has been alive for 5 seconds. Enemy fire that enters a Shield-tagged
 * trigger switches its target to the shield, damages it and leaves a shield-hit effect.
 */
using UnityEngine;
using System.Collections;

public class Projectile : BaseWeapon {

	private float despawnTime = 5f;
	private float spawnTime;
	private FaceTarget faceTarget;

	public string explosionPrefab;
	public string flakPrefab;
	public string shieldHitPrefab = "ShieldHit";
	public float flakChance;

	[HideInInspector] public int speed;

	private void Start() {
	
		if (GetComponent<FaceTarget>()) {
		
			faceTarget = GetComponent<FaceTarget>();

		}			
			
		SetFlakChance ();
		SetSpawnTime ();
	}

	private void SetFlakChance() {
	
		if(flakChance == 0){
		
			return;
		}
		
		// flakChance is a percentage: with 30, Random.value*100 falls below 30 about 30% of the
		// time, and the shot then bursts into flak 0.2 to 0.75 seconds later.
		if (Random.value*100 < flakChance) {
		
			StartCoroutine(FlakDespawn (Random.Range (0.2f, 0.75f)));
		}
	}

	private IEnumerator FlakDespawn(float flakDespawnTime) {
	
		yield return new WaitForSeconds (flakDespawnTime);
		
		GameObject flak = queueSystem.Pop (flakPrefab);
		flak.transform.position = transform.position;
		
		DestroyToQueue(false);	
	}

	private void Update() {
	
		if (isActive && target == null) {
		
			DestroyToQueue(false);
		}

		if (isActive &&Time.time - spawnTime > despawnTime) {
	
			DestroyToQueue(false);
		}

		if (isActive && target) {
			
			if (faceTarget) {
				faceTarget.target = target;
			}
			
			if (targetTortavioBehaviour) {
				
				if (!targetTortavioBehaviour.isActive) {
				
					DestroyToQueue(false);
				}
			}
			
			if (target) {
				transform.position = Vector3.MoveTowards (transform.position, target.transform.position, Time.deltaTime*speed);
			}

			if (target) {
				float distance = Vector3.Distance (transform.position, target.transform.position);
				// The range is redrawn every frame, so the detonation distance changes from frame
				// to frame and from shot to shot.
				if (distance < Random.Range (5f, 10f)) {
					DoDamage ();
					
					BlowUp ();
				}
			}
		}
		
	}
	
	private void SetSpawnTime() {
	
		spawnTime = Time.time;
	}
	
	private void DoDamage() {
	
		if(!doesDamageOverTime){
		
			target.GetComponent<HealthAndDamage>().ApplyDamage(damage);
			
		} else {
		
			target.GetComponent<HealthAndDamage>().ApplyDamageOverTime(damageOverTime);
			
		}
	}

	public virtual void BlowUp() {

		GameObject explosion = queueSystem.Pop(explosionPrefab);
		
		if (explosion) {
			explosion.transform.position = transform.position;
		}
		
		DestroyToQueue(false);
	}

	private void ShieldHit() {
	
		GameObject shieldHit = queueSystem.Pop (shieldHitPrefab);
		shieldHit.transform.position = transform.position;
		DestroyToQueue (false);
	}

	private void OnTriggerEnter(Collider other) {
	
		if (other.tag == "Shield" && isEnemyFire) {
		
			target = other.gameObject;
			DoDamage ();
			
			ShieldHit ();
		}
	}

	private void OnReset() {
		
		SpawnFlare();
		
		SetSpawnTime ();
		SetFlakChance ();
	}
	
	private void OnDestroyToQueue() {

		DetachFlare ();
		target = null;
	}
}
