/*
 * A cell of a six-neighbour grid in the power puzzle. It holds at most one item, a power state,
 * and links to neighbours indexed by Direction. The field reads the state to show or hide the
 * sprite. CanConnect tells whether the item placed here opens back toward the neighbour asking.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level040 {
    
    
    public class Level040Cell : CacheBehaviour {
        
        public Level040Item item;

        public PowerState state;
        
        public enum Direction {
            Top = 0, LeftTop = 1, LeftBottom = 2, Bottom = 3, RightBottom = 4, RightTop = 5
        }
        
        /// <summary>
        /// Indexed by (int)Direction; a null entry means no neighbour on that side.
        /// </summary>
        public Level040Cell[] links = new Level040Cell[6];

        public enum PowerState {
            /// <summary>
            /// AlwaysTurnedOn marks a power source; BuildPowerLine never resets it.
            /// </summary>
            TurnedOff, TurnedOn, AlwaysTurnedOn
        }

        public bool ContainsItem() {
            return item != null;
        }

        /// <summary>
        /// If the cell is occupied it returns false and keeps its current item.
        /// </summary>
        public bool SetItem(Level040Item targetItem) {
            if (item != null) {
                return false;
            }

            item = targetItem;
            
            return true;
        }

        public Level040Item GetItem() {
            return item;
        }

        public void ExtractItem() {
            item = null;
        }

        public void TurnOff() {
            _spriteRenderer.enabled = false;
        }

        public void TurnOn() {
            _spriteRenderer.enabled = true;
        }

        public bool CanConnect(Direction fromDirection) {
            
            // Flips to the opposite side by adding 3 modulo 6. For example, Top (0) becomes Bottom
            // (3), and RightBottom (4) becomes LeftTop (1). The item here must open toward the
            // cell asking.
            var direction = (Direction)(int)Mathf.Repeat((int)fromDirection + 3, 6);
            
            if (GetItem() != null && GetItem().DirectionOpened(direction)) {
                return true;
            }

            return false;
        }
    }
}
