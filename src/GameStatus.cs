using UnityEngine;
using System.Collections;

/// <summary>
/// Tracks the round state and shows the game-over screen once the state reaches Failed or Jumped.
/// </summary>
public class GameStatus : MonoBehaviour {
	public GameObject enemiesEliminatedDialog;
		private GameObject dialog;
		[HideInInspector]
		public bool enemyGoneDialog;
	  public GameObject gameOverScreenPrefab;
	[HideInInspector]
	public int gameStatus;
	public enum gameStatusState {
		Paused,
		Playing,
		NoEnemies,
		Failing,
		Failed,
		Jumping,
		Jumped
	}
	// The scripted states of the stages, as round states.
	public const int Paused = (int)gameStatusState.Paused;
	public const int Failed = (int)gameStatusState.Failing;
	public const int gameWin = (int)gameStatusState.Jumping;
	public const int MissionSuccessfull = (int)gameStatusState.Jumped;
	public const int MissionFailed = (int)gameStatusState.Failed;
	public const int InBetweenLevels = (int)gameStatusState.NoEnemies;
	private bool gameOver;
    public float jumpTime = 8.0f;
		
		// used to keep track of the number of enemy ships remaining
		public int shipCount;
		/// <summary>
		/// Starts at -1 so the eliminated check cannot fire before spawning has set a real count.
		/// </summary>
		public int spawnCount = -1;
		
    private GameObject mainScreen;

    // Use this for initialization
    void Awake () {
        mainScreen = GameObject.FindGameObjectWithTag("MainScreen");
				gameStatus = (int)gameStatusState.Playing;
    }
    
    // Update is called once per frame
    void Update () {
		if ((gameStatus == (int)gameStatusState.Failed) || (gameStatus == (int)gameStatusState.Jumped)) {
			// The gameOver flag makes GameOver run once, although the Failed or Jumped state stays
			// set every frame.
			if (gameOver == false) {
				GameOver();				
			}
		}
		
		// Not sure how to properly catch this unless if I run through the 
		// AI state machine every frame.  Setting this in FixedUpdate
		// caused this to trigger when it shouldn't have.
		if ((shipCount == 0) && (spawnCount == 0) && (enemyGoneDialog == false)) {
			// Set before the dialog is created so it appears only once; nothing here clears it
			// again.
			enemyGoneDialog = true;
			gameStatus = (int)gameStatusState.NoEnemies;
			dialog = Instantiate(enemiesEliminatedDialog) as GameObject;
      StartCoroutine(DestroyDialog());
		}
    }

    IEnumerator DestroyDialog () {
        yield return new WaitForSeconds(5f);
        Destroy(dialog);
    }
    
    public void Pause () {
        // Only live states toggle the time scale; during Paused, Failing, Failed or Jumped this
        // does nothing.
        if ((gameStatus == (int)gameStatusState.Playing) || (gameStatus == (int)gameStatusState.NoEnemies) || (gameStatus == (int)gameStatusState.Jumping)) {
    			if (Time.timeScale == 0.0f) {
    				Time.timeScale = 1.0f;
    			} else {
    				Time.timeScale = 0.0f;
    			}
    		}
    }

	// Kind of ghetto, but this makes it easier to conditionally handle back button presses.
	public bool IsGamePaused() {
		if ((gameStatus == (int)gameStatusState.Playing) || (gameStatus == (int)gameStatusState.NoEnemies) || (gameStatus == (int)gameStatusState.Jumping)) {
			if (Time.timeScale == 0.0f) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	public bool IsGameOver() {
		return gameOver;
	}
	
	void GameOver() {
		gameOver = true;
		if (gameStatus == (int)gameStatusState.Jumped) {
			StageUnlockSystem.UnlockStage(GameObject.FindGameObjectWithTag("Stage").GetComponent<BaseStage>().nextLevel);
		}
		Instantiate(gameOverScreenPrefab);
		Destroy (mainScreen);
	}
	
	public void StartJump() {
		gameStatus = (int)gameStatusState.Jumping;
    StartCoroutine(Jump());
	}
	
	IEnumerator Jump () {
    // WaitForSeconds uses scaled time, so pausing during the jump stretches it.
    yield return new WaitForSeconds(jumpTime);
			gameStatus = (int)gameStatusState.Jumped;
	}

	public void StartFailGame() {
		gameStatus = (int)gameStatusState.Failing;
		StartCoroutine(FailGame());
	}
	
	IEnumerator FailGame () {
    // Three seconds of scaled time pass between Failing and Failed.
    yield return new WaitForSeconds(3f);
		// A scripted end set meanwhile (Stage41's success) is kept.
		if (gameStatus == (int)gameStatusState.Failing) {
			gameStatus = (int)gameStatusState.Failed;
		}
	}
}
