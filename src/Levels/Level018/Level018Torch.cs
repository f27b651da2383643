/*
 * A torch that flips over and lifts the shield if it is released after turning at least 45 degrees
 * one way; otherwise it swings back upright.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level018
{
    public class Level018Torch : RotateBehaviour
    {
        public Transform shieldTransform;

        public override void OnPointerDownEvent()
        {
            DOTween.Kill(_transform);
        }

        public override void OnPointerUpEvent()
        {
            // Only negative angles count: -50 passes, while +50 fails and returns the torch to
            // zero over 1 s.
            if (GetNormalizedAngle() <= -45f)
            {
                AudioManager.Instance.PlaySound("Snap");
                AudioManager.Instance.PlaySound("Creak");
                  
                enabled = false;
                
                shieldTransform.DOLocalMoveY(2f, 1f).SetEase(Ease.InExpo);

                _transform.DOLocalRotate(new Vector3(0f, 0f, 180f), 0.5f);
            }
            else
            {
                _transform.DOLocalRotate(Vector3.zero, 1f);
            }
        }

        public override void OnRotateEvent()
        {
        }
    }
}
