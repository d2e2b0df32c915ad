using UnityEngine;

public class PowerUp : MonoBehaviour {
    public Transform spawnPoint;
    public GameObject powerUpParticle;
    public GameObject smolPowerUpParticle;

    void Start() {
        // if spawned outside of screen, sets it to last point player was
        if (transform.position.x < -9 || transform.position.x > 9) {
            transform.position = spawnPoint.position;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        // when picked up by player
        if (other.tag == "Player") {
            GameObject powerUpEffect = Instantiate(powerUpParticle, transform.position, Quaternion.identity);
            // The particle object is destroyed 2 s later so effects do not pile up.
            Destroy(powerUpEffect, 2f);
            Destroy(gameObject);
            // Picking up advances the level and adds one hp; there is no upper limit on hp.
            FindObjectOfType<GameManager>().NextLvl();
            PlayerStat.hp++;
        }
        // when destroyed by enemy
        if (other.tag != "Player") {
            GameObject smolPowerUpEffect = Instantiate(smolPowerUpParticle, transform.position, Quaternion.identity);
            Destroy(smolPowerUpEffect, 2f);
        }
    }
}
