/*
 * Adds nothing to DragBehaviour; the outside view uses its drag handling unchanged.
 */
using Game.Behaviours;

namespace Game.Levels.Level020
{
    public class Level020Outside : DragBehaviour
    {
    }
}
