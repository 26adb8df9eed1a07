/*
 * Every frame, passes CreditSystem's credit amount to the NumberSystem on the same GameObject.
 */
using UnityEngine;

public class CreditsAmount : MonoBehaviour
{
	private NumberSystem numberSystem;
	
	void Start()
	{
		numberSystem = GetComponent<NumberSystem>();
	}
	
	void Update()
	{
		numberSystem.UpdateNumbers(CreditSystem.GetAmount());
	}
}
