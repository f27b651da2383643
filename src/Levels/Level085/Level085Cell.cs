/*
 * Cycles a cell through the controller's sprite set on each click and reports whether its current
 * sprite index matches the required one. The controller uses FadeInOut for a blink and Disable to
 * stop clicks once the puzzle is solved.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level085 {

    public class Level085Cell : CacheBehaviour, IPointerClickHandler {
        public Level085Controller controller;
        public int requiredID;

        private int _currentID;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            AudioManager.Instance.PlaySound("Tap");
            // Mathf.Repeat wraps the index, so with 4 sprites, index 3 goes back to 0.
            _currentID = (int) Mathf.Repeat(_currentID + 1, controller.cellSprites.Length);
            _spriteRenderer.sprite = controller.cellSprites[_currentID];
            controller.Check();
        }

        public bool Valid() {
            return _currentID == requiredID;
        }

        public void FadeInOut(float delay, bool playSound) {
            // Each blink fades out over 0.25 seconds after the delay, then fades back in over 0.25
            // seconds.
            var fadeSequence = DOTween.Sequence();
            fadeSequence.Append(
                _spriteRenderer.DOFade(0f, 0.25f).SetDelay(delay).OnStart(() => {
                    if (playSound) {
                        AudioManager.Instance.PlaySound("Click");
                    }
                })
            );
            fadeSequence.Append(_spriteRenderer.DOFade(1f, 0.25f));
        }

        public void Disable() {
            _collider2D.enabled = false;
        }
    }

}
