/*
 * Draggable cluster of puzzle parts. Pressing it brings it forward, and releasing it lets each
 * part look for neighbours to merge with.
 */
using Game.Behaviours;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level062
{
    public class Level062Group : DragBehaviour
    {
        public List<Level062Part> parts;
        public Level062Controller controller;

        public override void OnPointerDownEvent()
        {
            // Each press takes a value below any earlier press, so the group picked most recently
            // gets the smallest z.
            controller.z -= .01f;
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, controller.z);
        }

        /// <summary>
        /// parts[0] is the anchor. Each other part is placed at its layout offset relative to the
        /// anchor, so for layout offsets (1,0) and (3,0) the second part sits at (2,0).
        /// </summary>
        public void Arrange()
        {
            for(int i = 1; i < parts.Count; i++)
            {
                parts[i].transform.localPosition = controller.partsDelta[parts[i].id] - controller.partsDelta[parts[0].id];
            }
        }

        public override void OnPointerUpEvent()
        {
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i].FindLinks();
            }
        }
    }
}
