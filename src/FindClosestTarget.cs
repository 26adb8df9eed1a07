/*
 * Two ways of searching tagged objects by distance from this object: Scan returns the single
 * nearest one with targetTag, excluding itself, and ScanMultiple returns every object of a given
 * tag within a range. Both return null while inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FindClosestTarget : TortavioBehaviour 
{
    public string targetTag;
    
    /// <summary>
    /// Persists across scans, so when no other tagged object exists, the previous result is
    /// returned again.
    /// </summary>
    private GameObject closest;


    public GameObject Scan()
    {
        if (!isActive)
        {
            return null;
        }

        GameObject[] allTags = GameObject.FindGameObjectsWithTag(targetTag);
        float distance = Mathf.Infinity;
        foreach (GameObject g in allTags)
        {
            if (g != gameObject) // Do not include self in search for top tower
            {
                float d = Vector3.Distance(transform.position, g.transform.position);
                if (d < distance)
                {
                    closest = g;
                    distance = d;
                }
            }
        }

        return closest;
    }

    /// <summary>
    /// Unlike Scan, this can include this object itself if it carries the tag. Only distances
    /// strictly below range count, and no match gives an empty array.
    /// </summary>
    public GameObject[] ScanMultiple(string tag, float range)
    {
        if (!isActive)
        {
            return null;
        }

        GameObject[] allTags = GameObject.FindGameObjectsWithTag(tag);
        List<GameObject> targets = new List<GameObject>();

        foreach (GameObject g in allTags)
        {
            float d = Vector3.Distance(transform.position, g.transform.position);
            if (d < range)
            {
                targets.Add(g);
            }
        }

        return targets.ToArray();
    }
}
