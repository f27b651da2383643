/*
 * Sword that is dragged upward to pull it from the shield. Its x position follows its height, and
 * releasing it at the top hands control to the shield.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level058
{
    public class Level058Sword : DragBehaviour
    {
        public float fromX;
        public float toX;
        public Vector3 targetPosition;
        public Level058Shield shieldController;

        public override void OnDragEvent()
        {
            // Maps the height to a fraction of the vertical limits and slides x from fromX toward
            // toX. For example, limits 0 to 2 and a height of 0.5 give t = 0.25. Mathf.Lerp clamps
            // t to the range 0 to 1.
            float len = verticalLimits.y - verticalLimits.x;
            float t = (_transform.localPosition.y - verticalLimits.x) / len;
            _transform.localPosition = new Vector3(Mathf.Lerp(fromX, toX, t), _transform.localPosition.y, _transform.localPosition.z);
        }

        public override void OnPointerUpEvent()
        {
            if (GetVerticalPosition().Equals(Position.Top))
            {
                // Disabling itself before RemoveSword lets the shield see that this sword is gone.
                enabled = false;
                _collider2D.enabled = false;
                shieldController.RemoveSword();

                _transform.DOLocalMove(targetPosition, 1f).OnComplete(delegate
                {
                    gameObject.SetActive(false);
                });
            }
        }
    }
}
