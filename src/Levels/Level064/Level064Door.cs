/*
 * Waits for the key entity to be picked up and then slides the stand aside. When an entity is used
 * on the door, it completes the level one second later. The pickup listener is removed when the
 * matching key is picked up or when the component is disabled.
 */
using Game.Levels.Level001;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;
using System.Collections;
using DG.Tweening;
using Game.Components;

namespace Game.Levels.Level064 {
    public class Level064Door : EntityBehaviour {
        public Transform stand;
        public Entity keyEntity;

        public override void Start() {
            base.Start();
            EventsManager.Instance.AddListener<EntityPickedEvent>(OnKeyPickup);
        }

        public override void OnDisable() {
            EventsManager.Instance.RemoveListener<EntityPickedEvent>(OnKeyPickup);
        }

        private void OnKeyPickup(EntityPickedEvent eventData) {
            // Other entities' pickups are ignored, and the listener stays registered until this
            // key is picked up.
            if(eventData.entity.Equals(keyEntity)) {
                AudioManager.Instance.PlaySound("Drag");
                // Only z changes, to -3; x and y are kept, and then x tweens to 4 over one second.
                stand.localPosition = new Vector3(stand.localPosition.x, stand.localPosition.y, -3);
                stand.DOLocalMoveX(4, 1).SetEase(Ease.OutExpo);
                EventsManager.Instance.RemoveListener<EntityPickedEvent>(OnKeyPickup);
            }
        }

        public override void OnEntityUsed() {
            // The collider is turned off so the door can't be used again during the one-second
            // wait.
            _collider2D.enabled = false;
            StartCoroutine(OpenDoors());
        }

        private IEnumerator OpenDoors() {
            yield return new WaitForSeconds(1f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel(null);
        }
    }
}
