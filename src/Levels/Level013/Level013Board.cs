/*
 * On release, the board locks into its target spot if its position along the drag axis matches the
 * required one; otherwise nothing happens here.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level013
{
    public class Level013Board : DragBehaviour
    {
        public float targetX;
        public float targetY;
        public Collider2D parentCollider;

        public Position requiredPosition;

        public override void OnPointerUpEvent()
        {
            // && binds tighter than ||, so a horizontal board is tested only on its horizontal
            // position and a vertical board only on its vertical one.
            if (dragDirection == Direction.Horizontal && GetHorizontalPosition() == requiredPosition
                || dragDirection == Direction.Vertical && GetVerticalPosition() == requiredPosition)
            {
                _collider2D.enabled = false;
                parentCollider.enabled = false;

                dragTarget.DOLocalMoveX(targetX, 0.3f);
                dragTarget.DOLocalMoveY(targetY, 0.3f);                               
            }
        }
    }
}
