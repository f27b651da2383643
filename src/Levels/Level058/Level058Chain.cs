/*
 * Once used, shows the opened chest, hides the chain and disables the chest's collider. It is
 * usable only after the lock key enables it.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
    public class Level058Chain : EntityBehaviour
    {
        public GameObject openedChest;
        public Collider2D chestCollider;

        public override void OnEntityUsed()
        {
            openedChest.SetActive(true);
            gameObject.SetActive(false);
            chestCollider.enabled = false;
            AudioManager.Instance.PlaySound("HitChain");
        }
    }
}
