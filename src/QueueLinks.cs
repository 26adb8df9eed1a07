/*
 * Serializable per-prefab settings, editable in the inspector, holding no logic.
 */
using UnityEngine;
using System;

[System.Serializable]
public class QueueLinks {
	
	public string prefabType;
	public GameObject prefab;
	public bool ignore;
	public int spawnLimit;
	public int primerAmount;

}
