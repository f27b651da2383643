/*
 * Envelope flap that turns around its vertical axis as it is dragged sideways. Past 60 degrees it
 * finishes the flip and reveals the letter.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level062
{
    public class Level062Letter : DragBehaviour
    {
        public Transform letterTransform;

        public override void OnPointerUpEvent()
        {
            // Releasing before the threshold snaps the flap back and recentres the drag handle.
            _transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            dragTarget.localPosition = Vector3.zero;
        }

        public override void OnDragEvent()
        {
            // Each unit of handle x is 90 degrees: x = 0.5 gives 45°, and the flip triggers from
            // about 0.67 in either direction.
            float angle = dragTarget.localPosition.x * 90f;
            _transform.localRotation = Quaternion.Euler(0f, angle, 0f);
            if (Mathf.Abs(angle) >= 60f)
            {
                enabled = false;
                AudioManager.Instance.PlaySound("Combine");
                // Completes the flip to +90 or −90 according to the drag side, then swaps in the
                // letter and tweens it back upright.
                _transform.DOLocalRotate(new Vector3(0f, 90f * Mathf.Sign(dragTarget.localPosition.x), 0f), 0.3f).OnComplete(delegate
                {
                    gameObject.SetActive(false);
                    letterTransform.gameObject.SetActive(true);
                    letterTransform.DOLocalRotate(Vector3.zero, 0.5f);
                });
            }
        }
    }
}
