/*
 * Spawns enemies in pairs at the first two spawn points every 1.5 seconds until a set number of
 * pairs exists. It then releases the boss once no Enemy-tagged object remains and the player is
 * alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lvl4_Spawn : MonoBehaviour
{
    public Transform[] spawnPoints;
    public Transform bossSpawnPoint;
    public GameObject enemy;
    public GameObject boss; // Octopus prefab

    public int maxEnemiesx2 = 4;
    private bool spawnAllowed;
    public static bool spawnBoss;
    private int currentEnemies;

    // Start is called before the first frame update
    void Start()
    {
        spawnBoss = true;
        spawnAllowed = true;
        if (maxEnemiesx2 == 0) {
            spawnAllowed = false;
        }
        InvokeRepeating("SpawnEnemy", 1.5f, 1.5f);
    }

    // Update is called once per frame
    void Update()
    {   
        // Each frame starts a coroutine that checks two seconds later; the static spawnBoss flag
        // ensures that only the first successful check spawns the boss.
        StartCoroutine(ReleaseBoss());
    }

    IEnumerator ReleaseBoss() {
        yield return new WaitForSeconds(2f);
        if (!GameObject.FindGameObjectWithTag("Enemy") && PlayerStat.isAlive == true) {
            if (spawnBoss == true) {
                SpawnEyeBoss();
            }
        }
    }

    private void SpawnEnemy() {
        if (spawnAllowed) {
            Instantiate(enemy, spawnPoints[0].position, Quaternion.identity);
            Instantiate(enemy, spawnPoints[1].position, Quaternion.identity);
            currentEnemies ++; 
            // The counter counts pairs, so the default of 4 gives eight enemies.
            if (currentEnemies == maxEnemiesx2) {
                // Stop spawn
                spawnAllowed = false;
            }
        }
    }

    private void SpawnEyeBoss() {
        Instantiate(boss, bossSpawnPoint.position, Quaternion.identity);
        spawnBoss = false;
    }
}
