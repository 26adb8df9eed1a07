using UnityEngine;

/// <summary>
/// Node of a doubly linked list; prev and next are null at the ends.
/// </summary>
public class LinkObject {

	public  LinkObject prev;    // Pointer to the previous node
	public  LinkObject next;    // Pointer to the next node
	public GameObject data;    // The data or information for this node

	public LinkObject (GameObject link) {

		data = link;      // Init value of data with passed in value

	}

}
