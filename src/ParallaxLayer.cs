/*
 * While the pointer is held, moves this layer at scrollSpeed units a second opposite to the
 * camera's last direction of movement, however far the camera moved.
 */
using UnityEngine;

public class ParallaxLayer : TortavioBehaviour 
{
	[HideInInspector]
	public float scrollSpeed;
	Vector3 lastCameraPosition;
	
	void Start()
	{
		this.lastCameraPosition = Camera.main.transform.position;
	}

	void Update()
	{
		if(Input.GetMouseButton(0) || Input.touchCount == 1)
		{
			if(this.scrollSpeed != 0.0f)
			{
				// No camera movement means no direction to normalize.
				if(Vector3.Distance(Camera.main.transform.position, this.lastCameraPosition) == 0.0f)
				{
					return;
				}
				Vector3 direction = (this.lastCameraPosition - Camera.main.transform.position).normalized;
				direction.z = 0;
				this.transform.position += (direction * this.scrollSpeed * Time.deltaTime);
			}
			this.lastCameraPosition = Camera.main.transform.position;
		}
	}
}
