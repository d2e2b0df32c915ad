/*
 * Fades a full-screen black image to clear when a scene starts and back to black before switching
 * scenes. It maps a timer between 0 and 1 through the curve to get the alpha. The timer moves at
 * 1.3 per second, so each fade lasts about 0.77 seconds. FadeTo loads the scene only after the
 * fade to black finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneFader : MonoBehaviour {
    public Image img;
    public AnimationCurve curve;

    void Start() {
        StartCoroutine(FadeIn());
    }

    public void FadeTo(int scene) {
        StartCoroutine(FadeOut(scene));
    }

    IEnumerator FadeIn() {
        float t = 1f;
        while (t > 0f) {
            t -= Time.deltaTime * 1.3f;
            float a = curve.Evaluate(t);
            img.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }
    }

    IEnumerator FadeOut(int scene) {
        float t = 0f;
        while (t < 1f) {
            t += Time.deltaTime * 1.3f;
            float a = curve.Evaluate(t);
            img.color = new Color(0f, 0f, 0f, a);
            yield return 0;
        }
        SceneManager.LoadScene(scene);
    }
}
