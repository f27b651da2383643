/*
 * A scene item that can be picked into the inventory; a click picks it up only while the inventory
 * has a free cell. Pickup hides the object and raises one reused pickup event that carries the
 * entity and a silent flag. If the pickup is not silent, the default pickup sound plays; if it is
 * silent, the optional silent sound plays instead. Use can clear the inventory cell that holds
 * this entity, and the combine fields name its partners and its result.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Managers;
using Game.Behaviours;
using Game.UI.Inventory;

namespace Game.Components
{
	public class Entity : CacheBehaviour, IPointerClickHandler
	{
		public Sprite inventoryIconDrawable;

		public Entity[] combineWith;
		public Entity combineResult;
		public string silenPickupSound;

		private PickupEntityEvent _pickupEntityEventData = new PickupEntityEvent ();

		public override void Start()
		{
			base.Start ();
			_pickupEntityEventData = new PickupEntityEvent ();
		}

		public Transform GetTransform()
		{
			return _transform;
		}

		/// <summary>
		/// The dedicated inventory icon takes priority, and the scene sprite is the fallback.
		/// </summary>
		public Sprite GetDrawable()
		{
			if (inventoryIconDrawable != null) {
				return inventoryIconDrawable;
			}

			return _spriteRenderer.sprite;
		}

		public virtual void Use(bool removeOnUse)
		{
			if (removeOnUse){
				UICell cell = UIManager.Instance.GetInventoryController ().CellWithEntity (this);
				if (cell != null){
					cell.Clean ();
				}
			}
		}

		public virtual Entity[] GetCombineWith()
		{
			return combineWith;
		}

		public virtual bool EqualsCombineWith(Entity entity)
		{
			for (int i = 0; i < GetCombineWith ().Length; i++) {
				if (GetCombineWith () [i].Equals (entity)) {
					return true;
				}
			}

			return false;
		}

		public Entity GetCombineResult(){
			return combineResult;
		}

		#region Pointer Handler Interface
		public void OnPointerClick (PointerEventData eventData)
		{
			if (UIManager.Instance.GetInventoryController ().GetFreeCell () != null) {
				Pickup (false);
			}
		}
		#endregion

		public void Pickup(bool silentFlag)
		{
			_pickupEntityEventData.entity = this;
			_pickupEntityEventData.silent = silentFlag;

			gameObject.SetActive (false);
			EventsManager.Instance.TriggerEvent (_pickupEntityEventData);
			if (!silentFlag) {
				AudioManager.Instance.PlaySound ("Pickup");
			} else if (silenPickupSound != null && silenPickupSound.Length > 0) {
				AudioManager.Instance.PlaySound (silenPickupSound);
			}
		}
	}
}
