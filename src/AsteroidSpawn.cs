using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AsteroidSpawn : MonoBehaviour
{
    // SpawnPoints
    public Transform[] spawnPoints;

    // This 2 are to instantiate the power up after a time, spawns to the right and slightly down from the enemies
    public Transform powerUpPos;
    public GameObject powerUp;
    public GameObject powerUpEffect;

    // Asteroids
    public GameObject[] asteroids;

    public float repeatDelay = 0.8f;
    private int randomSpawnPoint;
    private int randomAsteroid;
    /// <summary>
    /// Static so other scripts can see whether asteroids still spawn. Each Start sets it back to
    /// true.
    /// </summary>
    public static bool asteroidSpawnAllowed;

    // PowerUp, timer to stop asteroids from spawning after X time
    public float lvlTime = 10f;
    private float timeToStop;
    private bool spawnPU = true;

    // Start is called before the first frame update
    void Start()
    {
        asteroidSpawnAllowed = true;
        // repeatDelay is read only here, so changing it at runtime has no effect.
        InvokeRepeating("SpawnAsteroids", 2f, repeatDelay);
    }

    // Update is called once per frame
    void Update()
    {
        // For a little while it executes to see how many sec it's been playing
        timeToStop += Time.deltaTime;
        
        // Stop spawning after a certain time and spawn the power up
        if (timeToStop > lvlTime && PlayerStat.isAlive == true && spawnPU == true) {
            asteroidSpawnAllowed = false;
            StartCoroutine(SpawnPowerUp());
            spawnPU = false;
        }
    }

    void SpawnAsteroids() {
        if (asteroidSpawnAllowed) {
            randomSpawnPoint = Random.Range(0, spawnPoints.Length);
            randomAsteroid = Random.Range(0, asteroids.Length);
            Instantiate(asteroids[randomAsteroid], spawnPoints[randomSpawnPoint].position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)));
        }
    }

    IEnumerator SpawnPowerUp() {
        // The 7-second wait lets asteroids still on screen clear before the power-up arrives.
        yield return new WaitForSeconds(7f);
        // The effect is removed after 3 seconds. The power-up itself stays.
        Destroy(Instantiate(powerUpEffect, powerUpPos.position, Quaternion.identity), 3f);
        Instantiate(powerUp, powerUpPos.position, Quaternion.identity);
    }
}
