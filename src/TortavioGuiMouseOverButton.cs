/*
 * Every 0.1 seconds a self-restarting coroutine casts a mouse ray from the chosen camera at this
 * collider. It holds onAnim on a hit when the object is tagged GuiButton and offAnim on a miss,
 * while a hit on any other tag leaves the sprite as it is.
 */
using UnityEngine;
using System.Collections;

public class TortavioGuiMouseOverButton : TortavioBehaviour
{
	public bool useMainCamera;
	public int onAnim = 1;
	public int offAnim;
	
	private Camera guiCamera;
	private PackedSprite packedSprite;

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

		packedSprite = GetComponent<PackedSprite>();
		StartCoroutine(MouseCheck());
	}
	
	IEnumerator MouseCheck()
	{
		yield return new WaitForSeconds(0.1f);
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(collider.Raycast(ray, out hit, 1000.0f))
			{
				if (collider.tag == "GuiButton")
				{
					packedSprite.PlayAnim(0,onAnim);
				}
		
			}
			else
			{
				packedSprite.PlayAnim(0,offAnim);
			}
			packedSprite.PauseAnim();
			
		StartCoroutine(MouseCheck());
	}
}
