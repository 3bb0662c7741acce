/*
 * Moves progress between the game's static state and PlayerPrefs. Load reads timer, vote, language
 * and intro flags, then unlock flags and high scores for every world and level. Save writes the
 * same keys. GlobalValues.worldList must be filled before either is called.
 */
using UnityEngine;

public static class SaveGame{
	
	public static void Load(){

		// Until the marker key is written, every stored preference is wiped; writing it here makes
		// that happen once.
		if(PlayerPrefs.GetInt("firstPlayEver20121019", 0) == 0){
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("firstPlayEver20121019", 1);
		}

		// Each read has a default for keys not stored yet, such as "pt-br" for the language and a
		// shown intro.
		TimerGlobal.timeSinceStartUp = PlayerPrefs.GetFloat("timeSinceStartUp", 0.0f);
		TimerGlobal.voted = PlayerPrefs.GetInt("gameVoted", 0) == 1 ? true : false;
		LanguageDictionary.languageSelected = PlayerPrefs.GetInt("languageSelected", 0) == 1 ? true : false;
		LanguageDictionary.currentLanguage = PlayerPrefs.GetString("language", "pt-br");
		GlobalValues.firstTimeIntro = PlayerPrefs.GetInt("firstTimeIntro", 1) == 1 ? true : false;

		// Keys use 0-based indexes: world 1, level 4 stores its score under
		// "world1level4highScore".
		for(int i = 0; i < GlobalValues.worldList.Length; i++){

			// A world or level that is already unlocked stays unlocked; stored prefs can only
			// unlock it, never lock it.
			if(!GlobalValues.worldList[i].unlocked)
				GlobalValues.worldList[i].unlocked = PlayerPrefs.GetInt("world" + i) == 1 ? true : false;

			for(int j = 0; j < GlobalValues.worldList[i].worldLevels.Length; j++){

				if(!GlobalValues.worldList[i].worldLevels[j].unlocked)
					GlobalValues.worldList[i].worldLevels[j].unlocked = PlayerPrefs.GetInt("world" + i + "level" + j, 0) == 1 ? true : false;

				// The high score is always overwritten, with 0 when nothing is stored.
				GlobalValues.worldList[i].worldLevels[j].highScore = PlayerPrefs.GetInt("world" + i + "level" + j + "highScore", 0);

			}

		}

	}
	
	/// <summary>
	/// Writes the marker key too, so a later Load does not wipe the preferences.
	/// </summary>
	public static void Save(){

		PlayerPrefs.SetInt("firstPlayEver20121019", 1);
		PlayerPrefs.SetInt("gameVoted", TimerGlobal.voted ? 1 : 0 );
		PlayerPrefs.SetFloat("timeSinceStartUp", TimerGlobal.timeSinceStartUp );
		PlayerPrefs.SetInt("languageSelected", LanguageDictionary.languageSelected ? 1 : 0 );
		PlayerPrefs.SetString("language", LanguageDictionary.currentLanguage);
		PlayerPrefs.SetInt("firstTimeIntro", GlobalValues.firstTimeIntro ? 1 : 0);
		
		for(int i = 0; i < GlobalValues.worldList.Length; i++){
			PlayerPrefs.SetInt("world" + i, GlobalValues.worldList[i].unlocked ? 1 : 0);
			
			for(int j = 0; j < GlobalValues.worldList[i].worldLevels.Length; j++){
				PlayerPrefs.SetInt("world" + i + "level" + j, GlobalValues.worldList[i].worldLevels[j].unlocked ? 1 : 0);
				PlayerPrefs.SetInt("world" + i + "level" + j + "highScore", GlobalValues.worldList[i].worldLevels[j].highScore);
			}
		}
	}
}
