using System;
using System.Collections.Generic;
using Game.UI;
using Game.UI.Dialogs;
using Game.UI.Hog;
using Game.UI.Inventory;
using Game.UI.Tutorial;
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Keeps the screens and dialogs that register themselves, shows one screen at a time and the
    /// dialogs as a stack over the hover, and holds the UI parts other code reaches through it.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance;

        public UITutorialState[] tutorialStates;

        private Dictionary<UIScreen.Type, UIScreen> _screens;
        private Dictionary<UIDialog.Type, UIDialog> _dialogs;
        private List<UIDialog> _openDialogs;
        private UIScreen _currentScreen;
        private UITutorialState _currentTutorial;

        private UIInventory _inventory;
        private UIObjectsList _objectsList;
        private UINotifications _notifications;
        private UIGates _gates;
        private UIHover _hover;
        private UIPrivacyDialog _privacyDialog;

        /// <summary>
        /// Listens before the UI is spawned: screens register in their Awake.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            _screens = new Dictionary<UIScreen.Type, UIScreen>();
            _dialogs = new Dictionary<UIDialog.Type, UIDialog>();
            _openDialogs = new List<UIDialog>();
            EventsManager.Instance.AddListener<RegisterScreenEvent>(OnRegisterScreen);
            EventsManager.Instance.AddListener<RegisterDialogEvent>(OnRegisterDialog);
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnPickupEntity);
        }

        private void OnRegisterScreen(RegisterScreenEvent e)
        {
            _screens[e.screen.GetScreenType()] = e.screen;
        }

        /// <summary>
        /// Dialogs register on their first Update and are hidden at once.
        /// </summary>
        private void OnRegisterDialog(RegisterDialogEvent e)
        {
            _dialogs[e.dialog.type] = e.dialog;
            e.dialog.Hide(null, 0);
        }

        private void OnPickupEntity(PickupEntityEvent e)
        {
            _inventory.GetFreeCell().PushEntity(e.entity, e.silent);
        }

        public void ShowScreen(UIScreen.Type type)
        {
            foreach (UIScreen screen in _screens.Values)
            {
                if (screen.GetScreenType() != type)
                {
                    screen.Hide();
                }
            }
            _currentScreen = _screens[type];
            _currentScreen.Show();
        }

        /// <summary>
        /// The screen last shown; a dialog over it does not change it.
        /// </summary>
        public UIScreen GetCurrentScreen()
        {
            return _currentScreen;
        }

        /// <summary>
        /// Puts the dialog on top of the open ones, over the hover.
        /// </summary>
        public void ShowDialog(UIDialog.Type type, UIHover.HoverType hoverType = UIHover.HoverType.Black, float opacity = 0.7f, Action callback = null, float time = 0.3f, UIDialog.IDialogData data = null)
        {
            UIDialog dialog = _dialogs[type];
            _hover.Show(opacity, hoverType);
            _openDialogs.Add(dialog);
            dialog.Show(callback, time, data);
        }

        /// <summary>
        /// Takes the top dialog off the stack at once and hides it (instantly when not animated);
        /// the callback runs once it is hidden. The hover goes when no dialog is left.
        /// </summary>
        public void HideDialog(Action callback = null, bool animated = true)
        {
            if (_openDialogs.Count == 0)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            UIDialog dialog = _openDialogs[_openDialogs.Count - 1];
            _openDialogs.RemoveAt(_openDialogs.Count - 1);
            if (_openDialogs.Count == 0)
            {
                _hover.Hide();
            }
            dialog.Hide(callback, animated ? 0.3f : 0f);
        }

        public void HideAllDialogs()
        {
            while (_openDialogs.Count > 0)
            {
                HideDialog();
            }
        }

        public List<UIDialog> GetOpenDialogs()
        {
            return _openDialogs;
        }

        /// <summary>
        /// Shows the named state, made from its prefab on first use, only while the tutorial is on.
        /// </summary>
        public void ShowTutorial(string stateName)
        {
            if (!GameManager.Instance.GetPreferencesData().showTutorial)
            {
                return;
            }
            UITutorialState state = Array.Find(tutorialStates, s => s.name == stateName);
            if (state.state == null)
            {
                state.state = Instantiate(state.prefab, (FindObjectOfType(typeof(Canvas)) as Canvas).transform, false);
                state.canvasGroupComponent = state.state.GetComponent<CanvasGroup>();
            }
            if (_currentTutorial != null && _currentTutorial != state)
            {
                _currentTutorial.Hide();
            }
            _currentTutorial = state;
            state.Show();
        }

        public void CompleteTutorialState()
        {
            if (_currentTutorial != null)
            {
                _currentTutorial.Hide();
                _currentTutorial = null;
            }
        }

        public UIInventory GetInventoryController()
        {
            return _inventory;
        }

        public void SetInventoryController(UIInventory inventory)
        {
            _inventory = inventory;
        }

        public UIObjectsList GetObjectsListController()
        {
            return _objectsList;
        }

        public void SetObjectsListController(UIObjectsList objectsList)
        {
            _objectsList = objectsList;
        }

        public UINotifications GetNotificationsController()
        {
            return _notifications;
        }

        public void SetNotificationsController(UINotifications notifications)
        {
            _notifications = notifications;
        }

        public UIGates GetGates()
        {
            return _gates;
        }

        public void SetGates(UIGates gates)
        {
            _gates = gates;
        }

        public void SetHover(UIHover hover)
        {
            _hover = hover;
        }

        public UIPrivacyDialog GetPrivacyDialogController()
        {
            return _privacyDialog;
        }

        public void SetPrivacyDialogController(UIPrivacyDialog privacyDialog)
        {
            _privacyDialog = privacyDialog;
        }
    }
}
