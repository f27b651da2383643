/*
 * Runs a password keypad whose text is shown on a TextMesh. Typed characters are appended, and the
 * text is checked once its length equals the valid password's length. A match plays a success
 * sound and hides the keyboard, and the success event is raised when the hide starts. A mismatch
 * raises the error event and locks input while a coroutine fades the text out, shows a localized
 * error message, fades it in and out again, then clears it. Show and Hide move and scale the
 * keyboard with tweens, and the hide event fires when the hide's scale tween completes.
 */
using System;
using System.Collections;
using System.Text;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Components
{
    public class KeyboardController : CacheBehaviour
    {
        public TextMesh textMesh;
        public string validPassword;

        private string _currentPassword;
        private StringBuilder _stringBuilder;

        private KeyboardSuccessEvent _successEventData;
        private KeyboardErrorEvent _errorEventData;
        private KeyboardHideEvent _hideEventData;
        private KeyboardShowEvent _showEventData;

        /// <summary>
        /// The text's own colour; the error routine steps its alpha and restores it to 1 at the
        /// end.
        /// </summary>
        private Color _color;

        private bool _locked;

        public override void Start()
        {
            base.Start();

            _successEventData = new KeyboardSuccessEvent();
            _errorEventData = new KeyboardErrorEvent();
            _hideEventData = new KeyboardHideEvent();
            _showEventData = new KeyboardShowEvent();

            _stringBuilder = new StringBuilder();

            _color = textMesh.color;
        }

        public void Show()
        {
            // Stops show or hide tweens that are still running, so they don't fight the new ones.
            _transform.DOKill();

            _transform.DOLocalMoveY(0f, 1f).SetEase(Ease.OutQuad);
            _transform.DOScale(Vector3.one, 1f);

            EventsManager.Instance.TriggerEvent(_showEventData);
            AudioManager.Instance.PlaySound("KeyboardShow");
        }

        public void Hide(float delay, Action callback)
        {
            _transform.DOKill();

            _transform.DOLocalMoveY(15f, 0.6f).SetEase(Ease.InQuad).SetDelay(delay);
            _transform.DOScale(Vector3.one * 1.8f, 1f).OnComplete(() => { EventsManager.Instance.TriggerEvent(_hideEventData); }).SetDelay(delay).OnStart(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                
                AudioManager.Instance.PlaySound("KeyboardHide");
            });
        }

        public bool EnterChar(string chr)
        {
            if (_locked)
            {
                return false;
            }

            // The builder is rebuilt from the current text. If that text is still the localized
            // error message, typing starts from empty instead of appending to the message.
            _stringBuilder.Remove(0, _stringBuilder.Length);
            if (_currentPassword != null && _currentPassword.Equals(LanguageManager.Instance.GetValue("KeyboardError")))
            {
                _currentPassword = _stringBuilder.ToString();
            }

            _stringBuilder.Append(_currentPassword);
            _stringBuilder.Append(chr);

            _currentPassword = _stringBuilder.ToString();

            // Example: with a valid password of "1234", typing "12" is only displayed, and the
            // fourth character triggers the check.
            if (_currentPassword.Length == validPassword.Length)
            {
                if (_currentPassword.Equals(validPassword))
                {
                    AudioManager.Instance.PlaySound("KeyboardSuccess");
                    Hide(0.5f, () =>
                    {
                        EventsManager.Instance.TriggerEvent(_successEventData);
                    });
                }
                else
                {
                    // Locks input, typing and deleting, until the error routine finishes.
                    _locked = true;
                    
                    EventsManager.Instance.TriggerEvent(_errorEventData);
                    StartCoroutine(ShowErrorMessageRoutine());
                }
            }

            OnPasswordUpdate();
            
            return true;
        }

        public void Cleanup()
        {
            _stringBuilder.Remove(0, _stringBuilder.Length);
            
            _currentPassword = _stringBuilder.ToString();
            
            OnPasswordUpdate();
        }
        
        /// <summary>
        /// Edits the builder directly, which holds the same text as _currentPassword after
        /// EnterChar or Cleanup. Returns false on empty text, so no remove sound plays.
        /// </summary>
        public bool RemoveChar()
        {
            if (_locked)
            {
                return false;
            }

            if (_stringBuilder.Length > 0)
            {
                _stringBuilder.Remove(_stringBuilder.Length - 1, 1);

                _currentPassword = _stringBuilder.ToString();

                OnPasswordUpdate();

                return true;
            }

            return false;
        }

        private void OnPasswordUpdate()
        {
            textMesh.text = _currentPassword;
        }

        /// <summary>
        /// Each fade step changes alpha by 0.1 every 0.04 seconds, so each fade takes about ten
        /// steps, or roughly 0.4 seconds.
        /// </summary>
        private IEnumerator ShowErrorMessageRoutine()
        {
            while (textMesh.color.a > 0f)
            {
                yield return new WaitForSeconds(0.04f);
                
                _color.a -= 0.1f;
                textMesh.color = _color;
            }
            
            // Clears the typed text before the error message replaces it.
            Cleanup();

            _currentPassword = LanguageManager.Instance.GetValue("KeyboardError");
            OnPasswordUpdate();
            
            AudioManager.Instance.PlaySound("KeyboardError");
            
            while (textMesh.color.a < 1f)
            {
                yield return new WaitForSeconds(0.04f);
                
                _color.a += 0.1f;
                textMesh.color = _color;
            }
            
            yield return new WaitForSeconds(1f);
            
            while (textMesh.color.a > 0f)
            {
                yield return new WaitForSeconds(0.04f);
                
                _color.a -= 0.1f;
                textMesh.color = _color;
            }
            
            // Clears the error message, then restores full alpha before unlocking so that new
            // typing is visible.
            Cleanup();

            _color.a = 1f;
            textMesh.color = _color;
            
            _locked = false;
        }
    }
}
