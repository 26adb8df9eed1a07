/*
 * Switches help pages inside the settings menu. On Start it has the settings menu destroy its
 * current screen and registers itself as the active one. Each button then swaps the shown help
 * prefab for a new instance parented under this screen.
 */
using UnityEngine;

/*Used on settings menu to display help*/

public class HelpScreen : MonoBehaviour 
{
	public GameObject towerHelpPrefab;
	public GameObject motherShipHelpPrefab;
	private GameObject help;
	private SettingsMenuScreen settings;

	void Start () 
	{
		settings = GameObject.FindGameObjectWithTag("SettingsMenu").GetComponent<SettingsMenuScreen>();
		settings.DestroyActive();
		settings.activeScreen = gameObject;
	}

	/// <summary>
	/// Removes the help page that is showing, so at most one page from these buttons exists at a
	/// time.
	/// </summary>
	void RemoveHelp(){
		if(help != null){
			Destroy(help);
		}
	}
	
	public void TowerHelpButton(){
		RemoveHelp();
		help = Instantiate(towerHelpPrefab) as GameObject;
		help.transform.parent = transform;
	}
	
	public void MotherShipHelpButton(){
		RemoveHelp();
		help = Instantiate(motherShipHelpPrefab) as GameObject;
		help.transform.parent = transform;
	}
}
