/*
 * A homing missile that steers toward the Player-tagged object each physics step and flies
 * straight if there is none. It explodes when it hits the player or any object not tagged Enemy or
 * Wall, after six seconds, or once the player is dead.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class BossMissile : MonoBehaviour
{
    public float speed = 5f;
    public float rotateSpeed = 200f;

    private Transform target;
    private Rigidbody2D rb;
    public GameObject explosionEffect;
    private float timeToDestroy;

    // Start is called before the first frame update
    void Start()
    {
        timeToDestroy = 0f;
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate() {
        timeToDestroy += Time.deltaTime;
        if (GameObject.FindGameObjectWithTag("Player")) {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            Vector2 direction = (Vector2)target.position - rb.position;
        
            direction.Normalize();

            // The z of the cross product tells which side the target lies on; with the target due
            // right and the nose up it is 1, so angular velocity becomes -200 and the missile
            // turns clockwise toward it.
            float rotateAmount = Vector3.Cross(direction, transform.up).z;

            rb.angularVelocity = -rotateAmount * rotateSpeed; 

            rb.velocity = transform.up * speed;
        }

        else {
            rb.velocity = transform.up * speed;
        }
        
        // IF PLAYER DIES / OR THE MISSILE HAS LIVED TOO LONG
        if (PlayerStat.isAlive == false || timeToDestroy > 6f) {
            DestroyGo();
        }
    }

    void DestroyGo() {
        FindObjectOfType<AudioManager>().Play("EnemyMissileExplosion");
        Destroy(Instantiate(explosionEffect, transform.position, transform.rotation), 0.2f);
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other) {

        if (other.CompareTag("Player")) {
            other.GetComponent<PlayerMovement>().PlayerDie();
            DestroyGo();
        }

        // Anything else except enemies and walls detonates it.
        else if (other.tag != "Enemy" && other.tag != "Wall") {
            DestroyGo();
        }

        // Wall contacts remove missiles not tagged BossMissile, with no effect or sound.
        if (other.tag == "Wall" && gameObject.tag !="BossMissile") {
            Destroy(gameObject);
        }
    }
}
