using UnityEngine;

/// <summary>
/// A hit zone whose damage and healing always pass on to the parent's HealthAndDamage.
/// </summary>
public class DamagePoint : HealthAndDamage {

	//physical component
	public bool isDamageable = false;
	
	HealthAndDamage parentHealthAndDamage;
	
	protected virtual void Start() {
		// Needs a parent with HealthAndDamage, or every call below fails.
		parentHealthAndDamage = transform.parent.GetComponent<HealthAndDamage>();
	}
	
	public override void ApplyDamage(int damage) {
		//When we damage this object, we should damage everything that this object is a part of.
		if (isDamageable) {
			// A damageable point also keeps its own health; the parent is hit either way.
			base.ApplyDamage(damage);
		}
		parentHealthAndDamage.ApplyDamage(damage);
	}
	
	public override void ApplyDamageOverTime(WeaponDamageParams weaponParams) {
		if (isDamageable) {
			base.ApplyDamageOverTime(weaponParams);
		}
		parentHealthAndDamage.ApplyDamageOverTime(weaponParams);
	}
	
	public override void IncreaseHealth(int amount) {
		if (isDamageable) {
			base.IncreaseHealth(amount);
		}
		parentHealthAndDamage.IncreaseHealth(amount);
	}
}
