/*
 * A chain that springs back after being dragged. When released at the bottom, it raises the hover
 * object and enables the key's collider.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level018
{
    public class Level018Chain : DragBehaviour
    {
        public Transform hoverTransform;

        private float _defaultVerticalPosition;
        public Collider2D keyCollider;

        public override void Start()
        {
            base.Start();
            // The starting local height is where every release returns the chain.
            _defaultVerticalPosition = _transform.localPosition.y;
        }

        public override void OnPointerUpEvent()
        {
            if (GetVerticalPosition().Equals(Position.Bottom))
            {
                enabled = false;
                keyCollider.enabled = true;
                hoverTransform.DOLocalMoveY(hoverTransform.localPosition.y + 3f, 2f);
                AudioManager.Instance.PlaySound("Gears");
            }

            // Runs on every release, success included, so the chain always bounces back to its
            // start over 1 s.
            _transform.DOLocalMoveY(_defaultVerticalPosition, 1f).SetEase(Ease.OutElastic);
        }

        public override void OnPointerDownEvent()
        {
            DOTween.Kill(_transform);
        }

        public override void OnDragEvent()
        {
        }
    }
}
