/*
 * Each time the level-won panel is enabled, it resets the score text to 0. After 0.7 seconds it
 * counts up to the player's score, one point every 0.03 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LevelWonScript : MonoBehaviour {
    public TextMeshProUGUI score;

    void OnEnable() {
        StartCoroutine(AnimateText());
    }

    IEnumerator AnimateText() {
        score.text = "0";
        int points = 0;
        yield return new WaitForSeconds(0.7f);

        while (points < PlayerStat.score) {
            points++;
            score.text = points.ToString();
            yield return new WaitForSeconds(0.03f);
        }
    }
}
