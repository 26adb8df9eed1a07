/*
 * Once AttachTowerHealth is called, sets the material's _Cutoff every 0.5 s to the share of health
 * missing: 0 at full health, 1 at zero.
 */
using UnityEngine;
using System.Collections;

public class HealthBar : TortavioBehaviour {
	
	[HideInInspector]
	public HealthAndDamage parentHealthAndDamage;
	
	public void AttachTowerHealth(HealthAndDamage towerHealth) {
		parentHealthAndDamage = towerHealth;
		StartCoroutine(UpdateHealthBar());
	}
	
	IEnumerator UpdateHealthBar() {
	
		renderer.material.SetFloat("_Cutoff", Mathf.InverseLerp(parentHealthAndDamage.maxHealth, 0.0f, parentHealthAndDamage.health));
		
		yield return new WaitForSeconds(0.5f);
	
		StartCoroutine(UpdateHealthBar());
	}
}
