/*
 * Clicking this object calls Show on the linked tip, which ignores the call if it is already
 * visible.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level035 {
    public class Level035TipButton : CacheBehaviour, IPointerClickHandler {
        public Level035Tip tip;
        public void OnPointerClick(PointerEventData eventData) {
            tip.Show();
        }
    }
}
