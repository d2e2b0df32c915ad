/*
 * Brings the boss on screen, parks it at the object tagged BossMovePos, and then fires bullets at
 * a fixed interval while the player lives. Each physics step starts a coroutine that waits four
 * seconds before making one move step, so movement begins about four seconds after spawn and then
 * runs every step. Wall triggers drive the appear animation and make the collider solid once the
 * boss has passed the wall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss01Movement : MonoBehaviour
{
    private PolygonCollider2D collider;
    public Rigidbody2D rb;
    public Animator animator;
    private Transform posToMove;
    public GameObject bossBullet;

    private float speed = 2f;
    private float timeBtwShots;
    private float startTimeBtwShots = 1f;

    // Start is called before the first frame update
    void Start()
    {
        collider = GetComponent<PolygonCollider2D>();

        posToMove = GameObject.FindGameObjectWithTag("BossMovePos").transform;
        timeBtwShots = startTimeBtwShots;
    }

    void FixedUpdate() {
        StartCoroutine(StartToMove());
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            animator.SetBool("Boss_Appear", true);
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            animator.SetBool("Boss_Appear", false);
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.CompareTag("Wall")) {
            animator.SetBool("Boss_Appear", false);
            collider.isTrigger = false;
        }
    }

    public void MoveToPos() {
        transform.position = Vector2.MoveTowards(transform.position, posToMove.position, speed * Time.fixedDeltaTime);
        // Unity's Vector3 equality is approximate, and MoveTowards lands exactly on the target
        // once it is within one step, so this test becomes true on arrival.
        if(transform.position == posToMove.position) {
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            BossShoot();
        }
    }

    public void BossShoot() {
        if (PlayerStat.isAlive == true) {
            if (timeBtwShots <= 0) {
                Instantiate(bossBullet, transform.position, Quaternion.identity);
                timeBtwShots = startTimeBtwShots;
            } 
            else {
                timeBtwShots -= Time.fixedDeltaTime;
            }
        }
    }

    public IEnumerator StartToMove() {
        yield return new WaitForSeconds(4f);
        if (PlayerStat.isAlive == true) {
            MoveToPos();
        }
    }
}
