/*
 * Turns a click on this object into a world-space point through the main camera and passes it to
 * the controller's OnMiss.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.HOG
{
    public class HOGBackground : MonoBehaviour, IPointerClickHandler 
    {
        public HOGController controller;

        public void OnPointerClick(PointerEventData eventData)
        {
            controller.OnMiss(Camera.main.ScreenToWorldPoint(eventData.position));
        }
    }
}
