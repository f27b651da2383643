/*
 * Adds nothing to DragBehaviour; the rock uses its drag handling unchanged.
 */
using Game.Behaviours;

namespace Game.Levels.Level017
{
    public class Level017Rock : DragBehaviour
    {
    }
}
