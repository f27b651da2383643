/*
 * Bricks that play dust when the stick entity is picked up and, when an entity is used on them,
 * give way to a hole.
 */
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level015
{
    public class Level015Bricks : EntityBehaviour
    {
        public GameObject hole;
        public ParticleSystem dustParticleSystem;
        public Entity stickEntity;

        public override void Awake()
        {
            base.Awake();
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnStickPickup);
        }

        public override void OnDisable()
        {
            base.OnDisable();

            // The check skips removal when the manager instance no longer exists.
            if (EventsManager.Instance != null)
            {
                EventsManager.Instance.RemoveListener<PickupEntityEvent>(OnStickPickup);
            }
        }

        private void OnStickPickup(PickupEntityEvent eventData)
        {
            // Pickups of any other entity are ignored.
            if (eventData.entity.Equals(stickEntity))
            {
                dustParticleSystem.Play();
            }
        }

        public override void OnEntityUsed()
        {
            hole.SetActive(true);
            // Deactivating the object also runs OnDisable, which removes the pickup listener.
            gameObject.SetActive(false);

            AudioManager.Instance.PlaySound("Hit");
        }
    }
}
