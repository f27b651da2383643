/*
 * Rewarded-offer dialog: Cancel only hides it, and Watch hides it and raises SkipLevelEvent.
 */
using Game.Managers;

namespace Game.UI.Dialogs
{
    public class UIRewardedDialog : UIDialog
    {
        public void Cancel()
        {
            UIManager.Instance.HideDialog();
        }

        public void Watch()
        {
            UIManager.Instance.HideDialog();
            EventsManager.Instance.TriggerEvent(new SkipLevelEvent());
        }
    }
}
