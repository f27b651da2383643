/*
 * Works out a running total as the player clicks cells. The first cell sets the total. Each later
 * cell is applied by the sign of the cell before it: + adds, - subtracts and = compares. A match
 * ends the puzzle and completes the level; a mismatch resets every cell so the path restarts from
 * cells[0].
 */
using UnityEngine;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level067 {
    public class Level067Minigame : MonoBehaviour {
        public Sprite availableSprite;
        public Sprite usedSprite;
        public Level067Cell[] cells;
        private Level067Cell _previousCell;
        /// <summary>
        /// Example: clicks 7, +, 5, -, 2, =, 10 give a total of 7, then 12, then 10, and the final
        /// 10 matches.
        /// </summary>
        private int _calculatedValue;

        void Awake() {
            Reset();
        }

        public void EnterValue(Level067Cell cell) {
            if(_previousCell != null) {
                AudioManager.Instance.PlaySound("Tick");
                _previousCell.HideLinks();
                // Only a sign in the previous cell changes the total; a number after a number
                // leaves it as it is, and a sign cell itself is never parsed.
                if(_previousCell.value.Equals("+")) {
                    _calculatedValue += int.Parse(cell.value);
                } else if(_previousCell.value.Equals("-")) {
                    _calculatedValue -= int.Parse(cell.value);
                } else if(_previousCell.value.Equals("=")) {
                    if(_calculatedValue == int.Parse(cell.value)) {
                        enabled = false;
                        // cells needs at least 25 entries for this index.
                        cells[24].transform.DOPunchScale(Vector3.one * 1.5f, 0.8f, 1, 1);
                        AudioManager.Instance.PlaySound("Success");
                        transform.DOLocalMoveX(10, 2f).SetEase(Ease.InBack).OnComplete(() => {
                            AudioManager.Instance.PlaySound("OpenDoors");
                            GameManager.Instance.CompleteLevel(null);
                        }).SetDelay(1).OnStart(() => {
                            AudioManager.Instance.PlaySound("Hide");
                        });
                    } else {
                        AudioManager.Instance.PlaySound("Error");
                        Reset();
                        // Returns before _previousCell is set, because Reset has just cleared it.
                        return;
                    }
                }
            } else {
                AudioManager.Instance.PlaySound("Tick");
                // The first cell of a path is parsed, so it must hold a number.
                _calculatedValue = int.Parse(cell.value);
            }
            _previousCell = cell;
        }

        public void Reset() {
            _previousCell = null;
            for(int i = 0; i < cells.Length; i++) {
                cells[i].Reset();
            }
            // cells[0] is the only cell readied after a reset, so every path starts there.
            cells[0].ReadyToInput();
        }
    }
}
