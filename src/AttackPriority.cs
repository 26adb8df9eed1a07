/*
 * Every scanTime seconds, a random roll picks which tag the sibling FindClosestTarget will search
 * for, using each entry's chance threshold.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AttackPriorityTarget
{
    public string target;
    public float targetChance;
    public int attackDistance;
}

public class AttackPriority : TortavioBehaviour
{
    public AttackPriorityTarget[] targets;
    public float scanTime = 1;
    private FindClosestTarget findClosestTarget;


	// Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        findClosestTarget = GetComponent<FindClosestTarget>();
    }

	void Start ()
    {
        StartCoroutine(Scan());
	}

    private IEnumerator Scan()
    {
        yield return new WaitForSeconds(scanTime);

        // While inactive, the choice below is only put off by one more scanTime; it still runs
        // afterwards.
        if (!isActive)
        {
            yield return new WaitForSeconds(scanTime);
        }

        float chance = Random.Range(0f, 100f);
        // Every entry whose threshold is at or above the roll overwrites the tag, so the last
        // match wins. With thresholds 100 then 30, a roll of 20 picks the second entry and a roll
        // of 50 picks the first.
        foreach (AttackPriorityTarget t in targets)
        {
            if (chance <= t.targetChance)
            {
                findClosestTarget.targetTag = t.target;
            }
        }

        StartCoroutine(Scan());
    }
}
