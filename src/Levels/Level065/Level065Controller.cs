/*
 * Runs the path puzzle. The player taps a start cell and then picks directions; each pick keeps
 * lighting cells that way until the next cell is missing or already lit. The arrows follow the
 * current cell. When no arrow remains, Check completes the level if every cell is lit, and
 * otherwise clears the board and shakes. enabled serves as a busy flag: cells check it before
 * passing on clicks, and tween callbacks set it back.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level065 {
    public class Level065Controller : CacheBehaviour {
        public Level065Navigation navigation;
        public Transform navigationTransform;
        public Transform cellsHandlerTransform;
        public Level065Cell[] cells;
        public Collider2D _collider2d;
        private Level065Cell _activeCell;

        public override void Start() {
            base.Start();
            // Rebuilds cells from the children of cellsHandlerTransform in child order and
            // replaces any list set in the inspector; a child without Level065Cell leaves a null
            // entry.
            cells = new Level065Cell[cellsHandlerTransform.childCount];
            for(int i = 0; i < cellsHandlerTransform.childCount; i++) {
                cells[i] = cellsHandlerTransform.GetChild(i).GetComponent<Level065Cell>();
            }
        }

        public void Show() {
            AudioManager.Instance.PlaySound("Toggle");
            // Turns off the collider so the panel can't be opened again; the panel then slides in
            // to x 0 over two seconds.
            _collider2d.enabled = false;
            gameObject.SetActive(true);
            _transform.DOLocalMoveX(0, 2f).SetEase(Ease.OutBack);
        }

        private void Check() {
            for(int i = 0; i < cells.Length; i++) {
                // Any unlit cell means a dead end: every cell is cleared, the current cell is
                // forgotten and input stays off during the half-second shake.
                if(!cells[i].Activated()) {
                    _activeCell = null;
                    navigationTransform.gameObject.SetActive(false);
                    for(int j = 0; j < cells.Length; j++) {
                        cells[j].Deactivate();
                    }
                    enabled = false;
                    _transform.DOShakePosition(0.5f, 0.3f, 15, 90).OnComplete(() => {
                        enabled = true;
                    });
                    AudioManager.Instance.PlaySound("Error");
                    return;
                }
            }

            // Every cell is lit: input stays off while the panel slides out to x 10, and then the
            // level completes.
            enabled = false;
            AudioManager.Instance.PlaySound("Toggle");
            AudioManager.Instance.PlaySound("Success");
            _transform.DOLocalMoveX(10, 2f).SetEase(Ease.InBack).OnComplete(() => {
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel(null);
            });
        }

        private void UpdateNavigation() {
            navigationTransform.gameObject.SetActive(true);
            // Moves the arrows under the current cell and centres them on it.
            navigationTransform.SetParent(_activeCell.transform);
            navigationTransform.localPosition = Vector3.zero;
            navigation.UpdateArrows(_activeCell);
            // With no free neighbour the path can't grow, so the board is judged at once.
            if(navigation.Blocked()) {
                Check();
            }
        }

        public void ActivateCell(Level065Cell targetCell) {
            // Only the first tap chooses a start; taps on other cells are ignored until Check
            // clears _activeCell.
            if(_activeCell == null) {
                AudioManager.Instance.PlaySound("Tap");

                enabled = false;
                _activeCell = targetCell;
                _activeCell.Activate(() => {
                    enabled = true;
                });
                // The arrows are set up at once, while the start cell's fade and the reset of
                // enabled are still pending.
                UpdateNavigation();
            }
        }

        public void ActivateDirection(Level065Cell.Direction direction) {
            AudioManager.Instance.PlaySound("Tap", 0.2f, 1);
            navigationTransform.gameObject.SetActive(false);
            enabled = false;
            if(_activeCell != null) {
                Level065Cell linkedCell = _activeCell.GetLinkedCell(direction);
                // Moves one cell per call. After a neighbour fades in, it becomes the current cell
                // and the method calls itself with the same direction. Example: if Right links A
                // to B and B to C, and C has no Right link, then B and C light up in turn and the
                // else branch shows the arrows around C.
                if(linkedCell != null && !linkedCell.Activated()) {
                    linkedCell.Activate(() => {
                        _activeCell = linkedCell;
                        ActivateDirection(direction);
                    });
                } else {
                    enabled = true;
                    UpdateNavigation();
                }
            } else {
                // With no current cell there is nothing to move, so input is simply restored.
                enabled = true;
            }
        }

        public void ActivateLeft() {
            // Tap plays here, and again inside ActivateDirection with its own arguments.
            AudioManager.Instance.PlaySound("Tap");
            ActivateDirection(Level065Cell.Direction.Left);
            
        }

        public void ActivateRight() {
            AudioManager.Instance.PlaySound("Tap");
            ActivateDirection(Level065Cell.Direction.Right);
        }

        public void ActivateTop() {
            AudioManager.Instance.PlaySound("Tap");
            ActivateDirection(Level065Cell.Direction.Top);
        }

        public void ActivateBottom() {
            AudioManager.Instance.PlaySound("Tap");
            ActivateDirection(Level065Cell.Direction.Bottom);
        }
    }
}
