/*
 * A clickable planet that steps through a ring of position markers and asks the controller to
 * check the puzzle after each step.
 */
using Game.Behaviours;
using Game.Managers;

using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

namespace Game.Levels.Level090
{
    public class Level090Planet : CacheBehaviour, IPointerClickHandler
    {
        public Transform[] positions;
        public int requiredIndex;
        public int currentIndex;

        public Level090Controller controller;

        public override void Start()
        {
            base.Start();
            // currentIndex must be a valid index into positions, since Start snaps the planet to
            // that marker.
            _transform.position = positions[currentIndex].position;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            AudioManager.Instance.PlaySound(Level090SoundId.Tap.ToString());
            // Mathf.Repeat wraps the index: with 4 positions, index 3 becomes 4 and wraps to 0.
            currentIndex = (int)Mathf.Repeat(currentIndex + 1, positions.Length);
            _transform.position = positions[currentIndex].position;
            controller.Check();
        }

        public bool Valid()
        {
            // A requiredIndex outside 0..positions.Length-1 can never match, because clicks keep
            // currentIndex inside that range.
            return currentIndex == requiredIndex;
        }

        public void Disable()
        {
            _collider2D.enabled = false;
        }

        public void Fade(float delay)
        {
            // Fades out over half a second once the delay has passed.
            _spriteRenderer.DOFade(0f, 0.5f).SetDelay(delay);
        }
    }
}
