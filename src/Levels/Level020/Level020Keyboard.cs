/*
 * Opens the on-screen keyboard when clicked and completes the level when the keyboard reports
 * success. While the keyboard is open the click collider stays off, and a hide event turns it back
 * on.
 */
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level020
{
    public class Level020Keyboard : CacheBehaviour, IPointerClickHandler
    {
        public KeyboardController keyboard;
        public Collider2D telescopeCollider;

        public override void Start()
        {
            base.Start();
            // The scene's KeyboardController replaces whatever was assigned in the inspector.
            keyboard = (KeyboardController) FindObjectOfType(typeof(KeyboardController));
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            keyboard.Show();

            _collider2D.enabled = false;
        }

        public override void OnEnable()
        {
            // These checks skip subscribing and unsubscribing when no manager instance exists.
            if (EventsManager.Instance)
            {
                EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        public override void OnDisable()
        {
            if (EventsManager.Instance)
            {
                EventsManager.Instance.RemoveListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.RemoveListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        private void OnKeyboardHide(KeyboardHideEvent eventData)
        {
            _collider2D.enabled = true;
        }

        private void OnKeyboardSuccess(KeyboardSuccessEvent eventData)
        {
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
            // Disabling the component runs OnDisable, which removes both listeners, so later hide
            // events no longer re-enable the collider.
            enabled = false;
            telescopeCollider.enabled = false;
        }
    }
}
