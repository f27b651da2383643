/*
 * Checks a 5 × 4 grid of wire tiles for a connected circuit. Awake collects tiles from
 * cellsGroupTransform's children in row-major order, at index row × 5 + column. Each tile rotation
 * calls CheckPuzzle, which traces wires from row 0, column 2, entering through the top side, and
 * counts the lamps reached. Six lamps win: the controller is disabled, which stops further tile
 * taps, the contacts fade in one after another and the panel slides out. Otherwise the tiles'
 * usage flags are cleared for the next check.
 */
using Game.Managers;
using UnityEngine;
using DG.Tweening;

namespace Game.Levels.Level094
{
    public class Level094Controller : MonoBehaviour
    {
        public const int COLUMNS = 5;
        public const int ROWS = 4;

        public Transform cellsGroupTransform;
        public SpriteRenderer[] contacts;
        public Collider2D buttonCollider;

        private Level094Cell[] _cells;

        void Awake()
        {
            _cells = new Level094Cell[cellsGroupTransform.childCount];

            for (var i = 0; i < _cells.Length; i++)
            {
                _cells[i] = cellsGroupTransform.GetChild(i).GetComponent<Level094Cell>();
            }
        }

        public void Show()
        {
            Managers.AudioManager.Instance.PlaySound("Toggle");

            buttonCollider.enabled = false;

            gameObject.SetActive(true);

            transform.DOLocalMoveX(0.0f, 1.0f).SetEase(Ease.OutBack);
        }

        public void CheckPuzzle()
        {
            var result = CheckCellByDirection(0, 0, 2, Level094Cell.TOP);

            if (result == 6)
            {
                enabled = false;

                // Joined tweens run together, and the delay of 0.1 s × i staggers them, so contact
                // 3 starts 0.3 s in.
                var sequence = DOTween.Sequence();

                for (var i = 0; i < contacts.Length; i++)
                {
                    contacts[i].gameObject.SetActive(true);
                    sequence.Join(contacts[i].DOFade(1.0f, 0.4f).SetDelay(i * 0.1f).OnStart(()=>{
                        Managers.AudioManager.Instance.PlaySound("Success");
                    }));
                }

                sequence.OnComplete(()=>{
                    transform.DOLocalMoveX(10.0f, 1.0f).SetDelay(0.5f).SetEase(Ease.InBack).OnComplete(()=>{
                        gameObject.SetActive(false);
                        Managers.AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel(null);
                    }).OnStart(()=>{
                        Managers.AudioManager.Instance.PlaySound("Toggle");
                    });
                });
            }
            else
            {
                Reset();
            }
        }

        public void Reset()
        {
            for (var i = 0; i < _cells.Length; i++)
            {
                _cells[i].Reset();
            }
        }

        /// <summary>
        /// Depth-first search that enters the tile at (row, column) through direction. It continues
        /// only if the tile is inside the grid and that side is open and not yet entered. It marks
        /// the side as used, then leaves through each other open side into the neighbour, entering
        /// it through the opposite side. lampsCount is threaded through every call. Each tile side
        /// can be entered only once, so the search always ends.
        /// </summary>
        private int CheckCellByDirection(int lampsCount, int row, int column, int direction)
        {
            if (row >= 0 && row < ROWS && column >= 0 && column < COLUMNS && _cells[row * COLUMNS + column].sides[direction])
            {
                if (!_cells[row * COLUMNS + column].sidesUsage[direction])
                {
                    // Checked before the entry side is marked, so a tile entered again from
                    // another side is not counted twice.
                    var firstVisit = System.Array.IndexOf(_cells[row * COLUMNS + column].sidesUsage, true) < 0;
                    _cells[row * COLUMNS + column].sidesUsage[direction] = true;

                    // A lamp counts on the first visit to its cell, when the cell has the contact
                    // and the side facing the contact is open.
                    if (firstVisit && _cells[row * COLUMNS + column].contact != null && _cells[row * COLUMNS + column].sides[_cells[row * COLUMNS + column].contactSide])
                    {
                        lampsCount++;
                    }

                    if (direction != Level094Cell.TOP && _cells[row * COLUMNS + column].sides[Level094Cell.TOP])
                    {
                        // From row 0 this goes to row -1, which the bounds check rejects.
                        lampsCount = CheckCellByDirection(lampsCount, row - 1, column, Level094Cell.BOTTOM);
                    }

                    if (direction != Level094Cell.RIGHT && _cells[row * COLUMNS + column].sides[Level094Cell.RIGHT])
                    {
                        lampsCount = CheckCellByDirection(lampsCount, row, column + 1, Level094Cell.LEFT);
                    }

                    if (direction != Level094Cell.BOTTOM && _cells[row * COLUMNS + column].sides[Level094Cell.BOTTOM])
                    {
                        lampsCount = CheckCellByDirection(lampsCount, row + 1, column, Level094Cell.TOP);
                    }

                    if (direction != Level094Cell.LEFT && _cells[row * COLUMNS + column].sides[Level094Cell.LEFT])
                    {
                        lampsCount = CheckCellByDirection(lampsCount, row, column - 1, Level094Cell.RIGHT);
                    }
                }
            }

            return lampsCount;
        }
    }
}
