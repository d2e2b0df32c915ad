/*
 * Menu button handlers that play click or start sounds through AudioManager and change scenes
 * through SceneFader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {

    public SceneFader sceneFader;

    private void Start() {
        Cursor.visible = true;
    }

    public void PlayGame() {
        FindObjectOfType<AudioManager>().Play("StartGame");
        // A new run sets score to 0 and health to 5 before the next build index loads.
        PlayerStat.score = 0;
        PlayerStat.hp = 5;
        sceneFader.FadeTo(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame() {
        Application.Quit();
        Debug.Log("Quit!");
    }

    public void Menu() {
        FindObjectOfType<AudioManager>().Play("Button");
        sceneFader.FadeTo(0);
    }

    public void PlaySound() {
        FindObjectOfType<AudioManager>().Play("Button");
    }
}
