/*
 * A click applies this object's language and stores the choice in PlayerPrefs, where SaveGame.Load
 * reads it back, then loads the menu scene.
 */
using UnityEngine;

public class LanguageSelector : MonoBehaviour {

	public string language;
	void OnMouseDown () {
		LanguageDictionary.currentLanguage = language;
		LanguageDictionary.languageSelected = true;
		LanguageDictionary.SetLanguage(language);
		
		PlayerPrefs.SetInt("languageSelected", LanguageDictionary.languageSelected ? 1 : 0);
		PlayerPrefs.SetString("language", LanguageDictionary.currentLanguage);
		StartCoroutine( SceneChanger.ChangeScene("0.2 - Menu") );
	}
}
