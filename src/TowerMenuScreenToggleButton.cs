/*
 * Combat mode toggle for the tower held by TowerMenuToggle. Every 0.2 seconds it marks Repair,
 * Harvest and Power towers, and towers whose set researchSecondary is unresearched, as disabled;
 * otherwise it shows the tower's combatMode. A click flips combatMode through SetCombatMode unless
 * the tower is disabled.
 */
using UnityEngine;
using System.Collections;

public class TowerMenuScreenToggleButton : TortavioBehaviour
{
	private TowerMenuToggle towerMenuToggle;
	[HideInInspector] public bool isDisabled;
	private PackedSprite packedSprite;
	
	void Start()
	{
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
					// isDisabled resets only when a tower is selected; with none, the last value
					// stays.
					isDisabled = false;
					if (tower.GetComponent<BaseTower>().towerType == "Repair" || tower.GetComponent<BaseTower>().towerType == "Harvest" || tower.GetComponent<BaseTower>().towerType == "Power")
					{
						isDisabled = true;
					}
					else if (tower.GetComponent<BaseTower>().researchSecondary != string.Empty)
					{
						if (!ResearchSystem.HasResearched(tower.GetComponent<BaseTower>().researchSecondary))
						{
							isDisabled = true;
						}
					}
					
					// Disabled towers keep the last shown sprite; combat mode shows index 1,
					// otherwise index 0.
					if (!isDisabled)
					{
						if (tower.GetComponent<BaseTower>().combatMode)
						{
							ToggleColor(false);
							
						}
						else
						{
							ToggleColor(true);			
						}
					}
				}
			StartCoroutine(UpdateButton());			
	}
	
	/// <summary>
	/// Invoked by name through TortavioGuiObject's SendMessage on click; the sprite is only recoloured
	/// once SetCombatMode runs its callback.
	/// </summary>
	private void ToggleButton()
	{
		GameObject tower = towerMenuToggle.tower;
		if (tower == null) return;
		
		if (!isDisabled)
		{
			if (tower.GetComponent<BaseTower>().combatMode)
			{
				tower.GetComponent<BaseTower>().SetCombatMode(false, delegate() {
					ToggleColor(true);
				});			
			}
			else
			{
				tower.GetComponent<BaseTower>().SetCombatMode(true, delegate() {
					ToggleColor(false);
				});
			}
		}
	}
	
	private void ToggleColor(bool choice)
	{
		// true holds index 0 and false index 1; callers pass true when combat mode is off.
		if (choice)
		{
			packedSprite.PlayAnim(0,0);
		}
		else
		{
			packedSprite.PlayAnim(0,1);
		}
		packedSprite.PauseAnim();
	}
}
