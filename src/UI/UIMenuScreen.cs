/*
 * Main menu screen. Awake starts an endless wobble on the ads button, and every enable refreshes
 * the continue hint and the level and star progress labels from the managers. The Rate and More
 * buttons open store pages, and the continue button resumes play.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Game.Managers;

namespace Game.UI
{
	public class UIMenuScreen : UIScreen 
	{
		public TextMeshProUGUI	continueHintLabel;
		public TextMeshProUGUI 	levelsProgressLabel;
		public TextMeshProUGUI	hogProgressLabel;

		[SerializeField]
		private RectTransform	_adsButtonTransform;

		public override void Awake()
		{
			base.Awake();

			// Each loop cycle punches the button 15 degrees over 1 s and then pauses 3 s;
			// SetLoops(-1) repeats this indefinitely.
			var sequence = DOTween.Sequence();
			sequence.Append(_adsButtonTransform.DOPunchRotation(new Vector3(0, 0, 15), 1.0f, 3, 1.0f));
			sequence.AppendInterval(3.0f);
			sequence.SetLoops(-1);
		}

		public void Continue()
		{
			GameManager.Instance.ContinuePlaying();
		}

		public void More()
		{
			// Opens a store page through the platform's URL handler.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.house");
		}

		public void Rate()
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
		}

	    public override void OnEnable()
	    {	    		
	    	UpdateButtonsData();
	    }

	    public void UpdateButtonsData()
	    {	    	
	    	// A null level to play selects the all-completed text; otherwise the hint is formatted
	    	// with that level's id.
	    	if(GameManager.Instance.GetLevelToPlay() == null)
	    	{
	    		continueHintLabel.text 		= LanguageManager.Instance.GetValue("MenuContinueHintAllCompleted");
	    	}
	    	else
	    	{
	    		continueHintLabel.text = string.Format(LanguageManager.Instance.GetValue("MenuContinueHint"), GameManager.Instance.GetLevelToPlay().id);
	    	}	    	

	    	// The format strings take the completed count and the total for levels, and the
	    	// collected count and the total for stars.
	    	levelsProgressLabel.text 	= string.Format(LanguageManager.Instance.GetValue("MenuLevelsProgress"), 
	    												GameManager.Instance.GetCompletedLevelsCount(), 
	    												GameManager.Instance.GetLevelsTotal());

	    	hogProgressLabel.text		= string.Format(LanguageManager.Instance.GetValue("MenuHiddenObjectsProgress"), 
	    												HOGManager.Instance.GetCollectedStarsCount(),
	    												HOGManager.Instance.GetTotalStars());
	    }
	}
}
