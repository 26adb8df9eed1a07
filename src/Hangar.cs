using System.Collections;
using UnityEngine;

/// <summary>
/// Launches pooled fighters from the hangar position, up to twice the hangar research level.
/// </summary>
public class Hangar : TortavioBehaviour
{
    public GameObject fighterPrefab;

    private int limit;
    private int launched;

    private MotherShip motherShip;

    
    // Use this for initialization
    private void Start()
    {
        motherShip = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();

        if (motherShip.ModuleEnabled("Hangar"))
        {
            // Example: research level 3 gives a limit of 6. If the module is disabled, limit stays
            // 0 and nothing launches.
            limit = ResearchSystem.GetResearch("Research_MotherShip_Hangar") * 2;

            StartCoroutine(SpawnFighter(5f));
        }
    }

    private IEnumerator SpawnFighter(float wait)
    {
        // After the wait one fighter is launched, and the next wait starts until the limit is reached.
        yield return new WaitForSeconds(wait);

        if (launched < limit)
        {
            GameObject fighter = queueSystem.Pop("Fighter");

            Vector3 position = transform.position;
            // Depth comes from the fighter's own layer so it draws at its z, not the hangar's.
            position.z = fighter.GetComponent<FriendlyShip>().zLayer;
            fighter.transform.position = position;

            launched++;

            StartCoroutine(SpawnFighter(wait));
        }
    }
}
