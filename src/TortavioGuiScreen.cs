using UnityEngine;

public class TortavioGuiScreen : MonoBehaviour
{
	public GameObject[] guiObjects;
	
	/// <summary>
	/// Clones every listed prefab as a child of this screen.
	/// </summary>
	void Start()
	{
		foreach (GameObject go in guiObjects)
		{
			GameObject newGO = Instantiate(go) as GameObject;
			newGO.transform.parent = transform;
		}
	}
}
