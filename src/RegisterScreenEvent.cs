/*
 * Event carrying one UIScreen reference in its public field.
 */
using Game.Managers;
using Game.UI;

namespace Game
{
    public class RegisterScreenEvent : IEvent
    {
        public UIScreen screen;
    }
}
