/*
 * Shows the assigned outside view and plays a step sound on every click; repeated clicks just
 * activate it again.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level020
{
    public class Level020Telescope : MonoBehaviour, IPointerClickHandler
    {
        public GameObject outsideView;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            outsideView.SetActive(true);
            
            AudioManager.Instance.PlaySound("Step");
        }
    }
}
