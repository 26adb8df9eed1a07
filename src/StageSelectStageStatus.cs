/*
 * Stores the stage name used as a PlayerPrefs key and as the StageUnlockSystem lookup.
 */
using UnityEngine;

public class StageSelectStageStatus : MonoBehaviour
{
	public string stage;
}
