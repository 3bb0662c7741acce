/*
 * At start, sets this renderer's texture from langImages by key.
 */
using UnityEngine;

public class LanguageImageTranslator : MonoBehaviour {

	public string keyString;

	void Start () {
		renderer.material.mainTexture = LanguageDictionary.langImages[keyString];
	}
}
