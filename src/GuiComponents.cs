/*
 * Instantiates the tortavioGuiScreen prefab at this object's position on Start and parents it
 * here.
 */
using UnityEngine;

public class GuiComponents : TortavioBehaviour 
{
	public GameObject tortavioGuiScreen;
	
	void Start()
	{
		GameObject newGui = Instantiate(this.tortavioGuiScreen, transform.position, transform.rotation) as GameObject;
		newGui.transform.parent = transform;
	}
}
