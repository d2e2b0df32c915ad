/*
 * Shows the final score whenever the game-over panel becomes enabled.
 */
using UnityEngine;
using TMPro;

public class GameOverScript : MonoBehaviour {
    public TextMeshProUGUI score;
    
    void OnEnable() {
        score.text = PlayerStat.score.ToString();
    }
}
