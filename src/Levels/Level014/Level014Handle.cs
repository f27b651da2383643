/*
 * A rotatable handle that reports to the controller when turned at least 55 degrees either way,
 * and springs back to rest when released.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level014
{
    public class Level014Handle : RotateBehaviour
    {
        public Level014Controller controller;
        public float finalAngle;

        private Collider2D _collider;
        private bool _controllerNotified;

        public override void Start()
        {
            base.Start();
            _collider = GetComponent<Collider2D>();
        }
        
        public override void OnPointerDownEvent()
        {
            // Stops any spring-back tween so it does not fight the player's rotation.
            DOTween.Kill(_transform);
        }

        public override void OnPointerUpEvent()
        {
            if (_controllerNotified)
            {
                // After a pull that notified the controller, the handle holds its angle for 0.3 s
                // before returning, so it still counts as activated if another handle crosses the
                // threshold in that window.
                _transform.DOLocalRotate(Vector3.zero, 0.2f).SetDelay(0.3f);
                _controllerNotified = false;
            }
            else
            {
                _transform.DOLocalRotate(Vector3.zero, .5f);
            }
        }

        public override void OnRotateEvent()
        {
            // The flag limits notification to once per pull; an angle of -60 gives 60, which
            // passes.
            if (Mathf.Abs(GetNormalizedAngle()) >= 55f && !_controllerNotified)
            {
                _controllerNotified = true;
                controller.CheckHandles();
            }
        }

        public bool Activated()
        {
            return Mathf.Abs(GetNormalizedAngle()) >= 55f;
        }

        public void TurnOff()
        {
            _collider.enabled = false;
            enabled = false;
            DOTween.Kill(_transform);
        }
    }
}
