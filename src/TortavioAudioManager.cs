using UnityEngine;

/// <summary>
/// Pool of 18 sources: sub channel 1 owns 0 to 5, sub channel 2 owns 6 to 11, and 12 to 17 are
/// shared overflow.
/// </summary>
public class TortavioAudioManager : TortavioBehaviour {

	// Assign an Audio Channel prefab to be instantiated.
	public GameObject audioChannelPrefab;
	
	// Audio channels in Audio Manager, numbered 0 ~ 17
	AudioSource[] audioChannels = new AudioSource[18];
	
	// Default effect volume.
	public float defaultEffectVolume = 0.5f;


	void Start() {
	
		// Create channels in audio channels array.
		// Instantiates one audioChannelPrefab for each slot in the audio channels array.
		for(int i=0; i < audioChannels.Length; i++) {

			// Every slot is filled here, so no effect may play before Start has run.
			GameObject audioChannelGameObject = Instantiate(audioChannelPrefab) as GameObject;
			audioChannels[i] = audioChannelGameObject.GetComponent<AudioSource>();

		}
	}

	AudioSource GetFreeChannel (int subChannel) {

		// Sub channels:
		// 1 = 0 to 5, then 12 to 17
		// 2 = 6 to 11, then 12 to 17
		// any other = any free channel

		switch(subChannel) {

		case 1:

			// Search for an available channel between channel 0 ~ 5.
			for (int i=0; i < 6; i++) {
				// A channel counts as free only once it has stopped playing, so a running clip is
				// never cut off.
				if (!audioChannels[i].isPlaying) { 
					// If the channel is available. (not playing)
					return audioChannels[i]; // Return this channel
				} 
				
			}
			
			// If there were no available channels, fall back to the shared ones
			return this.OpenChannel();
			
		case 2:
			
			for (int i=6; i < 12; i++) {
				if (!audioChannels[i].isPlaying) { 
					//If the channel is available. (not playing)
					return audioChannels[i]; // Return this channel
				} 
			}

			return OpenChannel();
		

		// Any other sub channel scans all 18 channels, including the ranges owned by 1 and 2.
		default:
			// Return a channel that is available.
			for (int i = 0; i < audioChannels.Length; i++) { 
				if (!audioChannels[i].isPlaying) { 					 
					return audioChannels[i]; // Return this channel
				} 
			}
			break;
		}

		// Null means every candidate channel is busy; Play then drops the sound.
		return null;
	}

	AudioSource OpenChannel () {

		// Search for an available channel between channel 12 ~ 17.
		for (int i=12; i < audioChannels.Length; i++) {
			if (!audioChannels[i].isPlaying) { 
				// If the channel is available. (not playing)
				return audioChannels[i]; // Return this channel
			} 

		}

		return null;
	

	}

	public void Play (AudioClip clip, Vector3 location, float pitch, int subChannel) {

		// With the listener muted, no channel is taken at all.
		if(AudioListener.volume == 0) {

			return;

		}

		AudioSource freeChannel = GetFreeChannel(subChannel);

		// Return if there is no free channel.
		if(freeChannel == null) {

			return;

		}

		freeChannel.transform.position = location;
		freeChannel.clip = clip;
		freeChannel.pitch = pitch;
		freeChannel.volume = defaultEffectVolume;
		freeChannel.Play();

	}

}
