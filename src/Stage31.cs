/*
 * Places the alien artifact at Start. After spawnTime seconds it spawns the science ship at
 * spawnPoint and gives it a MoveToAndFrom component set to the spawn point, move point and wait
 * time. The artifact is destroyed spawnTime + waitTime + 40 seconds after Start, so with spawnTime
 * 10 and waitTime 20 that is 70 seconds.
 */
using UnityEngine;
using System.Collections;

public class Stage31 : BaseStage {

	public GameObject alienArtifactPrefab;
	public Vector3 alienArtifactPosition;

	public GameObject scienceShipPrefab;
	public float spawnTime;
	public Vector3 spawnPoint;
	public Vector3 movePoint;
	public float waitTime;
	
	private GameObject artifact;
	
	public override void Start ()
	{
		base.Start ();
		
		artifact = Instantiate (alienArtifactPrefab, alienArtifactPosition, Quaternion.identity) as GameObject;
		
		StartCoroutine(Spawn ());
		StartCoroutine (RemoveArtifact ());
	}
	
	private IEnumerator Spawn() {
		
		yield return new WaitForSeconds (spawnTime);
		
		GameObject scienceShip = Instantiate (scienceShipPrefab, spawnPoint, Quaternion.identity) as GameObject;
		scienceShip.AddComponent<MoveToAndFrom>();
		
		scienceShip.GetComponent<MoveToAndFrom>().spawnPoint = spawnPoint;	
		scienceShip.GetComponent<MoveToAndFrom>().movePoint = movePoint;
		scienceShip.GetComponent<MoveToAndFrom>().waitTime = waitTime;
	}

	private IEnumerator RemoveArtifact() {
	
		yield return new WaitForSeconds (spawnTime+waitTime+40);
		
		Destroy (artifact);
	}
}
