/*
 * A draggable chest with no behaviour of its own beyond DragBehaviour; the chest entity disables
 * it once used.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level041 {
    public class Level041Chest : DragBehaviour {
    }
}
