/*
 * Looks up translated texts in the Translations table for the language stored in GameManager's
 * preferences, saves changes to that language, and raises a ChangeLanguageEvent so listeners can
 * refresh.
 */
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Translates keys into the language stored in the preferences.
    /// </summary>
    public class LanguageManager : MonoBehaviour
    {
        public static LanguageManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        public string GetValue(string key)
        {
            // The language is read from the preferences on every call, so GameManager must have
            // woken before any lookup.
            return Translations.GetValue(GameManager.Instance.GetPreferencesData().language, 0, key);
        }

        public void ChangeLanguage(SystemLanguage language)
        {
            GameManager.Instance.GetPreferencesData().language = language;
            GameManager.Instance.GetPreferencesData().Save();
            // The event fires after saving, so listeners that call GetValue already get the new
            // language.
            EventsManager.Instance.TriggerEvent(new ChangeLanguageEvent());
        }

        /// <summary>
        /// Russian, Belarusian and Ukrainian give Russian; every other language gives English.
        /// </summary>
        public SystemLanguage NormalizeLanguage(SystemLanguage language)
        {
            switch (language)
            {
                case SystemLanguage.Russian:
                case SystemLanguage.Belarusian:
                case SystemLanguage.Ukrainian:
                    return SystemLanguage.Russian;
                default:
                    return SystemLanguage.English;
            }
        }
    }
}
