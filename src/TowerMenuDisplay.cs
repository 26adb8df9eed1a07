/*
 * Builds a row of tower buttons in Start, one for each researched tower in the utility set, the
 * combat set, or both. Buttons go left to right, spaced buttonOffset apart, from leftOffset and
 * buttonZOffset relative to this object. Each is parented here.
 */
using UnityEngine;

public class TowerMenuDisplay : TortavioBehaviour 
{
	public bool isUtilitySet;
	public bool isCombatSet;
	
	public GameObject harvestTowerButton;
	public GameObject powerTowerButton;
	public GameObject repairTowerButton;
	
	public GameObject vulcanTowerButton;
	public GameObject missileTowerButton;
	public GameObject laserTowerButton;
	public GameObject plasmaTowerButton;
	public GameObject matterTowerButton;
	
	public int leftOffset = -10;
	public int buttonOffset = 20;
	public int buttonZOffset = -2;
	
	void Start () 
	{
		// With this object at x 0 and the defaults, the first slot is at x -10 and z 2 units
		// nearer than this object.
		Vector3 placeLocation = new Vector3(transform.position.x+leftOffset, transform.position.y, transform.position.z+buttonZOffset);
		if(isUtilitySet){
			// The first button in each set is placed without stepping x, at the current slot.
			if(ResearchSystem.HasResearched("Research_Tower_Harvest")){
				GameObject button = Instantiate(harvestTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Power")){
				// Later buttons step x before placing, even when earlier ones were skipped.
				// Without Harvest, Power lands at 10 and the -10 slot stays empty.
				placeLocation.x += buttonOffset;
				GameObject button = Instantiate(powerTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Repair")){
				placeLocation.x += buttonOffset;
				GameObject button = Instantiate(repairTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
		}
		// placeLocation is not reset here, so with both flags set, this row continues one step
		// right of where the utility row ended.
		if(isCombatSet){
			// Moves one slot past the last utility spot. With every tower researched and defaults,
			// utility sits at -10, 10, 30 and Vulcan lands at 50.
			if(isUtilitySet){
				placeLocation.x += buttonOffset;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Vulcan")){
				GameObject button = Instantiate(vulcanTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Missile")){
				// Each later combat button moves 20 further: Missile at 70, Laser 90, Plasma 110
				// and Matter 130 in the all-researched case.
				placeLocation.x += buttonOffset;
				GameObject button = Instantiate(missileTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Laser")){
				placeLocation.x += buttonOffset;
				GameObject button = Instantiate(laserTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Plasma")){
				placeLocation.x += buttonOffset;
				GameObject button = Instantiate(plasmaTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
			if(ResearchSystem.HasResearched("Research_Tower_Matter")){
				placeLocation.x += buttonOffset;
				GameObject button = Instantiate(matterTowerButton, placeLocation, Quaternion.identity) as GameObject;
				button.transform.parent = transform;
			}
		}
	}
}
