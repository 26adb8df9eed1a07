/*
 * Keeps the research button last pressed and the three display objects spawned for it;
 * ResearchTopic destroys the displays held so far and takes the new ones, and ResearchTopicPressed
 * buys the kept topic.
 */
using UnityEngine;

public class ResearchTerminal : MonoBehaviour
{
	public GameObject defaultResearchDataText;
	
	private ResearchButtonAction currentButton;
	
	private GameObject researchDataArea;
	private GameObject researchDataPriceArea;
	private GameObject researchDataTimesArea;
	
	void Start()
	{
		researchDataArea = Instantiate(defaultResearchDataText) as GameObject;
	}
	
	public void ResearchTopic(GameObject button, GameObject researchData, GameObject researchDataPrice, GameObject researchDataTimes)
	{
		currentButton = button.GetComponent<ResearchButtonAction>();
		
		if (researchDataArea != null)
		{
			Destroy(researchDataArea);
		}
		
		if (researchDataPriceArea != null)
		{
			Destroy(researchDataPriceArea);
		}
		
		if (researchDataTimesArea != null)
		{
			Destroy(researchDataTimesArea);
		}
		
		researchDataArea = researchData;
		researchDataPriceArea = researchDataPrice;
		researchDataTimesArea = researchDataTimes;
	}
	
	public void ResearchTopicPressed()
	{
		// Requires a prior ResearchTopic call, the only place currentButton is set.
		int researchPrice = GameSettings.ResearchCost(currentButton.researchTopic);
		// Credits are checked first and removed only after UnlockResearch returns true, so a
		// failed unlock costs nothing.
		if (CreditSystem.HasCredits(researchPrice) && ResearchSystem.UnlockResearch(currentButton.researchTopic))
		{
			CreditSystem.RemoveCredits(researchPrice);
			currentButton.SetResearched();
		}
	}
}
