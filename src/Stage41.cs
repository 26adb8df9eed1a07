/*
 * A scripted ending stage. Start marks the game as between levels and sets the enemy-gone dialog
 * flag. After superNovaTime seconds it places the supernova blast at blastPosition. Five seconds
 * later it deals 100000 damage to every object tagged Tower, MotherShip or Fighter, and three
 * seconds after that it sets MissionSuccessfull. With superNovaTime 30, the success status arrives
 * 38 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class Stage41 : BaseStage {

	public GameObject superNovaPefab;
	public float superNovaTime;
	public Vector3 blastPosition;

	
	public override void Start ()
	{
		base.Start ();
		
		gameStatus.gameStatus = GameStatus.InBetweenLevels;
		gameStatus.enemyGoneDialog = true;
		
		StartCoroutine (SuperNova ());
	}
	
	private IEnumerator SuperNova() {
	
		yield return new WaitForSeconds (superNovaTime);
	
		GameObject blast = Instantiate (superNovaPefab) as GameObject;
		blast.transform.position = blastPosition;
		
		StartCoroutine(DoDamage ());
	}


	private IEnumerator DoDamage() {
	
		yield return new WaitForSeconds (5f);
	
		GameObject[] towers = GameObject.FindGameObjectsWithTag("Tower");
		foreach(GameObject t in towers){
		
			t.GetComponent<HealthAndDamage>().ApplyDamage(100000);
		}
		
		GameObject[] mothership = GameObject.FindGameObjectsWithTag("MotherShip");
		foreach(GameObject m in mothership){
		
			m.GetComponent<HealthAndDamage>().ApplyDamage(100000);
		}
		
		GameObject[] fighters = GameObject.FindGameObjectsWithTag("Fighter");
		foreach(GameObject f in fighters){
		
			f.GetComponent<HealthAndDamage>().ApplyDamage(100000);
		}
		
		StartCoroutine(GameOver ());
	}
	
	private IEnumerator GameOver() {
	
		yield return new WaitForSeconds (3);
		
		gameStatus.gameStatus = GameStatus.MissionSuccessfull;
	}
}
