using UnityEngine;

public class ZoomCamera : TortavioBehaviour {

	public Camera thisCamera;
	public float zoomMagnitude;
	public int zoomMax;

	public int zoomMin;
	public int zoomAmount;

	void Update () {

		// If there are two touches on the device...
		if (Input.touchCount == 2) {

			// Store both touches.
			Touch touchZero = Input.touches[0];
			Touch touchOne = Input.touches[1];

			// Only zoom while both touches are moving.
			if (touchZero.phase == TouchPhase.Moved && touchOne.phase == TouchPhase.Moved) {

				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

				// Pinching apart makes the distance grow, so the difference is negative and the
				// view zooms in; e.g. diff -10, amount 1, magnitude 0.1 shrinks size by 1.
				thisCamera.orthographicSize += deltaMagnitudeDiff * zoomAmount * zoomMagnitude;

				// Clamp after the change so the size always ends within zoomMin to zoomMax,
				// whatever the step size.
				if(thisCamera.orthographicSize > zoomMax) {

					thisCamera.orthographicSize = zoomMax;

				}

				if(thisCamera.orthographicSize < zoomMin) {

					thisCamera.orthographicSize = zoomMin;

				}

			}

		}

		else {

			// Only read when there are not exactly two touches, so wheel and pinch never both
			// apply in one frame.
			float axis = Input.GetAxis("Mouse ScrollWheel");
			
			if (axis != 0) {

				// Scrolling up gives a positive axis, which shrinks the size and zooms in.
				thisCamera.orthographicSize -= axis * zoomAmount * zoomMagnitude;

				if(thisCamera.orthographicSize > zoomMax) {
					
					thisCamera.orthographicSize = zoomMax;
					
				}
				
				if(thisCamera.orthographicSize < zoomMin) {
					
					thisCamera.orthographicSize = zoomMin;
					
				}
			}

		}
	}
}
