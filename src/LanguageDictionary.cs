/*
 * Builds the lookup tables that the translator components read. SetLanguage maps keys to text and
 * to textures for one language code. The textures come from a resource prefab named "images-" plus
 * that code, and each of its LanguageImageLibrary fields is copied under a fixed key.
 * LanguageStringTranslator and LanguageImageTranslator index these tables in Start, so SetLanguage
 * has to run before those objects start.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LanguageDictionary {
	
	public static bool languageSelected;
	public static string currentLanguage;
	
	public static Dictionary<string, string> langStrings;
	public static Dictionary<string, Texture> langImages;
	
	public static void SetLanguage(string lang){
		// Both dictionaries are new on every call, so a repeat call replaces the previous language
		// and Add never meets a leftover key.
		langStrings = new Dictionary<string, string>();

		langImages = new Dictionary<string, Texture>();
		
		// Only "en-us", "pt-br" and "es" get a skip text; any other code leaves langStrings empty.
		if(lang == "en-us"){
			langStrings.Add("skip-text", "Skip");
		}
		
		if(lang == "pt-br"){
			langStrings.Add("skip-text", "Pular");
		}
		
		if(lang == "es"){
			langStrings.Add("skip-text", "Saltar");
		}
		
		// For "es" this loads "images-es", and that prefab must carry a LanguageImageLibrary.
		GameObject imgLib = (GameObject) Resources.Load("images-" + lang);
		LanguageImageLibrary imgSet = imgLib.GetComponent<LanguageImageLibrary>();
		
		langImages.Add("credits-button", imgSet.creditsButton);
		langImages.Add("credits-window", imgSet.creditsWindow);
		langImages.Add("cutscene-frame-2", imgSet.cutsceneFrame2);
		langImages.Add("cutscene-frame-5", imgSet.cutsceneFrame5);
		langImages.Add("ending-frame", imgSet.endingImage);
		langImages.Add("fight-text", imgSet.fightText);
		langImages.Add("game-logo", imgSet.gameLogo);
		langImages.Add("haunted-hill-locked", imgSet.hauntedHillLocked);
		langImages.Add("haunted-hill-unlocked", imgSet.hauntedHillUnlocked);
		langImages.Add("language-selected", imgSet.languageSelected);
		langImages.Add("level-cleared-text", imgSet.levelClearedText);
		langImages.Add("level-failed-text", imgSet.levelFailedText);
		langImages.Add("paused-window", imgSet.pausedWindow);
		langImages.Add("play-button", imgSet.playButton);
		langImages.Add("ready-text", imgSet.readyText);
		langImages.Add("score-background", imgSet.scoreBackground);
		langImages.Add("set-text", imgSet.setText);
		langImages.Add("sfx-button", imgSet.sfxButton);
		langImages.Add("star-high-score", imgSet.starHighScore);
		langImages.Add("viking-island-locked", imgSet.vikingIslandLocked);
		langImages.Add("viking-island-unlocked", imgSet.vikingIslandUnlocked);
		langImages.Add("war-zone-unlocked", imgSet.warZoneUnlocked);
		langImages.Add("timer-window", imgSet.timerWindow);
		langImages.Add("vote-now", imgSet.voteNow);
		
		
	}
}
