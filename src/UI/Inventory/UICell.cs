/*
 * Implements an inventory slot that holds one Entity, shows its sprite fitted into a 130-unit box,
 * and turns clicks into select, deselect or combine actions. PushEntity locks the cell while the
 * icon flies from the entity's world position into the slot. When that animation ends, or at once
 * when silent, it raises EntityPickedEvent and unlocks the cell. Select and Deselect raise events
 * through cached event objects. Clean hides the held entity and empties the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game.Components;
using Game.Managers;
using DG.Tweening;

namespace Game.UI.Inventory
{
	public class UICell : MaskableGraphic, IPointerClickHandler
	{
		public Image 				entityIconComponent;
		public GameObject			selectionView;

		private Toggle				_toggleComponent;

		private Entity				_entity;
		private bool				_selected;

		/// <summary>
		/// These event objects are reused for every call; only their entity field is overwritten
		/// before each trigger.
		/// </summary>
		private SelectCellEvent 	_cellSelectEventData = new SelectCellEvent ();
		private DeselectCellEvent 	_cellDeselectEventData = new DeselectCellEvent ();

		private bool				_locked;

		private float 				cellSize = 130;

		protected override void Start()
		{
			base.Start();

			_cellSelectEventData 	= new SelectCellEvent ();
			_cellDeselectEventData 	= new DeselectCellEvent ();
		}

		public Entity GetEntity()
		{
			return _entity;
		}

		private void SetEntity(Entity targetEntity)
		{
			_entity = targetEntity;
		}

		public void PushEntity(Entity entity, bool silent)
		{
			// The lock stays set until the icon animation completes, and Select ignores locked
			// cells.
			_locked = true;

			SetEntity(entity);

			Vector3 entityPosition	= entity.transform.position;
			// Only x and y come from the entity; z stays at the icon's depth so the icon keeps its
			// layer.
			entityPosition.z		= entityIconComponent.transform.position.z;

			entityIconComponent.sprite = entity.GetDrawable();
			entityIconComponent.SetNativeSize();
			entityIconComponent.enabled = true;

			entityIconComponent.transform.position = entityPosition;

			float width		= entity.GetDrawable().rect.width;
			float height	= entity.GetDrawable().rect.height;

			// Fits the longer side into cellSize and keeps the aspect ratio. For example, 260x100
			// becomes 130x50, and 200x200 becomes 130x130.
			if(width >= height && width > cellSize)
			{
				height	= (cellSize / width) * height;
				width	= cellSize;
			}
			else
			if(height > width && height > cellSize)
			{
				width	= (cellSize / height) * width;
				height	= cellSize;
			}

			if(!silent)
			{
				// The icon first grows to twice the fitted size while moving. After a 0.7 s delay
				// it shrinks back to the fitted size and moves to the slot centre over 1 s, and
				// completion of that move raises the event and unlocks the cell.
				entityIconComponent.rectTransform.DOSizeDelta(new Vector2(width * 2, height * 2), 0.5f);
				entityIconComponent.transform.DOMove(new Vector3(0, 1, 20), 0.5f);
				entityIconComponent.transform.DOLocalMove(Vector3.zero, 1.0f).SetDelay(0.7f).OnComplete(
				() => 
				{
					EventsManager.Instance.TriggerEvent(new EntityPickedEvent() { entity = entity });
					_locked = false;
				});
				entityIconComponent.rectTransform.DOSizeDelta(new Vector2(width, height), 1.0f).SetDelay(0.7f);				
			}
			else
			{
				entityIconComponent.rectTransform.sizeDelta 	= new Vector2(width, height);
				entityIconComponent.transform.localPosition = Vector3.zero;
				EventsManager.Instance.TriggerEvent(new EntityPickedEvent() { entity = entity });
				_locked 	= false;			
			}
		}

		public bool Empty()
		{
			return _entity == null;
		}

		public void Select()
		{
			if(_entity != null && !_locked)
			{
				_selected 	= true;
				selectionView.SetActive(true);

				_cellSelectEventData.entity = _entity;
				EventsManager.Instance.TriggerEvent(_cellSelectEventData);
			}
		}

		public void Deselect()
		{
			_selected = false;
			selectionView.SetActive(false);

			_cellDeselectEventData.entity = _entity;
			EventsManager.Instance.TriggerEvent(_cellDeselectEventData);
		}

		public bool Selected()
		{
			// Requiring an entity means an empty cell never reports itself as selected.
			return _entity != null && _selected;
		}

		public void Clean()
		{
			// The entity is still set when Deselect runs, so the deselect event carries the
			// outgoing entity before the reference is cleared.
			if (GetEntity() != null)
				GetEntity().gameObject.SetActive (false);

			Deselect();
			SetEntity(null);
			entityIconComponent.enabled = false;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Clicking an empty, unselected cell does nothing; clicking a selected cell deselects
			// it.
			if(!_selected)
			{
				if(!Empty())
				{
					UICell selectedCell = UIManager.Instance.GetInventoryController().SelectedCell();

					if(selectedCell != null)
					{
						// When the other selected cell's entity combines with this one, both
						// entities are used and this entity's combineResult is picked up;
						// otherwise the selection moves to this cell.
						if(selectedCell.GetEntity().GetCombineWith() != null && selectedCell.GetEntity().EqualsCombineWith(GetEntity()))
						{
							Entity combineResult = GetEntity().combineResult;

							selectedCell.GetEntity().Use(true);
							GetEntity().Use(true);

							combineResult.Pickup(true);
						}
						else
						{
							selectedCell.Deselect();

							Select();
						}

					}
					else
					{
						Select();
					}
				}
			}
			else
			{
				Deselect();
			}
		}

		/// <summary>
		/// Overriding with an empty body means the graphic builds no mesh, so the cell draws
		/// nothing of its own and its icon child does the drawing.
		/// </summary>
		protected override void UpdateGeometry()
		{
		}
	}
}
