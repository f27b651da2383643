/*
 * Runs one tile of a rotate-and-swap picture puzzle. The first click on a tile lifts it and shows
 * a shadow under it. A second click either turns that tile a quarter turn or swaps it with another
 * tile, as the controller decides. While a tween runs the tile disables the controller, so every
 * click is ignored until Select finishes or until the controller's Check re-enables it. A tile
 * counts as solved only when it shows its required sprite at rotation zero.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level057
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class Level057Cell : CacheBehaviour, IPointerClickHandler
    {
        public Sprite _requiredSprite;
        public SpriteRenderer shadowRenderer;
        public Level057Controller controller;

        /// <summary>
        /// Quarter turns in the range 0 to 3; Rotate wraps it back to 0.
        /// </summary>
        private int _rotation;
        private Vector3 _selectedScale = new Vector3(1.2f, 1.2f, 1f);        

        public Sprite CellSprite
        {
            get
            {
                return _spriteRenderer.sprite;
            }
            set
            {
                _spriteRenderer.sprite = value;
            }
        }

        public int Rotation
        {
            get
            {
                return _rotation;
            }
            // Applies the angle at once, with no tween. Shuffle and SwitchFast rely on this to
            // place tiles instantly.
            set
            {
                _rotation = value;
                _transform.localRotation = Quaternion.Euler(0f, 0f, _rotation * 90f);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if(controller.enabled)
            {
                controller.SelectCell(this);   
            }
        }

        /// <summary>
        /// Moves the shared shadow under this tile, fades it in, and raises and enlarges the tile.
        /// The controller is re-enabled only when the scale tween ends, so a second click can't
        /// arrive halfway through the animation.
        /// </summary>
        public void Select()
        {
            shadowRenderer.gameObject.SetActive(true);
            shadowRenderer.transform.SetParent(_transform);
            shadowRenderer.color = Color.clear;
            shadowRenderer.transform.localPosition = Vector3.forward * 0.1f;
            shadowRenderer.DOColor(Color.white, 0.2f);
            controller.enabled = false;
            _transform.DOLocalMoveZ(-0.5f, 0.2f);
            _transform.DOScale(_selectedScale, 0.2f).OnComplete(delegate
            {
                controller.enabled = true;
            });
        }

        /// <summary>
        /// Controller stays disabled after this call. Check turns it back on only if the puzzle
        /// isn't solved yet.
        /// </summary>
        public void Rotate()
        {
            controller.enabled = false;
            _rotation++;
            // Wrap example: 3 becomes 4, which resets to 0, so the tile tweens to 0 degrees.
            if(_rotation == 4)
            {
                _rotation = 0;
            }
            _transform.DOLocalRotate(Vector3.forward * _rotation * 90f, 0.2f);
            _transform.DOLocalMoveZ(-0.1f, 0.2f);
            _transform.DOScale(Vector3.one, 0.2f).OnComplete(delegate
            {
                shadowRenderer.gameObject.SetActive(false);
                controller.Check();
            });
        }

        /// <summary>
        /// Both tiles shrink to half size. Their contents are swapped while they are small, and
        /// then both grow back. Check runs once this tile is back to full size.
        /// </summary>
        public void Switch(Level057Cell targetCell)
        {
            controller.enabled = false;
            targetCell.transform.DOScale(Vector3.one * 0.5f, 0.2f);
            _transform.DOLocalMoveZ(-0.1f, 0.2f);
            _transform.DOScale(Vector3.one * 0.5f, 0.2f).OnComplete(delegate
            {
                shadowRenderer.gameObject.SetActive(false);
                SwitchFast(targetCell);
                targetCell.transform.DOScale(Vector3.one, 0.2f);
                _transform.DOScale(Vector3.one, 0.2f).OnComplete(delegate
                {
                    controller.Check();
                });
            });
        }

        /// <summary>
        /// Swaps only the sprite and the rotation; the tiles keep their positions.
        /// </summary>
        public void SwitchFast(Level057Cell targetCell)
        {
            Sprite sprite = CellSprite;
            int rotation = Rotation;
            CellSprite = targetCell.CellSprite;
            Rotation = targetCell.Rotation;
            targetCell.CellSprite = sprite;
            targetCell.Rotation = rotation;
        }

        public bool Valid()
        {
            return _requiredSprite.Equals(CellSprite) && _rotation == 0;
        }
    }
}
