/*
 * A sequence button that forwards clicks to the controller and shows as lit or unlit. Its collider
 * is off while lit and on while unlit.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level022
{
    public class Level021Button : MonoBehaviour, IPointerClickHandler
    {
        public Color colorOn;
        public Color colorOff;
        public Level021Controller controller;

        private SpriteRenderer _renderer2d;
        private Collider2D _collider2d;

        private void Awake()
        {
            _renderer2d = GetComponent<SpriteRenderer>();
            _collider2d = GetComponent<Collider2D>();
        }

        public void TurnOn()
        {
            _renderer2d.color = colorOn;
            // Turning the collider off keeps a lit button from being pressed again until the
            // sequence resets.
            _collider2d.enabled = false;
        }
        
        public void TurnOff()
        {
            _renderer2d.color = colorOff;
            _collider2d.enabled = true;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            controller.EnterButton(this);
        }
    }
}
