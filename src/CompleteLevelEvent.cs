/*
 * Event type implementing IEvent with no fields, so raising it passes no data.
 */
using Game.Managers;

namespace Game
{
    public class CompleteLevelEvent : IEvent
    {
    }
}
