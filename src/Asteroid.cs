using UnityEngine;

/// <summary>
/// Tag chooses speed, size and health: Asteroid1 is big and slow with 160 hp, Asteroid3 small and
/// fast with 60.
/// </summary>
public class Asteroid : MonoBehaviour
{
    private int health;
    public GameObject destroyEffect;

    private Rigidbody2D rb;
    private Transform tr; // Transform component is attached by default on all objects in a scene

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        tr = GetComponent<Transform>();

        // There is health per type so I need the gameobject from which it is assigned
        // AND for similar sizes I can use the same times of sizes/speed...
        if (this.gameObject.tag == "Asteroid1") {
            // Random.Range with int bounds excludes the max, so this gives -5 to -3.
            rb.velocity = new Vector2(Random.Range(-5, -2), 0);
            float scaleX = Random.Range(0.6f, 1.0f);
            // The z scale of 0 is fine for a 2D sprite.
            tr.localScale = new Vector3(scaleX, scaleX, 0);
            health = 160;
        }
        if (this.gameObject.tag == "Asteroid2") {
            rb.velocity = new Vector2(Random.Range(-7, -3), 0);
            float scaleX = Random.Range(0.4f, 0.6f);
            tr.localScale = new Vector3(scaleX, scaleX, 0);
            health = 100;
        }
        if (this.gameObject.tag == "Asteroid3") {
            rb.velocity = new Vector2(Random.Range(-9, -4), 0);
            float scaleX = Random.Range(0.2f, 0.5f);
            tr.localScale = new Vector3(scaleX, scaleX, 0);
            health = 60;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Hitting the off-screen Destroy trigger removes the asteroid without score or effect.
        if (other.CompareTag("Destroy")) {
            Destroy(gameObject);
        }

        var player = other.GetComponent<PlayerMovement>();
        if (player != null) {
            player.PlayerDie();
        }
    }

    public void TakeDamage(int damage) {
        health -= damage;

        // Health can go below zero. Die fires on the first hit that reaches zero.
        if (health <= 0 && health + damage > 0) {
            Die();
        }
    }

    public void Die() {
        FindObjectOfType<AudioManager>().Play("AsteroidDeath");
        Destroy(gameObject);
        // The effect copy is removed after 0.2 seconds. Each kill adds 1 to score, which drives
        // EnemySpawn's boss threshold.
        Destroy(Instantiate(destroyEffect, transform.position, Quaternion.identity), 0.2f); 
        PlayerStat.score ++;
    }
}
