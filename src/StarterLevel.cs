/*
 * Prepares a gameplay scene. It ensures DataStore and TimerHandler exist, removes any menu music
 * and points the GUI camera global at the foreground HUD camera. It then resets every per-level
 * global and combo counter from the LevelHandler on this same object.
 */
using UnityEngine;

public class StarterLevel : MonoBehaviour
{
    void Awake()
    {
        GlobalValues.loading = false;

        if(!GameObject.Find("DataStore(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("DataStore"));
        }
        // Menu music carries over from the menus as a clone, and destroying it here silences it
        // once a level starts.
        if(GameObject.Find("menuMusicPrefab(Clone)"))
        {
            Destroy(GameObject.Find("menuMusicPrefab(Clone)"));
        }
        if(!GameObject.Find("TimerHandler(Clone)"))
        {
            Instantiate((GameObject)Resources.Load("TimerHandler"));
        }
        GlobalValues.guiCameraTransform = GameObject.Find("ForegroundHUDCamera").transform;

        // A LevelHandler is required on this GameObject; its mobLimit seeds both the current and
        // the default spawn limit.
        GlobalValues.levelHandler = GetComponent<LevelHandler>();
        GlobalValues.spawnedMobs = 0;
        GlobalValues.spawnedMobsLimit = GlobalValues.levelHandler.mobLimit;
        GlobalValues.spawnedMobsLimitDefault = GlobalValues.levelHandler.mobLimit;
        GlobalValues.possibleEnemies = GlobalValues.levelHandler.possibleEnemies;
        GlobalValues.currentLevelScore = 0;
        GlobalValues.flagBuffActive = false;
        GlobalValues.levelLost = false;
        GlobalValues.levelEnded = false;
        GlobalValues.levelFinished = false;
        ComboManager.comboMultiplier = 1f;
        ComboManager.totalCombo = 0;
        // Resets time speed to normal and clears pause, so the level starts running whatever state
        // the previous scene left behind.
        Time.timeScale = 1f;
        GlobalValues.paused = false;
        GlobalValues.playTapSound = true;
    }

    public void PlaySound()
    {
        SoundManager.PlaySound(SoundManager.clipLevelFinishEndSound,transform);
    }
}
