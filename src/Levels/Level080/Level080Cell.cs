/*
 * Represents one cell of a pair-matching grid. Clicks are forwarded to the controller, and the
 * cell's collider state doubles as its activated flag.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine.EventSystems;

namespace Game.Levels.Level080 {

    public class Level080Cell : CacheBehaviour, IPointerClickHandler {
        public Level080Cell linkedCell;
        public Level080Controller controller;

        public bool Activated() {
            // A cell counts as activated while its collider is off. Highlight turns the collider
            // off at once, and Fade turns it back on only after the fade ends.
            return !_collider2D.enabled;
        }

        public void Highlight() {
            DOTween.Kill(_spriteRenderer);
            _collider2D.enabled = false;
            _spriteRenderer.DOFade(1f, 0.2f).SetEase(Ease.InElastic).OnComplete(() => {
                controller.Check();
            });
        }

        public void Fade() {
            DOTween.Kill(_spriteRenderer);
            _spriteRenderer.DOFade(0f, 0.2f).OnComplete(() => {
                _collider2D.enabled = true;
            });
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            controller.SelectCell(this);
        }
    }

}
