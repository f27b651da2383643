/*
 * Shows a message with a whole-second countdown, then resumes play when the countdown ends. Show
 * must receive a Data payload to arm the timer. Update then counts down each frame unless
 * HOGManager reports locked. A heartbeat sound plays each time the displayed second drops. At zero
 * the dialog hides itself and then calls HOGManager.Continue.
 */
using System;
using Game.Managers;
using TMPro;
using UnityEngine;

namespace Game.UI.Dialogs
{
    public class UIHogMessageDialog : UIDialog
    {
        public class Data : UIDialog.IDialogData
        {
            public string message;
            public float time;
        }

        public TextMeshProUGUI foregroundMessageLabel;
        public TextMeshProUGUI foregroundTimerLabel;
        private float _pauseTimer;
        private int _previousTimerValue;
        private bool _active;

        public override void Show(Action callback = null, float time = 0.3f, UIDialog.IDialogData data = null)
        {
            base.Show(callback, time, data);
            // Only a Data payload arms the countdown; any other payload type leaves the labels and
            // timer as they were.
            if (data.GetType() == typeof(Data))
            {
                _pauseTimer = (data as Data).time;
                // Seeded with the rounded-up start so the first beat comes only when the shown
                // number drops; for example, 3.5 shows 4 and beats on reaching 3.
                _previousTimerValue = Mathf.CeilToInt(_pauseTimer);
                _active = true;
                foregroundMessageLabel.text = (data as Data).message;
                foregroundTimerLabel.text = string.Format("{0}", Mathf.CeilToInt(_pauseTimer));
            }
        }

        public override void Update()
        {
            base.Update();
            if (_active && HOGManager.Instance.Locked() == false)
            {
                // The clamp stops the timer at 0 and caps it at 99. While HOGManager is locked
                // this whole block is skipped, so the countdown freezes.
                _pauseTimer = Mathf.Clamp(_pauseTimer - Time.deltaTime, 0, 99);
                if (_previousTimerValue > Mathf.CeilToInt(_pauseTimer))
                {
                    _previousTimerValue = Mathf.CeilToInt(_pauseTimer);
                    AudioManager.Instance.PlaySound("HogHeart");
                }
                foregroundTimerLabel.text = string.Format("{0}", Mathf.CeilToInt(_pauseTimer));
                if (_pauseTimer <= 0)
                {
                    foregroundTimerLabel.text = string.Empty;
                    // Clearing _active first stops later frames from hiding again. Continue runs
                    // only after the hide completes.
                    _active = false;
                    UIManager.Instance.HideDialog(() => {
                        HOGManager.Instance.Continue();
                    });
                    AudioManager.Instance.PlaySound("HogContinue");
                }
            }
        }
    }
}
