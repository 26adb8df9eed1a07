/*
 * Tower that fires a weapon in combat mode and raises a shield in the other mode. Start picks a
 * shield prefab by the StageEvolution preference, parents it, shares the tower's level with it and
 * starts it switched off. A 0.2 s loop keeps the current mode's side enabled while SystemChecks
 * pass, and CombatModeCallback flips both sides when a toggle finishes. A 0.5 s loop keeps the
 * damaged frame in step.
 */
using System.Collections;
using UnityEngine;

public class LaserTower : BaseTower {
	public GameObject shieldStage1Prefab;
	public GameObject shieldStage2Prefab;
	public GameObject shieldStage3Prefab;
	public GameObject shieldStage4Prefab;
	
	private GameObject shield;

	[HideInInspector]
	public ShieldSystem shieldSystem;
	
	[HideInInspector]
	public WeaponSystem weaponSystem;

	private FindClosestTarget findClosestTarget;

	private SetPackedSpriteFrameRotation setPackedSpriteFrameRotation;
	
	protected override void Start() {
		base.Start();
		
		weaponSystem = GetComponent<WeaponSystem>();
		findClosestTarget = GetComponent<FindClosestTarget>();
		setPackedSpriteFrameRotation = GetComponent<SetPackedSpriteFrameRotation>();

		// Only StageEvolution values 1 to 4 have a shield prefab.
		switch(PlayerPrefs.GetInt("StageEvolution")) {
			case 1:
				shield = Instantiate(shieldStage1Prefab, transform.position, transform.rotation) as GameObject;
				break;
			case 2:
				shield = Instantiate(shieldStage2Prefab, transform.position, transform.rotation) as GameObject;
				break;
			case 3:
				shield = Instantiate(shieldStage3Prefab, transform.position, transform.rotation) as GameObject;
				break;
			case 4:
				shield = Instantiate(shieldStage4Prefab, transform.position, transform.rotation) as GameObject;
				break;
		}

		shield.transform.parent = transform;

		shieldSystem = shield.GetComponent<ShieldSystem>();
		// The shield shares this tower's HasLevel, so it sees the level that upgrades raise.
		shieldSystem.hasLevel = hasLevel;
		// Starts inactive and disabled because a new tower begins in combat mode.
		shieldSystem.isActive = false;
		shieldSystem.DisableShield();
		
		findClosestTarget.targetTag = "Enemy";

		StartCoroutine(TowerUpdate());
		StartCoroutine(CheckDamage());
	}
	
	private IEnumerator TowerUpdate() {
		yield return new WaitForSeconds(0.2f);
		
		
		// When the checks fail, only the current mode's system is switched off; the other keeps
		// its state.
		if(!SystemChecks()) {
			if(combatMode) {
				weaponSystem.canFire = false;
			}
			else {
				shieldSystem.isActive = false;	
			}
		}
		else if(combatMode) {
			
			weaponSystem.canFire = true;
			
			if(weaponSystem.target == null) {
				
				weaponSystem.target = findClosestTarget.Scan();
				
			}
			
		}
		else {
			
			// Sets only isActive. EnableShield is called only from CombatModeCallback.
			shieldSystem.isActive = true;
			
		}
		
		StartCoroutine(TowerUpdate());
	}
	
	public override void CombatModeCallback() {
		if(combatMode) {
			weaponSystem.canFire = true;
			shieldSystem.isActive = false;
			shieldSystem.DisableShield();
			// defaultAnimation is reset to 0 only on entering combat mode; the shield branch
			// leaves it unchanged.
			setPackedSpriteFrameRotation.defaultAnimation = 0;
		}
		else {
			weaponSystem.canFire = false;
			shieldSystem.isActive = true;
			shieldSystem.EnableShield();
		}
		
		SetAnimation();
	}
	
	
	private IEnumerator CheckDamage() {
		yield return new WaitForSeconds(0.5f);
		
		SetAnimation();
		
		StartCoroutine(CheckDamage());
	}
	
	
	/// <summary>
	/// Combat mode changes nothing here. In shield mode, health below half shows the damaged frame,
	/// and unlike HarvestTower this check keeps repeating every 0.5 s.
	/// </summary>
	private void SetAnimation() {
		if(combatMode) {
			
		}
		else {
			if(healthAndDamage.HealthRatio() < 0.5f) {
				packedSprite.PlayAnim(0,0);
				packedSprite.PauseAnim();
			}
		}
	}
}
