/*
 * Lets a scene object accept inventory items: a click uses the selected cell's entity only if that
 * entity is in the entities list. Using it has the entity use itself, optionally removing it, then
 * runs OnEntityUsed and plays the use sound when one is named.
 */
using System.Collections.Generic;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Behaviours
{
    public abstract class EntityBehaviour : CacheBehaviour, IPointerClickHandler
    {
        public bool removeEntityOnUse;
        public List<Entity> entities;
        public string onUseSound;
        
        public void OnPointerClick(PointerEventData eventData)
        {
            var cell = UIManager.Instance.GetInventoryController().SelectedCell();
            if (cell != null && entities.Contains(cell.GetEntity()))
            {
                UseEntity(cell.GetEntity());
            }
        }

        public void UseEntity(Entity entity)
        {
            entity.Use(removeEntityOnUse);
            OnEntityUsed();

            if (onUseSound != null && onUseSound.Length > 0)
            {
                AudioManager.Instance.PlaySound(onUseSound);
            }
        }

        public abstract void OnEntityUsed();
    }
}
