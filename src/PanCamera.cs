/*
 * Pans the camera opposite to a one-finger touch drag, or with the mouse axes while the left
 * button is held, scaled by panSpeed, times 10 for the mouse. A move is applied only if the
 * resulting x and y stay within plus or minus the level limits.
 */
using UnityEngine;

public class PanCamera : TortavioBehaviour
{
	public float levelXLimit = 0.0f;
	public float levelYLimit = 0.0f;
	public float panSpeed = 0.0f;
	public bool canPan = true;
	float pcModifier = 10.0f;
	
	void Update () 
	{
		if(this.canPan)
		{
			if(Input.touchCount == 1)
			{
				Touch touch = Input.touches[0];
			    if(touch.phase == TouchPhase.Moved)
			    {
					// A move that would cross a limit is dropped whole, not clamped, so the camera
					// can stop short of the edge.
					if(this.CameraInLimits((-touch.deltaPosition.x * panSpeed), (-touch.deltaPosition.y * panSpeed)))
					{
						transform.Translate((-touch.deltaPosition.x * panSpeed), (-touch.deltaPosition.y * panSpeed), 0.0f);
					}
				}
			}
			else if(Input.GetMouseButton(0))
			{
				float speed = this.panSpeed * this.pcModifier;
				if(this.CameraInLimits(Input.GetAxis("Mouse X") * speed, Input.GetAxis("Mouse Y") * speed))
				{
					transform.Translate(Input.GetAxis("Mouse X") * speed, Input.GetAxis("Mouse Y") * speed, 0);
				}
			}
		}
	}
	
	bool CameraInLimits(float xCheck, float yCheck)
	{
		if(this.CheckX(xCheck) && this.CheckY(yCheck))
		{
			return true;
		}
		return false;
	}
	
    bool CheckX(float buffer)
    {
		if((this.transform.position.x + buffer <= this.levelXLimit) && (this.transform.position.x + buffer >= -this.levelXLimit))
		{
			return true;
		}
		return false;
    }
	
    bool CheckY(float buffer)
    {
		if((this.transform.position.y + buffer <= this.levelYLimit) && (this.transform.position.y + buffer >= -this.levelYLimit))
		{
			return true;
		}
		return false;
    }
}
