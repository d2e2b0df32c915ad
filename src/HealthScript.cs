/*
 * Redraws the player's remaining health every frame, prefixed with "X".
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour
{
    public Text healthText;

    private void Update() {
        healthText.text = "X" + PlayerStat.hp;
    }
}
