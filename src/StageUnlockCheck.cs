using UnityEngine;

public class StageUnlockCheck : MonoBehaviour
{
	void Start()
	{	
		// A locked stage keeps its graphic but TortavioGuiObject is disabled, so it cannot be clicked.
		if (!StageUnlockSystem.IsStageUnlocked(GetComponent<StageSelectStageStatus>().stage))
		{
			GetComponent<TortavioGuiObject>().enabled = false;
		}
	}
}
