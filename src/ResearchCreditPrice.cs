/*
 * Every frame shows the price last passed to SetPrice, or 0 before any, through this object's
 * NumberSystem.
 */
using UnityEngine;

public class ResearchCreditPrice : MonoBehaviour
{
	private NumberSystem numberSystem;
	private int researchPrice;
	
	void Awake()
	{
		numberSystem = GetComponent<NumberSystem>();
	}

	public void SetPrice(int price)
	{
		researchPrice = price;	
	}
	
	void Update()
	{
		numberSystem.UpdateNumbers(researchPrice);
	}
}
