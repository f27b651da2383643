/*
 * Shows the result of a hidden-object search. It counts the search score up from zero while
 * filling the stars image from the fill for the earlier total to the fill for the new total, then
 * enables the continue button. Show reads the Data payload, sets up the labels, disables the
 * button and starts CalculateReward. CalculateReward waits for IncreasePoints to finish, including
 * its punch tween, before it re-enables the button and requests an interstitial ad. Continue hides
 * the dialog and raises the leave-location event.
 */
using UnityEngine;
using Game.Managers;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using TMPro;
using System.Collections.Generic;

namespace Game.UI.Dialogs
{
	public class UIHogCompletedDialog : UIDialog
	{
		public class Data : IDialogData
		{
		 	public int searchScore;
		 	public int totalScore;
		}

		public TextMeshProUGUI 	scoreLabel;
		public TextMeshProUGUI 	nextStarScoreLabel;
		public Image			buttonBackgroundImage;
		public Image			starsImage;
		public Sprite			buttonBackgroundEnabledSprite;
		public Sprite			buttonBackgroundDisabledSprite;

		private int				_searchScore;
		private int				_totalScore;
		private float			_starsInitialFill;
		private float			_starsResultFill;
		private Tween			_scoreLabelTween;

		public void Continue()
		{
			UIManager.Instance.HideDialog();

			EventsManager.Instance.TriggerEvent(new LeaveHOGLocationEvent());
		}

		public override void Show(System.Action callback = null, float time = 0.3f, IDialogData data = null)
		{
			base.Show(callback, time, data);

			// Setup runs only when the payload's exact type is Data, not a subclass; otherwise the
			// dialog stays as the base Show left it.
			if(data.GetType() == typeof(Data))
			{
				_searchScore = (data as Data).searchScore;
				_totalScore = (data as Data).totalScore;

				// Both fills come from cumulative scores, so the animation runs from the star
				// progress before this search to the progress after it.
				_starsInitialFill	= HOGManager.Instance.CalculateStarsFill(_totalScore);
				_starsResultFill 	= HOGManager.Instance.CalculateStarsFill(_totalScore + _searchScore);

				starsImage.fillAmount = _starsInitialFill;

				scoreLabel.text 	= "0";

				// A zero remainder selects the all-stars text; otherwise the remaining score is
				// formatted into the localized text.
				int remainScore = HOGManager.Instance.GetStarRemainScore(_totalScore + _searchScore);

				if(remainScore != 0)
				{
					nextStarScoreLabel.text = string.Format(LanguageManager.Instance.GetValue("DialogHogCompletedRemail"), HOGManager.Instance.GetStarRemainScore(_totalScore + _searchScore));
				}
				else
				{
					nextStarScoreLabel.text = LanguageManager.Instance.GetValue("DialogHogCompletedAllStars");
				}

				// The button stays unclickable and shows the disabled sprite until CalculateReward
				// finishes the count-up.
				buttonBackgroundImage.raycastTarget = false;
				buttonBackgroundImage.sprite = buttonBackgroundDisabledSprite;

				StartCoroutine(CalculateReward());
			}
		}

		IEnumerator CalculateReward()
		{
			yield return StartCoroutine(IncreasePoints(0, _searchScore, 1));

			buttonBackgroundImage.raycastTarget = true;
			buttonBackgroundImage.sprite = buttonBackgroundEnabledSprite;

			AdsManager.Instance.ShowInterstitial();
		}

		IEnumerator IncreasePoints(int initialPoints, int resultPoints, float time)
		{
			int		points 	= initialPoints;
			float	elapsed 	= 0;

			while (elapsed < time)
			{
				// Example: from 0 to 300 over 1 second, elapsed 0.5 gives Lerp 150; CeilToInt
				// rounds any fractional value up, so the label never lags below the interpolated
				// score.
				points = Mathf.CeilToInt(Mathf.Lerp(initialPoints, resultPoints, elapsed / time));

				starsImage.fillAmount = Mathf.Lerp (_starsInitialFill, _starsResultFill, elapsed / time);

				scoreLabel.text 		= string.Format ("{0}", points);

				// Each iteration advances by the fixed timestep and waits one fixed update, so the
				// loop takes about time / fixedDeltaTime steps.
				elapsed += Time.fixedDeltaTime;

				yield return new WaitForFixedUpdate();
			}

			// The loop exits while elapsed is still below the full time, so Lerp never reaches 1;
			// these lines set the exact final values.
			starsImage.fillAmount	= _starsResultFill;
			scoreLabel.text 		= string.Format ("{0}", resultPoints);

			// The caller waits for this punch tween, so the button is enabled only after the label
			// stops pulsing.
			_scoreLabelTween = scoreLabel.transform.DOPunchScale(Vector3.one * 1.1f, 0.5f, 1, 1.2f);

			yield return _scoreLabelTween.WaitForCompletion();
		}
	}
}
