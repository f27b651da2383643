/*
 * Single jigsaw piece. It lists which neighbours it joins and on which side. After a drag it asks
 * the controller to merge its group with the group of any neighbour lying in the expected
 * direction within 2 units.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level062
{
    public class Level062Part : CacheBehaviour
    {
        [System.Serializable]
        public class Link
        {
            public Level062Part part;
            public DragBehaviour.Position position;
        }
        
        public Link[] links;        
        public int id;
        public Level062Group group;

        public void FindLinks()
        {
            for(int i = 0; i < links.Length; i++)
            {
                Link link = links[i];
                // Neighbours already in this group are skipped, so groups never merge with
                // themselves.
                if (link.part.group.Equals(group))
                {
                    continue;
                }
                var position = GetPosition(_transform.position, link.part._transform.position);
                if (position == link.position && Vector2.Distance(_transform.position, link.part._transform.position) <= 2f)
                {
                    group.controller.MergeGroups(link.part.group, group);                    
                }
            }
        }

        public void SetGroup(Level062Group targetGroup)
        {
            group = targetGroup;
            _transform.SetParent(group.transform);           
        }

        public DragBehaviour.Position GetPosition(Vector2 elementPosition, Vector2 linkPosition)
        {
            var direction = linkPosition - elementPosition;
            // Adding 180 moves the angle into the range 0 to 360 and reverses it, so the result
            // names this piece's side relative to the neighbour. For example, a neighbour directly
            // to the right gives 0 + 180 = 180, which is Left.
            var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 180f;
            // Each side accepts ±15 degrees. Any other angle returns Middle, which never matches a
            // link side that is set to Top, Left, Bottom or Right.
            if (angle >= 75f && angle <= 105f) return DragBehaviour.Position.Top;
            if (angle >= 165f && angle <= 195f) return DragBehaviour.Position.Left;
            if (angle >= 255f && angle <= 285f) return DragBehaviour.Position.Bottom;
            if ((angle >= 0f && angle <= 15f) || (angle >= 345f && angle <= 360f)) return DragBehaviour.Position.Right;
            return DragBehaviour.Position.Middle;
        }
    }
}
