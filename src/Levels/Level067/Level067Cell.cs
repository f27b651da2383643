/*
 * One node of an arithmetic path puzzle; its value is a number or the sign +, - or =. Clicking a
 * cell that is ready and unused marks it used, readies its unused linked cells and hands it to the
 * minigame. The minigame's Reset clears every cell.
 */
using Game.Behaviours;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace Game.Levels.Level067 {
    public class Level067Cell : CacheBehaviour, IPointerClickHandler {
        public Level067Cell[] linkedCells;
        public string value;
        public Level067Minigame controller;
        private bool _used = false;
        private bool _ready = false;

        public bool IsUsed() {
            return _used;
        }

        /// <summary>
        /// In the editor only, draws a line to each linked cell while this cell is selected.
        /// </summary>
        void OnDrawGizmosSelected() {
            for(int i = 0; i < linkedCells.Length; i++) {
                Gizmos.DrawLine(transform.position, linkedCells[i].transform.position);
            }
        }

        public void ReadyToInput() {
            _spriteRenderer.DOKill();
            _ready = true;
            _spriteRenderer.sprite = controller.availableSprite;
            _spriteRenderer.DOFade(1, 0.1f);
        }

        public void Reset() {
            _spriteRenderer.DOKill();
            _ready = false;
            _used = false;
            _spriteRenderer.DOFade(0, 0.1f);
        }

        /// <summary>
        /// Called on the previous cell after the new cell has readied its own links, so a neighbour
        /// shared by both cells is reset as well.
        /// </summary>
        public void HideLinks() {
            for(int i = 0; i < linkedCells.Length; i++) {
                if(!linkedCells[i].IsUsed()) {
                    linkedCells[i].Reset();
                }
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            if(_ready && !_used) {
                _used = true;
                _ready = false;
                _spriteRenderer.sprite = controller.usedSprite;
                // Counts the neighbours still free; with none left the path is stuck and the
                // puzzle restarts.
                int targetsLeft = 0;
                for(int i = 0; i < linkedCells.Length; i++) {
                    if(!linkedCells[i].IsUsed()) {
                        linkedCells[i].ReadyToInput();
                        targetsLeft++;
                    }
                }
                controller.EnterValue(this);
                // EnterValue disables the minigame on a correct answer, so this reset only happens
                // while play goes on.
                if(controller.enabled && targetsLeft == 0) {
                    controller.Reset();
                }
            }
        }
    }
}
