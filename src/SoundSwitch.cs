/*
 * A toggle for effect or music volume, chosen by whether the object's name contains "FX" or
 * "Music". switchDisplay is shown while that volume is zero, and OnEnable refreshes it.
 */
using UnityEngine;

public class SoundSwitch : MonoBehaviour {
	
	public GameObject switchDisplay;
	
	void OnEnable(){
		
		if(name.Contains("FX")){
			switchDisplay.active = SoundManager.fxSoundVolume > 0f ? false : true;
		}
		
		if(name.Contains("Music")){
			switchDisplay.active = SoundManager.musicSoundVolume > 0f ? false : true;
		}
		
	}
	
	/// <summary>
	/// OnMouseClickDown is not one of Unity's built-in mouse messages, so this runs only when other
	/// code sends it by name.
	/// </summary>
	void OnMouseClickDown () {
		// The click plays before the toggle, at the old effects volume.
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);
		
		if(name.Contains("FX")){
			if(SoundManager.fxSoundVolume > 0){
				SoundManager.fxSoundVolume = 0f;
				SoundManager.fxSoundVolumeTemp = 0f;
			}else{
				// The volume is set just above zero, so it counts as on for the checks here while
				// the Temp field holds 1.
				SoundManager.fxSoundVolume = 0.000000001f;
				SoundManager.fxSoundVolumeTemp = 1f;
			}
			
			switchDisplay.active = SoundManager.fxSoundVolume > 0f ? false : true;
		}else if(name.Contains("Music")){
			if(SoundManager.musicSoundVolume > 0){
				SoundManager.musicSoundVolume = 0f;
				SoundManager.musicSoundVolumeTemp = 0f;
			}else{
				SoundManager.musicSoundVolume = 0.000000001f;
				SoundManager.musicSoundVolumeTemp = 1f;
			}
			
			switchDisplay.active = SoundManager.musicSoundVolume > 0f ? false : true;
		}
	}
}
