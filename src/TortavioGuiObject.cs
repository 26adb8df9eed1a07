/*
 * Clickable GUI element: on mouse button 0 going down or up, chosen by onButtonDown, it raycasts
 * from the camera through the mouse at its own collider and, on a hit, sends onClickMethodName to
 * this object's components. A coroutine reapplies isVisible to the renderer and collider every 0.1
 * seconds, and canClick blocks clicks.
 */
using UnityEngine;
using System.Collections;

public class TortavioGuiObject : TortavioBehaviour
{
	public bool useMainCamera;
	public string onClickMethodName;
	
	public bool isVisible = true;
	public bool onButtonDown;
	
	[HideInInspector] public bool canClick = true;
	
	private Camera guiCamera;
	
	void Start()
	{
		if (useMainCamera)
		{
			guiCamera = Camera.main;
		}
		else
		{
			guiCamera = GameObject.FindGameObjectWithTag("GuiCamera").camera;
		}
		StartCoroutine(VisibilityCheck());
	}
	
	IEnumerator VisibilityCheck()
	{
		yield return new WaitForSeconds(0.1f);
		if (!isVisible)
		{
			if (renderer)
			{
				renderer.enabled = false;
			}
			if (collider)
			{
				collider.enabled = false;
			}		
		}
		else
		{
			if (renderer)
			{
				renderer.enabled = true;
			}
			if (collider)
			{
				collider.enabled = true;
			}
		}
		StartCoroutine(VisibilityCheck());
	}
	
	void Update()
	{
		if (!canClick) return;
		
		if (onButtonDown)
		{
			if (Input.GetMouseButtonDown(0))
			{
				PressAction();
			}
		}
		else if (!onButtonDown)
    	{
        	if (Input.GetMouseButtonUp(0))
        	{
				PressAction();
        	}
    	}
	}
	
	private void PressAction()
	{
		if (collider)
		{
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(collider.Raycast(ray, out hit, 1000.0f))
			{
				// DontRequireReceiver lets a name that no component defines pass without an error.
				transform.SendMessage(onClickMethodName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Only flips isVisible; the next VisibilityCheck pass applies it, up to 0.1 seconds later.
	/// </summary>
	public void ToggleVisibility()
	{
    	if (isVisible)
    	{
        	isVisible = false;
    	}
    	else
    	{
        	isVisible = true;
	}
    }
}
