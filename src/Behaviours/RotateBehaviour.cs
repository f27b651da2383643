/*
 * Rotates the object about its z axis as the pointer is dragged around it. Pointer down stores the
 * current rotation and the pointer's angle around the object. Each drag sets the rotation to that
 * start plus how far the pointer's angle has turned, and can clamp it to a range around a zero
 * angle. A step that goes against the allowed direction, or one of 60 degrees or more, is dropped.
 * The rotate sound's speed follows each applied step and is reset on pointer up or disable. Update
 * plays a tick sound each time the rotation has turned more than 20 degrees since the last tick.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Behaviours
{
    /// <summary>
    /// The 2D collider is the surface that pointer events hit on this object.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public abstract class RotateBehaviour : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public enum Direction
        {
            Any,
            Clockwise,
            Counterclockwise
        }
        
        public Direction direction = Direction.Any;
        
        /// <summary>
        /// When set, limitMin and limitMax are degrees relative to limitZeroAngle, in the range
        /// -180 to 180 that ClampRotation works in.
        /// </summary>
        public bool limitRotation;
        public float limitMin,
            limitMax,
            limitZeroAngle;
        
        private Camera _camera;
        private float _startAngle;
        private float _pointerDownAngle;
        private float _pointerDragAngle;

        private float _previousAngle;
        /// <summary>
        /// Rotation at the last tick sound; it is reset on Start and on pointer down so that ticks
        /// count from there.
        /// </summary>
        private float _lastTickAngle = 0f;
        
        public string onRotateSound;
        public string onTickSound;
        public bool playTickSound;

        private AudioManager.SoundController _rotateSoundController;
        
        public override void Start ()
        {
            base.Start ();
            _camera = Camera.main;

            if (onRotateSound != null && onRotateSound.Length > 0)
            {
                _rotateSoundController = AudioManager.Instance.PerformSoundController(onRotateSound);

                if (_rotateSoundController != null)
                {
                    _rotateSoundController.SetPlayOnMove(true);
                }
            }

            _lastTickAngle = _transform.localRotation.eulerAngles.z;
        }
        
        public override void OnDisable()
        {
            if (_rotateSoundController != null)
            {
                _rotateSoundController.SetMoveSpeed(0f);
                _rotateSoundController.ResetOnMoveComplete();
            }
        }

        #region IDragHandler Interface
        void IDragHandler.OnDrag (PointerEventData eventData)
        {
            _pointerDragAngle = GetAngle(eventData.position);
            
            // Example: start 30, pointer down at 90, pointer now at 120 gives 60. Atan2 angles lie
            // in -180 to 180, and NormalizeAngle wraps the sum into 0 to 360.
            float newRotation = NormalizeAngle(_startAngle + _pointerDragAngle - _pointerDownAngle);
            Vector3 normalEulers = _transform.localRotation.eulerAngles;
            normalEulers.z = newRotation;

            if (limitRotation)
            {
                normalEulers.z = ClampRotation(normalEulers.z, limitMin, limitMax, limitZeroAngle);
            }
            
            // delta is the step from the current rotation to the clamped angle, and newDelta the
            // step of the unclamped angle since the last drag event.
            float delta = Mathf.DeltaAngle(_transform.localRotation.eulerAngles.z, normalEulers.z);
            float newDelta = Mathf.DeltaAngle(_previousAngle, newRotation);
            _previousAngle = newRotation;

            if (!direction.Equals(Direction.Any))
            {
                switch (direction)
                {
                    case Direction.Clockwise:
                        // Clockwise rejects any step that raises the angle and Counterclockwise
                        // any step that lowers it; both the unclamped and the clamped step must
                        // agree for the drag to apply.
                        if (newDelta > 0f || delta > 0f)
                        {
                            return;
                        }
                        else
                        {
                            break;
                        }
                    case Direction.Counterclockwise:
                        if (newDelta < 0f || delta < 0f)
                        {
                            return;
                        }
                        else
                        {
                            break;
                        }
                }
            }

            // Steps of 60 degrees or more are dropped. This stops jumps when the pointer passes
            // near the centre, or when the clamped angle snaps from one limit to the other.
            if (Mathf.Abs(delta) >= 60f)
            {
                return;
            }

            if (_rotateSoundController != null)
            {
                // Sound speed is the applied step in degrees divided by 10, so a 5 degree step
                // gives 0.5.
                _rotateSoundController.SetMoveSpeed(Mathf.Abs(delta / 10f));
            }
            
            _transform.localRotation = Quaternion.Euler(normalEulers);
            
            OnRotateEvent ();
        }
        #endregion
        
        #region IPointerDownHandler Interface
        void IPointerDownHandler.OnPointerDown (PointerEventData eventData)
        {
            _startAngle = _transform.localRotation.eulerAngles.z;
            _pointerDownAngle = GetAngle(eventData.position);
            // OnDrag compares rotation angles, so the first newDelta is measured from the start
            // rotation.
            _previousAngle = _startAngle;

            _lastTickAngle = _transform.localRotation.eulerAngles.z;
            
            OnPointerDownEvent ();
        }
        #endregion
        
        #region IPointerUpHandler Interface
        void IPointerUpHandler.OnPointerUp (PointerEventData eventData)
        {
            OnPointerUpEvent ();

            if (_rotateSoundController != null)
            {
                _rotateSoundController.SetMoveSpeed(0f);
            }
        }
        #endregion

        public virtual void OnPointerDownEvent() { }
        public virtual void OnPointerUpEvent() { }
        public virtual void OnRotateEvent ()
        {
            
        }
        
        /// <summary>
        /// Example: -30 becomes 330 and 370 becomes 10; the result always lies in 0 up to but not
        /// including 360.
        /// </summary>
        protected float NormalizeAngle (float angle)
        {
            while (angle < 0f)
                angle += 360f;
            return Mathf.Repeat (angle, 360f);
        }
        
        /// <summary>
        /// Shifts the angle to lie in -180 to 180 around zeroAngle, clamps it there and shifts it
        /// back. Example: zero 90, limits -45 to 45, angle 200: 200 - 270 wraps to 290, minus 180
        /// is 110, clamped to 45, plus 180 is 225, plus 270 wraps to 135, which is 90 + 45.
        /// </summary>
        private float ClampRotation (float angle, float min, float max, float zeroAngle = 0f)
        {
            zeroAngle += 180f;
            angle = NormalizeAngle (angle - zeroAngle) - 180f;
            angle = Mathf.Clamp (angle, min, max) + 180f;
            return NormalizeAngle (angle + zeroAngle);
        }

        private float GetAngle(Vector2 eventScreenPosition)
        {
            // The vector runs from the pointer to the object's centre; down and drag use the same
            // convention, so their difference is the pointer's turn.
            var offset = (Vector2)(_transform.position - _camera.ScreenToWorldPoint(eventScreenPosition));
            return Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Same relative angle as ClampRotation uses, in -180 to 180; e.g. a rotation of 100 with
        /// limitZeroAngle 90 gives 10.
        /// </summary>
        public float GetNormalizedAngle()
        {
            var zeroAngle = limitZeroAngle + 180f;
            return NormalizeAngle(_transform.localRotation.eulerAngles.z - zeroAngle) - 180f;
        }

        public override void Update()
        {
            if (!playTickSound)
            {
                return;
            }

            // DeltaAngle handles wrapping, so going from 350 to 15 counts as 25 degrees, exceeds
            // 20 and plays a tick.
            var delta = Mathf.DeltaAngle(_lastTickAngle, _transform.localRotation.eulerAngles.z);

            if (Mathf.Abs(delta) > 20f)
            {
                _lastTickAngle = _transform.localRotation.eulerAngles.z;
                AudioManager.Instance.PlaySound(onTickSound);
            }
        }
    }
}
