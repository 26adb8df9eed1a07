/*
 * Once the status becomes MissionFailed, waits five seconds and then loads the credits scene. The
 * toggled flag stops later frames from starting that wait again.
 */
using UnityEngine;
using System.Collections;

public class Stage45 : BaseStage {

	private bool toggled;

	public override void Start ()
	{
		base.Start ();
	}

	private void Update() {
	
		if (gameStatus.gameStatus == GameStatus.MissionFailed && !toggled) {
		
			toggled = true;
			StartCoroutine(Credits ());
		}
	}
	
	private IEnumerator Credits() {
	
		yield return new WaitForSeconds (5);
	
		TortavioSystem.LoadLevel ("CreditsScreen");
	}
}
