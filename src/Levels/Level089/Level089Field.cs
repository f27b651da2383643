/*
 * Runs a one-stroke path puzzle: the player drags the current cell's view, and on release the drag
 * direction picks a linked cell to move into. Start collects the Level089Cell components of every
 * child except the last, then Reset hides all cells and restarts at startCell. A move succeeds
 * only into an unvisited neighbour. When the new cell has no unvisited neighbours, Check completes
 * the level if every cell is visited, and otherwise shakes the field and resets.
 */
using System.Collections;
using DG.Tweening;
using Game.Behaviours;
using Game.Helpers;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level089
{
    public class Level089Field : DragBehaviour
    {
        public Collider2D buttonCollider;
        public Level089Cell startCell;

        private Level089Cell[] cells;
        private Level089Cell _selectedCell;

        public void Show()
        {
            AudioManager.Instance.PlaySound(Level089SoundId.Toggle.ToString());

            buttonCollider.enabled = false;
            gameObject.SetActive(true);

            _transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }

        public override void Start()
        {
            base.Start();
            // The last child is left out, and each earlier child is read as a cell.
            cells = new Level089Cell[transform.childCount - 1];
            for (int i = 0; i < transform.childCount - 1; i++)
            {
                cells[i] = transform.GetChild(i).GetComponent<Level089Cell>();
            }
            Reset();
        }

        void Reset()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].Reset();
            }
            _selectedCell = startCell;
            _selectedCell.Perform();
            // Points dragTarget at the current cell's view, so dragging moves that view.
            dragTarget = _selectedCell.view;
        }

        public override void OnPointerDownEvent()
        {
            AudioManager.Instance.PlaySound(Level089SoundId.Down.ToString());
        }

        public override void OnPointerUpEvent()
        {
            // The view's offset from its cell centre gives the drag angle, which is shifted by 180
            // degrees before being turned into a swipe direction.
            MathHelper.SwipeDirection swipeDirection = MathHelper.AngleToDirection(Mathf.Atan2(dragTarget.localPosition.y, dragTarget.localPosition.x) * Mathf.Rad2Deg + 180f);

            Level089Cell targetCell = null;
            switch (swipeDirection)
            {
                case MathHelper.SwipeDirection.LEFT:
                    targetCell = _selectedCell.GetLink(Level089Cell.Direction.Left);
                    break;
                case MathHelper.SwipeDirection.UP:
                    targetCell = _selectedCell.GetLink(Level089Cell.Direction.Top);
                    break;
                case MathHelper.SwipeDirection.RIGHT:
                    targetCell = _selectedCell.GetLink(Level089Cell.Direction.Right);
                    break;
                case MathHelper.SwipeDirection.DOWN:
                    targetCell = _selectedCell.GetLink(Level089Cell.Direction.Bottom);
                    break;
            }

            // The view snaps back to centre whether or not the move succeeds.
            dragTarget.localPosition = Vector3.zero;
            if (targetCell != null && !targetCell.Activated())
            {
                AudioManager.Instance.PlaySound(Level089SoundId.Tap.ToString());
                // The cell being left grows to full size, while the newly entered cell is only
                // performed, keeping its small marker as the current position.
                _selectedCell.Activate();
                _selectedCell = targetCell;
                _selectedCell.Perform();
                dragTarget = _selectedCell.view;
                // Check runs only at a dead end, so the path is judged once it cannot continue.
                if (!_selectedCell.LinksAvailable())
                {
                    Check();
                }
            }
        }

        void Check()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                // Any unvisited cell fails the puzzle and restarts it from startCell.
                if (!cells[i].Activated())
                {
                    AudioManager.Instance.PlaySound(Level089SoundId.Error.ToString());
                    _transform.DOShakePosition(0.4f, 0.3f);
                    Reset();
                    return;
                }
            }

            // Disabling the field's collider stops further drags during the finish sequence.
            _collider2D.enabled = false;
            StartCoroutine(CompleteLevelRoutine());
        }

        IEnumerator CompleteLevelRoutine()
        {
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound(Level089SoundId.Tap.ToString());
            // The last cell is grown to full size here, since no further move will activate it.
            _selectedCell.Activate();
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound(Level089SoundId.Success.ToString());
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound(Level089SoundId.Toggle.ToString());
            _transform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack).OnComplete(() =>
            {
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound(Level089SoundId.OpenDoors.ToString());
                GameManager.Instance.CompleteLevel();
            });
        }
    }
}
