/*
 * A clickable exit: a click switches off this component and its cached 2D collider, then raises a
 * level-complete event. Enable and Disable always switch both of them together.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using Game.Behaviours;
using Game.Managers;

namespace Game.Components
{
    public class Corridor : CacheBehaviour, IPointerClickHandler
    {
        public void Enable()
        {
            enabled = true;
            _collider2D.enabled = true;
        }

        public void Disable()
        {
            enabled = false;
            _collider2D.enabled = false;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Disable();
            EventsManager.Instance.TriggerEvent(new CompleteLevelEvent());
        }
    }
}
