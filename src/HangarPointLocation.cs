/*
 * Adds a hangar to a damage point when the MotherShip's Hangar module is researched;
 * DamagePointLocation calls SpawnHangar with that point's transform.
 */
using UnityEngine;

public class HangarPointLocation : TortavioBehaviour
{
    public GameObject hangarPrefab;
    public Vector3 hangarLocation;

    private MotherShip motherShip;

    // Use this for initialization
    public void SpawnHangar(Transform damageTransform)
    {
        motherShip = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();

        if (motherShip.ModuleEnabled("Hangar"))
        {
            // All three axes are offset from this object, and parenting to the damage point makes
            // the hangar follow it.
            Vector3 hangarPosition = new Vector3(transform.position.x + hangarLocation.x,
                transform.position.y + hangarLocation.y, transform.position.z + hangarLocation.z);
            var hangar = Instantiate(hangarPrefab, hangarPosition, Quaternion.identity) as GameObject;
            hangar.transform.parent = damageTransform;
        }
    }
}
