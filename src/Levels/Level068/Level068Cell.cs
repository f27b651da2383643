/*
 * One square of a board where the horse moves in L shapes like a chess knight. Clicks go to the
 * minigame while it is enabled. The minigame moves the cell between three looks: hidden,
 * highlighted as a legal move, and activated with the horse on it.
 */
using Game.Behaviours;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Game.Levels.Level068 {
    public class Level068Cell : CacheBehaviour, IPointerClickHandler {
        /// <summary>
        /// Board index, row times 5 plus column; the minigame uses it to find neighbours.
        /// </summary>
        public int id;
        public Level068Minigame controller;

        private bool _activated = false;
        private bool _highlighted = false;

        public bool Activated() {
            return _activated;
        }

        public bool Highlighted() {
            return _highlighted;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            if(controller.enabled) {
                controller.SelectCell(this);
            }
        }

        public void Fade() {
            // Each change kills any running tweens on the sprite first, so an earlier fade can't
            // finish over a later one.
            _spriteRenderer.DOKill();
            _spriteRenderer.DOFade(0, 0.1f);
            // Leaves _activated as it is, so a visited square stays counted.
            _highlighted = false;
        }

        public void Highlight() {
            _spriteRenderer.DOKill();
            _spriteRenderer.sprite = controller.availableSprite;
            _spriteRenderer.DOFade(1, 0.1f);
            _highlighted = true;
        }

        public void Reset(System.Action callback) {
            _spriteRenderer.DOKill();
            _spriteRenderer.DOFade(0, 0.1f).OnComplete(() => {
                if(callback != null) {
                    callback();
                }
            });
            _highlighted = false;
            // The flags are cleared at once while the fade-out runs; only the callback waits for
            // the fade.
            _activated = false;
        }

        public void Activate(System.Action callback) {
            _spriteRenderer.DOKill();
            _activated = true;
            controller.horseFigureTransform.gameObject.SetActive(true);
            // Moves the single horse figure under this cell and sets it 0.2 units back on z.
            controller.horseFigureTransform.SetParent(_transform);
            controller.horseFigureTransform.localPosition = Vector3.back * 0.2f;
            _spriteRenderer.sprite = controller.activeSprite;
            _spriteRenderer.DOFade(1, 0.1f).OnComplete(() => {
                if(callback != null) {
                    callback();
                }
            });
        }
    }
}
