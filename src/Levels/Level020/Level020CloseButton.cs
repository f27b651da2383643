/*
 * Hides the assigned outside view and plays the breathing sound on every click.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level020
{
    public class Level020CloseButton : MonoBehaviour, IPointerClickHandler
    {
        public GameObject outsideView;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            outsideView.SetActive(false);

            AudioManager.Instance.PlaySound("Breathing");
        }
    }
}
