/*
 * Handles a click by adding one light to the linked safe, turning on every object in buttons,
 * disabling this component and playing a click.
 */
using Game.Levels.Level001;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level064 {
    public class Level064Button : MonoBehaviour, IPointerClickHandler {
        public GameObject[] buttons;
        public Level064Safe safe;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            safe.ActivateLight();
            for(int i = 0; i < buttons.Length; i++) {
                buttons[i].SetActive(true);
            }
            // A disabled component gets no more pointer events, so this button adds at most one
            // light.
            enabled = false;
            AudioManager.Instance.PlaySound("Click");
        }
    }
}
