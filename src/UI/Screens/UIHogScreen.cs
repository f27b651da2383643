/*
 * Drives the hidden-object HUD: the level timer as mm:ss, the multiplier bar and label, and a hint
 * button with a 15-second cooldown. OnHint requests a hint near the button, shows the countdown
 * group and disables the button. After the group fades in, UpdateHintTimer ticks once per second,
 * then restores the effect, hides the group and re-enables the button. OnEnable resets this hint
 * state.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Collections;

namespace Game.UI.Screens
{
	public class UIHogScreen : UIScreen
	{
		public Transform 		hintButtonTransform;

		public TextMeshProUGUI	levelTimerLabel;
		public TextMeshProUGUI	multiplierIndicatorLabel;
		public TextMeshProUGUI 	hintTimerLabel;

		public Image			multiplierIndicatorView;
		public Image 			hintButtonView;

		public CanvasGroup		hintTimerGroup;

		public RawImage			hintEffectView;

		private float 			_hintTimer;

		private int 			_lastUpdatedMultiplier = -1;

		public override void OnEnable()
		{
			ResetHint();

			multiplierIndicatorView.fillAmount = 0.0f;
		}

		void ResetHint()
		{
			hintButtonView.raycastTarget = true;		
			hintTimerGroup.alpha 		= 0.0f;
			hintTimerGroup.gameObject.SetActive(false);
			hintEffectView.color		= Color.white;
		}

		void UpdateHintTimerLabel()
		{
			hintTimerLabel.text = string.Format("{0}", _hintTimer);
		}

		IEnumerator UpdateHintTimer()
		{
			// The countdown decrements and relabels once per real second until the timer reaches
			// zero, after which the hint becomes available again.
			while (_hintTimer > 0)
			{
				yield return new WaitForSeconds(1.0f);

				_hintTimer--;

				UpdateHintTimerLabel();
			}	

			hintEffectView.DOFade(1.0f, 0.2f);

			Tween hintTimerGroupTween = hintTimerGroup.DOFade(0.0f, 0.4f);

			yield return hintTimerGroupTween.WaitForCompletion();

			hintTimerGroup.gameObject.SetActive(false);

			hintButtonView.raycastTarget = true;
		}

		public void OnPause()
		{
			HOGManager.Instance.Pause();
		}

		public void OnHint()
		{
			// An active timer group means a cooldown is running, so repeated taps are ignored.
			if(!hintTimerGroup.gameObject.activeSelf)
			{
				// The hint appears half a unit left of the button at z -5.
				HOGManager.Instance.ShowHint(new Vector3(hintButtonTransform.position.x - 0.5f, hintButtonTransform.position.y, -5.0f));

				hintTimerGroup.gameObject.SetActive(true);

				_hintTimer 					= 15;

				UpdateHintTimerLabel();

				hintEffectView.DOFade(0.0f, 0.2f);

				hintButtonView.raycastTarget = false;

				hintTimerGroup.DOFade(1.0f, 0.3f).OnComplete(
				() =>
				{
					StartCoroutine(UpdateHintTimer());
				});
			}
		}

		public void ShowMessage(string message, float timer, System.Action callback)
		{
			UIManager.Instance.ShowDialog(UIDialog.Type.HogMessage, 
										UIHover.HoverType.Black,
										1.0f,
										null,
										0.3f,
										new Dialogs.UIHogMessageDialog.Data() { message = message, time = timer });
		}

		public void OnLevelTimerUpdate(float time)
		{
			// Example: 125.7 truncates to 125, giving 2 minutes and 5 seconds, shown as "02:05".
			int minutes		= (int)time / 60;
			int seconds 	= (int)time - minutes * 60;

			levelTimerLabel.text	= string.Format("{0:D2}:{1:D2}", minutes, seconds);
		}

		public void OnMultiplierTimerUpdate(float timer, int multiplier)
		{
			// Dividing by 2 makes a timer value of 2 fill the bar completely.
			multiplierIndicatorView.fillAmount = timer / 2.0f;

			// The label is rewritten only when the multiplier changes; the initial -1 forces the
			// first call to write it.
			if(_lastUpdatedMultiplier != multiplier)
			{
				_lastUpdatedMultiplier = multiplier;

				if(multiplier != 0)
				{
					// The label shows one more than the value, so 1 reads "x2"; 0 leaves the label
					// blank.
					multiplierIndicatorLabel.text = string.Format("x{0}", multiplier + 1);
				}
				else
				{
					multiplierIndicatorLabel.text = string.Empty;
				}
			}
		}
	}
}
