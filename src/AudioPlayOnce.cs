using UnityEngine;
using System.Collections;

[System.Serializable]
public class AudioClipSet {
	public AudioClip clip;
	public int clipChance;
}

public class AudioPlayOnce : MonoBehaviour {
	public int audioSubChannel;
	public AudioClipSet[] audioClipSets;
	public bool randomizePitch = true;

	public bool disableForQueue;
	public bool queueAfterPlay;

	public float randomRangeLow = 0.5f;
	public float randomRangeHigh = 1.5f;

	AudioClip clipToPlay;
	
	TortavioAudioManager tortavioAudioManager;

	TortavioQueueBehaviour tortavioQueueBehaviour;
	// Use this for initialization
	void Awake () {
	
		tortavioAudioManager = Camera.main.GetComponent<TortavioAudioManager>();

		if(GetComponent<TortavioQueueBehaviour>()) {

			tortavioQueueBehaviour = GetComponent<TortavioQueueBehaviour>();

		}
	}
	
	void Start () {

		if(!disableForQueue) {

			Play ();

		}
	}

	// The queue system resets a reused effect before its user places it, so it plays again a
	// frame later, where it is used, as a fresh one does from Start.
	IEnumerator OnReset () {

		yield return null;

		Start ();
	}

	public void Play () {

		// Range over ints excludes the upper bound, so this yields 1 to 99.
		int randomNumber = Random.Range(1, 100);
		// Every set whose chance covers the roll overwrites the pick, so the last matching set
		// wins; if none match, the previous clip is kept.
		foreach(AudioClipSet audioClipSet in audioClipSets) {
		
			if(randomNumber <= audioClipSet.clipChance) {

				clipToPlay = audioClipSet.clip;
			
			}
		}

		float pitch;

		if (randomizePitch) {

			pitch = Random.Range (randomRangeLow, randomRangeHigh);

		} 

		else {

			pitch = 1;

		}

		tortavioAudioManager.Play (clipToPlay, transform.position, pitch, audioSubChannel);

		if (queueAfterPlay) {

			// Needs a TortavioQueueBehaviour on this object when queueAfterPlay is set, since the
			// reference is only filled in Awake when one exists.
			tortavioQueueBehaviour.DestroyToQueue(false);

		}

	}
}
