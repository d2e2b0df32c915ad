/*
 * A boss rock drifting left that kills the player on contact and, when destroyed, drops a power-up
 * five units to its left.
 */
using UnityEngine;

public class BossAsteroid : MonoBehaviour
{
    public int health = 1500;
    private Rigidbody2D rb;

    public GameObject powerUp;
    private Vector2 powerUpSpawnPoint;

    void Start() {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(-1, 0);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Destroy")) {
            Die();
        }

        var player = other.GetComponent<PlayerMovement>();
        if (player != null) {
            player.PlayerDie();
        }
    }

    public void TakeDamage(int damage) {
        health -= damage;

        // Only the hit that crosses zero calls Die: at 20 health a hit of 30 leaves -10 and dies,
        // while a later hit starts at -10 and does not.
        if (health <= 0 && health + damage > 0) {
            Die();
        }
    }

    public void Die() {
        powerUpSpawnPoint = new Vector2(transform.position.x - 5, transform.position.y);

        Destroy(gameObject);

        Instantiate(powerUp, powerUpSpawnPoint, Quaternion.identity);

        if (transform.position.x > -16) {
            PlayerStat.score += 10;
        }
    }
}
