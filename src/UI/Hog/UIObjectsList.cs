/*
 * Manages a fixed set of label slots that list objects to find. Each ObjectLink pairs a label with
 * a HOGObject and an active flag. LinkObject fills the first inactive slot with text
 * LanguageManager returns for "HOG" plus the object's translationKey. UnlinkObject clears the slot
 * holding a given object, and UnlinkAll clears every slot that holds one. PlayUnlinkingAnimation
 * only animates a slot and leaves it linked.
 */
using System;
using Game.HOG;
using Game.Managers;
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace Game.UI.Hog
{
	public class UIObjectsList : MonoBehaviour
	{
		[Serializable]
		public class ObjectLink
		{
			public TextMeshProUGUI label;
			public HOGObject searchableObject;
			public bool active;
		}

		public ObjectLink[] links;
		public Color defaultColor;

		private void Awake()
		{
			UIManager.Instance.SetObjectsListController(this);
		}
		/// <summary>
		/// Only slots with an object are cleared; slots already holding null are skipped.
		/// </summary>
		public void UnlinkAll()
		{
			for(int i = 0; i < links.Length; i ++)
			{
				if(links[i].searchableObject != null)
				{
					links[i].active = false;
					links[i].searchableObject = null;
					links[i].label.text = string.Empty;
					links[i].label.enabled = false;
				}
			}
		}
		/// <summary>
		/// Lets callers check capacity first, because LinkObject does nothing when every slot is
		/// active.
		/// </summary>
		public bool HasFreeLinks()
		{
			for(int i = 0; i < links.Length; i ++)
			{
				if(!links[i].active)
				{
					return true;
				}
			}
			return false;
		}
		public void LinkObject(HOGObject searchableObject)
		{
			for(int i = 0; i < links.Length; i ++)
			{
				if(!links[i].active)
				{
					links[i].active = true;
					links[i].searchableObject = searchableObject;

					// For example, a translationKey of "Vase" is looked up as "HOGVase".
					links[i].label.text = LanguageManager.Instance.GetValue(string.Format("HOG{0}", searchableObject.translationKey));
					links[i].label.enabled = true;
					// Resetting the colour also restores the alpha that PlayUnlinkingAnimation may
					// have faded to zero when this slot was last used.
					links[i].label.color = defaultColor;
					return;
				}
			}
		}
		public void UnlinkObject(HOGObject searchableObject)
		{
			for(int i = 0; i < links.Length; i++)
			{
				if(links[i].searchableObject != null)
				{
					// Stops at the first matching slot, so if the same object was linked twice,
					// only one slot is freed.
					if(links[i].searchableObject.Equals(searchableObject))
					{
						links[i].active = false;
						links[i].searchableObject = null;
						links[i].label.text = string.Empty;
						links[i].label.enabled = false;
						return;
					}
				}
			}
		}
		public void PlayUnlinkingAnimation(HOGObject searchableObject)
		{
			for(int i = 0; i < links.Length; i ++)
			{
				if(links[i].searchableObject != null)
				{
					if(links[i].searchableObject.Equals(searchableObject))
					{
                        // Punches the label's scale by 1.1 with two vibrations while fading it out
                        // over the same half second. UnlinkObject must still be called to free the
                        // slot.
                        links[i].label.transform.DOPunchScale(Vector3.one * 1.1f, 0.5f, 2);
                        links[i].label.DOFade(0f, 0.5f);
                        return;
					}
				}
			}
		}
	}
}
