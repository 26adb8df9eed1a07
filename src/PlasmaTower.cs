/*
 * Weapon tower that, when a mode toggle finishes, swaps its WeaponSystem between two inspector-set
 * profiles of projectile type, speed and rate, and picks the matching default animation. Targeting
 * and the firing gate come from BaseWeaponSystemTower.
 */
using UnityEngine;

public class PlasmaTower : BaseWeaponSystemTower {
	public string weaponPrefabType;
	public int weaponSpeed;
	public int weaponRate;
	
	public string empWeaponPrefabType;
	public int empWeaponSpeed;
	public int empWeaponRate;
	
	private SetPackedSpriteFrameRotation setPackedSpriteFrameRotation;
	
	protected override void Start() {
		base.Start();

		setPackedSpriteFrameRotation = GetComponent<SetPackedSpriteFrameRotation>();
	}

	
	public override void CombatModeCallback() {
		if(combatMode) {
			// These fields reach the WeaponSystem only here, so before the first toggle it keeps
			// its own starting settings.
			weaponSystem.weaponPrefabType = weaponPrefabType;
			weaponSystem.weaponSpeed = weaponSpeed;
			weaponSystem.systemRate = weaponRate;
		}
		else {
			weaponSystem.weaponPrefabType = empWeaponPrefabType;
			weaponSystem.weaponSpeed = empWeaponSpeed;
			weaponSystem.systemRate = empWeaponRate;
		}
		
		SetAnimation();
	}
	
	
	private void SetAnimation() {
		if(combatMode) {
			setPackedSpriteFrameRotation.defaultAnimation = 0;
		}
		else {
			setPackedSpriteFrameRotation.defaultAnimation = 1;
		}
	}
}
