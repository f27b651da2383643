/*
 * Event with no fields; Engine triggers it once every prefab has been created.
 */
using Game.Managers;

namespace Game
{
    public class LoadingCompleteEvent : IEvent
    {
    }
}
