/*
 * Level selection button showing a LevelData's number, an opened or closed sprite and label color,
 * and a completion checkmark. Load supplies the data; OnEnable refreshes the look, which changes
 * nothing until data is loaded. Clicking a level whose state is not Closed raises LoadLevelEvent
 * with that data.
 */
using System;
using Game.Data;
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Object = UnityEngine.Object;

namespace Game.UI {
	public class UILevelButton : MonoBehaviour, IPointerClickHandler {

		public Sprite openedSprite;
		public Sprite closedSprite;

		public Color openedColor;
		public Color closedColor;

		public GameObject completedCheckmark;

		public TextMeshProUGUI label;

		private LevelData _data;
		private Image _imageComponent;

		private void Awake() {
			_imageComponent = GetComponent<Image>();
		}

		private void OnEnable() {
			UpdateState();
		}

		public LevelData.State GetState() {
			return _data.state;
		}

		public void Load(LevelData data) {
			_data = data;
			// D3 pads the id to three digits, so id 7 shows as 007.
			label.text = string.Format("{0:D3}", _data.id);
			UpdateState();
		}

		public void UpdateState() {
			if (_data != null) {
				// Every state other than Closed, including Completed, uses the opened sprite and
				// color.
				if (_data.state.Equals(LevelData.State.Closed)) {
					_imageComponent.sprite = closedSprite;
					label.color = closedColor;
				} else {
					_imageComponent.sprite = openedSprite;
					label.color = openedColor;
				}

				if (_data.state.Equals(LevelData.State.Completed)) {
					completedCheckmark.SetActive(true);
				} else {
					completedCheckmark.SetActive(false);
				}
			}
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
			if (!_data.state.Equals(LevelData.State.Closed)) {
				EventsManager.Instance.TriggerEvent(new LoadLevelEvent {
					level = _data
				});
			}
		}
	}
}
