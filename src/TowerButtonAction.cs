using UnityEngine;

/// <summary>
/// A tower button: a click starts placing a tower of towerType through a new shadow tower.
/// </summary>
public class TowerButtonAction : MonoBehaviour {
	public string towerType;
	public GameObject shadowTowerPrefab;

	private void ButtonPressed() {
		GameObject shadowTower = Instantiate(shadowTowerPrefab) as GameObject;
		shadowTower.GetComponent<ShadowTower>().towerType = towerType;
	}
}
