/*
 * Overlay image that fades in to a given opacity with a sprite chosen by HoverType, and fades out
 * before deactivating. It registers with UIManager and starts inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Managers;

namespace Game.UI {
	public class UIHover : MonoBehaviour {

		[Serializable]
		public class HoverData {
			public HoverType type;
			public Sprite sprite;
		}

		public enum HoverType {
			Black,
			Texture
		}

		public HoverData[] data;

		private Image _imageComponent;
		
		private void Awake() {
			_imageComponent = GetComponent<Image>();
			UIManager.Instance.SetHover(this);
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Linear search that returns the first entry of the given type, or null; Show uses the
		/// result directly, so each type passed to Show needs an entry.
		/// </summary>
		private HoverData GetDataByType(HoverType type) {
			for (int i = 0; i < data.Length; i++) {
				if (data[i].type == type) {
					return data[i];
				}
			}
			return null;
		}
		
		public bool IsVisible() {
			return _imageComponent.gameObject.activeSelf;
		}

		public void Show(float opacity, HoverType type, Action callback = null) {
			DOTween.Kill(_imageComponent);
			_imageComponent.sprite = GetDataByType(type).sprite;
			_imageComponent.gameObject.SetActive(true);
			_imageComponent.DOFade(opacity, 0.5f).OnComplete(() => {
				if(callback != null) {
					callback();
				}
			});
		}

		public void Hide(Action callback = null) {
			// When the overlay is already inactive nothing happens, and the callback is not
			// invoked.
			if(IsVisible()) {
				DOTween.Kill(_imageComponent);
				_imageComponent.DOFade(0f, 0.5f).OnComplete(() => {
					_imageComponent.gameObject.SetActive(false);
					if(callback != null) {
						callback();
					}
				});
			}
		}

	}

}
