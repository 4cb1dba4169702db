/*
 * Plays the game's sound effects by name through one AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    /// <summary>
    /// The sound effects, found by their names.
    /// </summary>
    public List<AudioClip> clips = new List<AudioClip>();
    AudioSource source;

    private void Awake()
    {
        instance = this;
        source = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the sound effect with this name, if there is one.
    /// </summary>
    public static void Sfx(string name)
    {
        var clip = instance.clips.Find(c => c.name == name);
        if (clip != null)
        {
            instance.source.PlayOneShot(clip);
        }
    }
}
