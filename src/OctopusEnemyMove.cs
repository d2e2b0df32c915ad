/*
 * An enemy that each frame fires a bullet on a timer, turns to face the player, and walks toward
 * them until within stopDistance, then holds its position.
 */
using UnityEngine;

public class OctopusEnemyMove : MonoBehaviour
{
    public CapsuleCollider2D cc;
    public float speed = 1f;
    public float stopDistance = 5f;
    public Rigidbody2D rb;
    public GameObject octopusBullet;

    private Transform playerTarget;
    private bool facingLeft = true;

    public float startTimeBtwShots = 1.5f;
    private float timeBtwShots;

    public void Start()
    {
        playerTarget = GameObject.FindGameObjectWithTag("Player").transform;
        timeBtwShots = startTimeBtwShots;
    }

    void Update() {
        OctopusShoot();
        MoveEnemyToTarget();
    }

    private void MoveEnemyToTarget() {
        if (playerTarget != null && PlayerStat.isAlive == true)
        {
            // FLIP to face player
            if (transform.position.x < playerTarget.transform.position.x && facingLeft) {
                Rotate();
            }
            else if (transform.position.x > playerTarget.transform.position.x && facingLeft == false) {
                Rotate();
            }

            // FOLLOW PLAYER and do not colide (to shoot)
            if (Vector2.Distance(transform.position, playerTarget.position) > stopDistance)
            {
                // Movement sets the position directly, so the Rigidbody2D velocity plays no part
                // in the chase; at speed 1 the enemy closes one unit per second.
                transform.position = Vector2.MoveTowards(transform.position, playerTarget.position, speed * Time.deltaTime);
            }
            else if (Vector2.Distance(transform.position, playerTarget.position) <= stopDistance)
            {
                transform.position = transform.position;
            }
        }
        else 
        {
            // With no player or a dead player, velocity is zeroed and the enemy stops moving.
            rb.velocity = Vector3.zero;
        }
    }
    void OnTriggerEnter2D(Collider2D other) {
        other.CompareTag("Wall");
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            // Leaving a wall makes the collider solid.
            cc.isTrigger = false;
        }
    }

    public void Rotate() {
        facingLeft = !facingLeft;
        transform.Rotate (0f, 180f, 0f);        
    }

    public void OctopusShoot() {
        if (PlayerStat.isAlive == true) {
            // The timer counts down by frame time and fires at zero or below, then restarts at
            // startTimeBtwShots, so the default gives one bullet about every 1.5 seconds while the
            // player lives.
            if (timeBtwShots <= 0) {
                Instantiate(octopusBullet, transform.position, Quaternion.identity);
                timeBtwShots = startTimeBtwShots;
            } 
            else {
                timeBtwShots -= Time.deltaTime;
            }
        }
    }
}
