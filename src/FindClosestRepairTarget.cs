/*
 * Returns the object with the given tag that is missing the most health, read through its
 * HealthAndDamage.
 */
using UnityEngine;

public class FindClosestRepairTarget : TortavioBehaviour 
{
    public string targetTag;

    /// <summary>
    /// Kept between calls and never cleared, so a scan that finds no damaged object returns the
    /// previous result.
    /// </summary>
    private GameObject lowest;


    public GameObject Scan()
    {
        if (!isActive)
        {
            return null;
        }

        GameObject[] allTags = GameObject.FindGameObjectsWithTag(targetTag);
        int mostMissingHealth = 0;

        foreach (GameObject g in allTags)
        {
            int missingHealth = g.GetComponent<HealthAndDamage>().HealthDifference();

            // A strict comparison means full-health objects never qualify, and on ties the first
            // one found wins.
            if (missingHealth > mostMissingHealth)
            {
                lowest = g;
                mostMissingHealth = missingHealth;
            }
        }

        return lowest;
    }
}
