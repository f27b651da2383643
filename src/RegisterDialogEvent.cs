/*
 * Event carrying one UIDialog reference in its public field.
 */
using Game.Managers;
using Game.UI;

namespace Game
{
    public class RegisterDialogEvent : IEvent
    {
        public UIDialog dialog;
    }
}
