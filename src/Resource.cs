/*
 * Holds a finite energy supply that can be drained, and destroys itself within about a second of
 * running out.
 */
using UnityEngine;
using System.Collections;

public class Resource : MonoBehaviour 
{
    public int baseEnergyAmount;
    
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(StateCheck());
	}
	
    /// <summary>
    /// Gives out the full request or whatever remains. Asking for 50 with 30 left returns 30 and
    /// leaves 0.
    /// </summary>
    public int TakeEnergy(int amount)
    {
        int energy = 0;

        if (baseEnergyAmount - amount >= 0)
        {
            energy = amount;
            baseEnergyAmount -= amount;
        }
        else
        {
            energy = baseEnergyAmount;
            baseEnergyAmount = 0;
        }

        return energy;
    }

    private IEnumerator StateCheck()
    {
        yield return new WaitForSeconds(1.0f);

        // Checked once per second, so an empty resource can linger for up to a second.
        if (baseEnergyAmount <= 0)
        {
            Destroy(gameObject);
        }

        StartCoroutine(StateCheck());
    }
}
