/*
 * Registers a {PLATFORM} replacement for all text, then chooses the language to load. It uses the
 * stored SELECTED_LANGUAGE value when that is non-empty, and otherwise a two-letter code derived
 * from the device's system language.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitLanguageCommand : AbstractCommand
{
	public InitLanguageCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("{PLATFORM}", "Google Play");

		Singleton<LanguageManager>.Instance.RegisterGlobalReplacements(dictionary);

		string text = Singleton<VarManager>.Instance.GetVarString("SELECTED_LANGUAGE");
		if (string.IsNullOrEmpty(text))
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Dutch:
					text = "nl";
					break;
				case SystemLanguage.French:
					text = "fr";
					break;
				case SystemLanguage.Italian:
					text = "it";
					break;
				case SystemLanguage.Portuguese:
					text = "pt";
					break;
				case SystemLanguage.German:
					text = "de";
					break;
				case SystemLanguage.Spanish:
					text = "es";
					break;
				// Any system language not listed above, English included, falls back to "en".
				default:
					text = "en";
					break;
			}
		}

		Singleton<LanguageManager>.Instance.LoadLanguage(text);
	}
}
