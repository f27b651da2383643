/*
 * One cell of a path puzzle. It knows its neighbours by direction and passes clicks to the
 * controller while the controller is enabled. It fades in when activated and fades out when
 * deactivated.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Game.Levels.Level065 {
    public class Level065Cell : CacheBehaviour, IPointerClickHandler {
        public Link[] links;
        public Level065Controller controller;
        /// <summary>
        /// Becomes true only when the 0.05 second fade-in ends, not when Activate is called.
        /// </summary>
        private bool _activated = false;

        public enum Direction {
            Left, Top, Right, Bottom
        }

        [System.Serializable]
        public class Link {
            public Direction direction;
            public Level065Cell cell;
        }

        /// <summary>
        /// Returns the cell of the first link with that direction, or null when there is no link on
        /// that side.
        /// </summary>
        public Level065Cell GetLinkedCell(Direction direction) {
            for(int i = 0; i < links.Length; i++) {
                if(links[i].direction == direction) {
                    return links[i].cell;
                }
            }
            return null;
        }

        public bool Activated() {
            return _activated;
        }

        /// <summary>
        /// The optional callback also runs only after the fade-in, once the cell counts as
        /// activated.
        /// </summary>
        public void Activate(System.Action callback = null) {
            _spriteRenderer.DOFade(1, 0.05f).OnComplete(() => {
                _activated = true;
                if(callback != null) {
                    callback();
                }
            });
        }

        public void Deactivate() {
            // Cleared at once, unlike Activate, which waits for its fade.
            _activated = false;
            _spriteRenderer.DOFade(0, 0.1f);
        }

        public void OnPointerClick(PointerEventData eventData) {
            if(controller.enabled) {
                controller.ActivateCell(this);
            }
        }
    }
}
