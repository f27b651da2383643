/*
 * Handles the failed-location dialog's buttons: Continue hides it and leaves the location by
 * event, Replay asks HOGManager to replay.
 */
using Game.Managers;

namespace Game.UI.Dialogs
{
    public class UIHogFailed : UIDialog
    {
        public void Continue()
        {
            UIManager.Instance.HideDialog();
            EventsManager.Instance.TriggerEvent(new LeaveHOGLocationEvent());
        }

        public void Replay()
        {
            HOGManager.Instance.ReplayCurrentLocation();
        }
    }
}
