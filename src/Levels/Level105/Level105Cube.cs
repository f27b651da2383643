/*
 * A card-like cube that shows one sprite from sides. It flips to another by squashing its x scale,
 * swapping the sprite at the midpoint and expanding again. It counts as solved on side 0.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level105
{
    public class Level105Cube : MonoBehaviour
    {
        public Sprite[] sides;
        public int initialIndex;

        int _sideIndex;

        SpriteRenderer _renderer;

        void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();

            _sideIndex = initialIndex;

            _renderer.sprite = sides[_sideIndex];
        }

        public void SwitchSide(int index, float delay)
        {
            // Ends any running flip first so its sprite swap lands before the new one starts.
            DOTween.Complete(this.transform);

            if (index < 0)
            {
                // Cycles through sides: with 3 sprites, side 2 goes to Repeat(3, 3) = 0.
                _sideIndex = (int)Mathf.Repeat(_sideIndex + 1, sides.Length);
            }
            else
            {
                // The index changes at once, so Valid reflects the new side before the animation
                // ends.
                _sideIndex = index;
            }

            transform.DOScaleX(0.2f, 0.25f).OnComplete(() =>
            {
                _renderer.sprite = sides[_sideIndex];

                transform.DOScaleX(1f, 0.25f);
            }).SetDelay(delay);
        }

        public bool Valid()
        {
            return _sideIndex == 0;
        }
    }
}
