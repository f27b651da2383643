/*
 * Holds the player's settings and stores each one as an int in PlayerPrefs, converting enums and
 * bools with Convert.ToInt32. Save and Load use the same keys. Load's defaults are: language from
 * the system language normalised by LanguageManager, sound and vibration Playing, not rated, rate
 * level 25, and the tutorial shown.
 */
using Game.Managers;
using UnityEngine;
using System;

namespace Game.Data
{
    [Serializable]
    public class PreferencesData
    {
        public AudioManager.State soundState;
        public AudioManager.State vibrationState;
        public SystemLanguage language;
        public bool rated;
        public bool showTutorial;
        public int rateLevel;

        public void Save()
        {
            // The SystemLanguage enum is stored as its integer value and cast back from it in
            // Load.
            PlayerPrefs.SetInt("Game.Language", Convert.ToInt32(language));

            PlayerPrefs.SetInt("Game.SoundsEnabled", Convert.ToInt32(soundState));
            PlayerPrefs.SetInt("Game.VibrationsEnabled", Convert.ToInt32(vibrationState));

            PlayerPrefs.SetInt("Game.Rated", Convert.ToInt32(rated));
            PlayerPrefs.SetInt("Game.RateLevel", rateLevel);

            PlayerPrefs.SetInt("Game.ShowTutorial", Convert.ToInt32(showTutorial));
        }
        public void Load()
        {
            // The fallback argument is evaluated on every call, so LanguageManager.Instance must
            // be reachable even when a language is already saved.
            language = (SystemLanguage)PlayerPrefs.GetInt("Game.Language", Convert.ToInt32(LanguageManager.Instance.NormalizeLanguage(Application.systemLanguage)));

            soundState = (AudioManager.State)PlayerPrefs.GetInt("Game.SoundsEnabled", Convert.ToInt32(AudioManager.State.Playing));
            vibrationState = (AudioManager.State)PlayerPrefs.GetInt("Game.VibrationsEnabled", Convert.ToInt32(AudioManager.State.Playing));

            // Any stored nonzero value reads back as true.
            rated = Convert.ToBoolean(PlayerPrefs.GetInt("Game.Rated", Convert.ToInt32(false)));
            rateLevel = PlayerPrefs.GetInt("Game.RateLevel", 25);

            showTutorial = Convert.ToBoolean(PlayerPrefs.GetInt("Game.ShowTutorial", Convert.ToInt32(true)));
        }
    }
}
