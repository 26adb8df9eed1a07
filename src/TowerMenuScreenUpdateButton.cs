/*
 * Level display and upgrade button for the tower held by TowerMenuToggle. Every 0.2 seconds it
 * holds sprite index level minus 1 for levels 1 to 4, and a click calls BaseTower.Upgrade with
 * UpdateLevel as the callback.
 */
using UnityEngine;
using System.Collections;

public class TowerMenuScreenUpdateButton : TortavioBehaviour
{
	[HideInInspector] public TowerMenuToggle towerMenuToggle;
	private PackedSprite packedSprite;
	private MotherShip mothership;
	
	void Start()
	{
		mothership = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
		towerMenuToggle = GameObject.FindGameObjectWithTag("MainScreen").GetComponent<TowerMenuToggle>();
		packedSprite = GetComponent<PackedSprite>();
		StartCoroutine(UpdateButton());
	}

	IEnumerator UpdateButton()
	{
		yield return new WaitForSeconds(0.2f);
				GameObject tower = towerMenuToggle.tower;
				if (tower != null)
				{
					switch (tower.GetComponent<HasLevel>().Level())
					{
					case 1: packedSprite.PlayAnim(0,0); break;
					case 2: packedSprite.PlayAnim(0,1); break;
					case 3: packedSprite.PlayAnim(0,2); break;
					case 4: packedSprite.PlayAnim(0,3); break;
					}
					packedSprite.PauseAnim();
				}
			StartCoroutine(UpdateButton());			

	}
	
	private void UpgradeButton()
	{
		GameObject tower = towerMenuToggle.tower;
		if (tower == null) return;
		
		tower.GetComponent<BaseTower>().Upgrade(delegate() {
			UpdateLevel();
		});
	}
	
	public void UpdateLevel()
	{
		GameObject tower = towerMenuToggle.tower;
		if (tower == null) return;
		
		// Gives the mothership the tower cost scaled by the level read here: with a cost of 100,
		// levels 1 to 4 give 100, 125, 150 and 175. The casts truncate, so a cost of 10 at level 2
		// gives 12, and other levels give nothing.
		int amount = GameSettings.TowerCost(tower.GetComponent<BaseTower>().towerType);
					switch (tower.GetComponent<HasLevel>().Level())
					{
					case 1:  mothership.GiveEnergy(amount); break;
					case 2:  mothership.GiveEnergy((int)(amount*1.25)); break;
					case 3:  mothership.GiveEnergy((int)(amount*1.50)); break;
					case 4:  mothership.GiveEnergy((int)(amount*1.75)); break;
					}		
	}
}
