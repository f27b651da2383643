/*
 * A tile that completes the level when clicked. A click disables its collider, plays a sound and
 * shows the pressed sprite; then a coroutine waits half a second before playing the door sound and
 * calling CompleteLevel.
 */
using System.Collections;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level038 {
    public class Level038Tile : MonoBehaviour, IPointerClickHandler {
        private Collider2D _collider;
        private SpriteRenderer _renderer;

        public Sprite downSprite;
        
        void Start() {
            _collider = GetComponent<Collider2D>();
            _renderer = GetComponent<SpriteRenderer>();
        }

        public void OnPointerClick(PointerEventData eventData) {
            // Disabled first, so a second click cannot start a second completion.
            _collider.enabled = false;
            AudioManager.Instance.PlaySound("Button");
            _renderer.sprite  = downSprite;

            StartCoroutine(CompleteLevel());
        }

        private IEnumerator CompleteLevel() {
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
