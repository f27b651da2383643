/*
 * Turns a swipe on the ball into one move request. Pointer down stores the start point, and the
 * first drag at least 25 pixels away sends the swipe direction to the controller.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level095
{
    public class Level095Ball : MonoBehaviour, IDragHandler, IPointerDownHandler
    {
        public Level095Controller controller;

        private Vector2 _tapPosition;
        private bool _swiped;

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            if (!_swiped && Vector2.Distance(_tapPosition, eventData.position) >= 25.0f) {
                _swiped = true;
                _tapPosition -= eventData.position;

                // Start minus current points backwards, so adding 180° gives the drag direction. A
                // drag straight right yields 360°, which matches 0°.
                var angle = Mathf.Atan2(_tapPosition.y, _tapPosition.x) * Mathf.Rad2Deg + 180;

                if (controller.enabled) {
                    controller.MoveBall(angle);
                }
            }
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            _tapPosition = eventData.position;
            _swiped = false;
        }
    }
}
