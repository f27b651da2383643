/*
 * Quit dialog: Continue hides it, and Quit exits the application.
 */
using Game.Managers;
using UnityEngine;

namespace Game.UI.Dialogs
{
    public class UIQuitDialog : UIDialog
    {
        public void Continue()
        {
            UIManager.Instance.HideDialog();
        }

        public void Quit()
        {
            Application.Quit();
        }
    }
}
