/*
 * Checkbox that flips the saved showTutorial preference when clicked, saves it, has GameManager
 * apply it, and updates the check mark to match; OnEnable resyncs the mark with the stored value.
 */
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI.Tutorial  {
	public class UITutorialSwitcher : MaskableGraphic, IPointerClickHandler {

		public GameObject checkMarkView;

		protected override void OnEnable() {
			base.OnEnable();

			UpdateState();

		}

		/// <summary>
		/// An empty UpdateGeometry draws no mesh, so the graphic only serves as a click target.
		/// </summary>
		protected override void UpdateGeometry() {}


		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {

			GameManager.Instance.GetPreferencesData().showTutorial = !GameManager.Instance.GetPreferencesData().showTutorial;
			GameManager.Instance.GetPreferencesData().Save();
			GameManager.Instance.ApplyDataChanges();

			UpdateState();

		}

		private void UpdateState() {
			if(GameManager.Instance.GetPreferencesData().showTutorial) {
				checkMarkView.SetActive(true);
			} else {
				checkMarkView.SetActive(false);
			}
		}
		
	}
	
}
