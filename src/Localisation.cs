/*
 * Keeps the chosen language, loads its key/value table from a Resources text file and translates
 * keys through that table. The static constructor restores the language saved in PlayerPrefs and
 * falls back to the device language. SetLanguage reloads the table and raises LanguageChanged so
 * listeners can refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localisation
{
    public static event Action LanguageChanged;

    private const string path = "Localization/";
    private const string languageKey = "Language";
    static Dictionary<string, string> language;
    static SystemLanguage currentLanguage;

    public static SystemLanguage CurrentLanguage
    {
        get { return currentLanguage; }
        // Every assignment is persisted, including Unknown after a failed load, which makes the
        // next launch skip loading entirely.
        private set
        {
            currentLanguage = value;
            PlayerPrefs.SetInt(languageKey, (int)value);
        }
    }

    static Localisation()
    {
        currentLanguage = (SystemLanguage)PlayerPrefs.GetInt(languageKey, (int)Application.systemLanguage);
        if (CurrentLanguage == SystemLanguage.Unknown)
        {
            return;
        }
        LoadLanguage(CurrentLanguage);
    }

    private static void LoadLanguage(SystemLanguage lang)
    {
        // The asset name is the enum name, for example Localization/French.
        var doc = Resources.Load<TextAsset>(path + lang);
        if (doc != null && !string.IsNullOrEmpty(doc.text))
        {
            language = Deserialize(doc.text);
            CurrentLanguage = lang;
        }
        else
        {
            CurrentLanguage = SystemLanguage.Unknown;
        }
    }

    public static string Translate(string key)
    {
        string text = string.Empty;

        var k = key.ToUpper();

        // Under Unknown the key is returned as given. A key missing from the table is returned
        // upper-cased. Found values for Arabic pass through ArabicFixer.
        if (CurrentLanguage == SystemLanguage.Unknown)
        {
            text = key;
        }
        else if (language.ContainsKey(k))
        {
            if (CurrentLanguage == SystemLanguage.Arabic)
            {
                text = ArabicSupport.ArabicFixer.Fix(language[k]);
            }
            else
            {
                text = language[k];
            }
        }
        else
        {
            text = k;
        }

        return text;
    }



    private static Dictionary<string, string> Deserialize(string text)
    {
        var res = new Dictionary<string, string>();
        string[] lines = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

        foreach (var line in lines)
        {
            // A line needs exactly one '=' to count. Both sides are trimmed and upper-cased, and a
            // repeated key makes Add throw.
            var strParts = line.Split('=');
            if (strParts.Length == 2)
            {
                res.Add(strParts[0].Trim().ToUpper(), strParts[1].Trim().ToUpper());
            }
        }

        return res;
    }

    public static void SetLanguage(SystemLanguage lang)
    {
        LoadLanguage(lang);
        // Raised even when loading failed and the language fell back to Unknown.
        OnLanguageChanged();
    }

    static void OnLanguageChanged()
    {
		if (LanguageChanged != null)
		{
			LanguageChanged();
		}
    }
}
