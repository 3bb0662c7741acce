using UnityEngine;
using System.Collections;

public class LevelFinisherButton : MonoBehaviour {

	IEnumerator OnMouseClickDown()
    {   

        // Retorne ao volume inicial
        if (SoundManager.musicSoundVolume > 0)
            SoundManager.musicSoundVolume = 1;

        // The button's GameObject name picks the action, so renaming it in the scene changes what
        // it does.
        if(this.name.Contains("Menu"))   // If this button is the menu one.
        {
            // Get the world where the current level is
            string[] levelNameParts = Application.loadedLevelName.Split('-');
            // Go back to the level select scene.
            StartCoroutine(SceneChanger.ChangeScene("0.4 - Level Select" + levelNameParts[0]));
        }
        else if(this.name.Contains("Replay"))     // If this button is the replay one.
        {
            // Check if another scene is loading
            if (!GlobalValues.loading)
            {
                // If not, this scene must begin loading.
                GlobalValues.loading = true;
                // Show the loading screen.
                Instantiate(GlobalValues.loadingPrefabGame, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);

                // Load the current level

                // The half-second wait lets the loading screen show before the load begins.
                yield return new WaitForSeconds(0.5f);
                yield return Application.LoadLevelAsync(Application.loadedLevel);
            }
        }
        else if(this.name.Contains("Next"))     // If this button is the next one.
        {
            // The loading flag keeps repeated clicks from starting a second load.
            if (!GlobalValues.loading)
            {
                // If not, this scene must begin loading.
                GlobalValues.loading = true;
                // Show the loading screen.
                Instantiate(GlobalValues.loadingPrefabGame, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);

                // Load the next level

                yield return new WaitForSeconds(0.5f);
                // This assumes the next level is the following scene in the build order.
                yield return Application.LoadLevelAsync(Application.loadedLevel + 1);
            }
        }
	}
}
