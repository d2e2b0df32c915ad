/*
 * Fills the missile icon as its cooldown runs: empty right after firing, full when a missile is
 * ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissileUIScript : MonoBehaviour
{
    public Image missileIcon;

    private void Update() {
        missileIcon.fillAmount = Shooting.missileNextFire / Shooting.missileFireRate;
    }
}
