using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips by name on throwaway GameObjects under Parent; every Play call creates a new
/// AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    #region Sound IDs

    public enum SoundClips
    {
        balljump,
        Bomb,
        bubbles,
        duck,
        duck_impact,
        Froggy_launch,
        froggy_02,
        froggy_08,
        froggy_09,
        froggy_10,
        froggy_12,
        froggy_14,
        froggy_23,
        froggy_26,
        froggy_28,
        froggy_29,
        froggy_30,
        froggy_31,
        froggy_33,
        froggy_35,
        froggy_36,
        froggy_37,
        froggy_39,
        froggy_40,
        froggy_41,
        froggy_42,
        froggy_43,
        froggy_44,
        froggy_45,
        jetblast,
        Jetpack_01_end,
        Jetpack_01_loop,
        Jetpack_01_start,
        Jetpack_02_end,
        Jetpack_02_loop,
        Jetpack_02_start,
        jump_whoosh,
        launcher_beeps,
        magnet_loop,
        mystery_box,
        picks,
        red_star,
        splash_low,
        splash_med,
        splash_big,
        splash_end,
        surf_loop,
        yellow_star,
        //ingame gui
        Tap,
        Slowmotion,
        Rock_smash,
        meteorhit
    }

    #endregion

    public static SoundManager Instance = null;
    private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

    public Transform Parent;
    public float Volume = 1f;
    public List<AudioClip> l_sounds = new List<AudioClip>();
    // Use this for initialization

    private void Start()
    {
        // Instance is set in Start, so other scripts' Awake cannot use it yet.
        Instance = this;
        Instance.SetVolume(1f);
        LoadSounds();
    }

    public void LoadSounds()
    {
        for (int index = 0; index < l_sounds.Count; index++)
        {
            AudioClip sound = l_sounds[index];
            // With duplicate clip names, the first clip in l_sounds is kept and later ones are
            // only logged.
            if (!sounds.ContainsKey(sound.name))
            {
                sounds.Add(sound.name, sound);
            }
            else
            {
                Debug.Log("Dictionary - sound alreasy contains : " + sound.name + " key!");
            }
        }
    }

    /// <summary>
    /// Method to set master sound volume of the game.
    /// </summary>
    /// <param Sound Volume  (float) name="vol"></param>
    public void SetVolume(float vol)
    {
        // Only later Play calls read this; sources already playing keep their volume.
        Volume = vol;
    }

    /// <summary>
    /// Plays a sound clip. and loops clip X times. If 0 loops forever.
    /// </summary>
    /// <param Clip to Play Enum (enum) name="clip"></param>
    /// <param Clip loop count (int) name="loop"></param>
    /// <returns></returns>
    public AudioSource Play(SoundClips clip, int loop)
    {
        return Play(clip, loop, 1F);
    }

    /// <summary>
    /// Plays a sound clip. and loops clip X times. If 0 loops forever.
    /// </summary>
    /// <param Clip to Play Enum (enum) name="clip"></param>
    /// <returns></returns>
    public AudioSource Play(SoundClips clip, int loop, float pitch)
    {
        AudioClip sound = null;
        // The enum member's name is the lookup key, so it must match the AudioClip asset name
        // exactly, including case (Froggy_launch, not froggy_launch).
        sound = GetSound(clip.ToString());
        if (sound != null)
        {
            return Play(sound, Volume, pitch, loop);
        }

        return null;
    }

    /// <summary>
    /// Plays an AudioClip instance.
    /// </summary>
    /// <param Clip to play (AudioClip) name="clip"></param>
    /// <param Volume to play clip at (float) name="volume"></param>
    /// <param Pitch of the sound (Musical) (float) name="pitch"></param>
    /// <param Clip loop count, 0 loops forever (int) name="loop"></param>
    /// <returns></returns>
    public AudioSource Play(AudioClip clip, float volume, float pitch, int loop)
    {
        // With voice off, no object is created and null is returned, so callers must null-check
        // the result.
        if (!Gamelogic.Me.saveData.IsVoiceEnabled)
        {
            return null;
        }

        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = Parent.position;
        go.transform.parent = Parent;

        AudioSource source = go.AddComponent<AudioSource>();

        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        // A loop count of 1 plays once without looping; 0 or anything above 1 turns looping on.
        if (loop > 1 || loop == 0)
        {
            source.loop = true;
        }

        // Looping is stopped by destroying the object after the total length: a 2 s clip with loop
        // 3 is destroyed after 6 s. With 0 nothing destroys it, so the caller must stop or destroy
        // it.
        if (loop > 0)
        {
            Destroy(go, clip.length * loop);
        }

        return source;
    }

    /// <summary>
    /// Retruns an Stored Audioclip gven its key. Returns null if not stored.
    /// </summary>
    /// <param Name of the clip (string) name="name"></param>
    /// <returns></returns>
    public AudioClip GetSound(string name)
    {
        AudioClip clip = null;
        sounds.TryGetValue(name, out clip);
        return clip;
    }
}
