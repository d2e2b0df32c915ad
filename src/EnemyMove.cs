/*
 * A chasing enemy that each physics step turns to face the player and sets its velocity straight
 * at them at the set speed, stopping when the player is gone or dead.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    public CapsuleCollider2D cc;
    public float speed = 3f;
    public Rigidbody2D rb;
    public Animator animator;

    private Vector3 directionToTarget;
    private Transform playerTarget;
    private bool facingLeft = true;

    public void Start()
    {
        playerTarget = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void FixedUpdate() {
        MoveEnemyToTarget();
    }

    private void MoveEnemyToTarget() {
        if (playerTarget != null && PlayerStat.isAlive == true) {
            
            // FLIP to face player
            if (transform.position.x < playerTarget.transform.position.x && facingLeft) {
                Rotate();
            }
            else if (transform.position.x > playerTarget.transform.position.x && facingLeft == false) {
                Rotate();
            }
            directionToTarget = (playerTarget.transform.position - transform.position).normalized;
                // With speed 3 and the player offset by (3,4) from the enemy, the direction is
                // (0.6,0.8) and the velocity becomes (1.8,2.4).
                rb.velocity = new Vector2(directionToTarget.x * speed, directionToTarget.y * speed); // Z dont move
        }
        else {
            rb.velocity = Vector3.zero;
        }
        
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            animator.SetBool("Entered", true);
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            animator.SetBool("Entered", false);
        }
    }

    /// <summary>
    /// Entered is set only on the first wall contact and cleared while the enemy overlaps the wall;
    /// on leaving the wall the collider becomes solid.
    /// </summary>
    void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            cc.isTrigger = false;
            animator.SetBool("Entered", false);
        }
    }

    public void Rotate() {
        facingLeft = !facingLeft;
        transform.Rotate (0f, 180f, 0f);        
    }
}
