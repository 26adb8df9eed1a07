/*
 * Loads the MainMenu scene after timeOut seconds, five by default, counted from Start.
 */
using UnityEngine;
using System.Collections;

public class TitleScreenTimeout : MonoBehaviour
{
	public float timeOut = 5.0f;
	
	void Start()
	{
		StartCoroutine(Timeout());
	}
	
	IEnumerator Timeout()
	{
		yield return new WaitForSeconds(timeOut);
		Application.LoadLevel("MainMenu");
	}	
}
