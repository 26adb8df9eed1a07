/*
 * Hands out ids 1, 2, 3 and so on from one static counter that every caller shares. The counter is
 * not saved, so it starts again with each run.
 */
using UnityEngine;

public class GenerateId : MonoBehaviour {
	private static int lastId = 0;

	public static int GetId() {
	  lastId++;
		return lastId;
	}
}
