/*
 * Plays sound effects by creating a copy of soundPrefab and setting its AudioSource to the clip
 * and the current effects volume. The overloads differ in how the copy ends: destroyed after the
 * clip, after a delay and the clip, after a timed loop and fade-out, or not at all. The
 * IEnumerator overloads do nothing unless passed to StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public static class SoundManager{

	// The prefab for the sound
	public static GameObject soundPrefab = (GameObject) Resources.Load("soundPrefab");
	public static AudioClip clipGenericClick = (AudioClip) Resources.Load("Sound-Generic-Click");
	public static AudioClip clipLevelWin = (AudioClip) Resources.Load("Sound-Level-Finish-Victory");
	public static AudioClip clipLevelLost = (AudioClip) Resources.Load("Sound-Level-Finish-Loss");
	public static AudioClip clipScoreLoopSound = (AudioClip) Resources.Load("Sound-Level-Finish-Score-Loop");
	public static AudioClip clipScoreFinishSound = (AudioClip) Resources.Load("Sound-Level-Finish-End");
	public static AudioClip clipStarFillSound = (AudioClip) Resources.Load("Sound-Level-Finish-Star-Fill");
	public static AudioClip clipLevelFinishEndSound = (AudioClip) Resources.Load("Sound-Level-Finish-End");
	public static AudioClip clipGenericLanding = (AudioClip) Resources.Load("Sound-Generic-Landing");
	public static AudioClip clipGenericHit = (AudioClip) Resources.Load("Sound-Generic-Taking-Damage");
	public static AudioClip clipGenericTap = (AudioClip) Resources.Load("Sound-Generic-Tap");
	public static AudioClip clipGenericSlash = (AudioClip) Resources.Load("Sound-Generic-Slash");
	
	// The volume control
	public static float musicSoundVolume;
	/// <summary>
	/// The Temp fields are written by the sound switches; the code shown here never reads them.
	/// </summary>
	public static float musicSoundVolumeTemp;
	public static float fxSoundVolume;
	public static float fxSoundVolumeTemp;
	
	// Play a sound in the transform location
	public static void PlaySound(AudioClip sound, Transform tf) {
		// Each call makes its own instance, so overlapping calls play together.
		GameObject prefab = (GameObject) GameObject.Instantiate(soundPrefab);
		AudioSource soundSource = prefab.GetComponent<AudioSource>();
		
		soundSource.clip = sound;
		// The volume is read once here, so a later change to fxSoundVolume does not affect a sound
		// already playing.
		soundSource.volume = fxSoundVolume;
		prefab.transform.position = tf.position;

		soundSource.Play();
		// The copy is destroyed 0.1 seconds after the clip's length: a 2-second clip lives 2.1
		// seconds.
		GameObject.Destroy(prefab, sound.length + 0.1f);
	}
	
	// Play a sound in the transform location
	public static IEnumerator PlaySound(AudioClip sound, Transform tf, float waitTime) {
		// After the wait, the copy is parented to tf, so it follows that object and is destroyed
		// with it.
		yield return new WaitForSeconds(waitTime);

		GameObject prefab = (GameObject) GameObject.Instantiate(soundPrefab);
		AudioSource soundSource = prefab.GetComponent<AudioSource>();
		
		soundSource.clip = sound;
		soundSource.volume = fxSoundVolume;
		prefab.transform.parent = tf;
		prefab.transform.position = tf.position;
		
		soundSource.Play();
		GameObject.Destroy(prefab, sound.length + 0.1f);
	}
	
	// Play a sound in the transform location
	public static IEnumerator PlaySound(AudioClip sound, Transform tf, float waitTime, float timeLooping) {
		// After waitTime, the clip loops for timeLooping seconds, then fades out before the copy
		// is destroyed.
		yield return new WaitForSeconds(waitTime);

		GameObject prefab = (GameObject) GameObject.Instantiate(soundPrefab);
		AudioSource soundSource = prefab.GetComponent<AudioSource>();
		
		soundSource.clip = sound;
		soundSource.loop = true;
		soundSource.volume = fxSoundVolume;
		prefab.transform.parent = tf;
		prefab.transform.position = tf.position;

		soundSource.Play();
		yield return new WaitForSeconds(timeLooping);

		// Volume drops by one frame's time each frame, so a volume of 1 fades to zero in about one
		// second. If fxSoundVolume is 0, the fade is skipped.
		while(soundSource.volume > 0){
			soundSource.volume -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		GameObject.Destroy(prefab);
	}
	
	// Play a sound in the transform location
	public static void PlaySound(AudioClip sound, Transform tf, bool loopUntilToldTo) {
		// The bool only selects this overload. The loop gets a LoopUntilToldTo component, and this
		// method sets no timer to destroy it.
		GameObject prefab = (GameObject) GameObject.Instantiate(soundPrefab);
		AudioSource soundSource = prefab.GetComponent<AudioSource>();
		
		soundSource.clip = sound;
		soundSource.loop = true;
		soundSource.volume = fxSoundVolume;
		prefab.AddComponent<LoopUntilToldTo>();
		prefab.transform.parent = tf;
		prefab.transform.position = tf.position;
		
		soundSource.Play();
	}
}
