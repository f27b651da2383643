/*
 * A draggable key that tells taps from drags. A tap opens the key-shaping minigame, while a drop
 * offers the key's position to every keyhole. Either way the key snaps back to where it started.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level106
{
    public class Level106Key : DragBehaviour
    {
        [SerializeField] Level106KeyMinigame _keyMinigame;
        [SerializeField] Level106Keyhole[] _holes;

        Vector3 _defaultPosition;

        bool _dragged;

        public override void Awake()
        {
            base.Awake();

            // Stores the local start position for the snap-back after every release.
            _defaultPosition = _transform.localPosition;
        }

        public override void OnDragEvent()
        {
            base.OnDragEvent();

            _dragged = true;
        }

        public override void OnPointerDownEvent()
        {
            base.OnPointerDownEvent();

            // Cleared on each press so only a drag in the current gesture counts.
            _dragged = false;
        }

        public override void OnPointerUpEvent()
        {
            base.OnPointerUpEvent();

            if (!_dragged)
            {
                _keyMinigame.Show();
            }
            else
            {
                for (var i = 0; i < _holes.Length; i++)
                {
                    // Each keyhole checks for itself whether the point lies inside it, so holes
                    // that do not contain the point ignore it.
                    _holes[i].Try2Unlock(_transform.position);
                }
            }

            _transform.localPosition = _defaultPosition;
        }
    }
}
