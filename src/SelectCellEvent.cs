/*
 * Event carrying one Entity reference in its public field.
 */
using Game.Managers;
using Game.Components;

namespace Game
{
    public class SelectCellEvent : IEvent
    {
        public Entity entity;
    }
}
