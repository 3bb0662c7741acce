/*
 * Sends PauseGame to the parent on a click, on Escape, or when the app goes to the background,
 * unless the level has ended.
 */
using UnityEngine;

public class PauseButtonBehaviour : MonoBehaviour {
	
    void OnMouseClickDown()
    {
        if(!GlobalValues.levelEnded)
            this.transform.parent.SendMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
    }

    void OnApplicationPause(bool pause)
    {
        // Acts only when going into the background and not already paused, because
        // PauseHandler.PauseGame toggles the state and could otherwise unpause.
        if (pause && !GlobalValues.paused && !GlobalValues.levelEnded)
        {
            this.transform.parent.SendMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Update()
    {
        if (!GlobalValues.levelEnded && Input.GetKeyDown(KeyCode.Escape))
        {
            this.transform.parent.SendMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
        }
    }
}
