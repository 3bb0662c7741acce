using UnityEngine;

/// <summary>
/// Kept across scene loads. Only when GlobalValues.worldList is still null does it copy its list,
/// set defaults and load the save.
/// </summary>
public class DataStore : MonoBehaviour {

    public GameWorld[] worldList;

    void Awake()
    {
        // Keep this singleton alive.
        DontDestroyOnLoad(this.gameObject);

        // Set the static variable if it's the first time this instance was created.
        if (GlobalValues.worldList == null)
        {
		    //Set the target framerate...
		    Application.targetFrameRate = 60;
		    //Copy the stored list to the static list...
            GlobalValues.worldList = this.worldList;
            // Set all of the volume controls
            SoundManager.musicSoundVolume = 1f;
            // The temp volumes start equal to the live ones, so a restore before any pause gives
            // full volume.
            SoundManager.musicSoundVolumeTemp = 1f;
            SoundManager.fxSoundVolume = 1f;
            SoundManager.fxSoundVolumeTemp = 1f;
            // Load the save game.
            SaveGame.Load();

            // Set the language at launch.
            LanguageDictionary.SetLanguage(LanguageDictionary.currentLanguage);
        }
    }
}

// Each world.
[System.Serializable]
public class GameWorld
{
    public string worldName;        // World Name.
    public Texture2D worldIcon;     // World Icon on select world window.
    public Texture2D worldLockedIcon;     // World Locked Icon on select world window.
    public bool unlocked;           // World status.
    public GameLevel[] worldLevels; //Each world level.
}

// Each level inside a world.
[System.Serializable]
public class GameLevel
{
    public bool unlocked;           // If the level was won, it means that the level is available.
    public int highScore;           // The HIGH SCORE stored from a game. Can be changed if the player wins the level.

    /// <summary>
    /// Needs one entry per star on the end screen. A star needs a score above its entry.
    /// </summary>
    public int[] starRequirement = null; // The three star requirement. Valid between 0 - 99999.
}

// Just to control if the object must destroy or not after the level finishes.
public class LoopUntilToldTo : MonoBehaviour
{
    // Do nothing.
}
