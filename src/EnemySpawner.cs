using System.Collections;
using UnityEngine;

[System.Serializable]
public class SpawnWaves
{
    public ShipSpawns[] shipSpawns; // The collection of Ships to spawn
    /// <summary>
    /// When zero or less, the previous delay between waves is kept.
    /// </summary>
    public int nextSpawn; // How long to wait before the next wave, if greater than zero
}

[System.Serializable]
public class ShipSpawns
{
    public Vector3 location; // Where the Ship spawns
    public string enemyShipPrefabType; // The type of Ship spawning
    public int spawnAmount; // How many of this ship spawn at once
}

/// <summary>
/// Spawns the configured waves in order and counts them down in the game status so it knows when
/// all waves are done.
/// </summary>
public class EnemySpawner : TortavioBehaviour
{
    public SpawnWaves[] spawnWaves; //The collection of waves to spawn
    public float spawnDelay; //How long to wait between waves

    private int currentSpawn; //Which spawnWave currently is spawning


    // Use this for initialization
    void Start()
    {
        // Set before anything spawns; with no waves it stays 0 and no coroutine starts.
        gameStatus.spawnCount = spawnWaves.Length;

        if (spawnWaves.Length > 0)
        {
            StartCoroutine(Spawn());
        }
    }

    /// <summary>
    /// Spawns the next wave of EnemyShips
    /// </summary>
    /// <returns></returns>
    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(spawnDelay);

        for (int i = 0; i < spawnWaves[currentSpawn].shipSpawns.Length; i++)
        {
            // Ships of one entry are staggered by 0.75 seconds each, so spawnAmount 4 spawns at 0,
            // 0.75, 1.5 and 2.25 seconds. shipCount is incremented now, not on arrival.
            for (int j = 0; j < spawnWaves[currentSpawn].shipSpawns[i].spawnAmount; j++)
            {
                gameStatus.shipCount++;
                StartCoroutine(SpawnShip(
                    spawnWaves[currentSpawn].shipSpawns[i].enemyShipPrefabType,
                    spawnWaves[currentSpawn].shipSpawns[i].location,
                    j));
            }
        }
        // A wave's nextSpawn replaces the delay for every later wave until another positive value
        // overrides it.
        if (spawnWaves[currentSpawn].nextSpawn > 0)
            spawnDelay = spawnWaves[currentSpawn].nextSpawn;

        currentSpawn++; //Go to the next the spawn
		gameStatus.spawnCount--;

        if (currentSpawn < spawnWaves.Length)
        {
            StartCoroutine(Spawn());
        }
    }

    /// <summary>
    /// Spawns a single ship from the current wave
    /// </summary>
    /// <param name="prefabType">The pooled enemy ship prefab type to use</param>
    /// <param name="position">The position to spawn the ship</param>
    /// <param name="delay">How long to wait to spawn (between eachother)</param>
    /// <returns></returns>
    IEnumerator SpawnShip(string prefabType, Vector3 position, int delay)
    {
        yield return new WaitForSeconds(0.75f*delay);

        GameObject ship = queueSystem.Pop(prefabType);
        ship.transform.position = position;
    }
}
