/*
 * A clickable grid cell that shows an icon chosen by its type, plus a background sprite for its
 * activated state. The controller supplies all sprites: GetSpriteByType gives the normal or
 * selected icon, and activatedCell or deactivatedCell gives the background. A click only passes
 * the cell to the controller's SelectCell, while the other public methods change the cell's type,
 * flag or sprites when called.
 */
using Game.Behaviours;
using Game.Managers;

using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level092
{
    public class Level092Cell : MonoBehaviour, IPointerClickHandler
    {
        public Level092Controller controller;
        public Level092Controller.IconType type;

        public SpriteRenderer iconRenderer;

        private SpriteRenderer _renderer;
        /// <summary>
        /// Kept apart from the sprite, so Activated does not depend on comparing sprites.
        /// </summary>
        private bool _activated;

        void Awake()
        {
            // Uses controller and iconRenderer in Awake, so both must already be assigned when the
            // cell wakes.
            iconRenderer.sprite = controller.GetSpriteByType(type, false);
            _renderer = GetComponent<SpriteRenderer>();
        }

        public void Select()
        {
            AudioManager.Instance.PlaySound(Level092SoundId.ClickDown.ToString());
            iconRenderer.sprite = controller.GetSpriteByType(type, true);
        }

        public void Deselect()
        {
            AudioManager.Instance.PlaySound(Level092SoundId.ClickUp.ToString());
            iconRenderer.sprite = controller.GetSpriteByType(type, false);
        }

        public void SetType(Level092Controller.IconType targetType)
        {
            type = targetType;
            // Shows the unselected icon for the new type, so a selected cell loses its highlight
            // when its type changes.
            iconRenderer.sprite = controller.GetSpriteByType(type, false);
        }

        public void Activate()
        {
            _renderer.sprite = controller.activatedCell;
            _activated = true;
        }

        public void Deactivate()
        {
            _renderer.sprite = controller.deactivatedCell;
            _activated = false;
        }

        public bool Activated()
        {
            return _activated;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            controller.SelectCell(this);
        }
    }
}
