using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the selected tower's upgrade price and hides it at level 4 and above.
/// </summary>
public class TowerMenuUpgradePrice : TortavioBehaviour
{
	private TowerMenuToggle towerMenuToggle;
	
	void Start()
	{
		towerMenuToggle = GameObject.FindGameObjectWithTag("MainScreen").GetComponent<TowerMenuToggle>();
		StartCoroutine(SetCost());
	}
	
	/// <summary>
	/// Upgrades stop at level 4, so no price is shown there.
	/// </summary>
	private void Cycle(GameObject tower)
	{
		if (tower.GetComponent<HasLevel>().Level() < 4)
		{
			GetComponent<NumberSystem>().numbers.renderer.enabled = true;
		}
		else
		{
			GetComponent<NumberSystem>().numbers.renderer.enabled = false;		
		}		
	}

	IEnumerator SetCost()
	{
		yield return new WaitForSeconds(0.2f);

				// if a new tower is pressed, then recheck
				GameObject tower = towerMenuToggle.tower;
				if (tower != null)
				{
					int cost = GameSettings.TowerCost(tower.GetComponent<BaseTower>().towerType);
					// Shows the price of the level reached, as the upgrade charges: with a cost of
					// 100, level 1 shows 125, level 2 shows 150 and level 3 shows 175. The casts
					// truncate.
					switch (tower.GetComponent<HasLevel>().Level() + 1)
					{
					case 2: cost = (int)(cost*1.25); break;
					case 3: cost = (int)(cost*1.50); break;
					case 4: cost = (int)(cost*1.75); break;
					}
					
					GetComponent<NumberSystem>().UpdateNumbers(cost);		
					Cycle(tower);
				}		
		StartCoroutine(SetCost());	
	}
}
