/*
 * Tracks one tutorial step's prefab plus its instantiated object and CanvasGroup, and fades that
 * object in or out with DOTween. The state and canvasGroupComponent setters keep the first
 * non-null value and ignore later assignments, and both must be set before Show or Hide.
 */
using System;
using DG.Tweening;
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Tutorial {
	[Serializable]
	public class UITutorialState {
		public string name;
		public GameObject prefab;
		GameObject _state;
		CanvasGroup _canvasGroupComponent;

		public GameObject state {
			get { return _state; }
			set {
				if (_state == null) {
					_state = value;
				}
			}
		}
		public CanvasGroup canvasGroupComponent {
			get { return _canvasGroupComponent; }
			set {
				if (_canvasGroupComponent == null) {
					_canvasGroupComponent = value;
				}
			}
		}

		public void Show() {

			// Killing the group's tweens first stops a pending Hide fade from completing and
			// deactivating the object just shown.
			DOTween.Kill(_canvasGroupComponent);

			_state.SetActive(true);
			_canvasGroupComponent.DOFade(1f, 0.5f);
		}

		public void Hide(bool instant = false) {

			if(!instant) {
				DOTween.Kill(_canvasGroupComponent);
				_canvasGroupComponent.DOFade(0f, 0.5f).OnComplete( () => {
					_state.SetActive(false);
				} );
			} else {
				_canvasGroupComponent.alpha = 0f;
				_state.SetActive(false);
			}
			
		}
	}
}
