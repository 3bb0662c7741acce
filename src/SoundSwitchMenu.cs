/*
 * A menu toggle for effect or music volume, chosen by the name containing "FX" or "Music". Turning
 * one on sets it to full volume 1, and switchDisplay shows while it is zero.
 */
using UnityEngine;

public class SoundSwitchMenu : MonoBehaviour {

	public GameObject switchDisplay;

	void Start(){

		if(name.Contains("FX")){
			switchDisplay.active = SoundManager.fxSoundVolume > 0f ? false : true;
		}

		if(name.Contains("Music")){
			switchDisplay.active = SoundManager.musicSoundVolume > 0f ? false : true;
		}

	}

	void OnMouseDown () {
		// The click plays at the old volume: when effects are at 0, turning them on plays a silent
		// click, and only then sets the volume to 1.
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);

		if(name.Contains("FX")){
			if(SoundManager.fxSoundVolume > 0){
				SoundManager.fxSoundVolume = 0f; 
				SoundManager.fxSoundVolumeTemp = 0f; 
			}else{
				SoundManager.fxSoundVolume = 1f;
				SoundManager.fxSoundVolumeTemp = 1f;
			}

			switchDisplay.active = SoundManager.fxSoundVolume > 0f ? false : true;
		}else if(name.Contains("Music")){
			if(SoundManager.musicSoundVolume > 0){
				SoundManager.musicSoundVolume = 0f; 
				SoundManager.musicSoundVolumeTemp = 0f; 
			}else{
				SoundManager.musicSoundVolume = 1f;
				SoundManager.musicSoundVolumeTemp = 1f;
			}

			switchDisplay.active = SoundManager.musicSoundVolume > 0f ? false : true;
		}
	}
}
