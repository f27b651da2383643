/*
 * Empty event type implementing IEvent that carries no data, so its type alone identifies it.
 */
using Game.Managers;

namespace Game
{
	public class ChangeLanguageEvent : IEvent
	{
    }
}
