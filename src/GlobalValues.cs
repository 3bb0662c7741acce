using UnityEngine;
using System.Collections.Generic;

public static class GlobalValues {

	/* Indicates if the screen have been touch this frame
	 * If it's the case, woudn't move the player
	 */
	public static bool playTapSound;
	
	/* Indicates if a smoke explosion shoud occur on death
	 */
	public static bool smokeOnDeath;
	
	/* This gets set to false after the first time an intro is played
	 */
	public static bool firstTimeIntro;
	
	/* Contains the GUI camera
	 */
	public static Transform guiCameraTransform;
	
	/* Stores the camera size, so I don't need to look it up everytime
	 */
	public static float orthographicSize;
	public static float fieldOfViewSize;
	
	/* Just the list of worlds on the game
	 */
	public static GameWorld[] worldList;
	
	/* Offset for the background animation
	 */
	public static Vector3[] backgroundOffset;
	
	/* Indicates the total number of mobs that is on the scene right now
	 */
	public static int spawnedMobs;
	public static int spawnedMobsLimit;
	public static int spawnedMobsLimitDefault;
	public static List<GameObject> possibleEnemies;
	
	/* Flag to signalize the game is in flag buff mode
	 */
	public static bool flagBuffActive;
	
	/* Flag to signalize the game is paused or not
	 */
	public static bool paused;
	
	/* Flag to signalize the game level is finish or not
	 */
	public static bool levelFinished;
	
	/* Flag to signalize the game level is finished and all mobs and collectables are gone
	 */
	public static bool levelEnded;
	
	/* Flag to signalize the game level has been lost
	 */
	public static bool levelLost;
	
	/* Flag to signalize the game level is loading a new scene
	 */
	public static bool loading;
	
	/* This indicates the prefab for the menu music (loop between menus), that is trasfered between scenes
	 */
	public static GameObject menuMusicPrefab = (GameObject) Resources.Load("menuMusicPrefab");
	
	public static GameObject colliderPrefab = (GameObject) Resources.Load("colliderPrefab");
	public static GameObject smallFireExplosionPrefab = (GameObject) Resources.Load("smallFireExplosionPrefab");
	public static GameObject smallDustExplosionPrefab = (GameObject) Resources.Load("smallDustExplosionPrefab");
	public static GameObject thunderExplosionPrefab = (GameObject) Resources.Load("thunderExplosionPrefab");
	
	public static GameObject explosionPrefab = (GameObject) Resources.Load("explosionPrefab");
	
	public static GameObject feedbackShot = (GameObject) Resources.Load("feedbackShot");
	public static GameObject gameOverCircle = (GameObject) Resources.Load("gameOverCircle");
	public static GameObject loadingPrefab = (GameObject) Resources.Load("loadingPrefab");
	public static GameObject loadingPrefabGame = (GameObject) Resources.Load("loadingPrefabGame");
	
	// Well level control center
	public static LevelHandler levelHandler;
	
	// The score of the level
	public static int currentLevelScore;
	
	// The currency of the game
	public static int moneyCurrency;
	public static int goldCurrency;
	
	// The currency text on the map
	public static TextMesh currencyText;
	
	// Updates the text with the game gold value
	public static void UpdateCurrency(){
		currencyText.text = goldCurrency.ToString();
	}
	
	/// <summary>
	/// Greatest common divisor by Euclid: (1920, 1080) gives 120; with b 0 it returns a.
	/// </summary>
	public static int CalculateRatio(int a, int b){
		if(b == 0) return a;
		return CalculateRatio(b, a % b);
	}
}
