/*
 * Fires beams at enemy rockets in range on a repeating timer. Start caches this object's
 * FindClosestTarget and starts a coroutine. Each run of the coroutine waits ModifiedRate seconds,
 * looks for EnemyRocket objects within ModifiedDistance, shoots at a capped number of them, then
 * starts itself again.
 */
using UnityEngine;
using System.Collections;

public class AntiMissileSystem : BaseSystem 
{
    public GameObject amsBeamPrefab;
    /// <summary>
    /// Set from outside. While it is false, each tick still waits and reschedules but fires
    /// nothing.
    /// </summary>
    [HideInInspector]
    public bool canFire;

    private FindClosestTarget findClosestTarget;


	// Use this for initialization
	void Start ()
    {
        findClosestTarget = GetComponent<FindClosestTarget>();

        StartCoroutine(AmsSystemTick());
	}

    private IEnumerator AmsSystemTick()
    {
        yield return new WaitForSeconds(ModifiedRate());

        if (isActive)
        {
            if (canFire)
            {
                GameObject[] targets = findClosestTarget.ScanMultiple("EnemyRocket", ModifiedDistance());

                if (targets.Length > 0)
                {
                    int shotCount = 0;

                    foreach(GameObject t in targets)
                    {
                        // The shot cap is the research level plus one, so level 2 allows 3 beams.
                        // Targets are taken in scan order, not by distance.
                        if (shotCount < ResearchSystem.GetResearch("Research_Tower_AntMissile") + 1)
                        {
                            ShootBeam(t);
                            shotCount++;
                        }
                    }
                }
            }
        }

        StartCoroutine(AmsSystemTick());
    }

    private void ShootBeam(GameObject target)
    {
        GameObject obj = Instantiate(amsBeamPrefab, transform.position, transform.rotation) as GameObject;
        AmsBeam amsBeam = obj.GetComponent<AmsBeam>();
        // Parenting keeps the beam under this system's transform.
        amsBeam.transform.parent = transform;

        amsBeam.SetTarget(target);
    }
}
