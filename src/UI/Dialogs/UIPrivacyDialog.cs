/*
 * Asks for privacy-policy agreement and stores the answer and an updated-policy flag in
 * PlayerPrefs as 0 or 1. RequestUserAgreement saves the callback and then takes one of three
 * paths. If the user never agreed, it shows the local-policy tab. If they agreed and the policy is
 * flagged as updated, it clears the flag and shows the update notice. Otherwise it runs the
 * callback at once. Start registers this instance with UIManager.
 */
using Game.Managers;
using UnityEngine;

namespace Game.UI.Dialogs
{
    public class UIPrivacyDialog : UIDialog
    {
        public static readonly string PREFERENCES_KEY = "PrivacyPolicy.UserAgree";
        public static readonly string PREFERENCES_UPDATED_KEY = "PrivacyPolicy.Updated";

        [SerializeField] private GameObject _tabLocalPolicy;
        [SerializeField] private GameObject _tabUpdatedNotification;

        /// <summary>
        /// Defaults to an empty action so Agree still works if no request has stored a callback.
        /// </summary>
        private System.Action _callbackHandler = () => {};
        
        public override void Start()
        {
            base.Start();
            UIManager.Instance.SetPrivacyDialogController(this);
        }

        public void RequestUserAgreement(System.Action callbackHandler)
        {
            _callbackHandler = callbackHandler;
            
            // Booleans are stored as ints; a missing key reads as 0, which means not agreed.
            var isUserAgreed = System.Convert.ToBoolean(PlayerPrefs.GetInt(PREFERENCES_KEY, System.Convert.ToInt32(false)));
            if (isUserAgreed)
            {
                var isPolicyUpdated = System.Convert.ToBoolean(PlayerPrefs.GetInt(PREFERENCES_UPDATED_KEY, System.Convert.ToInt32(false)));
                if (isPolicyUpdated)
                {
                    // The update flag is cleared and saved before showing, so the notice appears
                    // once per flagged update.
                    PlayerPrefs.SetInt(PREFERENCES_UPDATED_KEY, System.Convert.ToInt32(false));
                    PlayerPrefs.Save();
                    _tabLocalPolicy.SetActive(false);
                    _tabUpdatedNotification.SetActive(true);
                    UIManager.Instance.ShowDialog(Type.PrivacyPolicy);
                }
                else
                {
                    // Nothing to show, so the callback runs at once; otherwise Agree runs it.
                    _callbackHandler.Invoke();
                }
            }
            else
            {
                _tabLocalPolicy.SetActive(true);    
                _tabUpdatedNotification.SetActive(false);
                UIManager.Instance.ShowDialog(Type.PrivacyPolicy);
            }
        }

        public void Agree()
        {
            PlayerPrefs.SetInt(PREFERENCES_KEY, System.Convert.ToInt32(true));
            PlayerPrefs.Save();
            // The stored callback runs only after the dialog finishes hiding.
            UIManager.Instance.HideDialog(_callbackHandler);
        }
    }
}
