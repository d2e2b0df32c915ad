using UnityEngine;

/// <summary>
/// Flies with the Horizontal and Vertical axes and turns its up toward the mouse, where the
/// crosshair is, so that Shooting's firePoint aims at it.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float speed = 5f;
    public Rigidbody2D rb;
    public GameObject deathEffect;

    private Vector2 movement;
    private Vector2 mousePos;

    void Update() {
        movement = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void FixedUpdate() {
        if (PlayerStat.isAlive == true) {
            rb.velocity = movement * speed;
            Vector2 lookDir = mousePos - rb.position;
            // The sprite points up, so 90 degrees come off the angle from the x axis.
            rb.rotation = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        }
        else {
            rb.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Each hit costs one hp; the hit that takes hp to 0 kills the player and ends the game.
    /// </summary>
    public void PlayerDie() {
        PlayerStat.hp--;

        if (PlayerStat.hp == 0) {
            PlayerStat.isAlive = false;
            FindObjectOfType<AudioManager>().Play("PlayerDeath");
            Destroy(Instantiate(deathEffect, transform.position, Quaternion.identity), 1f);
            Destroy(gameObject);
            FindObjectOfType<GameManager>().EndGame();
        }
    }
}
