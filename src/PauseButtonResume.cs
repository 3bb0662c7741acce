/*
 * Pause-menu buttons, told apart by their names, message the grandparent: Continue toggles pause
 * off, Retry reloads the current scene, and Levels opens the world's level select.
 */
using UnityEngine;

public class PauseButtonResume : MonoBehaviour {

    void OnMouseClickDown()
    {
        if(GlobalValues.paused && !GlobalValues.levelEnded)
        {
            if(this.name.Contains("Continue"))
            {
                this.transform.parent.parent.SendMessage("PauseGame", SendMessageOptions.DontRequireReceiver);  
            }
            if(this.name.Contains("Retry"))
            {
                this.transform.parent.parent.SendMessage("ChangeScene", Application.loadedLevelName, SendMessageOptions.DontRequireReceiver);
            }
            if(this.name.Contains("Levels"))
            {
                // Get only the world name and the push to the select scene.
                string[] levelNameParts = Application.loadedLevelName.Split('-');
                // For a scene named "2-5", Split gives "2", so the target is "0.4 - Level
                // Select2".
                this.transform.parent.parent.SendMessage("ChangeScene", "0.4 - Level Select" + levelNameParts[0], SendMessageOptions.DontRequireReceiver);
            }
        }
            
    }
}
