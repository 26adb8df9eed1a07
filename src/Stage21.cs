/*
 * Start marks the game as between levels, sets the enemy-gone dialog flag, and launches a solar
 * flare at flarePosition every flareRate seconds, with each coroutine starting the next. When the
 * status turns Failed, Update pauses the game and sets the Stage object's required jump energy to
 * 10000000. It shows the failed dialog 3 seconds later, removes it 5 seconds after that, and then
 * sets MissionFailed.
 */
using UnityEngine;
using System.Collections;

public class Stage21 : BaseStage {

	public GameObject solarFlare;
	public Vector3 flarePosition;
	public float flareRate = 5f;
	public GameObject failedDialog;
	private GameObject dialog;
	
	public override void Start ()
	{
		base.Start ();

		gameStatus.gameStatus = GameStatus.InBetweenLevels;
		gameStatus.enemyGoneDialog = true;
	
		StartCoroutine(Flare ());
	}
	
	private IEnumerator Flare() {
	
		yield return new WaitForSeconds (flareRate);
		
		GameObject flare = Instantiate (solarFlare) as GameObject;
		flare.transform.position = flarePosition;
		
		StartCoroutine (Flare ());
	}
	
	private void Update() {
	
		if (gameStatus.gameStatus == GameStatus.Failed) {
			// Moving straight to Paused stops this branch from firing again on the next frame.
			gameStatus.gameStatus = GameStatus.Paused;
			
			GameObject.FindGameObjectWithTag("Stage").GetComponent<WinConditions>().requiredJumpEnergy = 10000000;
			
			StartCoroutine(ShowFailed ());
		}
	}


	private IEnumerator ShowFailed() {
	
		yield return new WaitForSeconds (3);
	
		dialog = Instantiate (failedDialog) as GameObject;
		
		StartCoroutine(GameOver ());
	}
	
	private IEnumerator GameOver() {
	
		yield return new WaitForSeconds (5);
	
		Destroy (dialog);
		
		gameStatus.gameStatus = GameStatus.MissionFailed;		
	}
}
