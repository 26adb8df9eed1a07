/*
 * Every updateTick seconds sets the material's _Cutoff to the fraction of time left, then destroys
 * the object once time runs out; with 2 and 0.1 that is about 20 steps down from 1.
 */
using UnityEngine;
using System.Collections;

public class UpdateAlpha : MonoBehaviour 
{
	float timeRemaining = 0.0f;
	public float totalTime = 2.0f;
	public float updateTick = 0.1f;
	
	void Start()
	{
		this.timeRemaining = totalTime;
		this.StartCoroutine(FadeAlpha());
	}
	
	IEnumerator FadeAlpha()
	{
		yield return new WaitForSeconds(updateTick);
		
		this.renderer.material.SetFloat("_Cutoff", Mathf.InverseLerp(0.0f, this.totalTime, this.timeRemaining));
		this.timeRemaining -= this.updateTick;
		if(this.timeRemaining > 0.0f)
		{
			this.StartCoroutine(FadeAlpha());
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
