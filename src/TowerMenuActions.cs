/*
 * Button handlers that pick which tower menu TowerMenuToggle slides in, found on the MainScreen
 * object. Utility and combat clear the selected tower. Upgrade makes this object the selected
 * tower.
 */
using UnityEngine;

public class TowerMenuActions : TortavioBehaviour 
{
	[HideInInspector]
	public TowerMenuToggle towerMenuToggle;
	void Start () 
	{
		towerMenuToggle = GameObject.FindGameObjectWithTag("MainScreen").GetComponent<TowerMenuToggle>();
	}

	/// <summary>
	/// Toggle 1 slides the utility menu forward.
	/// </summary>
	public void ToggleUtility(){
		towerMenuToggle.tower = null;
		towerMenuToggle.toggle = 1;
	}
	
	/// <summary>
	/// Toggle 2 slides the combat menu forward.
	/// </summary>
	public void ToggleCombat(){
		towerMenuToggle.tower = null;
		towerMenuToggle.toggle = 2;
	}
	
	/// <summary>
	/// Removes the highlight and selection from the tower chosen before, then stores this object as
	/// the tower and slides in the upgrade menu.
	/// </summary>
	public void ToggleUpgrade(){
		if(towerMenuToggle.tower != null){
			towerMenuToggle.tower.GetComponent<BaseTower>().UnHighlighted();
			towerMenuToggle.tower.GetComponent<SelectObject>().selected = false;
		}
		towerMenuToggle.tower = gameObject;
		towerMenuToggle.toggle = 3;
	}
}
