/*
 * Keeps one audio player that survives scene loads and plays sounds by name. Awake makes the first
 * instance the singleton and destroys any later copy. It gives each configured Sound its own
 * AudioSource routed through the shared mixer group. Play and Stop look a sound up by name and act
 * on that source.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
public class AudioManager : MonoBehaviour {
    public Sound[] sounds;
    public static AudioManager instance;
    public AudioMixerGroup mixer;

	void Awake () {
        if (instance == null)
        {
            instance = this;
        } else
        {
            // A duplicate from a reloaded scene removes itself before it creates any sources.
            Destroy(gameObject);
            return;
        }
        
        DontDestroyOnLoad(gameObject);

        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
            s.source.outputAudioMixerGroup = mixer;
        }
    }

    public void Play (string name) {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if(s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        s.source.Stop();
    }
}
