using System;
using System.Collections;
using System.Collections.Generic;
using Game.Data;
using Game.Levels;
using Game.UI;
using Game.UI.Dialogs;
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Holds the levels and preferences and runs the game's flow: boot, loading levels through the
    /// gates, completing, skipping, restarting and leaving them.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        /// <summary>
        /// levels[i] has id i + 1 and is loaded from Resources at its path.
        /// </summary>
        public List<LevelData> levels;
        public int maxLevelId;

        private PreferencesData _preferences;
        private LevelController _level;
        private bool _levelCompleted;
        private PrivacySync _privacySync;

        /// <summary>
        /// Preferences and levels are loaded before the UI is spawned, since the UI reads them on
        /// wake.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            _preferences = new PreferencesData();
            _preferences.Load();
            levels.ForEach(level => level.Load());
            _privacySync = gameObject.AddComponent<PrivacySync>();
            EventsManager.Instance.AddListener<LoadingCompleteEvent>(OnLoadingComplete);
            EventsManager.Instance.AddListener<LoadLevelEvent>(e => { UIManager.Instance.HideAllDialogs(); LoadLevel(e.level); });
            EventsManager.Instance.AddListener<CompleteLevelEvent>(OnCompleteLevel);
            EventsManager.Instance.AddListener<SkipLevelEvent>(e => { UIManager.Instance.HideAllDialogs(); PlayLevel(GetNextLevel()); });
            EventsManager.Instance.AddListener<RestartLevelEvent>(e => { UIManager.Instance.HideAllDialogs(); LoadLevel(_level.GetLevelData()); });
            EventsManager.Instance.AddListener<LeaveLevelEvent>(e => LoadLevel(null));
        }

        /// <summary>
        /// The menu shows behind the closed gates; the privacy check waits a frame, until the
        /// dialogs have registered.
        /// </summary>
        private void OnLoadingComplete(LoadingCompleteEvent e)
        {
            UIManager.Instance.ShowScreen(UIScreen.Type.Menu);
            UIManager.Instance.GetGates().Close();
            StartCoroutine(RequestUserAgreement());
        }

        private IEnumerator RequestUserAgreement()
        {
            yield return null;
            _privacySync.OnResponse(OnPrivacyResponse);
            _privacySync.Check();
            UIManager.Instance.GetPrivacyDialogController().RequestUserAgreement(() => UIManager.Instance.GetGates().Unlock());
        }

        /// <summary>
        /// A newer policy is shown once at the next agreement request.
        /// </summary>
        private void OnPrivacyResponse(PrivacySync.ResponseCode code)
        {
            if (code == PrivacySync.ResponseCode.PrivacyUpdated)
            {
                PlayerPrefs.SetInt(UIPrivacyDialog.PREFERENCES_UPDATED_KEY, 1);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Behind closed gates: empties the inventory, replaces the current level by the given one
        /// (or by the menu when null) and unlocks the gates, which open on a tap.
        /// </summary>
        private void LoadLevel(LevelData level)
        {
            UIManager.Instance.GetGates().Close(() =>
            {
                UIManager.Instance.GetInventoryController().Cleanup();
                UIManager.Instance.CompleteTutorialState();
                if (_level != null)
                {
                    Destroy(_level.gameObject);
                    _level = null;
                }
                if (level != null)
                {
                    _level = Instantiate(Resources.Load<GameObject>(level.path)).GetComponent<LevelController>();
                    _level.SetLevelData(level);
                    _levelCompleted = false;
                }
                UIManager.Instance.ShowScreen(level != null ? UIScreen.Type.Game : UIScreen.Type.Menu);
                UIManager.Instance.GetGates().Unlock();
            });
        }

        /// <summary>
        /// Opens and loads the level, or shows the LastLevel dialog when there is none.
        /// </summary>
        private void PlayLevel(LevelData level)
        {
            if (level == null)
            {
                UIManager.Instance.ShowDialog(UIDialog.Type.LastLevel);
                return;
            }
            level.Open();
            LoadLevel(level);
        }

        private LevelData GetNextLevel()
        {
            int id = _level.GetLevelData().id;
            return id < maxLevelId ? levels[id] : null;
        }

        /// <summary>
        /// The exit was tapped: the Rate dialog when it is due (the exit then stays usable), else
        /// the next level.
        /// </summary>
        private void OnCompleteLevel(CompleteLevelEvent e)
        {
            if (!_preferences.rated && _level.GetLevelData().id >= _preferences.rateLevel)
            {
                UIManager.Instance.ShowDialog(UIDialog.Type.Rate);
                _level.corridor.Enable();
                return;
            }
            PlayLevel(GetNextLevel());
        }

        /// <summary>
        /// Completes the current level, opens the next, enables the exit, then runs the callback.
        /// A repeated call changes nothing more.
        /// </summary>
        public void CompleteLevel(Action callback = null)
        {
            if (!_levelCompleted)
            {
                _levelCompleted = true;
                _level.GetLevelData().Complete();
                if (GetNextLevel() != null)
                {
                    GetNextLevel().Open();
                }
                _level.corridor.Enable();
            }
            if (callback != null)
            {
                callback();
            }
        }

        public PreferencesData GetPreferencesData()
        {
            return _preferences;
        }

        /// <summary>
        /// Applies saved preference changes: a tutorial switched off is hidden.
        /// </summary>
        public void ApplyDataChanges()
        {
            if (!_preferences.showTutorial)
            {
                UIManager.Instance.CompleteTutorialState();
            }
        }

        public void ContinuePlaying()
        {
            PlayLevel(GetLevelToPlay());
        }

        /// <summary>
        /// The highest opened level that is not completed, or null when there is none.
        /// </summary>
        public LevelData GetLevelToPlay()
        {
            for (int i = maxLevelId - 1; i >= 0; i--)
            {
                if (levels[i].state == LevelData.State.Opened)
                {
                    return levels[i];
                }
            }
            return null;
        }

        public int GetCompletedLevelsCount()
        {
            return levels.FindAll(level => level.id <= maxLevelId && level.state == LevelData.State.Completed).Count;
        }

        public int GetLevelsTotal()
        {
            return maxLevelId;
        }

        public LevelController GetCurrentLevelController()
        {
            return _level;
        }
    }
}
