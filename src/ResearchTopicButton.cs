/*
 * Its ButtonPressed handler asks the ResearchTerminal on the tagged object to buy the topic
 * currently kept there.
 */
using UnityEngine;

public class ResearchTopicButton : MonoBehaviour
{
	private ResearchTerminal researchTerminal;
	
	void Awake()
	{
		researchTerminal = GameObject.FindGameObjectWithTag("ResearchTerminal").GetComponent<ResearchTerminal>();
	}
	
	private void ButtonPressed()
	{
		researchTerminal.ResearchTopicPressed();
	}
}
