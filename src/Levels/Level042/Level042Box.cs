/*
 * A box that slides open when clicked and closes once its lens is picked up. A click reveals the
 * lens entity, moves the box to openedPosition and disables the collider. A PickupEntityEvent for
 * that same lens moves the box back to closedPosition. The pickup listener is registered only
 * while the component is enabled.
 */
using DG.Tweening;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level042 {
    public class Level042Box : MonoBehaviour, IPointerClickHandler {
        public float closedPosition;
        public float openedPosition;
        public Entity lensEntity;
        private Transform _transform;
        private Collider2D _collider;

        void Start() {
            _transform = transform;
            _collider  = GetComponent<Collider2D>();
        }

        private void OnEnable() {
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnLensPickUp);
        }

        private void OnDisable() {
            if (EventsManager.Instance != null)
                EventsManager.Instance.RemoveListener<PickupEntityEvent>(OnLensPickUp);
        }

        private void OnLensPickUp(PickupEntityEvent eventData) {
            // Pickups of any other entity are ignored.
            if (eventData.entity.Equals(lensEntity)) {
                _transform.DOLocalMoveX(closedPosition, 0.3f);
            }
        }
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            lensEntity.gameObject.SetActive(true);
            _transform.DOLocalMoveX(openedPosition, 0.3f);
            // Nothing here turns the collider back on, so closing the box does not allow a second
            // opening.
            _collider.enabled = false;
            AudioManager.Instance.PlaySound("Table");
        }
    }
}
