/*
 * Adds transports to the base stage setup. Each transport spawns at its set position after its own
 * delay and gets a MoveToMotherShip component. Every transport runs in its own coroutine, so each
 * delay counts from Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Transport {
	public GameObject transportPrefab;
	public Vector3 position;
	public float spawnTime;
}

public class Stage11 : BaseStage {

	public Transport[] transports;

	public override void Start ()
	{
		base.Start ();
	
		foreach (Transport t in transports) {
		
			StartCoroutine(Spawn (t));
		}
	}

	private IEnumerator Spawn(Transport t) {
	
		yield return new WaitForSeconds (t.spawnTime);
		
		GameObject transport = Instantiate(t.transportPrefab, t.position, Quaternion.identity) as GameObject;
		transport.AddComponent<MoveToMotherShip>();
	}
}
