/*
 * Slides the circle puzzle into view when shown. Once every circle is within 15 degrees of
 * upright, it locks the circles, swaps the frame sprite, slides away and completes the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level021
{
    public class Level021Controller : CacheBehaviour
    {
        public Collider2D frameCollider;
        public Level021Circle[] circles;
        public SpriteRenderer frameSpriteRenderer;
        public Sprite completedSprite;

        public void CheckPuzzle()
        {
            for (int i = 0; i < circles.Length; i++)
            {
                // A circle still being dragged counts if it is inside the 15 degree range at this
                // moment.
                if (!circles[i].PlacedRight())
                {
                    return;
                }
            }

            for (int i = 0; i < circles.Length; i++)
            {
                circles[i].TurnOff();
            }

            AudioManager.Instance.PlaySound("Zoom");
            
            frameSpriteRenderer.sprite = completedSprite;
            _transform.DOLocalMoveY(10f, 1f).OnComplete(delegate
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
                // The controller hides itself only after the 1 s exit slide ends and the level has
                // completed.
                gameObject.SetActive(false);
            });
        }

        public void ShowPuzzle()
        {
            gameObject.SetActive(true);
            AudioManager.Instance.PlaySound("Zoom");
            frameCollider.enabled = false;
            _transform.DOLocalMoveY(0f, 1f);
        }
    }
}
