/*
 * Moves the object's local position along a cubic Bezier curve from srcPosition to destPosition,
 * shaped by the two tangent points. Move resets the timer and activates the motion; each Update
 * places the object for the current timer, then advances it.
 */
using UnityEngine;

namespace Game.Behaviours
{
    public class BezierMoveBehaviour : MonoBehaviour
    {
        public Vector2 srcPosition;
        public Vector2 destPosition;
        public Vector2 srcTangentPosition;
        public Vector2 destTangentPosition;

        private Transform _transform;
        private float _t;
        private float _timer;
        private float _duration;
        private bool _isActive;

        private void Awake()
        {
            _transform = transform;
        }

        public void Move(float duration)
        {
            _duration = duration;
            _timer = 0.0f;
            _isActive = true;
        }

        void Update()
        {
            if (_isActive)
            {
                // This is tested before positioning, so the frame that reaches the duration still
                // lands exactly on destPosition before motion stops.
                if (_timer == _duration)
                {
                    _isActive = false;
                }

                // A zero duration puts the object on the destination at once.
                _t = _duration > 0 ? 1 - (_duration - _timer) / _duration : 1;

                // These are Bernstein weights that sum to 1; at t = 0.25 they are about 0.42,
                // 0.42, 0.14 and 0.02.
                var b1 = Mathf.Pow(1 - _t, 3.0f);
                var b2 = 3.0f * Mathf.Pow(1 - _t, 2.0f) * _t;
                var b3 = 3.0f * (1 - _t) * Mathf.Pow(_t, 2.0f);
                var b4 = Mathf.Pow(_t, 3.0f);

                var x = (b1 * srcPosition.x +
                         b2 * srcTangentPosition.x +
                         b3 * destTangentPosition.x +
                         b4 * destPosition.x);

                var y = (b1 * srcPosition.y +
                         b2 * srcTangentPosition.y +
                         b3 * destTangentPosition.y +
                         b4 * destPosition.y);
                
                // Depth stays at -1 whatever the control points are.
                var z = -1.0f;
                
                var targetPosition = new Vector3(x, y, z);
                _transform.localPosition = targetPosition;

                // Clamping lets the equality test above fire: with duration 2 and timer 1.9, a 0.2
                // step gives 2.
                _timer = Mathf.Clamp(_timer + Time.deltaTime, 0.0f, _duration);
            }
        }
    }
}
