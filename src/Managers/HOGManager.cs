using System;
using Game.Data;
using Game.HOG;
using Game.UI;
using Game.UI.Screens;
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Runs the hidden-object locations: their saved scores, the stars those scores earn, loading a
    /// location into the Hog screen, pausing it and leaving it.
    /// </summary>
    public class HOGManager : MonoBehaviour
    {
        public static HOGManager Instance;

        public HOGLocationData[] locations;
        /// <summary>
        /// Ascending scores at which a location earns each of its stars.
        /// </summary>
        public int[] starScores;
        public HogCross crossPrefab;
        /// <summary>
        /// Objects to find in a round, by the stars the location has (0 to 4).
        /// </summary>
        public int[] objectsCountTable;

        private HOGController _controller;
        private bool _locked;

        private void Awake()
        {
            Instance = this;
            foreach (HOGLocationData location in locations)
            {
                location.Load();
            }
            EventsManager.Instance.AddListener<LeaveHOGLocationEvent>(OnLeaveLocation);
        }

        public int GetStarsCount(int score)
        {
            return Array.FindAll(starScores, s => s <= score).Length;
        }

        /// <summary>
        /// The score of the next star, or 0 when every star is earned.
        /// </summary>
        public int GetStarScore(int score)
        {
            int stars = GetStarsCount(score);
            return stars < starScores.Length ? starScores[stars] : 0;
        }

        /// <summary>
        /// Points still needed for the next star, or 0 when every star is earned.
        /// </summary>
        public int GetStarRemainScore(int score)
        {
            return GetStarScore(score) > 0 ? GetStarScore(score) - score : 0;
        }

        /// <summary>
        /// The star bar's fill: one equal part per star, filled in proportion between thresholds.
        /// </summary>
        public float CalculateStarsFill(int score)
        {
            int stars = GetStarsCount(score);
            if (stars >= starScores.Length)
            {
                return 1f;
            }
            int previous = stars > 0 ? starScores[stars - 1] : 0;
            return (stars + (float)(score - previous) / (starScores[stars] - previous)) / starScores.Length;
        }

        public int GetCollectedStarsCount()
        {
            int stars = 0;
            foreach (HOGLocationData location in locations)
            {
                stars += GetStarsCount(location.score);
            }
            return stars;
        }

        public int GetTotalStars()
        {
            return starScores.Length * locations.Length;
        }

        public HOGLocationData GetDataByType(HOGLocationData.LocationType type)
        {
            return Array.Find(locations, l => l.type == type);
        }

        /// <summary>
        /// Closes the open dialog, shows the Hog screen and starts the location paused behind the
        /// get-ready countdown, whose end continues it.
        /// </summary>
        public void LoadLocation(HOGLocationData.LocationType type)
        {
            UIManager.Instance.HideDialog();
            UIManager.Instance.ShowScreen(UIScreen.Type.Hog);
            HOGLocationData data = GetDataByType(type);
            _controller = Instantiate(Resources.Load<GameObject>(data.path)).GetComponent<HOGController>();
            _controller.Initialize(data);
            _controller.Pause();
            _locked = false;
            (UIManager.Instance.GetCurrentScreen() as UIHogScreen).ShowMessage(LanguageManager.Instance.GetValue("HOGMessageGetReady"), 3f, null);
        }

        public void ReplayCurrentLocation()
        {
            HOGLocationData.LocationType type = _controller.GetData().type;
            UnloadLocation();
            LoadLocation(type);
        }

        private void UnloadLocation()
        {
            UIManager.Instance.GetObjectsListController().UnlinkAll();
            Destroy(_controller.gameObject);
            _controller = null;
        }

        private void OnLeaveLocation(LeaveHOGLocationEvent e)
        {
            UnloadLocation();
            UIManager.Instance.ShowScreen(UIScreen.Type.Menu);
        }

        public void Pause()
        {
            _locked = true;
            _controller.Pause();
        }

        public void Continue()
        {
            _locked = false;
            _controller.Continue();
        }

        public bool Locked()
        {
            return _locked;
        }

        public void ShowHint(Vector3 fromPosition)
        {
            _controller.OnShowHint(fromPosition);
        }
    }
}
