/*
 * Hides the system cursor and moves a sprite to the mouse's world position. The sprite flashes
 * briefly on hits, red for bullets and cyan-blue for missiles, and goes back to its starting
 * colour after 0.1 seconds. Flashes are ignored once the player is dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrossHairScript : MonoBehaviour {

    SpriteRenderer sprite;
    Color defaultColor, bulletHitColor, missileHitColor;

    void Start() {
        Cursor.visible = false;
        sprite = GetComponent<SpriteRenderer>();
        defaultColor = sprite.color;
        bulletHitColor = new Color(1, 0, 0, 1);
        missileHitColor = new Color(0, 0.8f, 1, 1);
    }

    void Update() {
        Vector2 cursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = cursorPos;
    }

    public void HitEffect() {
        if (PlayerStat.isAlive == true) {
            sprite.color = bulletHitColor;
            StartCoroutine(HitEffectOff());
        }
    }
    
    public void MissileHitEffect() {
        if (PlayerStat.isAlive == true) {
            sprite.color = missileHitColor;
            StartCoroutine(HitEffectOff());
        }
    }

    /// <summary>
    /// When flashes overlap, each one resets the colour as its own timer ends.
    /// </summary>
    IEnumerator HitEffectOff() {
        yield return new WaitForSeconds(0.1f);
        sprite.color = defaultColor;
    }
}
