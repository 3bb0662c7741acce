using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns random enemies between two scene markers on a cooldown that shrinks over the level. It
/// starts EndLevel once the level time has run out.
/// </summary>
public class LevelHandler : MonoBehaviour 
{
    public bool hasTutorial;                // The level has a tutorial?
    public bool gradualDifficulty;          // Does the level activate the GraduateDifficulty increase?
    public bool finiteLevel;                // The level is finite (it has an end)
    public float initialSpawnDelay;         // The initial time delay the level has to spawn the first enemy.
    public float initialSpawnCooldown;      // The spawn initial cooldown between enemies.
    public float minimalSpawnCooldown;      // The spawn minimal cooldown between enemies at the end of the level.
    public float levelDuration;             // The duration of the level in seconds.
    public int mobLimit;                    // The mob limit to spawn.
	public GameObject[] totalEnemies;		// All possible enemies.

    [HideInInspector]
    public List<GameObject> possibleEnemies = null;    // All enemies that are active because of the level progress.

    private Vector3 initialSpawnPosition;   // Initial enemy's spawn position.
    private Vector3 finalSpawnPosition;     // Final enemy's spawn position.
    private float cooldown;                 // The cooldown itself, equals to initialSpawnCooldown at start.
    private float levelTime;                // The level' time in seconds.


    public LevelFinisherHandler levelFinisherHandler;       // LevelFinisher's handler. It's on this object to avoid finding this object.
    

    void Awake()
    {
        // Stays hidden until EndLevel activates it again.
        levelFinisherHandler.gameObject.SetActiveRecursively(false);       // Deactivate the object permanently.

        // Find each SpawnPosition.
        initialSpawnPosition = GameObject.Find("Spawn-Initial-Position").transform.position;
        // The scene must contain objects with exactly these names, or Find returns null and this
        // line throws.
        finalSpawnPosition = GameObject.Find("Spawn-Final-Position").transform.position;

        possibleEnemies = new List<GameObject>();

        cooldown = initialSpawnCooldown;
        levelTime = levelDuration;

        // With gradualDifficulty the pool starts with one type and GradualDifficultyIncrease adds
        // the rest. Otherwise every type is available from the start.
        if (gradualDifficulty)
        {
            this.gameObject.AddComponent<GradualDifficultyIncrease>();      
        }
        else
        {
            for (byte i = 0; i < totalEnemies.Length; i++)
            {
                possibleEnemies.Add(totalEnemies[i]);
            }
        }
        
        // Disabling the component in Awake stops Update and OnEnable, so spawning and the level
        // clock wait until the component is enabled again.
        if(hasTutorial)
            this.enabled = false;
    }

    void OnEnable()
    {
        animation["StartAnimation"].wrapMode = WrapMode.ClampForever;
        animation.Play("StartAnimation", PlayMode.StopAll);
        // The first spawn waits for the start animation to finish.
        StartCoroutine(CreateBall(animation["StartAnimation"].length));
    }

    // Coroutine that creates a new Enemy.
    IEnumerator CreateBall(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Only spawn a new mob if the level isn't lost, isn't paused and has less mobs than the limit.
        if (!GlobalValues.levelLost)
        {
            // When paused or at the limit nothing spawns, and the coroutine reschedules with the
            // previous cooldown.
            if (!GlobalValues.paused && GlobalValues.spawnedMobs < GlobalValues.spawnedMobsLimit)
            {
                // The object to instantiate is random.
                GameObject tempEnemy = possibleEnemies[Random.Range(0, possibleEnemies.Count)];

                // If the flag buff is active, do not spawn a marshal
                if (GlobalValues.flagBuffActive && possibleEnemies.Exists(e => !e.name.Contains("Marshal")))
                {
                    // Rerolls until the pick is not a Marshal.
                    while (tempEnemy.name.Contains("Marshal"))
                    {
                        tempEnemy = possibleEnemies[Random.Range(0, possibleEnemies.Count)];
                    }
                }

                // The spawnPosition is based on the distance between the InitialSpawnPosition and the FinalSpawnPosition.
                Vector3 spawnPosition = new Vector3(initialSpawnPosition.x + ((finalSpawnPosition.x - initialSpawnPosition.x) * Random.Range(0.0f, 1.0f)), initialSpawnPosition.y + 2f, 0);
                
                // The enemy is created on the determined position.
                // The enemies can never be spawned from behind.
                Instantiate(tempEnemy, spawnPosition, Quaternion.Euler(270, 180, 0));

                // Increment spawnedMobs.
                GlobalValues.spawnedMobs++;
                // Change the cooldown according to the level time, if the level isn't finished.

                if (GlobalValues.flagBuffActive)
                {
                    // While the flag buff is active, spawns run at the minimal cooldown until time
                    // is up.
                    if (levelTime > 0)
                        cooldown = minimalSpawnCooldown;
                    else
                        cooldown = 0;
                }
                else
                {
                    // The cooldown falls from initial plus minimal down to minimal. For example,
                    // initial 2, minimal 0.5 and duration 60 give 1.5 s with 30 s left.
                    if (levelTime > 0)
                        cooldown = ((levelTime / levelDuration) * initialSpawnCooldown) + minimalSpawnCooldown;
                    else
                        cooldown = 0;
                }
            }

            // If cooldown isn't 0, call this coroutine again (because there are still spawns to be made) .
            if (cooldown != 0)
            {
                // A cooldown of 0 only follows a spawn made after time ran out. That is what ends
                // the chain and hands over to EndLevel.
                StartCoroutine(CreateBall(cooldown));
            }
            else if (!GlobalValues.levelFinished)   // When cooldown's 0, the level is finished. Call the LevelFinisher.
            {
                // Set before EndLevel starts, so GameOverHandler does not start another one.
                GlobalValues.levelFinished = true;
                StartCoroutine(levelFinisherHandler.EndLevel());
            }
        }        
    }  

    // Update the levelTime
    void Update()
    {
        // Goes negative after the duration, and only its sign matters then. deltaTime is 0 while
        // timeScale is 0, so pausing does not use up level time.
        levelTime -= Time.deltaTime;
    }
}
