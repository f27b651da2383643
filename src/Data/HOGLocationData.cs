/*
 * Holds one location's path, type and score, and stores the score in PlayerPrefs under a key built
 * from the type name. For example, England uses the key "HOGLocationEngland.Score". Load falls
 * back to 0 when nothing is stored.
 */
using UnityEngine;
using System;

namespace Game.Data
{
    [Serializable]
    public class HOGLocationData
    {
        public enum LocationType
        {
            Maya,
            England,
            DaVinci,
            Steampunk
        }

        public string path;
        public LocationType type;
        public int score;
        
        public void Save()
        {
            PlayerPrefs.SetInt(string.Format("HOGLocation{0}.Score", type.ToString()), score);
        }
        public void Load()
        {
            score = PlayerPrefs.GetInt(string.Format("HOGLocation{0}.Score", type.ToString()), 0);
        }
        /// <summary>
        /// Changes only the value in memory, so Save must follow for the new score to persist.
        /// </summary>
        public void IncreaseScore(int deltaScore)
        {
            score += deltaScore;
        }
    }
}
