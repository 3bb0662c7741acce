using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the end-of-level screen. It waits for the field to clear, shows win or loss, counts up the
/// score, fills stars, unlocks the next level or world and saves.
/// </summary>
public class LevelFinisherHandler : MonoBehaviour {

    public GameObject[] comFlagGO;              // The CompletedFlagGameObject of this level.
                                                // Index = 0: The Complete flag.
                                                // Index = 1: The Failed flag

    public Renderer buttonNext;                 // The next level button. Only gfx changes.

    public GameObject highScoreIcon;            // Highscore icon that'll appear when completing the level.
    public TextMesh highScoreText;              // Highscore text.
    public TextMesh highScoreTextDropshadow;    // Highscore text dropshadow.
    public Renderer[] stars;                    // An array containing all the star objects.
    public TextMesh levelText;                  // Text containing the current Level, will be updated at awake.
    public GameObject[] levelTitle;             // levelTitle[0] = Level passed message.
                                                // levelTitle[1] = Level failed message.
    public TextMesh scoreText;                  // Text that contains the current score (txt).
    public TextMesh scoreTextDropshadow;        // Text that contains the current score (txt) dropshadow.
    public Texture levelLostNext;               // The lost state for the next button (texture)

    public Texture enabledStar;                 // The texture for an enabled star

    public GameObject buttonSkip;               // The skip button

    [HideInInspector]
    public bool animatingStats;                 // Checks if the stats are being animated.

	private int worldNumber;                    // World number of the current level.
    private int levelNumber;                    // Level number of the current level.

	void Awake () 
    {
        // Fetch the level infos.
        string[] levelNameParts = Application.loadedLevelName.Split('-');
        // The scene name must be "world-level" with integers in both parts, or int.Parse throws.
        // Both numbers are 1-based and are reduced by one wherever they index worldList.
        worldNumber = int.Parse(levelNameParts[0]);
        levelNumber = int.Parse(levelNameParts[1]);

        // Use wrapMode = WrapMode.ClampForever in the MoveOut animation.
        this.transform.parent.animation["PauseMoveOut"].wrapMode = WrapMode.ClampForever;
        // ClampForever holds the last frame, so the panel stays where the animation leaves it.
        this.animation["LevelFinisherDisplay"].wrapMode = WrapMode.ClampForever;
	}

    void Update()
    {
        // Writes the live mob count to the log every frame.
        print(GlobalValues.spawnedMobs);
    }
	
    // Coroutine that'll be called when a Player's base is destroyed (Level Lost)
    // OR when the player's returned to his base safely after destroying all enemies.
    public IEnumerator EndLevel()
    {
        // Make sure the LevelFinisher is active, otherwise, it can't animate.
        this.gameObject.SetActiveRecursively(true);
        // Position it far away, so the children animations do not play.
        this.transform.localPosition = new Vector3(100, 100, 0);

        // Check if there's any mob left
        if (GlobalValues.spawnedMobs > 0)
        {
            // If the player's base was destroyed, reset the mob count and call EndLevel again.
            if (GlobalValues.levelLost)
            {
                // A lost level does not wait for enemies. Zeroing the count sends the restarted
                // EndLevel straight to the results branch.
                GlobalValues.spawnedMobs = 0;
                StartCoroutine(EndLevel());
            }
            else    // Otherwise (returned safely to the base), wait 1 second and call EndLevel again.
            {
                // On a win this checks once a second, each time in a fresh coroutine, until every
                // spawned mob is gone.
                yield return new WaitForSeconds(1f);
                StartCoroutine(EndLevel());
            }
        }
        else    // If there are no mobs on the field, finish the level.
        {
            // Set the level as Ended.
            GlobalValues.levelEnded = true;

            // Fade the music to 0.4.
            if (SoundManager.musicSoundVolume > 0)
                SoundManager.musicSoundVolume = 0.4f;

            // Move the LevelFinisher.
            this.transform.localPosition = new Vector3(0, 0, -0.2f);

            // If level is lost, switch textures and play Level Lost Sound.
            if (GlobalValues.levelLost)
            {

                // On a loss the Next button gets the lost texture and its collider is destroyed,
                // so it can no longer be clicked.
                SoundManager.PlaySound(SoundManager.clipLevelLost, transform);

                // Disable CompletedFlag
                comFlagGO[0].active = false;
                // Index 0 is the completed flag and index 1 the failed flag. Only one is shown.
                comFlagGO[1].active = true;

                // Set the icon of the next button as the level lost texture.
                buttonNext.material.mainTexture = levelLostNext;

                // Switch level titles
                levelTitle[0].active = false;
                // levelTitle uses the same order: 0 for passed, 1 for failed.
                levelTitle[1].active = true;

                // Destroy the button collider of the next button
                Destroy(buttonNext.collider);
            }
            else    // Otherwhise, play Level Won Sound.
            {
                // Enable CompletedFlag
                comFlagGO[0].active = true;
                comFlagGO[1].active = false;
                // Switch level titles
                levelTitle[0].active = true;
                levelTitle[1].active = false;

                SoundManager.PlaySound(SoundManager.clipLevelWin, transform);
            }            

            // If the current score is higher than the current highScore.
            if (GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].highScore < GlobalValues.currentLevelScore)
            {
                // Enable Highscore GameObject
                highScoreIcon.SetActiveRecursively(true);

                // Update the highscore
                highScoreText.text = GlobalValues.currentLevelScore.ToString();
                // The stored high score is still the old value here, because FillInfos writes it
                // later. A new best therefore shows the current score with the icon.
                highScoreTextDropshadow.text = GlobalValues.currentLevelScore.ToString();
            }
            else    // Otherwise
            {
                // Disable highScore icon
                highScoreIcon.SetActiveRecursively(false);

                // Update the highscore
                highScoreText.text = GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].highScore.ToString();
                highScoreTextDropshadow.text = GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].highScore.ToString();
            }
            
            // Update the level text.
            levelText.text = worldNumber.ToString() + " - " + levelNumber.ToString();

            // Set the displayed score to zero
            scoreText.text = "0";
            // The display starts at zero for the count-up in AnimateStats.
            scoreTextDropshadow.text = "0";

            // Play the stats display and the text below
            animation.Play("LevelFinisherDisplay");
            StartCoroutine(AnimateStats());
            this.transform.parent.animation.Play("PauseMoveOut", PlayMode.StopAll);
        }
    }

    /// <summary>
    /// Counts the shown score up from zero, fills earned stars one at a time, then calls FillInfos.
    /// Once animatingStats is set, the skip button can jump straight to FillInfos.
    /// </summary>
    IEnumerator AnimateStats()
    {
        animatingStats = true;
        // Get the score to receive from the world list
        float scoreToReceive = GlobalValues.currentLevelScore;

        // Wait 1 second before starting the animation.
        yield return new WaitForSeconds(1f);

        // Start the SoundLoop, if the player gained score.
        if (scoreToReceive != 0)
            SoundManager.PlaySound(SoundManager.clipScoreLoopSound, transform, true);        


        // Receive stats until its 0
        while (scoreToReceive > 0)
        {
            // Set the score as the current one - the score to receive.
            scoreText.text = (GlobalValues.currentLevelScore - scoreToReceive).ToString("f0");
            // Each step removes 2% of the total, so the count takes about 50 steps of at least
            // 0.01 s. For example, 1000 points rises by 20 per step. A zero score skips the loop.
            scoreTextDropshadow.text = (GlobalValues.currentLevelScore - scoreToReceive).ToString("f0");

            // Decrement by 2% of the current.
            scoreToReceive -= GlobalValues.currentLevelScore * 0.02f;

            // Wait 0.01 seconds before restarting.
            yield return new WaitForSeconds(0.01f);
        }
        // Set the score directly to the number of scored derived from the level.
        scoreText.text = GlobalValues.currentLevelScore.ToString();
        // The exact total is written after the loop, because the float steps can stop short of it.
        scoreTextDropshadow.text = GlobalValues.currentLevelScore.ToString();

        // Stop the loop sound and play an end sound
        if (GlobalValues.currentLevelScore != 0)
        {
            // The loop sound was only started for a non-zero score, which matches this check. It
            // is found through its LoopUntilToldTo marker.
            Destroy(this.GetComponentInChildren<LoopUntilToldTo>().gameObject);
            SoundManager.PlaySound(SoundManager.clipScoreFinishSound, transform);
        }

        // Check the stars filled and make the final animation.
        int i;
        // starRequirement needs at least stars.Length entries. The score must be strictly greater
        // than a requirement, so an equal score earns no star.
        for (i = 0; i < stars.Length; i++)
        {
            // Check if the current score is greater than the star requirement
            if (GlobalValues.currentLevelScore > GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].starRequirement[i])
            {
                // Wait 0.5 seconds before animating
                yield return new WaitForSeconds(0.5f);

                // Play the sound anim
                SoundManager.PlaySound(SoundManager.clipStarFillSound, transform);
                // Display star gained.
                stars[i].material.mainTexture = enabledStar;
            }
        }

        yield return new WaitForSeconds(.5f);
        // Play last sound and check level unlocked states.
        FillInfos();
    }

    /// <summary>
    /// Sets the final screen state. It is reached from the end of AnimateStats or from the skip
    /// button, so it sets stars and score again to give the same result either way.
    /// </summary>
    void FillInfos()
    {
        // Stops an unfinished count-up so it cannot overwrite the final values afterwards.
        StopAllCoroutines();
        if (buttonSkip != null)
            Destroy(buttonSkip);

        // Destroy any existing LoopUntilTold
        LoopUntilToldTo[] looper = this.GetComponentsInChildren<LoopUntilToldTo>();
        // Removes the score loop sound if the skip came while it was still playing.
        if (looper.Length > 0)
        {
            for (int j = looper.Length - 1; j >= 0; j--)
            {
                Destroy(looper[j].gameObject);
            }
        }
            
        // Check the stars filled and fill them.
        int i;
        for (i = 0; i < stars.Length; i++)
        {
            // Check if the current score is greater than the star requirement, if so, enable the star.
            if (GlobalValues.currentLevelScore > GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].starRequirement[i])
                stars[i].material.mainTexture = enabledStar;
        }

        // Set the score directly to the number of scored derived from the level.
        scoreText.text = GlobalValues.currentLevelScore.ToString();
        scoreTextDropshadow.text = GlobalValues.currentLevelScore.ToString();

        SoundManager.PlaySound(SoundManager.clipLevelFinishEndSound, transform);

        // Update the level list if the player won before.
        if (!GlobalValues.levelLost)
        {
            // If the level is the last one of the world, the next world is unlocked; otherwise, the next level is unlocked.
            if (levelNumber >= GlobalValues.worldList[worldNumber-1].worldLevels.Length)
            {
                // Finishing the last level of the last world unlocks nothing. Because the numbers
                // are 1-based, worldList[worldNumber] is the next world and
                // worldLevels[levelNumber] the next level.
                if (worldNumber < GlobalValues.worldList.Length)
                    GlobalValues.worldList[worldNumber].unlocked = true;    // Unlock the world
            }
            else
                GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber].unlocked = true;    // Unlock the next level on the current world.
        }



        // Compare the current highscore with the level score
        if (GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].highScore < GlobalValues.currentLevelScore)
        {
            // Save the highest score
            GlobalValues.worldList[worldNumber - 1].worldLevels[levelNumber - 1].highScore = GlobalValues.currentLevelScore;
        }

        // Saving comes after both the unlock and the high score update. It also runs on a loss,
        // which can still set a high score.
        SaveGame.Save();
    }
}
