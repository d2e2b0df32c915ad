/*
 * Runs the octopus boss: after a start delay it moves to the BossMovePos point, then faces and
 * follows the player until within six units, firing missiles on a timer. Physics steps handle
 * movement and frames handle shooting, and both are gated on the onPos flag, which is set once the
 * start point is reached. Wall triggers switch the collider to trigger mode while it overlaps a
 * wall and back to solid when it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossOctopusMove : MonoBehaviour
{
    private PolygonCollider2D collider;
    public Rigidbody2D rb;
    public GameObject bossMissile;
    public Transform missileFirePoint; 
    private Transform posToMove;

    private float speed = 2f;
    private Transform playerTarget;
    private float stopDistance = 6f;

    private float startTimeBtwShots = 1.2f;
    private float timeBtwShots;

    private bool onPos = false;
    private bool facingLeft = true;

    // Start is called before the first frame update
    void Start()
    {
        collider = GetComponent<PolygonCollider2D>();

        playerTarget = GameObject.FindGameObjectWithTag("Player").transform;
        posToMove = GameObject.FindGameObjectWithTag("BossMovePos").transform;
        timeBtwShots = startTimeBtwShots;
    }

    void FixedUpdate() {
        // A new coroutine starts each physics step, and each one waits three seconds before
        // calling MoveToPos once, so the approach begins about three seconds after spawn and
        // continues every step until onPos is set.
        StartCoroutine(StartToMove());

        if (onPos) {
            MoveToPlayer();
        }
    }

    void Update() {
        if (onPos) {
            BossShoot();
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            collider.isTrigger = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            collider.isTrigger = false;
        }
    }

    public void MoveToPos() {
        if (onPos == false) {
            transform.position = Vector2.MoveTowards(transform.position, posToMove.position, speed * Time.fixedDeltaTime);
            if(transform.position == posToMove.position) {
                onPos = true;
            }
        }
    }

    public void MoveToPlayer() {
        // I have to check it constantly because the player can die
        if (playerTarget && PlayerStat.isAlive == true)
        {
            // FLIP to face player
            if (transform.position.x < playerTarget.transform.position.x && facingLeft) {
                // Rotate turns the boss 180 degrees around Y whenever the player crosses to the
                // side it is not facing, and keeps facingLeft in step with the turn.
                Rotate();
            }
            else if (transform.position.x > playerTarget.transform.position.x && facingLeft == false) {
                Rotate();
            }

            // FOLLOW PLAYER and do not colide (to shoot)
            if (Vector2.Distance(transform.position, playerTarget.position) > stopDistance)
            {
                transform.position = Vector2.MoveTowards(transform.position, playerTarget.position, speed * Time.deltaTime);
            }
            else if (Vector2.Distance(transform.position, playerTarget.position) <= stopDistance)
            {
                // Within six units the position is left as it is, so the boss holds its range and
                // keeps shooting instead of closing in.
                transform.position = transform.position;
            }
        }
        else 
        {
            rb.velocity = Vector3.zero;
        }
    }

    public void BossShoot() {

        if (PlayerStat.isAlive == true) {
            if (timeBtwShots <= 0) {
                GameObject missile = Instantiate(bossMissile, missileFirePoint.position, missileFirePoint.rotation);
                // The missile gets an impulse of 4 along the fire point's up axis at launch.
                missile.GetComponent<Rigidbody2D>().AddForce(missileFirePoint.up * 4f, ForceMode2D.Impulse);
                timeBtwShots = startTimeBtwShots;
            } 
            else {
                timeBtwShots -= Time.deltaTime;
            }
        }
    }

    public IEnumerator StartToMove() {
        yield return new WaitForSeconds(3f);
        if (PlayerStat.isAlive == true) {
            MoveToPos();
        }
    }

    public void Rotate() {
        facingLeft = !facingLeft;
        transform.Rotate (0f, 180f, 0f);        
    }
}
