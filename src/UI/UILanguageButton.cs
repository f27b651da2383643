/*
 * Language choice button: a click asks LanguageManager to switch to its language, and the mark is
 * shown only while that language is the saved preference, checked at Start and on each
 * ChangeLanguageEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Managers;
using Game.Data;

namespace Game.UI {
	public class UILanguageButton : MonoBehaviour, IPointerClickHandler {

		public GameObject mark;
		public SystemLanguage language;

		private void Start() {
			EventsManager.Instance.AddListener<ChangeLanguageEvent>(OnLanguageChanged);
			// Called with null only to set the mark at start; the handler does not read its
			// argument.
			OnLanguageChanged(null);
		}

		private void OnLanguageChanged(ChangeLanguageEvent eventData) {
			if (GameManager.Instance.GetPreferencesData().language == language) {
				mark.SetActive(true);
			} else {
				mark.SetActive(false);
			}
		}

		public void OnPointerClick(PointerEventData eventData) {
			LanguageManager.Instance.ChangeLanguage(language);
		}

	}

}
