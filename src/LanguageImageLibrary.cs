/*
 * Holds one language's textures, assigned in the editor on a resource prefab.
 * LanguageDictionary.SetLanguage copies each field into langImages under a hyphenated key, so a
 * new field here also needs a matching Add there.
 */
using UnityEngine;

public class LanguageImageLibrary : MonoBehaviour{
	
	public Texture playButton;
	public Texture creditsButton;
	public Texture gameLogo;
	public Texture creditsWindow;
	public Texture sfxButton;
	public Texture warZoneUnlocked;
	public Texture vikingIslandLocked;
	public Texture vikingIslandUnlocked;
	public Texture hauntedHillLocked;
	public Texture hauntedHillUnlocked;
	public Texture cutsceneFrame2;
	public Texture cutsceneFrame5;
	public Texture pausedWindow;
	public Texture readyText;
	public Texture setText;
	public Texture fightText;
	public Texture levelClearedText;
	public Texture levelFailedText;
	public Texture starHighScore;
	public Texture scoreBackground;
	public Texture endingImage;
	public Texture languageSelected;
	public Texture timerWindow;
	public Texture voteNow;
}
