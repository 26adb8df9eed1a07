using UnityEngine;

/// <summary>
/// The music player on the object tagged "BGMPlayer": a random stage track in a stage, the
/// default track elsewhere.
/// </summary>
public class TortavioBGMManager : MonoBehaviour {
	public AudioClip defaultTrack;
	public AudioClip[] stageTracks;

	public void PlayRandom() {
		Play(stageTracks[Random.Range(0, stageTracks.Length)]);
	}

	public void PlayDefault() {
		Play(defaultTrack);
	}

	void Play(AudioClip track) {
		AudioSource audioSource = GetComponent<AudioSource>();
		audioSource.clip = track;
		audioSource.Play();
	}
}
