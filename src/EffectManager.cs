using System;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    //AudioList Library
    public static AudioClip[] audioClips;
    //Audio Player
    public static AudioSource audioSource;
    //Set Like Editor_Window
    public AudioClip[] auxAudioClips;

    /// <summary>
    /// Every clip is played once at volume 0 while muted; MuteOff restores sound after 3 seconds.
    /// </summary>
    public virtual void Awake()
    {
        //Add SOund
        this.gameObject.AddComponent(typeof(AudioSource));
        // audioSource and audioClips are static, so one shared player serves every PlaySound call.
        audioSource = (AudioSource)this.GetComponent(typeof(AudioSource));

        //Copy Array to Not Modify Instance
        audioClips = new AudioClip[auxAudioClips.Length];

        //Set Volume and MUte to TRUE
        audioSource.volume = 0;
        this.audio.mute = true;
        //Extract Auxiliar Array to Main Audio Array
        for (var i = 0; i < auxAudioClips.Length; i++)
        {
            audioClips[i] = auxAudioClips[i];
            // Each inspector slot is cleared as its clip moves into the static array, so
            // audioClips keeps the inspector order.
            auxAudioClips[i] = null;
            PlaySound(i);
        }
    }
    #region Initialize
    public virtual void Start()
    {
        //Cant Play After Awake and Start
        Invoke("MuteOff", 3);
    }
    #endregion

    #region Sounds
    //Play Sound
    public static void PlaySound(int soundId)
    {
        // Clearing loop lets a clip started by PlaySoundLoop stop after its current pass.
        audioSource.loop = false;
        // soundId must be a valid index into audioClips, as listed in SoundsLibrary.
        audioSource.PlayOneShot(audioClips[soundId]);
    }

    public static void PlaySoundLoop(int soundId)
    {
        audioSource.loop = true;
        audioSource.clip = audioClips[soundId];
        audioSource.Play();
    }

    public virtual void MuteOff()
    {
        this.audio.mute = false;
        audioSource.volume = 1;

        //Garbage Auxiliar Array
        auxAudioClips = null;
    }

    public static bool IsPlaying()
    {
        return audioSource.isPlaying;
    }
    #endregion
    #region Inspector
    public virtual void Main()
    {
        audioSource.loop = true;
    }
    #endregion
}
