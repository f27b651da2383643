/*
 * Rating prompt. Later raises rateLevel by 20, and Rate marks the game as rated; both hide the
 * dialog, save preferences and apply the changes.
 */
using Game.Managers;
using UnityEngine;

namespace Game.UI.Dialogs
{
    public class UIRateDialog : UIDialog
    {
        public void Later()
        {
            UIManager.Instance.HideDialog();
            GameManager.Instance.GetPreferencesData().rateLevel += 20;
            GameManager.Instance.GetPreferencesData().Save();
            GameManager.Instance.ApplyDataChanges();
        }

        public void Rate()
        {
            UIManager.Instance.HideDialog();
            GameManager.Instance.GetPreferencesData().rated = true;
            GameManager.Instance.GetPreferencesData().Save();
            GameManager.Instance.ApplyDataChanges();
            // Rate also opens the store listing through a market URI.
            Application.OpenURL(string.Format("market://details?id={0}", "com.example.doors_challenge2"));
        }
    }
}
