/*
 * A click asks the grandparent object's components to run SwitchWindow, ignoring a missing
 * receiver.
 */
using UnityEngine;

public class CreditsCloseButton : MonoBehaviour {

	void OnMouseDown () {
		transform.parent.parent.SendMessage("SwitchWindow", SendMessageOptions.DontRequireReceiver);
	}
}
