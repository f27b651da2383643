/*
 * Lets a player draw lines from node to node. Each node stores its neighbours with a precomputed
 * direction and distance. UpdateLineLength points the node's line at the unused neighbour closest
 * to the pointer's direction and grows the line with the pointer. When the pointer reaches that
 * neighbour, the link is marked used on both ends and reported to the controller, which also
 * supplies lines through DequeueLine. Reset clears the used flags and the line reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Levels.Level101
{
    public class Level101MiniGameNode : MonoBehaviour
    {
        public Level101MiniGameController controller;
        /// <summary>
        /// Link is a struct, so every loop below copies an entry, edits it and writes it back into
        /// the list. Without the write-back the edit is lost.
        /// </summary>
        public List<Link> links;
        public Type type;

        Level101MiniGameLine _line;

        void Awake()
        {
            // Calculating angles for every link

            for (var i = 0; i < links.Count; i++)
            {
                var link = links[i];

                Vector2 diffrence = link.node.transform.position - transform.position;
                // Adding 180 shifts Atan2's -180..180 range into 0..360 and turns it half a
                // circle. A neighbour straight to the right (difference (1,0)) gets 180, and one
                // straight above gets 270. UpdateLineLength applies the same shift, so the two
                // angles stay comparable.
                link.angle = Mathf.Atan2(diffrence.y, diffrence.x) * Mathf.Rad2Deg + 180f;
                link.distance = Vector2.Distance(transform.position, link.node.transform.position);

                links[i] = link;
            }
        }

        /// <summary>
        /// Marks the first link back to the given node as used, so an edge drawn from one end
        /// cannot be drawn again from the other.
        /// </summary>
        public void MarkBackLinkAsUsed(Level101MiniGameNode node)
        {
            for (var i = 0; i < links.Count; i++)
            {
                var link = links[i];

                if (link.node.Equals(node))
                {
                    link.used = true;
                    links[i] = link;

                    break;
                }
            }
        }

        public bool LineAppended()
        {
            return _line != null;
        }

        public void Reset()
        {
            _line = null;

            for (var i = 0; i < links.Count; i++)
            {
                var link = links[i];

                link.used = false;

                links[i] = link;
            }
        }

        /// <summary>
        /// Takes a line from the controller and parents it to this node with no rotation and a
        /// small downward offset. The line stays at minimum length until the pointer moves.
        /// </summary>
        public void AppendLine()
        {
            _line = controller.DequeueLine();
            _line.transform.SetParent(transform);
            _line.transform.localEulerAngles = Vector3.zero;
            _line.transform.localPosition = Vector3.zero + new Vector3(0, -0.07f, 0);
            _line.SetLength(0f);
        }

        /// <summary>
        /// Does nothing until AppendLine has run.
        /// </summary>
        public void UpdateLineLength(Vector2 pointerPosition)
        {
            if (LineAppended())
            {
                var distanceFromPoiterToNode = Vector2.Distance(pointerPosition, transform.position);

                // Within 0.1 units of the node the line shrinks to its minimum instead of aiming
                // at a neighbour.
                const float clampDistance = 0.1f;

                if (distanceFromPoiterToNode >= clampDistance)
                {
                    Vector2 diffrene = pointerPosition - (Vector2)transform.position;
                    var targetAngle = Mathf.Atan2(diffrene.y, diffrene.x) * Mathf.Rad2Deg + 180f;

                    for (var i = 0; i < links.Count; i++)
                    {
                        var link = links[i];

                        if (!link.used)
                        {
                            const float offset = 45f;

                            // A link qualifies when the pointer's direction is within 45 degrees
                            // of it either way. DeltaAngle handles the wrap, so 350 and 10 are 20
                            // apart. Used links are skipped so an edge cannot be retraced.
                            var deltaAngle = Mathf.Abs(Mathf.DeltaAngle(targetAngle, link.angle));

                            if (deltaAngle <= offset)
                            {
                                const float shortenOffset = 0.07f;

                                var pointerDistance = Vector2.Distance(transform.position, pointerPosition);

                                // With the shifted angle, a neighbour to the right (180) gives a z
                                // rotation of -90, which turns the line's local y axis toward it.
                                _line.transform.localEulerAngles = new Vector3(0, 0, link.angle - 270f);
                                _line.transform.localPosition = Vector3.zero + new Vector3(shortenOffset * Mathf.Cos(link.angle * Mathf.Deg2Rad), shortenOffset * Mathf.Sin(link.angle * Mathf.Deg2Rad), 0);
                                // The loop does not stop on a match that is still short, so a
                                // later unused link that is also within 45 degrees replaces this
                                // placement.
                                _line.SetLength(pointerDistance);

                                // Reaching the neighbour's distance completes the link. The line
                                // is fixed at full length, the neighbour is activated, and both
                                // ends mark the edge used before the controller hears of it.
                                if (pointerDistance >= link.distance)
                                {
                                    _line.SetLength(link.distance + shortenOffset);
                                    controller.ActivateNode(link.node);

                                    link.used = true;
                                    links[i] = link;

                                    link.node.MarkBackLinkAsUsed(this);

                                    controller.OnLinked(this, link.node);

                                    // Only a link that touches a Finish node triggers the
                                    // controller's Check. Either way the scan ends here, as the
                                    // line now grows from the neighbour.
                                    if (type != Type.Finish && link.node.type != Type.Finish)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        controller.Check();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    _line.SetLength(0f);
                }
            }
        }

        [System.Serializable]
        public struct Link
        {
            public Level101MiniGameNode node;
            public float angle;
            public float distance;
            public bool used;
        }

        public enum Type
        {
            Normal,
            Initial,
            Finish,
        }
    }
}
