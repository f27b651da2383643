/*
 * Shows an exponentially smoothed frames-per-second count in the attached TextMeshPro text,
 * refreshed about ten times a second.
 */
using TMPro;
using UnityEngine;

namespace Game.UI.Debug
{
	public class FPSLogger : MonoBehaviour
	{
		private TextMeshProUGUI _textComponent;
		private float _deltaTime = 0.0f;
		/// <summary>
		/// Starting above 0.1 makes the first Update write immediately.
		/// </summary>
		private float _timer = 10.0f;

		private void Awake()
		{
			_textComponent = GetComponent<TextMeshProUGUI>();
		}

		private void Update()
		{
			_deltaTime += (UnityEngine.Time.deltaTime - _deltaTime) * 0.1f;

			_timer += UnityEngine.Time.deltaTime;

			if (_timer >= 0.1f)
			{
				_timer = 0.0f;
				_textComponent.text = string.Format("{0}", System.Convert.ToInt32(1.0f / _deltaTime));
			}
		}
	}
}
