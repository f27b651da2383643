/*
 * Event type with no fields implementing IEvent, so it carries no data.
 */
using Game.Managers;

namespace Game
{
	public class KeyboardShowEvent : IEvent
	{
    }
}
