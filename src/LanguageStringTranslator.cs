/*
 * At start, sets this TextMesh's text from langStrings by key.
 */
using UnityEngine;

public class LanguageStringTranslator : MonoBehaviour {

	public string keyString;

	void Start () {
		GetComponent<TextMesh>().text = LanguageDictionary.langStrings[keyString];
	}
}
