/*
 * A click, or a SwitchWindow message, plays a click sound and flips the credits window between
 * hidden and shown; Awake hides it first.
 */
using UnityEngine;

public class CreditsHandler : MonoBehaviour {
	
	public GameObject creditsWindow;
	
	bool windowOpen;
	
	void Awake () {
		creditsWindow.SetActiveRecursively(false);
	}
	
	void OnMouseDown () {
		SwitchWindow();
	}
	
	void SwitchWindow () {
		SoundManager.PlaySound(SoundManager.clipGenericClick, transform);

		windowOpen = !windowOpen;
		creditsWindow.SetActiveRecursively(windowOpen);
	}
}
