/*
 * Slides the camera along x toward the selected GUI object at 500 units a second, snapping once
 * within one frame's step, and changes the selection with horizontal mouse flicks.
 */
using UnityEngine;

public class FlickSelectCamera : MonoBehaviour 
{
	public TortavioGuiObject[] guiObjects;
	int index = 0;
	/// <summary>
	/// (-1,-1,-1) marks that no press is being tracked, so a release without a press is ignored.
	/// </summary>
	Vector3 mouseDownAt = new Vector3(-1, -1, -1);
	
	void Update()
	{
		Vector3 currentPos = this.guiObjects[this.index].transform.position;
		Vector3 camPos = this.transform.position;
		float tickX = 500.0f * Time.deltaTime;
		if(Mathf.Abs(camPos.x - currentPos.x) <= tickX)
		{
			this.transform.position = new Vector3(currentPos.x, this.transform.position.y, this.transform.position.z);
		}
		else
		{
			if(currentPos.x > camPos.x)
			{
				this.transform.Translate(Vector3.right * tickX);
			}
			else
			{
				this.transform.Translate(Vector3.left * tickX);
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			this.mouseDownAt = Input.mousePosition;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			if(this.mouseDownAt.x == -1)
			{
				return;
			}
			
			Vector3 flickVector = Input.mousePosition - this.mouseDownAt;
			// Dragging left by more than 10 pixels selects the next object and dragging right the
			// previous one, with the index clamped to the array.
			if(flickVector.x < -10)
			{
				this.index++;
			}
			if(flickVector.x > 10)
			{
				this.index--;
			}
			
			if(this.index < 0)
			{
				this.index = 0;
			}
			if(this.index >= this.guiObjects.Length)
			{
				this.index = this.guiObjects.Length - 1;
			}
			
			this.mouseDownAt = new Vector3(-1, -1, -1);
		}
	}
}
