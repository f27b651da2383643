/*
 * A board cell that can hold one item and passes clicks to the controller. Valid is true when the
 * cell is empty and requires None, or when its item's type equals requiredType. ToggleLinks shows
 * or hides the marker on empty linked cells only.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level076
{
	public class Level076Cell : MonoBehaviour, IPointerClickHandler
	{
		public Level076Item.Type requiredType;
		public Level076Item item;
		[Space, Space]
		public Level076Cell[] linkedCells;
		public GameObject selection;
		[Space, Space]
		public Level076Controller controller;

		public bool Valid()
		{
			if (requiredType == Level076Item.Type.None && item == null)
				return true;

			if (item != null && requiredType == item.type)
				return true;

			return false;
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			controller.SelectCell(this);
		}

		public void ToggleLinks(bool state)
		{
			for (int i = 0; i < linkedCells.Length; i++)
				if (linkedCells[i].item == null)
				{
					linkedCells[i].selection.SetActive(state);
				}
		}

		public bool LinkedWith(Level076Cell cell)
		{
			for (int i = 0; i < linkedCells.Length; i++)
				if (linkedCells[i].Equals(cell))
				{
					return true;
				}

			return false;
		}
	}
}
