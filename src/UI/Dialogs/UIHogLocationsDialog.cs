/*
 * Builds the location list at Start with one UILocationButton per entry in the inspector-set
 * buttons array, in array order, passing each entry's type, requirement flag, required type and
 * background to the new button; Continue only hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Managers;
using Game.UI.Hog;
using Game.Data;

namespace Game.UI.Dialogs
{
	public class UIHogLocationsDialog : UIDialog
	{
		[System.Serializable]
		public struct LocationButtonData
		{
			public HOGLocationData.LocationType locationType;
			public bool							hasRequirement;
			public HOGLocationData.LocationType requiredLocationType;
			public Sprite 						background;	
		}

		public LocationButtonData[]			buttons;
		public UILocationButton				buttonPrefab;
		public Transform					buttonsGroup;

		public void Continue()
		{
			UIManager.Instance.HideDialog();
		}

		public override void Start()
		{
			for(int i = 0; i < buttons.Length; i++)
			{
				UILocationButton newButton = Instantiate(buttonPrefab);
				// Passing false keeps the prefab's local layout under the group instead of
				// preserving its world position.
				newButton.transform.SetParent(buttonsGroup, false);

				newButton.Initialize(buttons[i].locationType, 
									buttons[i].hasRequirement, 
									buttons[i].requiredLocationType,
									buttons[i].background);
			}
		}

	}
}
