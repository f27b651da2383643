/*
 * A draggable holocron that snaps to one of three horizontal slots on release and changes its
 * symbol when the slot changes. On pointer up the drag target is tweened to the left limit, to a
 * fixed middle X of 0.05, or to the right limit. If the slot differs from the last release, the
 * sphere shrinks, the symbol is swapped, and the sphere grows back. Pressing again kills the
 * running tweens so the snap does not fight the drag.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level036 {
    public class Level036Holocron : DragBehaviour {
        public SpriteRenderer symbolRenderer;
        public Transform sphere;
        public Sprite[] symbols;

        /// <summary>
        /// Starts as Right, so a first release in the right slot plays no sound and keeps the
        /// symbol.
        /// </summary>
        private Position prevPosition = Position.Right;
        
        public override void OnPointerUpEvent() {
            switch (GetHorizontalPosition()) {
                case Position.Left:
                    dragTarget.DOLocalMoveX(horizontalLimits[0], .2f);
                    break;
                case Position.Middle:
                    dragTarget.DOLocalMoveX(0.05f, .2f);
                    break;
                case Position.Right:
                    dragTarget.DOLocalMoveX(horizontalLimits[1], .2f);
                    break;
            }

            // An unchanged slot only gets the snap above, with no sound and no symbol change.
            if (GetHorizontalPosition() != prevPosition) {
                AudioManager.Instance.PlaySound("Wind");
                
                // Slots map to sprites in reverse order: Left uses symbols[2], Middle symbols[1],
                // Right symbols[0]. The snap is issued again once the shrink ends.
                sphere.DOScale(Vector3.one * 0.6f, 0.2f).OnComplete(() => {
                    switch (GetHorizontalPosition()) {
                        case Position.Left:
                            dragTarget.DOLocalMoveX(horizontalLimits[0], .2f);
                            symbolRenderer.sprite = symbols[2];
                            break;
                        case Position.Middle:
                            dragTarget.DOLocalMoveX(0.05f, .2f);
                            symbolRenderer.sprite = symbols[1];
                            break;
                        case Position.Right:
                            dragTarget.DOLocalMoveX(horizontalLimits[1], .2f);
                            symbolRenderer.sprite = symbols[0];
                            break;
                    }
                    
                    sphere.DOScale(Vector3.one, 0.2f);
                });
                
                // Recorded right away rather than after the sphere tween, so the next release
                // compares against this slot.
                prevPosition = GetHorizontalPosition();
            }
        }

        public override void OnPointerDownEvent() {
            dragTarget.DOKill();
        }
    }
}
