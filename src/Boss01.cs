using UnityEngine;

/// <summary>
/// Health of the bosses of levels 1 and 2. Its death drops the power-up that ends the level.
/// </summary>
public class Boss01 : MonoBehaviour
{
    public int health = 1000;
    public static bool bossAlive;
    public GameObject deathEffect;
    public GameObject powerUp;

    void Start() {
        bossAlive = true;
    }

    public void TakeDamage(int damage) {
        health -= damage;

        if (health <= 0 && health + damage > 0) {
            Die();
        }
    }

    public void Die() {
        bossAlive = false;
        PlayerStat.score += 10;
        FindObjectOfType<AudioManager>().Play("BossDeath");
        Destroy(Instantiate(deathEffect, transform.position, Quaternion.identity), 1f);
        Instantiate(powerUp, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
