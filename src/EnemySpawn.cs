using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject enemy;
    public Transform bossSpawnPoint;
    public GameObject bossPrefab; // In Level_1

    public int killsToReleaseBoss = 10;
    public float repeatDelay = 1f;

    //Counters and states
    private int randomSpawnPoint;
    /// <summary>
    /// Static spawnAllowed is set true in every Start, so this spawner resets it per scene.
    /// </summary>
    public static bool spawnAllowed;

    // This variable happens when you start, so this kills are from the start
    private int _killsToReleaseBoss01;
    private bool spawnBoss = true;

    void Start()
    {
        // The boss threshold is relative to the score carried into the level. With a score of 7
        // and 10 kills needed, the boss appears at 17.
        _killsToReleaseBoss01 = PlayerStat.score + killsToReleaseBoss;

        spawnAllowed = true;
        InvokeRepeating("SpawnEnemy", 2.5f, repeatDelay);
    }

    void SpawnEnemy() {
        // Both checks happen at each tick, so the repeating invoke keeps running but spawns
        // nothing.
        if (PlayerStat.isAlive == true && spawnAllowed == true) {
            randomSpawnPoint = Random.Range(0, spawnPoints.Length);
            Instantiate(enemy, spawnPoints[randomSpawnPoint].position, Quaternion.identity);
        }
    }

    void Update() {
        // Make sure player is alive also
        if (PlayerStat.score >= _killsToReleaseBoss01 && PlayerStat.isAlive == true && spawnBoss == true) {
            // Stop spawn
            spawnAllowed = false;
            SpawnBoss01();
        }
    }

    void SpawnBoss01() {
        Instantiate(bossPrefab, bossSpawnPoint.position, Quaternion.identity);
        spawnBoss = false;
    }
}
