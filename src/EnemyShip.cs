/*
 * Runs an enemy ship. On start it randomizes the weapon rate, attaches a health bar, and adds the
 * stage model chosen by the saved StageEvolution value. It then keeps the closest target fed to
 * both weapon and engine: it looks for one whenever the weapon has none, and also every 0.1 s. The
 * weapon target is dropped every 20–40 s. When queued away it lowers the ship count, counts a kill
 * and pays the mothership its energy worth; OnReset readies the ship for reuse.
 */
using UnityEngine;
using System.Collections;

public class EnemyShip : TortavioQueueBehaviour {

	public GameObject		stage1Prefab;
	public GameObject		stage2Prefab;
	public GameObject		stage3Prefab;
	public GameObject		stage4Prefab;
	
	[HideInInspector]
	public GameObject		target;
	public int				enemyEnergyWorth;
	
	public GameObject healthBarPrefab;
	public Vector2 healthBarPosition;
	public int healthBarSizeX;
	public int healthBarSizeY;
	
	MotherShip mothership;
	PackedSprite healthBarPackedSprite;
	
	WeaponSystem weaponSystem;
	FindClosestTarget findClosestTarget;
	EngineSystem engineSystem;
	
	override protected void Awake() {
		base.Awake();
		
		// A scene with no MotherShip-tagged object leaves mothership null, which OnDestroyToQueue
		// checks for.
		GameObject m = GameObject.FindGameObjectWithTag("MotherShip");
		if (m != null) {
			mothership = m.GetComponent<MotherShip>();
		}
		
		weaponSystem = GetComponent<WeaponSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		engineSystem = GetComponent<EngineSystem>();
	}

	void Start () {
	
		weaponSystem.systemRate += Random.value;
		weaponSystem.canFire = true;
		
		// One unit lower on z than the ship, offset by healthBarPosition in x and y.
		Vector3 healthBarSpawn = new Vector3(transform.position.x+healthBarPosition.x, transform.position.y+healthBarPosition.y, transform.position.z-1.0f);
		GameObject healthBar = Instantiate(healthBarPrefab, healthBarSpawn, transform.rotation) as GameObject;
		healthBarPackedSprite = healthBar.GetComponent<PackedSprite>();
		healthBarPackedSprite.width = healthBarSizeX;
		healthBarPackedSprite.height = healthBarSizeY;
		healthBar.transform.parent = transform;

		// Any value other than 1 to 4, including the 0 returned when the key is unset, adds no
		// stage model.
		switch(PlayerPrefs.GetInt("StageEvolution")) {
			case 1:
				GameObject stage1 = Instantiate(stage1Prefab, transform.position, Quaternion.identity) as GameObject;
				stage1.transform.parent = transform;
				break;
			case 2:
				GameObject stage2 = Instantiate(stage2Prefab, transform.position, Quaternion.identity) as GameObject;
				stage2.transform.parent = transform;
				break;
			case 3:
				GameObject stage3 = Instantiate(stage3Prefab, transform.position, Quaternion.identity) as GameObject;
				stage3.transform.parent = transform;
				break;
			case 4:
				GameObject stage4 = Instantiate(stage4Prefab, transform.position, Quaternion.identity) as GameObject;
				stage4.transform.parent = transform;
				break;
		}
		
		StartCoroutine(TargetScan());
		StartCoroutine(RandomTargetClear());
	}
    
	void Update() {
		if (isActive && !target) {
			Scan();
		}
	}
    
	void Scan() {
		if(weaponSystem.target == null) {
			target = findClosestTarget.Scan();
			weaponSystem.target = target;
			engineSystem.SetTarget(target);
		}
	}
	
	IEnumerator TargetScan() {
		yield return new WaitForSeconds(0.1f);
		Scan();
		StartCoroutine(TargetScan());
	}
	
	IEnumerator RandomTargetClear() {
		yield return new WaitForSeconds(Random.Range(20.0f, 40.0f));
		// Only the weapon's target is cleared; the next Scan then picks a new one for weapon and
		// engine.
		weaponSystem.target = null;
		StartCoroutine(RandomTargetClear());
	}
	
	public void ApplyEMP(float delayTime) {
		weaponSystem.ApplyEMP(delayTime);
		engineSystem.ApplyEMP(delayTime);
	}
	
	void OnDestroyToQueue() {
		gameStatus.shipCount--;
		Camera.main.GetComponent<ScoreTracking>().enemyShipsKilled++;
		weaponSystem.canFire = false;
		if (mothership != null) {
			mothership.ReceiveEnergy(enemyEnergyWorth);
		}
	}
	
	public void OnReset() {
		target = null;
		weaponSystem.canFire = true;
		// Shows full-health frame 9 again for the reused ship.
		healthBarPackedSprite.PlayAnim(0, 9);
	}
}
