/*
 * A node in a path puzzle whose child view shows whether it has been visited. Reset shrinks the
 * view to 0.2 scale and hides it, Perform shows it at the node's centre, and Activate sets it to
 * full size. Activated reports visibility, so a performed but not yet activated cell already
 * counts as visited. GetLink returns the first neighbour registered for a direction, and
 * LinksAvailable reports whether any neighbour is still unvisited.
 */
using System;
using UnityEngine;

namespace Game.Levels.Level089
{
    public class Level089Cell : MonoBehaviour
    {
        public enum Direction
        {
            Left,
            Top,
            Right,
            Bottom
        }

        [Serializable]
        public class Link
        {
            public Direction direction;
            public Level089Cell cell;
        }

        public Link[] links;
        public Transform view;

        void Awake()
        {
            // The view is taken to be the first child.
            view = transform.GetChild(0);
            Reset();
        }

        public void Reset()
        {
            view.localScale = Vector3.one * 0.2f;
            view.gameObject.SetActive(false);
        }

        public void Perform()
        {
            view.localPosition = Vector3.zero;
            view.gameObject.SetActive(true);
        }

        public void Activate()
        {
            view.localScale = Vector3.one;
        }

        public bool Activated()
        {
            return view.gameObject.activeSelf;
        }

        public Level089Cell GetLink(Direction direction)
        {
            for (int i = 0; i < links.Length; i++)
            {
                if (links[i].direction == direction)
                {
                    return links[i].cell;
                }
            }
            // Null means no neighbour lies in that direction.
            return null;
        }

        public bool LinksAvailable()
        {
            for (int i = 0; i < links.Length; i++)
            {
                // Every link's cell is dereferenced, so each link needs a cell assigned.
                if (!links[i].cell.Activated())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
