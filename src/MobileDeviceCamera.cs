/*
 * Sizes the orthographic camera from the screen's short-to-long side ratio, with a floor of 100,
 * and quits on Escape.
 */
using UnityEngine;

public class MobileDeviceCamera : MonoBehaviour 
{
	void Awake()
	{
		float maxValue = Mathf.Max(Screen.width, Screen.height);
		float minValue = Mathf.Min(Screen.width, Screen.height);
		// Example: 768 by 1024 gives about 112.5, truncated to 112.
		float aspectRatio = minValue / maxValue * 149.99998f;
		if(aspectRatio > 100)
		{
			this.camera.orthographicSize = (int)aspectRatio;
		}
		else
		{
			this.camera.orthographicSize = 100.0f;
		}
	}

	void Update()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
