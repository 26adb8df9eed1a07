using UnityEngine;

/// <summary>
/// The HUD's settings button: a click opens the settings menu, unless one is already open.
/// </summary>
public class SettingsButtonActions : MonoBehaviour
{
	public GameObject settingsMenuPrefab;
	
	private void SettingsButton()
	{
		if (GameObject.FindGameObjectWithTag("SettingsMenu") == null)
		{
			Instantiate(settingsMenuPrefab);
		}
	}
}
