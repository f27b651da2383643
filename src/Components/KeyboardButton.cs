/*
 * One key of an on-screen keyboard: the key "x" hides the keyboard at once, "c" deletes the last
 * character, and any other string is typed. A sound plays only when the controller accepts the
 * key. Each sound uses a pitch chosen once per button between 0.8 and 1.1.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Components
{
    public class KeyboardButton : MonoBehaviour, IPointerClickHandler
    {
        public KeyboardController controller;
        public string chr;

        private float _pitch;

        private void Awake()
        {
            _pitch = Random.Range(0.8f, 1.1f);
        }
        
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (chr.Equals("x"))
            {
                controller.Hide(0f, null);
            }
            else if (chr.Equals("c"))
            {
                if (controller.RemoveChar())
                {
                    AudioManager.Instance.PlaySound("KeyboardRemove", 1f, _pitch);
                }
            }
            else
            {
                if (controller.EnterChar(chr))
                {
                    AudioManager.Instance.PlaySound("KeyboardButton", 1f, _pitch);
                }
            }
        }
    }
}
