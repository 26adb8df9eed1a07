using UnityEngine;

/// <summary>
/// A pooled object: instead of being destroyed it goes back to the queue system, which hands it
/// out again from Pop.
/// </summary>
public class TortavioQueueBehaviour : TortavioBehaviour {

	[HideInInspector]
	public string prefabType;
	[HideInInspector]
	public bool isQueued;
	[HideInInspector]
	public string activeTag;
	[HideInInspector]
	public int spawnFrame;

	protected override void Awake() {
		base.Awake();
		spawnFrame = Time.frameCount;
	}

	/// <summary>
	/// false returns the object to its queue and sends it OnDestroyToQueue once; true destroys it.
	/// </summary>
	public void DestroyToQueue(bool destroy) {
		if (destroy) {
			Destroy(gameObject);
			return;
		}
		if (isQueued) {
			return;
		}
		SendMessage("OnDestroyToQueue", SendMessageOptions.DontRequireReceiver);
		queueSystem.Push(this);
	}
}
