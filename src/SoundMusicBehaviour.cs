/*
 * Keeps an audio source's volume equal to SoundManager.musicSoundVolume, copying it in Awake and
 * again whenever it differs from the previous frame.
 */
using UnityEngine;

public class SoundMusicBehaviour : MonoBehaviour {
		
	public AudioSource audioSrc;

	float lastMusicVolume;

	void Awake(){
		lastMusicVolume = SoundManager.musicSoundVolume;

		ChangeVolume();
	}

	void Update(){
		if(SoundManager.musicSoundVolume != lastMusicVolume) {
			ChangeVolume();
		}

		lastMusicVolume = SoundManager.musicSoundVolume;
	}

	void ChangeVolume(){
		audioSrc.volume = SoundManager.musicSoundVolume;
	}
}
