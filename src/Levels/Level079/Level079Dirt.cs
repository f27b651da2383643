/*
 * Makes dirt disappear by dragging: each drag event lowers a dirt amount that is used as the
 * sprite's alpha. Once alpha drops to 1, the dirt fades out, stops taking input and unhooks the
 * controller's rag listeners.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level079 {

    public class Level079Dirt : DragBehaviour {
        public Level079DirtController dirtControllerBehaviour;
        public SpriteRenderer dirtSprite;

        private float _dirtAmount = 3.0f;
        private Color _dirtColor = Color.white;

        public override void OnDragEvent() {
            // The amount falls by one per second of dragging and is clamped to 0..3, so starting
            // from 3 it reaches 1 after about two seconds of dragging.
            _dirtAmount = Mathf.Clamp(_dirtAmount - 1f * Time.deltaTime, 0.0f, 3.0f);
            _dirtColor.a = _dirtAmount;
            dirtSprite.color = _dirtColor;
            if (_dirtColor.a <= 1f) {
                dirtSprite.DOFade(0f, 0.4f);
                _collider2D.enabled = false;
                dirtControllerBehaviour.Unlink();
            }
        }
    }

}
