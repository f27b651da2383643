/*
 * Clicking this object opens the scene's on-screen keyboard and disables its own collider until
 * the keyboard reports back. A KeyboardHideEvent makes it clickable again. A KeyboardSuccessEvent
 * completes the level, uses the lens entity and disables this component; through OnDisable,
 * disabling also removes both listeners.
 */
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level042 {
    public class Level042Keyboard : CacheBehaviour, IPointerClickHandler {
        public KeyboardController keyboard;
        public Entity lensEntity;
        public override void Start() {
            base.Start();
            // Overwrites any keyboard set in the inspector with the first KeyboardController found
            // in the scene.
            keyboard    = (KeyboardController) FindObjectOfType(typeof(KeyboardController));
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            keyboard.Show();
            // Off while the keyboard is open, so repeated clicks cannot call Show again.
            _collider2D.enabled = false;
        }

        public override void OnEnable() {
            EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
            EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
        }

        public override void OnDisable() {
            if (EventsManager.Instance) {
                EventsManager.Instance.RemoveListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.RemoveListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        private void OnKeyboardHide(KeyboardHideEvent eventData) {
            // Closing the keyboard without success lets the player click to try again.
            _collider2D.enabled = true;
        }
        
        private void OnKeyboardSuccess(KeyboardSuccessEvent eventData) {
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
            lensEntity.Use(true);
            // Disabling runs OnDisable, so later keyboard events are no longer handled here.
            enabled             = false;
        }
    }
}
