/*
 * A guided shot, the missile, homes on the crosshair: each fixed step turns its up toward the
 * crosshair, sets its velocity along that up, and adds the step time until lifeTime ends it with a
 * hit effect. An unguided shot is not moved here at all. On a trigger contact, a Wall or Destroy
 * tag removes the shot silently; otherwise every damage-taking component found on the other object
 * takes the shot's damage, the crosshair flashes according to the shot kind, and DestroyShot
 * leaves a 0.2 s hit effect.
 */
using UnityEngine;

/// <summary>
/// The player's shot: it hurts what it hits and turns the crosshair's colour. A guided one (the
/// missile) steers toward the crosshair as BossMissile steers toward the player, and ends itself
/// after lifeTime seconds.
/// </summary>
public class Bullet : MonoBehaviour
{
    public int damage = 20;
    public GameObject hitEffect;
    public bool guided = false;
    public float speed = 5f;
    public float rotateSpeed = 200f;
    public float lifeTime = 4f;

    private Rigidbody2D rb;
    private CrossHairScript crossHair;
    private float timeToDestroy;

    void Start() {
        rb = GetComponent<Rigidbody2D>();
        crossHair = FindObjectOfType<CrossHairScript>();
    }

    void FixedUpdate() {
        if (guided) {
            // Inside FixedUpdate, deltaTime is the fixed step, so this adds up game time. The shot
            // ends on the first step past 4 s.
            timeToDestroy += Time.deltaTime;
            Vector2 direction = (Vector2)crossHair.transform.position - rb.position;
            direction.Normalize();
            // z is positive when the target lies clockwise of up. For up (0,1) and a target to the
            // right (1,0), z is 1 and the angular velocity is -200, which turns the shot clockwise
            // toward it. A target dead ahead or dead behind gives 0, so no turn.
            float rotateAmount = Vector3.Cross(direction, transform.up).z;
            rb.angularVelocity = -rotateAmount * rotateSpeed;
            rb.velocity = transform.up * speed;

            if (timeToDestroy > lifeTime) {
                DestroyShot();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        // A wall or edge strip ends the shot with no hit effect and no crosshair flash.
        if (other.CompareTag("Wall") || other.CompareTag("Destroy")) {
            Destroy(gameObject);
            return;
        }

        Asteroid asteroid = other.GetComponent<Asteroid>();
        BossAsteroid bossAsteroid = other.GetComponent<BossAsteroid>();
        EnemyHealth enemy = other.GetComponent<EnemyHealth>();
        Boss01 boss = other.GetComponent<Boss01>();
        EyeBoss eyeBoss = other.GetComponent<EyeBoss>();

        // The player and everything else are passed through.
        if (asteroid == null && bossAsteroid == null && enemy == null && boss == null && eyeBoss == null) {
            return;
        }

        if (asteroid != null) {
            asteroid.TakeDamage(damage);
        }
        if (bossAsteroid != null) {
            bossAsteroid.TakeDamage(damage);
        }
        if (enemy != null) {
            enemy.TakeDamage(damage);
        }
        if (boss != null) {
            boss.TakeDamage(damage);
        }
        if (eyeBoss != null) {
            eyeBoss.TakeDamage(damage);
        }

        if (guided) {
            crossHair.MissileHitEffect();
        }
        else {
            crossHair.HitEffect();
        }
        DestroyShot();
    }

    void DestroyShot() {
        Destroy(Instantiate(hitEffect, transform.position, Quaternion.identity), 0.2f);
        Destroy(gameObject);
    }
}
