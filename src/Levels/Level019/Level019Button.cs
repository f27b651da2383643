/*
 * A button that cycles its sprite on each click and reports the shown sprite to the controller,
 * which compares sprites directly.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level019
{
    public class Level019Button : CacheBehaviour, IPointerClickHandler
    {
        public Sprite[] states;
        public SpriteRenderer activeBorder;
        public Level019Controller controller;

        private int _currentIndex;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // The index starts at 0 whatever sprite the renderer shows at load, so the first click
            // shows states[1], and the index wraps to 0 after the last sprite.
            _currentIndex++;
            if (_currentIndex >= states.Length)
            {
                _currentIndex = 0;
            }

            _spriteRenderer.sprite = states[_currentIndex];
            AudioManager.Instance.PlaySound("Tap");
            controller.CheckCombination();
        }

        public Sprite GetState()
        {
            return _spriteRenderer.sprite;
        }

        public void TurnOff()
        {
            _collider2D.enabled = false;
            activeBorder.gameObject.SetActive(true);
            activeBorder.DOFade(1f, 1f);
        }
    }
}
