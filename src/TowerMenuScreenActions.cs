/*
 * Upgrade menu buttons that act on the tower stored in TowerMenuToggle. Destroy sets off
 * explosions and damages nearby enemies. Sell refunds energy to the mother ship based on the
 * tower's level. Both then destroy the tower and slide the combat menu back in.
 */
using UnityEngine;

public class TowerMenuScreenActions : TortavioBehaviour 
{
	[HideInInspector]
	public TowerMenuToggle towerMenuToggle;
	private MotherShip mothership;
	
	public string explosionPrefabType;
	public int explosionDamage = 500;
	public float explosionRadius = 30f;

	void Start () 
	{
		towerMenuToggle = GameObject.FindGameObjectWithTag("MainScreen").GetComponent<TowerMenuToggle>();
		mothership = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();
	}

	/// <summary>
	/// Does nothing when no tower is selected.
	/// </summary>
	void DestroyButton(){
		GameObject tower = towerMenuToggle.tower;
		if(tower == null){
			return;
		}

		// Place three explosions
		for(int i=0; i<3; i++){
			// Takes three explosion objects from the queue system and scatters them around the
			// tower.
			GameObject explosion = queueSystem.Pop (explosionPrefabType);
			// The int overload of Random.Range excludes its maximum, so each offset is a whole
			// number from -8 to 7.
			Vector3 explosionPosition = new Vector3(tower.transform.position.x + Random.Range(-8, 8), tower.transform.position.y + Random.Range(-8, 8), tower.transform.position.z);
			explosion.transform.position = explosionPosition;
		}

		// Deal damage
		GameObject[] targets = tower.GetComponent<FindClosestTarget>().ScanMultiple("Enemy", explosionRadius);
		// Each enemy within explosionRadius of the tower takes explosionDamage once. Null entries
		// are skipped.
		foreach(GameObject target in targets){
			if(target != null){
				target.SendMessage("ApplyDamage", explosionDamage);
			}
		}

		Destroy(tower);
		
		// Toggle 2 slides the combat menu forward after the tower is gone.
		towerMenuToggle.toggle = 2;
	}
	
	/// <summary>
	/// Refunds part of the tower's base cost, then destroys it.
	/// </summary>
	void SellButton(){
		GameObject tower = towerMenuToggle.tower;
		if(tower == null){
			return;
		}
		// Add back cost
		int towerCost = GameSettings.TowerCost(tower.GetComponent<BaseTower>().towerType);
		// Level 1 refunds in full, and levels 2 to 4 refund 75, 50 and 25 percent. A cost of 150
		// at level 2 gives (int)112.5 = 112. Any other level refunds nothing.
		switch(tower.GetComponent<HasLevel>().Level()){
			case 1:
				mothership.ReceiveEnergy(towerCost);
				break;
			case 2:
				mothership.ReceiveEnergy((int)(towerCost*0.75f));
				break;
			case 3:
				mothership.ReceiveEnergy((int)(towerCost*0.50f));
				break;
			case 4:
				mothership.ReceiveEnergy((int)(towerCost*0.25f));
				break;
		}
		Destroy(tower);
		
		towerMenuToggle.toggle = 2;
	}
}
