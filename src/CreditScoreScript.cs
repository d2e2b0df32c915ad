/*
 * Counts the final score and the stored high score up from zero on the credits screen, one point
 * every 0.02 seconds after a three-second pause. The two coroutines run side by side. The
 * high-score one compares the run's score with the saved "HighScore" value and, if it is beaten,
 * shows the banner, counts up to the new score and saves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CreditScoreScript : MonoBehaviour {
    public TextMeshProUGUI highScore;
    public TextMeshProUGUI score;
    public TextMeshProUGUI newHighScoreText;

    void Start() {
        newHighScoreText.text = "";
        StartCoroutine(AnimateScore());
        StartCoroutine(AnimateHighScore());
    }

    IEnumerator AnimateScore() {
        score.text = "0";
        int points = 0;
        yield return new WaitForSeconds(3f);

        while (points < PlayerStat.score) {
            points++;
            score.text = points.ToString();
            yield return new WaitForSeconds(0.02f);
        }
    }

    IEnumerator AnimateHighScore() {
        highScore.text = "0";
        int points = 0;
        yield return new WaitForSeconds(3f);

        // A score equal to the stored best counts as not beaten, so the saved value is shown and
        // left unchanged.
        if (PlayerStat.score <= PlayerPrefs.GetInt("HighScore", 0)) {
            while (points < PlayerPrefs.GetInt("HighScore", 0)) {
                points++;
                highScore.text = points.ToString();
                yield return new WaitForSeconds(0.02f);
            }
            newHighScoreText.text = "";
        }

        if (PlayerStat.score > PlayerPrefs.GetInt("HighScore", 0)) {
            newHighScoreText.text = "NEW HIGH SCORE";
            while (points < PlayerStat.score) {
                points++;
                highScore.text = points.ToString();
                yield return new WaitForSeconds(0.02f);
            }
            PlayerPrefs.SetInt("HighScore", PlayerStat.score);
        }
    }
}
