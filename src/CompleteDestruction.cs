/*
 * Once the game status is Failing, spawns explosionCount copies of explosionPrefab, each after its
 * own random delay from minTime to maxTime, at random points in the box from minRange to maxRange
 * on the z = 0 plane.
 */
using UnityEngine;
using System.Collections;

public class CompleteDestruction : TortavioBehaviour {

	public GameObject explosionPrefab;
	public int explosionCount;
	public float minTime = 0.1f;
	public float maxTime = 1.5f;
	public Vector2 minRange;
	public Vector2 maxRange;
	
	/// <summary>
	/// Set by the first BlowUp, so later Failing frames start no more explosions.
	/// </summary>
	bool hasBlownUp = false;
    
	void Update() {
		// Failing triggers the explosions; hasBlownUp makes sure they are spawned once.
		if (gameStatus.gameStatus == (int)GameStatus.gameStatusState.Failing) {
			BlowUp();
		}
	}
	
	void BlowUp() {
		if(!hasBlownUp) {
			
			for(int x = 0; x < explosionCount; x++) {
				StartCoroutine(Explosion(Random.Range(minTime, maxTime)));
			}
			
			hasBlownUp = true;
		}
	}
	
	IEnumerator Explosion(float wait) {
		yield return new WaitForSeconds(wait);
		Instantiate(explosionPrefab, new Vector3(Random.Range(minRange.x, maxRange.x), Random.Range(minRange.y, maxRange.y), 0), Quaternion.identity);
	}
}
