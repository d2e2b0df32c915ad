using UnityEngine;

/// <summary>
/// Health of level 4's boss. It takes no damage while any of its eyes is left.
/// </summary>
public class EyeBoss : MonoBehaviour
{
    public int health = 1000;
    public static bool eyeBossAlive;
    public GameObject deathEffect;
    public GameObject powerUp;

    void Start() {
        eyeBossAlive = true;
    }

    public void TakeDamage(int damage) {
        if (EyeBossMovement.eyes > 0) {
            return;
        }

        health -= damage;

        if (health <= 0 && health + damage > 0) {
            Die();
        }
    }

    public void Die() {
        eyeBossAlive = false;
        PlayerStat.score += 10;
        FindObjectOfType<AudioManager>().Play("BossDeath");
        Destroy(Instantiate(deathEffect, transform.position, Quaternion.identity), 1f);
        Instantiate(powerUp, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
