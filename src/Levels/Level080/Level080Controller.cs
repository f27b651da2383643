/*
 * Drives a pair-matching panel. A first click highlights a cell; a second click highlights the
 * first cell's linked cell, and any other cell makes every cell fade back. Each finished highlight
 * rechecks the board, and once every cell is activated the panel swaps to its completed cover,
 * slides away and completes the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Levels;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level080 {

    public class Level080Controller : CacheBehaviour {
        public SpriteRenderer coverClosed;
        public SpriteRenderer coverOpened;
        public SpriteRenderer coverCompleted;
        public Level080Cell[] cells;

        private Level080Cell _selectedCell;

        public void OpenCover() {
            AudioManager.Instance.PlaySound("Creak");
            coverClosed.DOFade(0f, 0.2f).OnComplete(() => {
                coverClosed.gameObject.SetActive(false);
            });
            coverOpened.gameObject.SetActive(true);
            coverOpened.DOFade(1f, 0.2f);
        }

        public void Show() {
            AudioManager.Instance.PlaySound("Toggle");
            gameObject.SetActive(true);
            _transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack);
        }

        public void SelectCell(Level080Cell cell) {
            AudioManager.Instance.PlaySound("Click");
            if (_selectedCell == null) {
                _selectedCell = cell;
                // Highlighting turns this cell's collider off, so the same cell cannot be clicked
                // again as its own partner.
                _selectedCell.Highlight();
            } else {
                // Only the first cell's link is tested: clicking A then B succeeds only when
                // A.linkedCell is B.
                if (_selectedCell.linkedCell.Equals(cell)) {
                    cell.Highlight();
                } else {
                    AudioManager.Instance.PlaySound("Error");
                    for (var id = 0; id < cells.Length; id++) {
                        cells[id].Fade();
                    }
                }
                // The selection clears after every second click, whether or not it matched.
                _selectedCell = null;
            }
        }

        public void Check() {
            // Several highlight callbacks can arrive after completion, and this flag keeps the
            // success steps from running more than once.
            if (!enabled) {
                return;
            }
            for (var id = 0; id < cells.Length; id++) {
                if (!cells[id].Activated()) {
                    return;
                }
            }
            enabled = false;
            coverOpened.gameObject.SetActive(false);
            coverCompleted.gameObject.SetActive(true);
            AudioManager.Instance.PlaySound("Success");
            AudioManager.Instance.PlaySound("Toggle");
            _transform.DOLocalMoveX(10f, 1f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            });
        }
    }

}
