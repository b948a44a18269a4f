using System;
using UnityEngine;

[Serializable]
public class MusicManager : MonoBehaviour
{
	// all the music in the game
	public static AudioClip[] audioClips;

	// a copy of music in the game to put in the inspector easier
	public AudioClip[] auxAudioClips;

	// audio source to be used to play music
	public static AudioSource audioSource;
	
	public void  Awake()
	{
		// The source is added before it is fetched, so GetComponent finds it; if one already
		// exists, either may be returned.
		gameObject.AddComponent<AudioSource>();
		audioSource = GetComponent<AudioSource>();
		
		// copy from auxAudioClips to audioClips
		audioClips = new AudioClip[auxAudioClips.Length];
		for (int i = 0; i < auxAudioClips.Length; i++)
		{
			audioClips[i] = auxAudioClips[i];
			auxAudioClips[i] = null;
		}
		auxAudioClips = null;
		
		audioSource.loop = true;	
		
		SetVolume(1);
	}
	
	/// <summary>
	/// Play and PlayOnce reset the volume to 1, undoing any fade; soundId must index audioClips.
	/// </summary>
	public static void  Play(int soundId)
	{
		SetVolume(1);
		audioSource.loop = true;
		audioSource.clip = audioClips[soundId];
		audioSource.Play();
	}
	
	public static void  PlayOnce(int soundId)
	{
		SetVolume(1);
		audioSource.loop = false;
		audioSource.clip = audioClips[soundId];
		audioSource.Play();
	}
	
	public static void  Stop()
	{
		audioSource.Stop();
	}
	
	public static void SetVolume(float vol){
		audioSource.volume = vol;
	}
	
	public static float GetVolume(){
		return audioSource.volume;
	}
}
