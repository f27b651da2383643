/*
 * Sound toggle checkbox: a click toggles sounds in AudioManager, and the check mark shows only
 * while the sound state is Playing, rechecked on each enable.
 */
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI {
	public class UISoundsSwitcher : MaskableGraphic, IPointerClickHandler {

		public GameObject checkMarkView;

		protected override void OnEnable() {
			base.OnEnable();

			UpdateState();
		}

		/// <summary>
		/// Draws no mesh; the graphic exists only to receive clicks.
		/// </summary>
		protected override void UpdateGeometry() {}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
			AudioManager.Instance.ToggleSounds();
			UpdateState();
		}

		private void UpdateState() {
			if(AudioManager.Instance.GetSoundState().Equals(AudioManager.State.Playing)) {
				checkMarkView.SetActive(true);
			} else {
				checkMarkView.SetActive(false);
			}
		}

	}
}
