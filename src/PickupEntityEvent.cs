/*
 * Event carrying an Entity reference and a silent flag.
 */
using Game.Managers;
using Game.Components;

namespace Game
{
	public class PickupEntityEvent : IEvent
	{
        public Entity entity;
        public bool silent;
    }
}
