/*
 * A step-by-step tutorial driven by tutorialLevel. Start marks the game as between levels, sets
 * the mothership's stored energy to startingEnergy and its out rate to 50000, and shows the first
 * text after one second, which moves the level to 1. Each NextButton call replaces the current
 * text with the next one and advances the level, except at steps 3 and 8. Those steps only hide
 * the text and wait for a polling coroutine to find a harvest or vulcan tower, which then bumps
 * the level and calls NextButton itself. Step 7 also drops the out rate to 1, starts the energy
 * tick and begins spawning drones.
 */
using UnityEngine;
using System.Collections;

public class TutorialStage : BaseStage {

	public GameObject dronePrefab;
	public Vector3 spawnPosition;
	public int spawnAmount;

	public int startingEnergy = 200;

	public GameObject tutorialText1;
	public GameObject tutorialText2;
	public GameObject tutorialText3;
	public GameObject tutorialText4;
	public GameObject tutorialText5;
	public GameObject tutorialText6;
	public GameObject tutorialText7;
	public GameObject tutorialText8;
	public GameObject tutorialText9;
	public GameObject tutorialText10;
	public GameObject tutorialText11;
	
	private GameObject currentText;
	private int tutorialLevel;

	private bool isHarvestPlaced;
	private bool isVulcanPlaced;

	private GameObject mothership;

	public override void Start ()
	{
		base.Start ();
		
		gameStatus.gameStatus = GameStatus.InBetweenLevels;
		gameStatus.enemyGoneDialog = true;

		
		
		mothership = GameObject.FindGameObjectWithTag ("MotherShip");
		
		mothership.GetComponent<EnergyGenerator>().energyStored = startingEnergy;
		
		mothership.GetComponent<EnergyGenerator>().energyOutRate = 50000;
		
		StartCoroutine(TextModule1 ());
	}

	public void NextButton() {
	
		// At level 0, before the first text appears, and at any level above 12, no case matches,
		// so the button does nothing.
		switch (tutorialLevel) {
		
			case 1:
				Destroy (currentText);
				currentText = Instantiate (tutorialText2) as GameObject;
		
				++tutorialLevel;
				break;
		
			case 2:
				Destroy (currentText);
				currentText = Instantiate (tutorialText3) as GameObject;
		
				++tutorialLevel;
			
				StartCoroutine(CheckHarvestPlacedCondition ());
				break;
		
			// Stays at level 3 until CheckHarvestPlacedCondition raises the level to 4 and calls
			// back into case 4.
			case 3:
				if (currentText) {
					
					Destroy (currentText);
					
				}
				break;
			
			case 4:
				Destroy (currentText);
				currentText = Instantiate (tutorialText4) as GameObject;
		
				++tutorialLevel;
				break;
			
			case 5:
				Destroy (currentText);
				currentText = Instantiate (tutorialText5) as GameObject;
		
				++tutorialLevel;
				break;
			
			case 6:
				Destroy (currentText);
				currentText = Instantiate (tutorialText6) as GameObject;
		
				++tutorialLevel;
				break;
			
			case 7:
				Destroy (currentText);
				currentText = Instantiate (tutorialText7) as GameObject;
		
				++tutorialLevel;
			
				mothership.GetComponent<EnergyGenerator>().energyOutRate = 1;
				
				StartCoroutine (mothership.GetComponent<EnergyGenerator>().EnergyTick());
			
				StartCoroutine(SpawnDrones());
				StartCoroutine(CheckVulcanPlacedCondition ());
				break;
			
			// Stays at level 8 until CheckVulcanPlacedCondition raises the level to 9 and calls
			// back into case 9.
			case 8:
				if (currentText) {
					
					Destroy (currentText);
					
				}
				break;
			
			case 9:
				Destroy (currentText);
				currentText = Instantiate (tutorialText9) as GameObject;
		
				++tutorialLevel;
				break;
			
			case 10:
				Destroy (currentText);
				currentText = Instantiate (tutorialText10) as GameObject;
		
				++tutorialLevel;
				break;
			
			case 11:
				Destroy (currentText);
				currentText = Instantiate (tutorialText11) as GameObject;
		
				++tutorialLevel;
				break;
			
			case 12:
				Destroy (currentText);
				break;
		}
	}

	private IEnumerator TextModule1() {
	
		yield return new WaitForSeconds (1f);
	
		currentText = Instantiate (tutorialText1) as GameObject;

		++tutorialLevel;
	}

	private IEnumerator SpawnDrones() {
	
		yield return new WaitForSeconds (1);
	
		GameObject drone = Instantiate (dronePrefab, spawnPosition, Quaternion.identity) as GameObject;
		drone.GetComponent<WeaponSystem>().systemPower = 0;
		drone.GetComponent<WeaponSystem>().modifiedPower = 0;
		// The count is checked only after a drone spawns, so at least one drone always appears.
		// With spawnAmount 3, drones arrive at 1, 2 and 3 seconds.
		--spawnAmount;
		
		if (spawnAmount > 0) {
			StartCoroutine(SpawnDrones());
		}
	}
	
	private IEnumerator CheckHarvestPlacedCondition() {
	
		yield return new WaitForSeconds (0.5f);
	
		GameObject[] towers = GameObject.FindGameObjectsWithTag ("Tower");
		
		foreach (GameObject tower in towers) {
		
			if (tower.GetComponent<HarvestTower>()) {
			
				isHarvestPlaced = true;
			}
		}
	
		// The flag stays true once set. Polling repeats every 0.5 seconds until the level is 3 and
		// a harvest tower has been seen.
		if (tutorialLevel == 3 && isHarvestPlaced) {
			++tutorialLevel;
			NextButton();
		} else {

			StartCoroutine(CheckHarvestPlacedCondition ());
		}
	}
	
	private IEnumerator CheckVulcanPlacedCondition() {
	
		yield return new WaitForSeconds (0.5f);
	
		GameObject[] towers = GameObject.FindGameObjectsWithTag ("Tower");
		
		foreach (GameObject tower in towers) {
		
			if (tower.GetComponent<VulcanTower>()) {
			
				isVulcanPlaced = true;
			}
		}
	
		// Same pattern as the harvest check: polling continues every 0.5 seconds until the level
		// is 8 and a vulcan tower has been seen.
		if (tutorialLevel == 8 && isVulcanPlaced) {
			++tutorialLevel;
			NextButton();
		} else {

			StartCoroutine(CheckVulcanPlacedCondition ());
		}
	}
}
