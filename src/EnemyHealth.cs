using UnityEngine;

/// <summary>
/// Health of the enemies and of the eyes of level 4's boss. Each kill adds 1 to score, which
/// drives EnemySpawn's boss threshold.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int health = 60;
    public GameObject deathEffect;

    public void TakeDamage(int damage) {
        health -= damage;

        if (health <= 0 && health + damage > 0) {
            Die();
        }
    }

    public void Die() {
        FindObjectOfType<AudioManager>().Play("EnemyDeath");
        Destroy(Instantiate(deathEffect, transform.position, Quaternion.identity), 0.2f);
        Destroy(gameObject);
        PlayerStat.score++;
    }
}
