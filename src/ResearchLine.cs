/*
 * Start disables ColorPulse unless both topics have a research level above 0; Update then polls
 * each frame and enables it once both qualify, and isOn stops further checks.
 */
using UnityEngine;

public class ResearchLine : MonoBehaviour
{
	public string topic1;
	public string topic2;
	
	private bool isOn;
	private ColorPulse colorPulse;
	
	void Start()
	{
		colorPulse = GetComponent<ColorPulse>();
		if (!CheckConnection())
		{
			colorPulse.enabled = false;
		}
		else
		{
			isOn = true;
		}
	}
	
	void Update()
	{
		if (!isOn && CheckConnection())
		{
			colorPulse.enabled = true;
			isOn = true;
		}
	}
	
	// instead of checking the player prefs, use the research system
	private bool CheckConnection()
	{
		if (ResearchSystem.GetResearch(topic1) > 0 && ResearchSystem.GetResearch(topic2) > 0)
		{
			return true;
		}
		
		return false;
	}
}
