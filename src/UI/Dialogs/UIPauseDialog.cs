/*
 * Pause dialog whose buttons act differently on the Hog screen than elsewhere. Show chooses which
 * controls are visible from the current screen type and from whether a rewarded video is loaded,
 * before the base show runs. Continue and Menu hide the dialog, then branch on the same screen
 * type: on Hog they resume HOGManager or leave the location, elsewhere they leave the level. Skip
 * offers the Rewarded dialog when a video is loaded and otherwise skips the level at once.
 */
using Game.Managers;
using UnityEngine;

namespace Game.UI.Dialogs
{
    public class UIPauseDialog : UIDialog
    {
        public GameObject videoAdsIcon;
        public GameObject restartButton;
        public GameObject skipButton;
        public GameObject tutorialCheckbox;

        public override void Show(System.Action callback = null, float time = 0.3f, IDialogData data = null)
        {
            // The ad icon reflects only the loaded state at show time; it is not refreshed while
            // the dialog stays open.
            videoAdsIcon.SetActive(AdsManager.Instance.IsRewardedVideoLoaded());
            var screenType = UIManager.Instance.GetCurrentScreen().GetScreenType();
            switch (screenType)
            {
                // On the Hog screen the restart, skip and tutorial controls are hidden; every
                // other screen type shows all three.
                case UIScreen.Type.Hog:
                    restartButton.SetActive(false);
                    skipButton.SetActive(false);
                    tutorialCheckbox.SetActive(false);
                    break;
                default:
                    restartButton.SetActive(true);
                    skipButton.SetActive(true);
                    tutorialCheckbox.SetActive(true);
                    break;
            }
            
            // Visibility is set before the base show, so the dialog opens with the right controls
            // already in place.
            base.Show(callback);
        }

        public void Continue()
        {
            UIManager.Instance.HideDialog();
            
            var screenType = UIManager.Instance.GetCurrentScreen().GetScreenType();
            switch (screenType)
            {
                case UIScreen.Type.Hog:
                    HOGManager.Instance.Continue();
                    break;
                // On screens other than Hog, Continue does nothing beyond hiding the dialog.
                default:
                    break;
            }
        }

        public void Menu()
        {
            UIManager.Instance.HideDialog();
            
            var screenType = UIManager.Instance.GetCurrentScreen().GetScreenType();
            switch (screenType)
            {
                case UIScreen.Type.Hog:
                    EventsManager.Instance.TriggerEvent(new LeaveHOGLocationEvent());
                    break;
                default:
                    EventsManager.Instance.TriggerEvent(new LeaveLevelEvent());
                    break;
            }
        }

        public void Skip()
        {
            if (AdsManager.Instance.IsRewardedVideoLoaded())
            {
                UIManager.Instance.ShowDialog(UIDialog.Type.Rewarded);
            }
            else
            {
                EventsManager.Instance.TriggerEvent(new SkipLevelEvent());
            }
        }

        /// <summary>
        /// Restart raises only the event; this method does not hide the dialog.
        /// </summary>
        public void Restart()
        {
            EventsManager.Instance.TriggerEvent(new RestartLevelEvent());
        }
    }
}
