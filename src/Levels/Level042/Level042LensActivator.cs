/*
 * Makes the lens draggable only while it is selected. It enables the lens collider when a cell
 * holding the lens entity is selected and disables it when that entity is deselected. It listens
 * to both events only while this component is enabled and the event manager exists.
 */
using Game.Components;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level042 {
    public class Level042LensActivator : MonoBehaviour {
        public Entity lensEntity;
        public Collider2D lensCollider;
        private void OnEnable() {
            if (EventsManager.Instance != null) {
                EventsManager.Instance.AddListener<SelectCellEvent>(OnCellSelect);
                EventsManager.Instance.AddListener<DeselectCellEvent>(OnCellDeselect);
            }
        }
        private void OnDisable() {
            if (EventsManager.Instance != null) {
                EventsManager.Instance.RemoveListener<SelectCellEvent>(OnCellSelect);
                EventsManager.Instance.RemoveListener<DeselectCellEvent>(OnCellDeselect);
            }
        }
        
        private void OnCellSelect(SelectCellEvent eventData) {
            // Selecting any other entity leaves the collider as it is.
            if (eventData.entity.Equals(lensEntity)) {
                lensCollider.enabled = true;
            }
        }
        private void OnCellDeselect(DeselectCellEvent eventData) {
            // A deselect event may carry no entity, so a reference null check comes before Equals.
            if (!ReferenceEquals(eventData.entity, null) && eventData.entity.Equals(lensEntity)) {
                lensCollider.enabled = false;
            }
        }
    }
}
