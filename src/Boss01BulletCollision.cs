/*
 * Fires a straight shot at the spot where the player stood when the bullet spawned; each frame it
 * steps toward that fixed point and explodes on arrival or on touching the player, killing them.
 */
using UnityEngine;

public class Boss01BulletCollision : MonoBehaviour
{
    public GameObject bulletDestroyEffect;
    public float speed = 10f;

    private Transform player; 
    private Vector2 target;
    

    void Start() {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // The position is copied once here, so the bullet does not follow the player afterwards.
        target = new Vector2(player.position.x, player.position.y);
    }

    void Update() {
        transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);

        if (transform.position.x == target.x && transform.position.y == target.y )
		{
			DestroyBullet();
		}
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
            other.GetComponent<PlayerMovement>().PlayerDie();
            DestroyBullet();
        }
    }

    void DestroyBullet() {
        FindObjectOfType<AudioManager>().Play("EnemyBulletExplosion");
        Destroy(Instantiate(bulletDestroyEffect, transform.position, Quaternion.identity), 0.2f);
        Destroy(gameObject);
    }
}
