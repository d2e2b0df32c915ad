/*
 * Shows the current level's objective, choosing it every frame from the build index and from
 * static flags on the spawners and bosses. Each frame may start a Type coroutine. Type does
 * nothing if the text already matches; otherwise it writes the sentence after a delay, so repeated
 * starts for the same goal settle on one text. The marker is hidden while the hint is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HintsScript : MonoBehaviour {
    public Text hint;
    public Text mark;

    string defeatEnemies = "Defeat all enemies";
    string defeatBoss = "Defeat boss";
    string survive = "Survive the   asteroid wave";
    string destroyEyes = "Destroy all eyes";
    /// <summary>
    /// An empty hint, which also makes Update hide the marker.
    /// </summary>
    string nice = "";
    string wp = "Congratulations";

    private void Start() {
        hint.text = "";
    }

    private void Update() {
        if (hint.text == "") { 
            mark.color = new Color(1, 1, 1, 0);
        }

        if (hint.text != "") {
            mark.color = new Color(1, 0.75f, 0, 1);
        }

        // level 1-2
        if (SceneManager.GetActiveScene().buildIndex == 1 || SceneManager.GetActiveScene().buildIndex == 2) {
            if (EnemySpawn.spawnAllowed) {
                StartCoroutine(Type(defeatEnemies));
            }

            if (!EnemySpawn.spawnAllowed && Boss01.bossAlive == true) {
                StartCoroutine(Type(defeatBoss));
            }

            if (!EnemySpawn.spawnAllowed && Boss01.bossAlive == false) {
                StartCoroutine(Type(nice));
            }
        }

        if (SceneManager.GetActiveScene().buildIndex == 3) {
            if (AsteroidSpawn.asteroidSpawnAllowed) {
                StartCoroutine(Type(survive));
            }
            if (!AsteroidSpawn.asteroidSpawnAllowed) {
                StartCoroutine(Type(nice));
            }
        }

        if (SceneManager.GetActiveScene().buildIndex == 4) {
            if (Lvl4_Spawn.spawnBoss == true) {
                StartCoroutine(Type(defeatEnemies));
            }

            // The eye goal wins until no eyes remain; only then can the boss goal show.
            if (Lvl4_Spawn.spawnBoss == false && EyeBossMovement.eyes != 0) {
                StartCoroutine(Type(destroyEyes));
            }

            if (Lvl4_Spawn.spawnBoss == false && EyeBoss.eyeBossAlive == true && EyeBossMovement.eyes == 0) {
                StartCoroutine(Type(defeatBoss));
            }

            if (Lvl4_Spawn.spawnBoss == false && EyeBoss.eyeBossAlive == false && EyeBossMovement.eyes == 0) {
                StartCoroutine(Type(wp));
            }
        }
    }

    IEnumerator Type(string sentence) {
        if (hint.text == sentence) {
            yield break;
        }

        // Boss goals wait an extra 2 seconds, three seconds in all, before they appear.
        if (sentence == defeatBoss) {
            yield return new WaitForSeconds(2f);
        }

        // On level 3 the empty hint waits 5.5 + 1 = 6.5 seconds after the asteroids stop.
        if (SceneManager.GetActiveScene().buildIndex == 3 && sentence == nice) {
            yield return new WaitForSeconds(5.5f);
        }

        yield return new WaitForSeconds(1f);

        hint.text = sentence;
    }
}
