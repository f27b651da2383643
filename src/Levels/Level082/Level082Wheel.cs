/*
 * Reads a binary code from a rotatable wheel. On release, the direction the wheel was turned
 * becomes a 0 or 1, the wheel spins back to zero, and the value is matched against an ordered
 * sequence. A full match completes the level, and a mismatch restarts from the first entry and
 * shakes the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Levels;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level082 {

    public class Level082Wheel : RotateBehaviour {
        public Transform levelTransform;
        public byte[] sequence;

        private int _id;
        private float _speedMultiplier = 0.007f;

        public override void OnPointerUpEvent() {
            var angle = _transform.localEulerAngles.z; 
            byte value = 0;
            // Angles of 180 or more mean the wheel was turned the other way, which is stored as 1;
            // the angle is folded so that 300 degrees becomes 60.
            if (angle >= 180f) {
                angle = 360f - angle;
                value = 1;
            }
            // The collider stays off until the wheel has returned, so a new drag cannot start
            // mid-spin.
            _collider2D.enabled = false;
            // The return time scales with the angle: 60 degrees takes 0.007 × 60 = 0.42 seconds.
            _transform.DOLocalRotate(Vector3.zero, _speedMultiplier * angle).OnComplete(() => {
                _collider2D.enabled = true;
                EnterCodePart(value);
            });
        }

        private void EnterCodePart(byte value) {
            if (sequence[_id] == value) {
                _id++;
                if (_id >= sequence.Length) {
                    _collider2D.enabled = false;
                    enabled = false;
                    AudioManager.Instance.PlaySound("Success");
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }
            } else {
                AudioManager.Instance.PlaySound("Error");
                _id = 0;
                _collider2D.enabled = false;
                levelTransform.DOShakePosition(1f, 0.2f, 10, 90f, false).OnComplete(() => {
                    _collider2D.enabled = true;
                });
            }
        }
    }

}
