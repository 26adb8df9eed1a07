/*
 * Power tower. Start adds a child indicator chosen by the StageEvolution preference, then health
 * is checked every half second. Once health drops below half, the top sprite switches to its
 * damaged frame. BaseTower.IsPowered treats it as powered only if towerType is "Power".
 */
using System.Collections;
using UnityEngine;
 
public class PowerTower : BaseTower {
	public GameObject tower1IndicatorPrefab;
	public GameObject tower2IndicatorPrefab;
	public GameObject tower3IndicatorPrefab;
	public GameObject tower4IndicatorPrefab;
	
	[HideInInspector]
	public GameObject towerIndicator;
	
	protected override void Start() {
		base.Start();
		
		// Values outside 1 to 4 leave towerIndicator unset.
		switch(PlayerPrefs.GetInt("StageEvolution")) {
			case 1:
				towerIndicator = Instantiate(tower1IndicatorPrefab, transform.position, transform.rotation) as GameObject;
				towerIndicator.transform.parent = transform;
			break;
			case 2:
				towerIndicator = Instantiate(tower2IndicatorPrefab, transform.position, transform.rotation) as GameObject;
				towerIndicator.transform.parent = transform;
			break;
			case 3:
				towerIndicator = Instantiate(tower3IndicatorPrefab, transform.position, transform.rotation) as GameObject;
				towerIndicator.transform.parent = transform;
			break;
			case 4:
				towerIndicator = Instantiate(tower4IndicatorPrefab, transform.position, transform.rotation) as GameObject;
				towerIndicator.transform.parent = transform;
			break;
		}

		StartCoroutine(CheckDamage());
	}
	
	
	private IEnumerator CheckDamage() {
		yield return new WaitForSeconds(0.5f);
		
		// Once the damaged frame is shown, the loop ends, so the switch is one-way.
		if(healthAndDamage.HealthRatio() < 0.5f) {
			packedSprite.PlayAnim(0,0);
			packedSprite.PauseAnim();
		}
		else {
			StartCoroutine(CheckDamage());
		}
		
	}
}
