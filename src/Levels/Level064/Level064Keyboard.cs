/*
 * Opens the shared keyboard on a click and adds a light to the safe when the keyboard reports
 * success. The collider is off while the keyboard is open and back on when it hides. The listeners
 * are added in OnEnable and removed in OnDisable.
 */
using Game.Levels.Level001;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;
using DG.Tweening;
using Game.Components;

namespace Game.Levels.Level064 {
    public class Level064Keyboard : CacheBehaviour, IPointerClickHandler {
        public KeyboardController keyboard;
        public Level064Safe safe;

        public override void Start() {
            base.Start();
            // Replaces any value set in the inspector with the first KeyboardController found in
            // the scene.
            keyboard = (KeyboardController)FindObjectOfType(typeof(KeyboardController));
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            keyboard.Show();
            _collider2D.enabled = false;
        }

        public override void OnEnable() {
            // If the manager doesn't exist at this moment, no listener is added, and this class
            // adds none later.
            if(EventsManager.Instance) {
                EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        public override void OnDisable() {
            if(EventsManager.Instance) {
                EventsManager.Instance.RemoveListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.RemoveListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        private void OnKeyboardHide(KeyboardHideEvent eventData) {
            _collider2D.enabled = true;
        }

        private void OnKeyboardSuccess(KeyboardSuccessEvent eventData) {
            // Setting enabled to false runs OnDisable, which removes both keyboard listeners, so
            // success counts once.
            enabled = false;
            safe.ActivateLight();
            _collider2D.enabled = false;
        }
    }
}
