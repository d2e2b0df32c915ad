/*
 * Fires the player's weapons while the player is alive and the game is not paused. Holding Fire1
 * shoots bullets at most fireRate times per second. Fire2 launches a missile once the shared
 * cooldown reaches missileFireRate seconds. Each shot plays a sound, spawns its prefab at the fire
 * point and pushes it along the point's up direction with a single impulse.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {

    public Transform firePoint;
    public GameObject bulletPref;
    public GameObject missilePref;
    public float fireRate = 4f;
    public float bulletForce = 20f;
    private float missileForce = 5f;
    private float nextFire = 0f;
    [HideInInspector]
    public static float missileFireRate = 3f;
    [HideInInspector]
    public static float missileNextFire;

    void Start() {
        // Starting at the full rate means a missile is ready as soon as the player spawns.
        missileNextFire = Shooting.missileFireRate;
    }

    private void Update() {
        if (PlayerStat.isAlive == true && Time.timeScale != 0) {
            // casual bullets shooting
            if (Input.GetButton("Fire1") && Time.time >= nextFire) {
                // With fireRate 4, shots are at least 1 / 4 = 0.25 seconds apart.
                nextFire = Time.time + 1f / fireRate;
                Shoot();
            }

            // guided missile shooting
            Shooting.missileNextFire += Time.deltaTime;
            if (Input.GetButtonDown("Fire2") && Shooting.missileNextFire >= Shooting.missileFireRate) {
                ShootMissile();
                Shooting.missileNextFire = 0f;
            }
        }
    }

    void Shoot() {
        FindObjectOfType<AudioManager>().Play("PlayerShootBullet");
        GameObject bullet = Instantiate(bulletPref, firePoint.position, firePoint.rotation);
        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        rb.AddForce(firePoint.up * bulletForce, ForceMode2D.Impulse);
    }

    void ShootMissile() {
        FindObjectOfType<AudioManager>().Play("PlayerShootMissile");
        GameObject missile = Instantiate(missilePref, firePoint.position, firePoint.rotation);
        Rigidbody2D rb = missile.GetComponent<Rigidbody2D>();
        rb.AddForce(firePoint.up * missileForce, ForceMode2D.Impulse);
    }
}
