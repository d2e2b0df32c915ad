/*
 * Redraws the shared score every frame as "Score: " followed by the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    public Text scoreText;

    private void Update() {
        scoreText.text = "Score: " + PlayerStat.score;
    }
}
