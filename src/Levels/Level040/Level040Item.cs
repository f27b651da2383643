/*
 * A draggable power piece with a set of opened directions. While held it is raised to z -0.5. On
 * release it asks the field for a cell within reach; if that cell is empty, the piece leaves its
 * old cell, registers with the new one, becomes its child and triggers BuildPowerLine. Either way
 * it ends at local (0, 0, -0.1) under its current parent, so a drop with no free cell sends it
 * back where it was.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level040 {
    
    
    public class Level040Item : DragBehaviour {
        
        public Level040Field field; 
        public Level040Cell cell;
        
        public Level040Cell.Direction[] openedDirections;


        public override void OnPointerDownEvent() {
            Vector3 position = _transform.localPosition;
            
            // Raised so the held piece draws in front while it is dragged.
            position.z                = -0.5f;
            _transform.localPosition = position;
            
            AudioManager.Instance.PlaySound("ClickDown");
        }

        public override void OnPointerUpEvent() {
            var nearestCell = field.FindNearestCell(_transform.position);

            // Any occupied cell is refused, including the one the piece already sits in, so
            // dropping it in place skips the rebuild.
            if (nearestCell != null && !nearestCell.ContainsItem()) {
                // The old cell is emptied first so it stops carrying this piece's openings.
                if (this.cell != null) {
                    this.cell.ExtractItem();
                }
                
                nearestCell.SetItem(this);
                SetCell(nearestCell);
                
                // Parenting to the cell makes the local reset below centre the piece on that cell.
                _transform.SetParent(nearestCell.transform);
                
                // Runs after the cell links are updated, so the flood sees the new layout.
                field.BuildPowerLine();
            }

            _transform.localPosition = Vector3.back * 0.1f;
            
            AudioManager.Instance.PlaySound("ClickUp");
        }

        public void SetCell(Level040Cell targetCell) {
            cell = targetCell;
        }

        public Level040Cell GetCell() {
            return cell;
        }

        /// <summary>
        /// Linear scan of openedDirections; CanConnect calls it with the already flipped direction.
        /// </summary>
        public bool DirectionOpened(Level040Cell.Direction direction) {
            for (var i = 0; i < openedDirections.Length; i++) {
                if (openedDirections[i].Equals(direction)) {
                    return true;
                }
            }

            return false;
        }
    }
}
