/*
 * Sets up a stage scene and runs its timed dialogs. Awake stores the stage's evolution number in
 * PlayerPrefs, spawns the mothership at the origin and places each configured resource with its
 * energy amount. Start, which derived stages call through base.Start, plays a random track if a
 * BGMPlayer-tagged object exists and starts one coroutine per dialog. Each dialog appears after
 * displayTime seconds and is destroyed destroyTime seconds after it appears, so a dialog with 4
 * and 6 is gone at 10 seconds. OnDestroy switches the music back to the default track.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StageResources {
	public GameObject resourcePrefab;
	public Vector2 position;
	public int resourceAmount;
}

[System.Serializable]
public class StageDialogs {
	public GameObject dialogPrefab;
	public float displayTime;
	public float destroyTime;
}

public class BaseStage : TortavioBehaviour {

	public MotherShip motherShipPrefab;
	public StageResources[] stageResources;
	public StageDialogs[] stageDialogs;

	public int stageEvolution;
	public string thisLevel;
	public string nextLevel;

	public bool isSurvivalStage;

	private TortavioBGMManager tortavioBGMManager;

	protected override void Awake() {
		
		base.Awake ();
		
		PlayerPrefs.SetInt ("StageEvolution", stageEvolution);
		
		Instantiate(motherShipPrefab, Vector3.zero, Quaternion.identity);
		
		for (int i = 0; i < stageResources.Length; i++) {
			
			// The inspector's 2D position is given a fixed depth of 5, so a resource set at (10,
			// -3) lands at (10, -3, 5).
			Vector3 position = new Vector3(stageResources[i].position.x,stageResources[i].position.y, 5);
			
			GameObject res = Instantiate(stageResources[i].resourcePrefab, position, Quaternion.identity) as GameObject;
			res.GetComponent<Resource>().baseEnergyAmount = stageResources[i].resourceAmount;
		}
	}

	public virtual void Start() {
		
		GameObject BGMManager = GameObject.FindGameObjectWithTag("BGMPlayer");
		if (BGMManager) {
			tortavioBGMManager = BGMManager.GetComponent<TortavioBGMManager>();
		}
		
		if (tortavioBGMManager != null){
			tortavioBGMManager.PlayRandom();
		}
		
		for (int i = 0; i < stageDialogs.Length; i++) {
		
			StartCoroutine(ShowDialog(stageDialogs[i].dialogPrefab, stageDialogs[i].displayTime, stageDialogs[i].destroyTime));
		}
			
	}

	private IEnumerator ShowDialog(GameObject dialog, float displayTime, float destroyTime) {
		
		yield return new WaitForSeconds(displayTime);
		
		GameObject d = Instantiate (dialog) as GameObject;
		StartCoroutine(DestroyDialog(d, destroyTime));
	}
	
	private IEnumerator DestroyDialog(GameObject dialog, float destroyTime) {
	
		yield return new WaitForSeconds(destroyTime);
		
		Destroy (dialog);
	}
	
	private void OnDestroy() {
	
		if (tortavioBGMManager != null){
			tortavioBGMManager.PlayDefault();
		}
	}
}
