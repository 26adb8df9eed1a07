using UnityEngine;

/// <summary>
/// Each click on this object's collider flips the flag and sends "Selected" or "DeSelected", so two
/// clicks return it to the starting state.
/// </summary>
public class SelectObject : MonoBehaviour {
	[HideInInspector]
	public bool selected;

	// Update is called once per frame
	void Update () {
			// If the left mouse button is down..
			if (Input.GetMouseButtonDown(0)) {

				// .. check if the selectable collider is what the mouse was over
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;

				// Only this object's collider is tested, within 1000 units, so other colliders in
				// front never block the hit.
				if (collider.Raycast (ray, out hit, 1000)) {

					// If we weren't already selected...
					if (!selected) {

						// .. set the selected flag true..
						selected = true;

						// .. and Send a message “Selected” to the object
						SendMessage("Selected");
					}

					else {

						// .. otherwise set the flag false..
						selected = false;

						// .. and Send a message “DeSelected” to the object
						SendMessage("DeSelected");

					}

				}

			}
		}
}
