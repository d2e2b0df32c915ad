/*
 * Runs the level's UI flow: pausing on Escape, a game-over panel one second after EndGame, a
 * level-won panel two seconds after NextLvl, and scene changes through the scene fader. Pausing
 * sets Time.timeScale to 0 and resuming sets it back to 1. The retry paths reset the shared
 * PlayerStat health and score before scene 1 loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour {

    private bool gameOver = false;
    public GameObject gameOverUI;
    public GameObject crossHair;
    public GameObject[] playerUIElement;

    public GameObject pauseMenuUI;

    public SceneFader sceneFader;

    public GameObject levelWonUI;

    void Start() {
        // Static fields outlive scene loads, so the alive flag that spawners and enemies read must
        // be set again here.
        PlayerStat.isAlive = true;
        Cursor.visible = false;
        crossHair.SetActive(true);
    }

    void Update() {

        // Escape is ignored once the game is over or the level is won, so the pause menu cannot
        // open over the game-over or level-won panel.
        if (!gameOver && !levelWonUI.activeSelf) {
            // Pause mechanics
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Toggle();
                return;
            }
        }
        else {
            // Once the game is over or won, the cursor is shown on every frame so the panels'
            // buttons can be clicked.
            Cursor.visible = true;
        }
    }

    public void EndGame() {

        // The guard makes repeated calls do nothing, so the loss sound and the panel happen once.
        if (!gameOver) {
            FindObjectOfType<AudioManager>().Play("LostLevel");
            gameOver = true;
            crossHair.SetActive(false);
            // End game sound and graphs

            Invoke("GameOverPan", 1f);
        }
    }

    public void NextLvl() {
        Invoke("LevelWon", 2f);
    }

    private void LevelWon() {
        FindObjectOfType<AudioManager>().Play("WinLevel");
        Cursor.visible = true;
        crossHair.SetActive(false);
        // Marking the player as not alive stops spawning, enemy movement and shooting, all of
        // which check this flag.
        PlayerStat.isAlive = false;
        DisablePlayerUI();
        levelWonUI.SetActive(true);
    }

    public void NextLevel() {
        FindObjectOfType<AudioManager>().Play("Button");
        // Loads the next scene in build order, for example going from build index 2 to 3.
        sceneFader.FadeTo(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Retry() {
        FindObjectOfType<AudioManager>().Play("Button");
        EnablePlayerUI();
        sceneFader.FadeTo(1);
        PlayerStat.hp = 5;
        PlayerStat.score = 0;
    }

    public void PauseMenuRetry() {
        FindObjectOfType<AudioManager>().Play("Button");
        // Toggle closes the open pause menu and restores timeScale to 1 before the scene fades.
        Toggle();
        EnablePlayerUI();
        sceneFader.FadeTo(1);
        PlayerStat.hp = 5;
        PlayerStat.score = 0;
    }

    public void LoadMenu() {
        FindObjectOfType<AudioManager>().Play("Button");
        sceneFader.FadeTo(0);
        gameOver = false;
    }

    public void PauseMenuLoadMenu() {
        FindObjectOfType<AudioManager>().Play("Button");
        Toggle();
        sceneFader.FadeTo(0);
        gameOver = false;
    }

    private void GameOverPan() {
        Cursor.visible = true;
        DisablePlayerUI();
        gameOverUI.SetActive(true);
    }

    public void Toggle() {

        pauseMenuUI.SetActive(!pauseMenuUI.activeSelf);

        if (pauseMenuUI.activeSelf) {
             Time.timeScale = 0;
             Cursor.visible = true;
             FindObjectOfType<AudioManager>().Play("PauseGame");
        }
        else {
             FindObjectOfType<AudioManager>().Play("UnPauseGame");
             Time.timeScale = 1;
             Cursor.visible = false;
        }
    }

    private void DisablePlayerUI() {
        for (int x = 0; x < playerUIElement.Length; x++)
        {
            playerUIElement[x].SetActive(false);
        }
    }

    private void EnablePlayerUI() {
        for (int x = 0; x < playerUIElement.Length; x++) {
            playerUIElement[x].SetActive(true);
        }
    }

    public void PlaySound() {
        FindObjectOfType<AudioManager>().Play("Button");
    }
}
