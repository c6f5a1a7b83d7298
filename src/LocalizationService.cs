/*
 * Loads localization dictionaries from Resources and resolves keys through them. Lookups fall back
 * to the default language's dictionaries and finally to the key itself. Initialize loads the
 * default language first and keeps its dictionaries as the fallback set, then loads the stored
 * preference or a supported system language on top. Every language load replaces the current
 * dictionaries and culture, notifies the font service and dispatches languageChangedSignal.
 */
using System;
using UnityEngine;
using Alsanor.Signals;
using System.Globalization;

namespace alsanor.spiritbubbles
{
    public class LocalizationService
    {
        private const string PREFERRED_LANGUAGE_KEY = "PREFERRED_LANGUAGE_KEY";

        public static Signal languageChangedSignal = new Signal();
        private static CultureInfo _currentCulture;

        private static LocalizationService _instance;

        private bool _isInitialized;

        private LocalizationConstants.Language _loadedLanguage;

        private LocalizationDictionary[] _loadedDictionaries = new LocalizationDictionary[0];

        private LocalizationDictionary[] _loadedFallbackDictionaries = new LocalizationDictionary[0];

        public LocalizationConstants.Language PreferredLanguage
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never set, so an unset preference
            // reads as the Language member with value 0.
            get { return (LocalizationConstants.Language) PlayerPrefs.GetInt(PREFERRED_LANGUAGE_KEY); }
            // Setting the preference saves the choice and loads that language at once, which fires
            // the change signal.
            set
            {
                PlayerPrefs.SetInt(PREFERRED_LANGUAGE_KEY, (int) value);
                LoadLanguage(value);
            }
        }

        public bool IsInitialized()
        {
            return _isInitialized;
        }

        public void Initialize()
        {
            if (_isInitialized)
            {
                SBDebug.LogWarning("Trying to initialize LocalizationService twice");
                return;
            }

            // The fallback must load first. LoadFallbackLanguage captures whatever LoadLanguage
            // just put into _loadedDictionaries, and LoadMainLanguage then replaces that field.
            LoadFallbackLanguage();
            LoadMainLanguage();
            _isInitialized = true;

            FontsLocalizationService.Instance.Initialize();
        }

        private void LoadFallbackLanguage()
        {
            LocalizationConstants.Language language = LocalizationConstants.DEFAULT_LANGUAGE;
            LoadLanguage(language);
            _loadedFallbackDictionaries = _loadedDictionaries;
        }

        private void LoadMainLanguage()
        {
            LocalizationConstants.Language language = PreferredLanguage;
            if (language != LocalizationConstants.Language.Invalid)
            {
                LoadLanguage(language);
                return;
            }

            LocalizationConstants.Language systemLanguage = GetSystemLanguage();
            if (systemLanguage != LocalizationConstants.Language.Invalid
                && systemLanguage != LocalizationConstants.DEFAULT_LANGUAGE)
            {
                LoadLanguage(systemLanguage);
            }
        }

        public void LoadLanguage(LocalizationConstants.Language language)
        {
            string path = LocalizationConstants.LOCALIZATION_FILES_PATH + language.ToString();
            // Loads every LocalizationDictionary asset under the folder named after the language;
            // lookups search them in the order Resources returns them.
            _loadedDictionaries = Resources.LoadAll<LocalizationDictionary>(path);
            _loadedLanguage = language;
            _currentCulture = new CultureInfo(LocalizationConstants.cultureNameForLanguage[language]);
            FontsLocalizationService.Instance.HandleLanguageChanged();
            languageChangedSignal.Dispatch();
        }

        public LocalizationConstants.Language GetSystemLanguage()
        {
            SystemLanguage systemLanguage = Application.systemLanguage;
            if (LocalizationConstants.languageForSystemLanguage.ContainsKey(systemLanguage))
            {
                LocalizationConstants.Language language = LocalizationConstants.languageForSystemLanguage[systemLanguage];
                if (LocalizationConstants.supportedLanguages.Contains(language))
                {
                    return language;
                }
            }

            return LocalizationConstants.Language.Invalid;
        }

        public string Localize(string key)
        {
            // The Keys language shows raw keys and skips all lookups.
            if (_loadedLanguage == LocalizationConstants.Language.Keys)
            {
                return key;
            }

            // The first dictionary that returns non-null wins, so a key defined in several
            // dictionaries resolves to the earliest one.
            foreach (LocalizationDictionary loadedDictionary in _loadedDictionaries)
            {
                string text = loadedDictionary.Localize(key);
                if (text != null)
                {
                    return text;
                }
            }

            foreach (LocalizationDictionary loadedFallbackDictionary in _loadedFallbackDictionaries)
            {
                string text = loadedFallbackDictionary.Localize(key);
                if (text != null)
                {
                    SBDebug.LogWarning("Loca key fallback to en", "[" + key + "]. Language: " + _loadedLanguage);
                    return text;
                }
            }

            // A missing key is shown as the key itself, so Format then runs string.Format on the
            // key text.
            SBDebug.LogWarning("Loca key not found", "[" + key + "].");
            return key;
        }

        public static string Format(string key, params object[] parameters)
        {
            string text = Instance.Localize(key);
            return string.Format(text, parameters);
        }

        public static string FormatNumber(int number)
        {
            // Formats with group separators and no decimals in the current culture; for example,
            // 1234567 gives "1,234,567" under an English culture.
            return number.ToString("N0", _currentCulture);
        }

        private CultureInfo GetCurrentCultureInternal()
        {
            return _currentCulture;
        }

        public static CultureInfo GetCurrentCulture()
        {
            return Instance.GetCurrentCultureInternal();
        }

        public static LocalizationConstants.Language GetCurrentLanguage()
        {
            return Instance._loadedLanguage;
        }

        public static LocalizationService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocalizationService();
                }
                return _instance;
            }
        }
    }
}
