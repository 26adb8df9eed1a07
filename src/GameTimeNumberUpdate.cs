/*
 * Shows the seconds elapsed since the game started through the NumberSystem on the same object,
 * every 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameTimeNumberUpdate : MonoBehaviour 
{
	private NumberSystem numberSystem;
	
	// Use this for initialization
	void Start () 
	{
		numberSystem = GetComponent<NumberSystem>();
		StartCoroutine(UpdateNumbers());
	}
	
	IEnumerator UpdateNumbers(){
		yield return new WaitForSeconds(0.5f);
		if(numberSystem){
			// The cast truncates, so at 12.9 seconds the display shows 12.
			numberSystem.UpdateNumbers((int)Time.time);
		}
		StartCoroutine(UpdateNumbers());
	}
}
