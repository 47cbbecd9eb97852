// Replacement for SmartLocalization: reads the game's language data, one file a language at
// Resources/Localization/Language.<code>.resx beside the program, Turkish being the default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization {

	public class SmartCultureInfo {
		public string languageCode;

		public SmartCultureInfo (string languageCode) {
			this.languageCode = languageCode;
		}
	}

	public delegate void ChangeLanguageEventHandler (LanguageManager thisLanguageManager);

	public class LanguageManager : MonoBehaviour {
		public const string defaultLanguage = "tr";
		static LanguageManager instance;
		Dictionary<string, string> texts;

		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }
		public event ChangeLanguageEventHandler OnChangeLanguage;

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject ("LanguageManager");
					DontDestroyOnLoad (go);
					instance = go.AddComponent<LanguageManager> ();
					instance.Load (defaultLanguage);
				}
				return instance;
			}
		}

		static string LanguageFile (string languageCode) {
			return Path.Combine (AppContext.BaseDirectory, "Resources", "Localization", "Language." + languageCode + ".resx");
		}

		void Load (string languageCode) {
			texts = XDocument.Load (LanguageFile (languageCode)).Root.Elements ("data").ToDictionary (d => (string)d.Attribute ("name"), d => (string)d.Element ("value"));
			CurrentlyLoadedCulture = new SmartCultureInfo (languageCode);
		}

		/// <summary>
		/// A code without language data, or the one already loaded, changes nothing.
		/// </summary>
		public void ChangeLanguage (string languageCode) {
			if (languageCode == CurrentlyLoadedCulture.languageCode || !File.Exists (LanguageFile (languageCode))) {
				return;
			}
			Load (languageCode);
			if (OnChangeLanguage != null) {
				OnChangeLanguage (this);
			}
		}

		public string GetTextValue (string key) {
			string text;
			return texts.TryGetValue (key, out text) ? text : null;
		}

		/// <summary>
		/// The system's language when the game has texts for it, else the default language.
		/// </summary>
		public string GetSupportedSystemLanguageCode () {
			string system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return File.Exists (LanguageFile (system)) ? system : defaultLanguage;
		}
	}
}
