/*
 * Every 0.2 seconds shows the held tower's GameSettings.TowerCost reduced by level: with a cost of
 * 100, levels 1 to 4 show 100, 75, 50 and 25, and the int casts truncate.
 */
using UnityEngine;
using System.Collections;

public class TowerMenuSellPrice : TortavioBehaviour
{
	private TowerMenuToggle towerMenuToggle;
	
	void Start()
	{
		towerMenuToggle = GameObject.FindGameObjectWithTag("MainScreen").GetComponent<TowerMenuToggle>();
		StartCoroutine(SetCost());
	}

	IEnumerator SetCost()
	{
		yield return new WaitForSeconds(0.2f);
				// if a new tower is pressed, then recheck
				GameObject tower = towerMenuToggle.tower;
				// With no tower selected, the number shown stays unchanged.
				if (tower != null)
				{
					int cost = GameSettings.TowerCost(tower.GetComponent<BaseTower>().towerType);
					switch (tower.GetComponent<HasLevel>().Level())
					{
					case 1: break;
					case 2: cost = (int)(cost*0.75); break;
					case 3: cost = (int)(cost*0.50); break;
					case 4: cost = (int)(cost*0.25); break;
					}
					
					GetComponent<NumberSystem>().UpdateNumbers(cost);		
				}		
		StartCoroutine(SetCost());	
	}
}
