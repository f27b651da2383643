/*
 * Runs the power puzzle. It collects its Level040Cell children, recomputes which cells are powered
 * after each item placement, and completes the level once the sources are connected.
 * BuildPowerLine resets every non-source cell to off, then floods power from each AlwaysTurnedOn
 * cell through matching item openings with the recursive ConnectCell, then refreshes the sprites.
 * CellsConnected floods again from each source separately and needs a count of at least 4 for each
 * one. When that holds, item colliders are disabled and the field slides up before CompleteLevel.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level040 {
    public class Level040Field : MonoBehaviour {
        
        private readonly int COLUMNS = 7;
        private readonly int ROWS = 7;

        public Collider2D[] itemsColliders;
        
        public SpriteRenderer shadowRenderer;

        private List<Level040Cell> _cells;

        private void Awake() {
            _cells = new List<Level040Cell>();
            // Only direct children that carry a Level040Cell are kept; their order is the search
            // order in FindNearestCell.
            for (var i = 0; i < transform.childCount; i++) {
                 var cell = transform.GetChild(i).GetComponent<Level040Cell>();
                if (cell != null) {
                    _cells.Add(cell);
                }
            }

            // Shows the sprites for the states set on each cell before play.
            UpdateCellState();
        }

        public List<Level040Cell> GetCells() {
            return _cells;
        }

        public Level040Cell FindNearestCell(Vector2 itemPosition) {
            for (var i = 0; i < _cells.Count; i++) {
                // Returns the first cell in child order within 0.395 world units, or null if none
                // is that close.
                if (Vector2.Distance(itemPosition, _cells[i].transform.position) <= 0.395f) {
                    return _cells[i];
                }
            }

            return null;
        }

        public void UpdateCellState() {
            for (var i = 0; i < _cells.Count; i++) {
                _cells[i].TurnOff();
                // Every cell is hidden first, then shown if it is on or a source.
                if (_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn) || _cells[i].state.Equals(Level040Cell.PowerState.TurnedOn)) {
                    _cells[i].TurnOn();
                }
            }
        }

        public void BuildPowerLine() {
            
            for (var i = 0; i < _cells.Count; i++) {
                if (!_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn)) {
                    _cells[i].state = Level040Cell.PowerState.TurnedOff;
                }
            }
            
            // Sources are not reset above, so each one starts the flood.
            for (var i = 0; i < _cells.Count; i++) {
                if (_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn)) {
                    ConnectCell(_cells[i]);

                }
            }
            
            // Sprites are refreshed before CellsConnected, because that check resets non-source
            // states once per source and leaves only the last source's flood in place.
            UpdateCellState();

            if (CellsConnected()) {
                // Disabling every item collider freezes the solved layout.
                for (var i = 0; i < itemsColliders.Length; i++) {
                    itemsColliders[i].enabled = false;
                }
                AudioManager.Instance.PlaySound("Unlock");
                // Both tweens wait one second; the level completes only after the field has slid
                // up.
                transform.DOLocalMoveY(15, 0.5f).OnComplete(() => {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }).SetDelay(1).SetEase(Ease.InExpo);
                shadowRenderer.DOFade(0, 0.5f).SetEase(Ease.InExpo).OnComplete(() => {
                    shadowRenderer.gameObject.SetActive(false);
                }).SetDelay(1);
            }
        }

        /// <summary>
        /// Counts how many item openings along the flood lead into a source cell, and switches on
        /// every cell reached.
        /// </summary>
        public int ConnectCell(Level040Cell cell) {
            int count = 0;
            // An empty cell passes no power and counts 0.
            if (!cell.GetItem()) {
                return count;
            }
            
            for (var i = 0; i < cell.GetItem().openedDirections.Length; i++) {
                // A link counts only if a neighbour exists and that neighbour's item opens back
                // toward this cell.
                if (cell.links[(int)cell.GetItem().openedDirections[i]] != null && cell.links[(int)cell.GetItem().openedDirections[i]].CanConnect((cell.GetItem().openedDirections[i]))) {
                    // Only cells that are off are entered, and they are switched on first. This
                    // marks them visited and keeps the recursion from looping around a cycle.
                    if (cell.links[(int)cell.GetItem().openedDirections[i]].state.Equals(Level040Cell.PowerState.TurnedOff)) {
                        cell.links[(int)cell.GetItem().openedDirections[i]].state = Level040Cell.PowerState.TurnedOn;
                        count += ConnectCell(cell.links[(int)cell.GetItem().openedDirections[i]]);
                    } else if (cell.links[(int)cell.GetItem().openedDirections[i]].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn)) {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// With no AlwaysTurnedOn cell the loop never returns false, so the result is true.
        /// </summary>
        public bool CellsConnected() {

            for (var i = 0; i < _cells.Count; i++) {
                if (_cells[i].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn)) {
                    // Resets all non-source states so each source's count starts from a clean
                    // flood.
                    for (var j = 0; j < _cells.Count; j++) {
                        if (!_cells[j].state.Equals(Level040Cell.PowerState.AlwaysTurnedOn)) {
                            _cells[j].state = Level040Cell.PowerState.TurnedOff;
                        }
                    }
                    var count = ConnectCell(_cells[i]);
                    // For example, a source whose flood reaches sources through only three
                    // openings returns 3, so the puzzle is not solved.
                    if (count < 4) {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
