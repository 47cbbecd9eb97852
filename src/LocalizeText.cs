/*
 * Sets the Text on this object to the localized value of key in Start and sets it again on every
 * language change. The handler is removed in OnDestroy so the LanguageManager singleton holds no
 * reference to a destroyed object.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour {
	
	public string key;
	
	void Start () {
		GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(key);
		LanguageManager.Instance.OnChangeLanguage += ChangeText;
	}


	
	void ChangeText (LanguageManager languageManager) {
		GetComponent<Text>().text = languageManager.GetTextValue(key);
	}

	void OnDestroy () {
		LanguageManager.Instance.OnChangeLanguage -= ChangeText;
	}
	
	void Update () {
		
	}
}
