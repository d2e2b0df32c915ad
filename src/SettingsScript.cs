/*
 * Settings menu handlers. They set the mixer's exposed "volume" parameter, toggle fullscreen, and
 * delete all saved PlayerPrefs, including the high score.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SettingsScript : MonoBehaviour {
    public AudioMixer audioMixer;

    public void SetVolume(float volume) {
        audioMixer.SetFloat("volume", volume);
    }

    public void SetFullscreen(bool isFullscreen) {
        Screen.fullScreen = isFullscreen;
    }

    public void ResetScore() {
        PlayerPrefs.DeleteAll();
    }
}
