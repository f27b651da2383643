/*
 * A clickable cell that cycles through the minigame's shared sprite list. It starts on its initial
 * sprite and counts as solved when it matches the required index.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level061
{
    public class Level061Cell : CacheBehaviour, IPointerClickHandler
    {
        public Level061Minigame controller;
        public int requiredSpriteID;
        public int initialSpriteID;
        
        private int _currentSpriteID;

        public override void Start()
        {
            base.Start();
            _currentSpriteID = initialSpriteID;
            _spriteRenderer.sprite = controller.cellSprites[initialSpriteID];
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if(controller.enabled)
            {
                AudioManager.Instance.PlaySound("Pick");
                // Disabling the collider blocks repeat clicks while the cell shrinks, changes and
                // regrows.
                _collider2D.enabled = false;
                _transform.DOScale(Vector3.one * 0.5f, 0.1f).OnComplete(delegate
                {
                    _currentSpriteID++;
                    // Wrap example with 3 sprites: index 2 advances to 3, which is past the end,
                    // so it becomes 0.
                    if(_currentSpriteID > controller.cellSprites.Length - 1)
                    {
                        _currentSpriteID = 0;
                    }
                    _spriteRenderer.sprite = controller.cellSprites[_currentSpriteID];
                    _transform.DOScale(Vector3.one, 0.1f).OnComplete(delegate
                    {
                        // Check runs before the collider returns. A solved check disables the
                        // controller, so clicks stop passing the guard above.
                        controller.Check();
                        _collider2D.enabled = true;
                    }).SetEase(Ease.OutBack);
                });
            }
        }

        public bool Valid()
        {
            return requiredSpriteID == _currentSpriteID;
        }
    }
}
