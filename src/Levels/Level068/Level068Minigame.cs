/*
 * Runs a 5 by 5 tour with L-shaped moves. The first click may pick any cell; later clicks may pick
 * only a highlighted one. Each chosen cell gets the horse and highlights the moves to unvisited
 * cells. When no move is left, the board completes if every cell was visited and otherwise resets
 * with a shake. enabled serves as a busy flag that cells check before passing on clicks.
 */
using UnityEngine;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level068 {
    public class Level068Minigame : CacheBehaviour {
        public Transform horseFigureTransform;
        public Sprite activeSprite;
        public Sprite availableSprite;
        public Level068Cell[] cells;
        public GameObject openedSafe;
        private Level068Cell _currentCell;
        /// <summary>
        /// Both are 5, and cells is expected to hold 25 squares in row order.
        /// </summary>
        private readonly int ROWS = 5;
        private readonly int COLUMNS = 5;

        public void SelectCell(Level068Cell cell) {
            // With no current cell any square can start; after that only highlighted squares are
            // legal.
            if(_currentCell == null || cell.Highlighted()) {
                if(!cell.Activated()) {
                    AudioManager.Instance.PlaySound("Tick");
                    enabled = false;
                    _currentCell = cell;
                    _currentCell.Activate(() => {
                        enabled = true;
                    });
                    HighlightAvailableCells();
                }
            }
        }

        public void HighlightAvailableCells() {
            for(int i = 0; i < cells.Length; i++) {
                // Clears old highlights before drawing new ones; activated squares keep their
                // look.
                if(!cells[i].Activated() && cells[i].Highlighted()) {
                    cells[i].Fade();
                }
            }

            // Example: id 13 gives row 13 / 5 = 2 and column 13 - 2 * 5 = 3.
            int row = _currentCell.id / COLUMNS;
            int column = _currentCell.id - row * ROWS;
            int linksLeft = 0;

            Level068Cell cell;
            // The eight knight moves follow; GetCell returns null for squares off the board or
            // already visited. From row 2, column 3, six are on the board: (4,4), (4,2), (0,4),
            // (0,2), (3,1) and (1,1).
            cell = GetCell(row + 2, column + 1);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row + 2, column - 1);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row - 2, column + 1);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row - 2, column - 1);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row + 1, column + 2);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row - 1, column + 2);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row + 1, column - 2);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            cell = GetCell(row - 1, column - 2);
            if(cell != null) {
                cell.Highlight();
                linksLeft++;
            }

            // Stuck: any unvisited square means failure and a reset; otherwise the tour is
            // complete.
            if(linksLeft == 0) {
                for(int i = 0; i < cells.Length; ++i) {
                    if(!cells[i].Activated()) {
                        Reset();
                        return;
                    }
                }
                Complete();
            }
        }

        public void Complete() {
            AudioManager.Instance.PlaySound("Success");
            // After a half-second delay the board slides to x 10, then hides and shows the opened
            // safe.
            _transform.DOLocalMoveX(10, 2f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                openedSafe.SetActive(true);
            }).SetDelay(0.5f).OnStart(() => {
                AudioManager.Instance.PlaySound("Toggle");
            });
        }

        public void Reset() {
            _transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1);
            AudioManager.Instance.PlaySound("Error");
            // Input stays off until the fade of cells[0] ends.
            enabled = false;
            _currentCell = null;
            horseFigureTransform.gameObject.SetActive(false);
            // Every cell except the first resets without a callback; cells[0] carries the one that
            // turns input back on.
            for(int i = 1; i < cells.Length; i++) {
                cells[i].Reset(null);
            }
            cells[0].Reset(() => {
                enabled = true;
            });
        }

        public Level068Cell GetCell(int row, int column) {
            if(row >= 0 && row < ROWS && column >= 0 && column < COLUMNS) {
                // Returns only unvisited cells; for example, row 4, column 4 gives index 24.
                int i = row * ROWS + column;
                if(i >= 0 && i < cells.Length && !cells[i].Activated()) {
                    return cells[i];
                }
            }
            return null;
        }
    }
}
