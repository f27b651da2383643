/*
 * Two gate panels slide shut over the screen with a localized hint and slide open after the player
 * taps once the gates are unlocked. Close locks the gates, hides the ad banner and advances the
 * hint. Unlock shows the continue prompt and stores a one-shot action. A tap calls Continue, which
 * opens only when unlocked. When Open finishes it runs its own callback, then the stored action,
 * which it clears, hides both panels and shows the banner.
 */
using System;
using TMPro;
using DG.Tweening;
using Game.Managers;
using Game.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game.UI {
	public class UIGates : MaskableGraphic, IPointerClickHandler {

		public GameObject continueLabel;
		public GameObject continuePointer;
		public RectTransform gateTop;
		public RectTransform gateBottom;

		public TextMeshProUGUI hintLabel;
		public string[] hints;

		private Boolean _locked;
		private int _currentHintID;
		private Action _onGatesOpenedAction;

		protected override void Awake() {
			// Registers with UIManager so other code can close, unlock and open the gates.
			UIManager.Instance.SetGates(this);
		}

		public void Continue() {
			if (!_locked) {
				Open();
			}
		}

		public void Unlock(Action onGatesOpened = null) {
			_locked = false;
			continueLabel.SetActive(true);
			continuePointer.SetActive(true);
			AudioManager.Instance.PlaySound("UINotification");
			_onGatesOpenedAction = onGatesOpened;
		}

		public void Close(Action callback = null) {
			AdsManager.Instance.HideBanner();
			AudioManager.Instance.PlaySound("UISliding");
			NextHint();
			continueLabel.SetActive(false);
			continuePointer.SetActive(false);
			// Enabling the graphic makes the gates catch taps; Open disables it again, so taps
			// count only while the gates are closed.
			enabled = true;
			_locked = true;
			// Killing both tweens stops an unfinished Open from completing and deactivating the
			// panels or firing its callbacks while the gates close.
			DOTween.Kill(gateTop);
			DOTween.Kill(gateBottom);
			gateTop.gameObject.SetActive(true);
			gateBottom.gameObject.SetActive(true);
			gateTop.DOAnchorPos(new Vector2(0f, -590f), 0.8f);
			gateBottom.DOAnchorPos(new Vector2(0f, 825f), 0.8f).OnComplete(() => {
				if (callback != null) {
					callback();
				}
			});
		}

		public void Open(Action callback = null) {
			AudioManager.Instance.PlaySound("UISliding");
			enabled = false;
			DOTween.Kill(gateTop);
			DOTween.Kill(gateBottom);
			gateTop.DOAnchorPos(Vector2.zero, 0.8f);
			gateBottom.DOAnchorPos(Vector2.zero, 0.8f).OnComplete(() => {
				if (callback != null) {
					callback();
				}
				gateTop.gameObject.SetActive(false);
				gateBottom.gameObject.SetActive(false);
				if(_onGatesOpenedAction != null) {
					_onGatesOpenedAction();
					_onGatesOpenedAction = null;
				}
				AdsManager.Instance.ShowBanner();
			});
		}

		public void NextHint() {
			_currentHintID++;
			UpdateHint();
		}

		public void PrevHint() {
			_currentHintID--;
			UpdateHint();
		}

		private void UpdateHint() {
			
			// Wraps the index at both ends; with three hints, 3 becomes 0 and -1 becomes 2.
			if(_currentHintID >= hints.Length) {
				_currentHintID = 0;
			} else if(_currentHintID < 0) {
				_currentHintID = hints.Length - 1;
			}

			// Both the "Hint" prefix and the hint entry are treated as LanguageManager keys.
			hintLabel.text = string.Format("{0}: {1}", LanguageManager.Instance.GetValue("Hint"), LanguageManager.Instance.GetValue(hints[_currentHintID]));
		}

		protected override void UpdateGeometry() {}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
			Continue();
		}

	}
}
