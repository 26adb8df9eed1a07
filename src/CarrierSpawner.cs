/*
 * Launches pooled enemy ships at this object's position once its WeaponSystem target comes within
 * launchDistance, stopping after totalSpawnCount launches.
 */
using System.Collections;
using UnityEngine;

public class CarrierSpawner : TortavioBehaviour
{
    public string enemyShipPrefabType;
    public float launchDistance;

    public int totalSpawnCount;
    int currentSpawnCount;

    WeaponSystem weaponSystem;
    float spawnTime = 1f;

    void Start()
    {
        weaponSystem = GetComponent <WeaponSystem>();
    }

    void Update()
    {
        if (weaponSystem.target != null && currentSpawnCount < totalSpawnCount)
        {
            float dist = Vector3.Distance(weaponSystem.target.transform.position, transform.position);
            if (dist <= launchDistance)
            {
                // While the target is in range, one launch is scheduled per frame, and each delay
                // is half a second longer than the last, so three launches wait 1, 1.5 and 2
                // seconds.
                StartCoroutine(SpawnQueue(spawnTime));
                currentSpawnCount++;
                spawnTime += 0.5f;

                //Adds to shipCount if EnemyShip is spawning for Experience System
                gameStatus.shipCount++;
            }
        }
    }

    IEnumerator SpawnQueue(float spawnTime)
    {
        yield return new WaitForSeconds(spawnTime);
        GameObject ship = queueSystem.Pop(enemyShipPrefabType);

        ship.transform.position = transform.position;
    }
}
