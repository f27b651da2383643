/*
 * Shows an arrow for each direction from the given cell that leads to an unlit neighbour and hides
 * the rest. It remembers how many arrows it showed, so Blocked can report a dead end.
 */
using UnityEngine;

namespace Game.Levels.Level065 {
    public class Level065Navigation : MonoBehaviour {
        [System.Serializable]
        public class Arrow {
            public Level065Cell.Direction direction;
            public GameObject arrow;
        }
        
        public Arrow[] arrows;
        private int _arrowsActivated = 0;

        public void UpdateArrows(Level065Cell cell) {
            for(int i = 0; i < arrows.Length; ++i) {
                arrows[i].arrow.SetActive(false);
            }

            // Counts the arrows shown; two arrows with the same direction both count.
            _arrowsActivated = 0;
            for(int i = 0; i < cell.links.Length; ++i) {
                // Each link needs a non-null cell here; an unlit neighbour shows every arrow whose
                // direction matches its link.
                if(!cell.links[i].cell.Activated()) {
                    for(int j = 0; j < arrows.Length; ++j) {
                        if(arrows[j].direction ==  cell.links[i].direction) {
                            arrows[j].arrow.SetActive(true);
                            _arrowsActivated++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the last UpdateArrows call showed nothing; the value only changes when
        /// UpdateArrows runs again.
        /// </summary>
        public bool Blocked() {
            return _arrowsActivated == 0;
        }
    }
}
