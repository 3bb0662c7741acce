using UnityEngine;
using System.Collections;

/// <summary>
/// LevelHandler.Awake adds this when gradualDifficulty is set. It starts the enemy pool with one
/// type and adds the next type every interval.
/// </summary>
public class GradualDifficultyIncrease : MonoBehaviour {

    private LevelHandler levelHandler;          // LevelHandler of this level.
    private float intervalForNewEnemy;          // Time that it needs to pass until a new enemy can be instantiated.
    private byte index;

	void Start ()
    {
        // Start runs after LevelHandler.Awake has created possibleEnemies, and index starts at 0.
        levelHandler = GetComponent<LevelHandler>();                                                // The first enemy is the first from the total enemy list.
        levelHandler.possibleEnemies.Add(levelHandler.totalEnemies[index]);                         // Add the first enemy to the level's list. -> Begins a chain reaction.
        // All types are unlocked within the first half of the level. For example, a 60 s level
        // with 4 types adds one every 7.5 s, so the last arrives at 22.5 s.
        intervalForNewEnemy = (levelHandler.levelDuration * 0.5f) / levelHandler.totalEnemies.Length;      // Calculate the time that it needs to pass until a new enemy can be instantiated.
        StartCoroutine(AddNewEnemy(intervalForNewEnemy));                                    // Call the coroutine.
	}

    IEnumerator AddNewEnemy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);                      // Wait waitTime seconds
        index++;                                                        // Pass to the next possible enemy;
        if (index < levelHandler.totalEnemies.Length)                   // If there are more enemies to add, do it.
            levelHandler.possibleEnemies.Add(levelHandler.totalEnemies[index]);

        StartCoroutine(AddNewEnemy(intervalForNewEnemy));    // Call the coroutine again.
    }
}
