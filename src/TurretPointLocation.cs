/*
 * Adds a turret to a damage point when the MotherShip's Turrets module is researched;
 * DamagePointLocation calls SpawnTurret with that point's transform.
 */
using UnityEngine;

public class TurretPointLocation : TortavioBehaviour
{
    public GameObject turretPrefab;
    public Vector3 turretLocation;
    private MotherShip motherShip;

    // Use this for initialization
    public void SpawnTurret(Transform damageTransform)
    {
        motherShip = GameObject.FindGameObjectWithTag("MotherShip").GetComponent<MotherShip>();

        if (motherShip.ModuleEnabled("Turrets"))
        {
            // The turret is offset on all three axes from this object, then parented to the damage
            // point so it moves with it.
            Vector3 turretPosition = new Vector3(transform.position.x + turretLocation.x,
                transform.position.y + turretLocation.y, transform.position.z + turretLocation.z);
            var turret = Instantiate(turretPrefab, turretPosition, Quaternion.identity) as GameObject;
            turret.transform.parent = damageTransform;
        }
    }
}
