/*
 * Tracks the stored energy of one generator. A coroutine adds energyOutput every energyOutRate
 * seconds. AddEnergy and RemoveEnergy change the stock and count the flow. A second coroutine
 * turns those counts into smoothed per-second averages once each second.
 */
using UnityEngine;
using System.Collections;

public class EnergyGenerator : TortavioBehaviour 
{
    [HideInInspector]
    public int energyStored;
    /// <summary>
    /// Raw energy added and removed since the last averaging pass. EnergyAverage resets both to
    /// zero.
    /// </summary>
    private int inCount;
    private int outCount;
    private int inLastAverage;
    private int outLastAverage;
    [HideInInspector]
    public int inAverage;
    [HideInInspector]
    public int outAverage;

    public float energyOutRate = 5;
    public int energyOutput = 100;
    public int energyCapacity = 100000;
    
    private ScoreTracking scoreTracking;


    // Use this for initialization
	void Start () 
    {
        scoreTracking = Camera.main.GetComponent<ScoreTracking>();

        StartCoroutine(EnergyTick());
        StartCoroutine(EnergyAverage());
	}

    private IEnumerator EnergyAverage()
    {
        yield return new WaitForSeconds(1.0f);

        // Each new average is half this second's count plus half the previous average, using
        // integer division. For example, 100 in now and a last average of 50 gives 75.
        inAverage = (inCount + inLastAverage) / 2;
        outAverage = (outCount + outLastAverage) / 2;

        inLastAverage = inAverage;
        outLastAverage = outAverage;

        inCount = outCount = 0;

        StartCoroutine(EnergyAverage());
    }

    public IEnumerator EnergyTick()
    {
        yield return new WaitForSeconds(energyOutRate);

        // While inactive, this only adds one extra wait before energy is added.
        if(!isActive)
        {
            yield return new WaitForSeconds(energyOutRate);
        }

        // AddEnergy can still refuse if a full output would pass the capacity. At 99950 of 100000
        // stored, an output of 100 is rejected entirely.
        if (energyStored < energyCapacity)
        {
            AddEnergy(energyOutput);
        }

        StartCoroutine(EnergyTick());
    }

    /// <summary>
    /// Zero always counts as available. Negative amounts never do.
    /// </summary>
    public bool IsEnergyAvailable(int amount)
    {
        if (amount == 0)
            return true;

        if (amount > 0 && (energyStored - amount >= 0))
            return true;

        return false;
    }

    public bool AddEnergy(int energy)
    {
        // The whole amount is refused rather than clipped when it would exceed capacity, and the
        // return value reports which happened.
        if (energyStored + energy <= energyCapacity)
        {
            if (gameStatus) // Adding at start of game shouldn't be reported in score screen, not graph, not total
            {
                scoreTracking.IncEnergyIn(energy);
            }

            energyStored += energy;
            inCount += energy;
            
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns the amount actually removed: either the full request or 0 when the request is not
    /// positive or exceeds the stock.
    /// </summary>
    public int RemoveEnergy(int amount)
    {
        if (amount > 0 && (energyStored - amount >= 0))
        {
            if (gameStatus) // Removing at start of game shouldn't be reported in score screen
            {
                scoreTracking.IncEnergyOut(amount);
            }

            energyStored -= amount;
            outCount += amount;

            return amount;
        }
        else
        {
            return 0;
        }
    }
}
