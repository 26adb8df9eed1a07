/*
 * Every frame shows the research level of the topic set through SetSkill, using this object's
 * NumberSystem.
 */
using UnityEngine;

public class ResearchTotalAmount : MonoBehaviour
{
	private NumberSystem numberSystem;
	private string researchSkill;
	
	void Awake()
	{
		numberSystem = GetComponent<NumberSystem>();
	}

	public void SetSkill(string skill)
	{
		researchSkill = skill;	
	}
	
	void Update()
	{
		numberSystem.UpdateNumbers(ResearchSystem.GetResearch(researchSkill));
	}
}
