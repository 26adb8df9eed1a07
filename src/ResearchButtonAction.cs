/*
 * ResearchPressed spawns data, price and count objects, sets the price from
 * GameSettings.ResearchCost and gives the count object this button's topic. It then hands them,
 * with this button, to the ResearchTerminal, which keeps the button as current. SetResearched
 * holds a paused sprite matching the topic's research state, and the terminal calls it again after
 * a purchase.
 */
using UnityEngine;

public class ResearchButtonAction : MonoBehaviour
{
	public GameObject researchData;
	public GameObject researchPrice;
	public GameObject researchTimes;
	public string researchTopic;
	
	private PackedSprite packedSprite;
	private ResearchTerminal researchTerminal;
	
	void Awake()
	{
		// Looked up in Awake so the terminal reference exists before any Start in the scene runs.
		researchTerminal = GameObject.FindGameObjectWithTag("ResearchTerminal").GetComponent<ResearchTerminal>();		
	}
	
	void Start()
	{
		packedSprite = GetComponent<PackedSprite>();	
		SetResearched();
	}

	private void ResearchPressed()
	{
		GameObject newData = Instantiate(researchData) as GameObject;
		GameObject newPrice = Instantiate(researchPrice) as GameObject;
		newPrice.GetComponent<ResearchCreditPrice>().SetPrice(GameSettings.ResearchCost(researchTopic));
		GameObject newTimes = Instantiate(researchTimes) as GameObject;
		newTimes.GetComponent<ResearchTotalAmount>().SetSkill(researchTopic);
		researchTerminal.ResearchTopic(this.gameObject, newData, newPrice, newTimes);
	}
	
	public void SetResearched()
	{
		if (ResearchSystem.HasResearched(researchTopic))
		{
			// Level 5 plays index 2, any other researched level index 1, and an unresearched topic
			// index 0.
			if (ResearchSystem.GetResearch(researchTopic) == 5)
			{
				packedSprite.PlayAnim(0,2);
			}
			else
			{
				packedSprite.PlayAnim(0,1);
			}
		}
		else
		{
			packedSprite.PlayAnim(0,0);
		}
		packedSprite.PauseAnim();	
	}
}
