/*
 * A draggable picture piece that is lifted to z -1 while held and dropped back to its original
 * depth on release. If the drop lands within one unit of its required local position, the piece
 * glides into place with zero rotation, stops taking input, marks itself placed and asks the
 * controller to check the picture.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level039 {
    public class Level039PicturePart : DragBehaviour {
        public Vector3 requiredPosition;
        public Level039Controller controller;
        
        private Collider2D _collider;
        private float _defaultZ;
        private bool _placed = false;
        public override void Start() {
            base.Start();
            _collider       = GetComponent<Collider2D>();
            // Saved once, so every release restores the depth the piece had at start.
            _defaultZ = _transform.localPosition.z;
        }

        public override void OnPointerDownEvent() {
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, -1);
            
            AudioManager.Instance.PlaySound("Paper");
        }

        public override void OnPointerUpEvent() {
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, _defaultZ);

            // Only x and y count. For example, a piece 0.6 right of and 0.6 below the target is
            // about 0.85 away and snaps.
            if (Vector2.Distance(_transform.localPosition, requiredPosition) < 1f) {
                _transform.DOLocalMove(requiredPosition, 0.5f);
                _transform.DOLocalRotate(Vector3.zero, 0.5f);
                _collider.enabled = false;
                _placed = true;
                // _placed is set before this call, so Placed() already reports this piece as
                // placed to the controller.
                controller.CheckPicture();
            }
            
            AudioManager.Instance.PlaySound("PaperPlace");
        }

        public bool Placed() {
            return _placed;
        }
    }
}
