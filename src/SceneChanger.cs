using UnityEngine;
using System.Collections;

public class SceneChanger : MonoBehaviour
{
    private string nextLevelToLoad = null;
    /// <summary>
    /// A static coroutine, so it must be started through some MonoBehaviour's StartCoroutine.
    /// </summary>
    public static IEnumerator ChangeScene(string levelToLoad)
    {
        // Check if another scene is loading
        if (!GlobalValues.loading)
        {
            // If a vote is due and not yet cast, the target is stored in TimerGlobal and the vote
            // page loads instead.
            if (TimerGlobal.timeToVote && !TimerGlobal.voted)
            {
                // Determine the level to load
                TimerGlobal.nextLevelToLoad = levelToLoad;
                // An scene must begin loading.
                GlobalValues.loading = true;
                // Show the loading screen.
                Instantiate(GlobalValues.loadingPrefab, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);


                // Load the vote page
                // The half-second wait lets the loading screen show before loading starts.
                yield return new WaitForSeconds(0.5f);
                yield return Application.LoadLevelAsync("0.6 - Vote Page");
            }
            else
            {
                // Clear out the next level on the TimerGlobal
                TimerGlobal.nextLevelToLoad = string.Empty;

                // An scene must begin loading.
                GlobalValues.loading = true;
                // Show the loading screen.
                Instantiate(GlobalValues.loadingPrefab, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);
                // Load the requested level
                yield return new WaitForSeconds(0.5f);
                yield return Application.LoadLevelAsync(levelToLoad);
            }
        }
    }

    public static IEnumerator ChangeScene(int levelToLoad)
    {
        // Check if another scene is loading
        if (!GlobalValues.loading)
        {
            // Same flow as the string overload, using nextLevelToLoadNumber. Here -1 means no
            // pending level.
            if (TimerGlobal.timeToVote && !TimerGlobal.voted)
            {
                // Determine the level to load
                TimerGlobal.nextLevelToLoadNumber = levelToLoad;
                // An scene must begin loading.
                GlobalValues.loading = true;
                // Show the loading screen.
                Instantiate(GlobalValues.loadingPrefab, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);


                // Load the vote page
                yield return new WaitForSeconds(0.5f);
                yield return Application.LoadLevelAsync("0.6 - Vote Page");
            }
            else
            {
                // Pass an invalid number (-1) to the next level on the TimerGlobal
                TimerGlobal.nextLevelToLoadNumber = -1;

                // An scene must begin loading.
                GlobalValues.loading = true;
                // Show the loading screen.
                Instantiate(GlobalValues.loadingPrefab, GlobalValues.guiCameraTransform.position + new Vector3(0, 0, 2f), Quaternion.identity);
                // Load the requested level
                yield return new WaitForSeconds(0.5f);
                yield return Application.LoadLevelAsync(levelToLoad);
            }
        }
    }

}
