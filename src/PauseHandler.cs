using UnityEngine;
using System.Collections;

public class PauseHandler : MonoBehaviour {

    public GameObject pauseWindow; // Window currently active. Could be a PAUSE window OR a LEVEL COMPLETED window.
    public TextMesh pauseCurrentLevel;  // Current level playing in the pause window.
    
	void Awake () 
    {
        // Disable every window on awake (because the menu itself does not contain any window active).
        pauseWindow.SetActiveRecursively(false);
        // Checks the current level playing.
        string[] levelNameParts = Application.loadedLevelName.Split('-');
        // int.Parse drops leading zeros from the level part, so "1-03" shows "1 - 3".
        pauseCurrentLevel.text = levelNameParts[0] + " - " + int.Parse(levelNameParts[1]);
	}
	
    /// <summary>
    /// The same call pauses and resumes.
    /// </summary>
    public void PauseGame()
    {
        GlobalValues.paused = !GlobalValues.paused;

        // If paused == true
        if(GlobalValues.paused)
        {
            // Enable PAUSE GameObject.
            pauseWindow.SetActiveRecursively(true);
            // Fade music volume.
            SoundManager.musicSoundVolumeTemp = SoundManager.musicSoundVolume;
            // Volumes are kept before dimming so resume can restore them. They are dimmed to a
            // tiny positive value rather than 0 so the "> 0" checks on resume still restore them.
            if (SoundManager.musicSoundVolume > 0)
                SoundManager.musicSoundVolume = 0.000000001f;
            SoundManager.fxSoundVolumeTemp = SoundManager.fxSoundVolume;
            if (SoundManager.fxSoundVolume > 0)
                SoundManager.fxSoundVolume = 0.000000001f;
            // Stop time.
            Time.timeScale = 0;
        }
        else    // PLAYS the game, disable any objects and resumes the music.
        {   
            // Disable the PAUSE GameObject.
            pauseWindow.SetActiveRecursively(false);  
            // Fade music to ON value.
            if (SoundManager.musicSoundVolume > 0)
                SoundManager.musicSoundVolume = SoundManager.musicSoundVolumeTemp;
            // A volume that was 0 stays off, because the "> 0" check skips the restore.
            if (SoundManager.fxSoundVolume > 0)
                SoundManager.fxSoundVolume = SoundManager.fxSoundVolumeTemp;
            // Resume time.
            Time.timeScale = 1;
        }
    }

    // Change to the "scene" scene.
    public IEnumerator ChangeScene(string scene)
    {
        // Time must run again before the WaitForSeconds below, which does not advance while
        // timeScale is 0.
        GlobalValues.paused = false;
        // Fade music to ON value.
        if (SoundManager.musicSoundVolume > 0)
            SoundManager.musicSoundVolume = SoundManager.musicSoundVolumeTemp;
        if (SoundManager.fxSoundVolume > 0)
            SoundManager.fxSoundVolume = SoundManager.fxSoundVolumeTemp;
        // Resume time.
        Time.timeScale = 1;

        // Check if another scene is loading
        if (!GlobalValues.loading)
        {
            // If not, this scene must begin loading.
            GlobalValues.loading = true;
            // Show the loading screen.
            Instantiate(GlobalValues.loadingPrefabGame, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);

            // Load the requested scene

            yield return new WaitForSeconds(0.5f);
            yield return Application.LoadLevelAsync(scene);
        }
    }
}
