/*
 * Shared stats for the game's systems: rate, power and reach each grow with the HasLevel level, an
 * EMP coroutine sets a temporary flag that subclasses check, and Empower stores a bonus that
 * ModifiedPower adds once.
 */
using UnityEngine;
using System.Collections;


public class BaseSystem : TortavioBehaviour 
{
	public bool isFriendlyObject = false;
	public float systemRate;
	public float systemPower;
	public float systemDistance;
	public float modifiedRate= 0.1f;
	public float modifiedPower = 0.5f;
	public float modifiedDistance = 10.0f;
	
	[HideInInspector]
	public bool isBeingEMPed = false;
	
	[HideInInspector]
	public HasLevel hasLevel;
	
	int empower = 0;
	
	protected override void Awake()
	{
		base.Awake();
		this.hasLevel = base.GetComponent<HasLevel>();
	}
	
	public void ApplyEMP(float delayTime)
	{
		this.StartCoroutine(StartEMP(delayTime));
	}
	
	IEnumerator StartEMP(float delayTime)
	{
		this.isBeingEMPed = true;
		yield return new WaitForSeconds(delayTime);
		this.isBeingEMPed = false;
	}
	
	public void Empower(int power)
	{
		this.empower = power;
	}
	
	public virtual float ModifiedRate()
	{
		return this.systemRate - (this.hasLevel.Level() * this.modifiedRate);
	}
	
	/// <summary>
	/// Example: systemPower 20, level 2 and modifiedPower 0.5 give 20 + 20×0.25×2×0.5 = 25, plus
	/// any empower bonus, which is then reset to 0.
	/// </summary>
	public virtual int ModifiedPower()
	{
		int retValue = (int)(this.systemPower + (this.systemPower * 0.25f * this.hasLevel.Level() * this.modifiedPower)) + this.empower; 		
		this.empower = 0;
		return retValue;
	}
	
	public virtual float ModifiedDistance()
	{
		return this.systemDistance + (this.hasLevel.Level() * this.modifiedDistance);
	}
}
