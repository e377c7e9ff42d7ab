/*
 * Holds the active language code and a table of localized strings loaded from a JSON asset, and
 * looks strings up by key, falling back to the key itself. Initialize picks the code from the
 * device language and persists it. LoadLocalizedText fills the table, whose outer keys are
 * language codes and whose inner keys are text keys. A lookup returns translated text only when
 * the table is loaded and a language is set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GartaZa;
using UnityEngine;

public static class Language {
    private static Dictionary<string, Dictionary<string, string>> _localizedText;
    private static string _currentLanguage;

    public static void Initialize() {
        SystemLanguage languageCode = Application.systemLanguage;
        
        Debug.Log($"languageInitialize systemLanguage = {languageCode}");
        
        // Any device language outside the nine listed ones falls back to "en".
        var languageText = "en";
        if(languageCode == SystemLanguage.English)
            languageText = "en";
        else if(languageCode == SystemLanguage.French)
            languageText = "fr";
        else if(languageCode == SystemLanguage.German)
            languageText = "de";
        else if(languageCode == SystemLanguage.Spanish)
            languageText = "es";
        else if(languageCode == SystemLanguage.Portuguese)
            languageText = "pt";
        else if(languageCode == SystemLanguage.Japanese)
            languageText = "ja";
        else if(languageCode == SystemLanguage.Korean)
            languageText = "ko";
        else if(languageCode == SystemLanguage.Russian)
            languageText = "ru";
        else if(languageCode == SystemLanguage.Indonesian)
            languageText = "id";

        setCurrentLanguage(languageText);
    }

    public static void setCurrentLanguage(string lang)
    {
        _currentLanguage = lang;
        // The code is also written to player prefs under "LangIdKey", so every change made through
        // this method is persisted.
        PlayerPrefsKit.WriteString("LangIdKey", lang);
    }

    public static string getCurrentLanguage()
    {
        return _currentLanguage;
    }

    public static void LoadLocalizedText()
    {
        if (_localizedText == null)
        {
            _localizedText = new Dictionary<string, Dictionary<string, string>>();
        }

        // Replaces the whole table with the deserialized asset. The JSON must be an object of
        // language codes mapping to objects of key to text, for example {"en":{"play":"Play"}}.
        _localizedText = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(
            Singleton<LoadKit>.Instance.LoadAsset<TextAsset>("TextAsset", "localization", true).text);
    }

    public static string GetContent(string key)
    {
        // Returns the key unchanged when the table is not loaded or lacks the language or the key.
        // Once the table is loaded, _currentLanguage must be set first, because ContainsKey throws
        // on a null key.
        if (_localizedText == null || !_localizedText.ContainsKey(_currentLanguage) || !_localizedText[_currentLanguage].ContainsKey(key))
        {
            return key;
        }

        return _localizedText[_currentLanguage][key];
    }

    public static string GetContentParams(string key, params object[] args)
    {
        if (_localizedText == null || !_localizedText.ContainsKey(_currentLanguage) || !_localizedText[_currentLanguage].ContainsKey(key))
        {
            return key;
        }

        // A missing key comes back unformatted. A found template is filled by string.Format, which
        // throws if the template refers to an index beyond args.
        return string.Format(_localizedText[_currentLanguage][key], args);
    }

    public static string getISOCode(SystemLanguage code)
    {
        // Unlike Initialize, this has no Indonesian branch, so Indonesian and every other unlisted
        // language give "en".
        if(code == SystemLanguage.English)
            return "en";
        else if(code == SystemLanguage.French)
            return "fr";
        else if(code == SystemLanguage.German)
            return "de";
        else if(code == SystemLanguage.Spanish)
            return "es";
        else if(code == SystemLanguage.Portuguese)
            return "pt";
        else if(code == SystemLanguage.Japanese)
            return "ja";
        else if(code == SystemLanguage.Korean)
            return "ko";
        else if(code == SystemLanguage.Russian)
            return "ru";

        return "en";
    }

    public static SystemLanguage GetSystemLanguageCode(string ISO_Code)
    {
        // Reverses the code mapping; any unknown or null code gives English.
        if(ISO_Code == "fr")
            return SystemLanguage.French;
        else if(ISO_Code == "de")
            return SystemLanguage.German;
        else if(ISO_Code == "es")
            return SystemLanguage.Spanish;
        else if(ISO_Code == "ja")
            return SystemLanguage.Japanese;
        else if(ISO_Code == "ko")
            return SystemLanguage.Korean;
        else if(ISO_Code == "ru")
            return SystemLanguage.Russian;
        else if(ISO_Code == "id")
            return SystemLanguage.Indonesian;
        else if(ISO_Code == "pt")
            return SystemLanguage.Portuguese;

        return SystemLanguage.English;
    }
}
