/*
 * Cog-gated cell minigame. Once enough cogs are collected the panel slides in. When every cell
 * matches, input locks, the button shows its finished sprite, the panel slides out and the level
 * completes.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level061
{
    public class Level061Minigame : CacheBehaviour
    {
        public Sprite[] cellSprites;
        public int cogsRequired;
        public Level061Cell[] cells;
        public Sprite completedView;
        public SpriteRenderer buttonRenderer;

        private int _cogsCollected;

        public void CollectCog()
        {                                  
            _cogsCollected++;
            // The comparison is greater-or-equal, so Show also runs again on any cog collected
            // past the requirement.
            if(_cogsCollected >= cogsRequired)
            {
                Show();
            }
        }

        private void Show()
        {
            AudioManager.Instance.PlaySound("Wind");
            // The object is activated before the tween, because a hidden panel would not be seen
            // sliding in.
            gameObject.SetActive(true);            
            _transform.DOLocalMoveX(0f, 2f).SetEase(Ease.OutBack);
        }

        private void Hide()
        {
            AudioManager.Instance.PlaySound("Success");
            AudioManager.Instance.PlaySound("Wind");
            buttonRenderer.sprite = completedView;
            // The 1 s delay keeps the solved board in view before it slides out.
            _transform.DOLocalMoveX(10f, 1f).SetDelay(1f).OnComplete(delegate
            {
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            }).SetEase(Ease.InBack);
        }

        /// <summary>
        /// Any cell that is not yet valid ends the check. Otherwise input is disabled so the cells
        /// stop reacting, and the exit begins.
        /// </summary>
        public void Check()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Valid())
                {
                    return;
                }
            }
            enabled = false;
            Hide();
        }
    }
}
