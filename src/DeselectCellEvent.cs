/*
 * Event that carries one Entity reference in its public field.
 */
using Game.Managers;
using Game.Components;


namespace Game
{
    public class DeselectCellEvent : IEvent
    {
        public Entity entity;
    }
}
