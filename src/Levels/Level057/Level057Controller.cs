/*
 * Drives the tile puzzle: it scrambles the tiles, slides the board in, turns clicks into select,
 * rotate or swap actions, and checks for a solution after each move. Its enabled flag doubles as
 * an input lock that the tiles read and set.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level057
{
    public class Level057Controller : MonoBehaviour
    {
        public Level057Cell[] cells;
        public SpriteRenderer pictureRenderer;
        public Sprite completedPictureSprite;

        private Level057Cell _selectedCell;

        /// <summary>
        /// Swaps each slot with a random other slot and gives it a random rotation from 0 to 3,
        /// since the upper bound of the integer Random.Range is excluded. This needs at least two
        /// cells, because the inner loop only exits once it picks a different cell.
        /// </summary>
        public void Shuffle()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                Level057Cell cell = cells[i];
                while (cell.Equals(cells[i]))
                {
                    cell = cells[Random.Range(0, cells.Length)];
                }
                cells[i].SwitchFast(cell);
                cells[i].Rotation = Random.Range(0, 4);
            }
        }

        public void Show()
        {
            AudioManager.Instance.PlaySound("ShowHide");
            // Tiles ignore clicks while the controller is disabled, so input stays off until the
            // slide-in ends.
            enabled = false;
            gameObject.SetActive(true);
            transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack).OnComplete(delegate
            {
                enabled = true;
            });
        }

        /// <summary>
        /// The first click stores the tile. A second click on the same tile rotates it, and a click
        /// on any other tile swaps the two. In both cases the selection is then cleared.
        /// </summary>
        public void SelectCell(Level057Cell cell)
        {
            AudioManager.Instance.PlaySound("Click");
            if (_selectedCell == null)
            {
                _selectedCell = cell;
                _selectedCell.Select();
            }
            else
            {
                if (_selectedCell.Equals(cell))
                {
                    _selectedCell.Rotate();
                    AudioManager.Instance.PlaySound("Rotate");
                }
                else
                {
                    _selectedCell.Switch(cell);
                    AudioManager.Instance.PlaySound("Switch");
                }

                _selectedCell = null;
            }
        }

        public void Check()
        {
            // Any tile that isn't solved re-enables input and stops the check. On success input
            // stays off: the finished picture is shown, the board slides out to x = 15, and then
            // the level completes.
            for (int i = 0; i < cells.Length; i++)
            {
                if(!cells[i].Valid())
                {
                    enabled = true;
                    return;
                }
            }
            AudioManager.Instance.PlaySound("ShowHide");
            pictureRenderer.sprite = completedPictureSprite;
            transform.DOLocalMoveX(15f, 1f).SetEase(Ease.InBack).OnComplete(delegate
            {
                pictureRenderer.transform.DOLocalMoveX(2.73f, 0.5f).OnComplete(delegate
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                });
            });
        }
    }
}
