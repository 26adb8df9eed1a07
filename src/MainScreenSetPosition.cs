/*
 * Moves this object to one of two heights set in the inspector, chosen by the stored
 * MainMenuLocation setting.
 */
using UnityEngine;

public class MainScreenSetPosition : MonoBehaviour 
{
	public float positionOneY;
	public float positionTwoY;

	void Start () 
	{
		SetPosition();
	}
	
	/// <summary>
	/// Public so the settings toggle can call it again right after it flips the setting.
	/// </summary>
	public void SetPosition()
	{
		// An unset key reads as 0, the bottom position; any value other than 0 or 1 leaves the
		// position unchanged.
		switch(PlayerPrefs.GetInt("MainMenuLocation")){
			case 0: // Set at bottom
				transform.position = new Vector3(transform.position.x, positionOneY , transform.position.z);
				break;
			case 1:	// Set at top
				transform.position = new Vector3(transform.position.x, positionTwoY, transform.position.z);
				break;
		}
	}
}
