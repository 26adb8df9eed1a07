using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools the prefabs listed in queueLinks by prefabType. Free objects wait in a linked list per
/// type, parked out of play with their renderers, colliders and tag switched off.
/// </summary>
public class TortavioQueueSystem : MonoBehaviour {

	public QueueLinks[] queueLinks;

	private Vector3 parkPosition = new Vector3(100000, 100000, 0);

	private Dictionary<string, QueueLinks> links = new Dictionary<string, QueueLinks>();
	private Dictionary<string, LinkObject> firstFree = new Dictionary<string, LinkObject>();
	private Dictionary<string, LinkObject> lastFree = new Dictionary<string, LinkObject>();
	private Dictionary<string, int> spawned = new Dictionary<string, int>();

	void Awake() {
		foreach (QueueLinks link in queueLinks) {
			if (link.ignore) {
				continue;
			}
			links[link.prefabType] = link;
			spawned[link.prefabType] = 0;
			for (int i = 0; i < link.primerAmount; i++) {
				Push(Spawn(link));
			}
		}
	}

	/// <summary>
	/// Hands out the longest waiting free object of the type, or a new one while under spawnLimit
	/// (0: no limit); null for an unknown or ignored type, or at the limit with none free.
	/// </summary>
	public GameObject Pop(string prefabType) {
		QueueLinks link;
		if (prefabType == null || !links.TryGetValue(prefabType, out link)) {
			return null;
		}
		TortavioQueueBehaviour queued;
		LinkObject first;
		if (firstFree.TryGetValue(prefabType, out first) && first != null) {
			firstFree[prefabType] = first.next;
			if (first.next != null) {
				first.next.prev = null;
			} else {
				lastFree[prefabType] = null;
			}
			queued = first.data.GetComponent<TortavioQueueBehaviour>();
		} else if (link.spawnLimit == 0 || spawned[prefabType] < link.spawnLimit) {
			queued = Spawn(link);
		} else {
			return null;
		}
		queued.isQueued = false;
		queued.gameObject.tag = queued.activeTag;
		SetInPlay(queued.transform, true);
		// An object that has run its Start (spawned in an earlier frame, primed ones included) is reset.
		if (queued.spawnFrame < Time.frameCount) {
			queued.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);
		}
		return queued.gameObject;
	}

	/// <summary>
	/// Parks the object out of play and adds it to the end of its type's free list.
	/// </summary>
	public void Push(TortavioQueueBehaviour queued) {
		queued.isQueued = true;
		SetInPlay(queued.transform, false);
		queued.gameObject.tag = "Untagged";
		queued.transform.position = parkPosition;
		if (queued.prefabType == null || !links.ContainsKey(queued.prefabType)) {
			return;
		}
		LinkObject node = new LinkObject(queued.gameObject);
		LinkObject last;
		if (lastFree.TryGetValue(queued.prefabType, out last) && last != null) {
			last.next = node;
			node.prev = last;
		} else {
			firstFree[queued.prefabType] = node;
		}
		lastFree[queued.prefabType] = node;
	}

	private TortavioQueueBehaviour Spawn(QueueLinks link) {
		GameObject g = Instantiate(link.prefab) as GameObject;
		TortavioQueueBehaviour queued = g.GetComponent<TortavioQueueBehaviour>();
		queued.prefabType = link.prefabType;
		queued.activeTag = g.tag;
		spawned[link.prefabType]++;
		return queued;
	}

	/// <summary>
	/// Switches the behaviours, renderers and colliders of the whole hierarchy on or off.
	/// </summary>
	private void SetInPlay(Transform t, bool inPlay) {
		foreach (TortavioBehaviour behaviour in t.GetComponents<TortavioBehaviour>()) {
			behaviour.isActive = inPlay;
		}
		foreach (Renderer r in t.GetComponents<Renderer>()) {
			r.enabled = inPlay;
		}
		foreach (Collider c in t.GetComponents<Collider>()) {
			c.enabled = inPlay;
		}
		foreach (Transform child in t) {
			SetInPlay(child, inPlay);
		}
	}
}
