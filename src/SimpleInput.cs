/*
 * A tappable text field driven by the device's touch-screen keyboard. A click opens the keyboard,
 * and LateUpdate polls it while input is active. Changed text goes to onValueChanged, or else into
 * text. When the keyboard closes, finishes or is cancelled, input ends. Setting text updates the
 * label and raises onValueChanged only when the value differs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class SimpleInputHelper : MonoBehaviour
{
}

public class SimpleInput : MonoBehaviour, IPointerClickHandler
{
    public Image backGround;
    public Text inputText;
    public TouchScreenKeyboard keyboard;
    public bool isHideInput = true;
    public TouchScreenKeyboardType keyBoardType = TouchScreenKeyboardType.ASCIICapable;

    private bool _isActivate = false;
    public Action<string> onValueChanged;

    string _text = string.Empty;
    public string text
    {
        get
        {
            return _text;
        }
        set
        {
            if (_text != value)
            {
                _text = value;
                inputText.text = value;
                if (onValueChanged != null)
                {
                    onValueChanged(value);
                }
            }
        }
    }

    string lastFrameInput = string.Empty;
    float backspaceTime = 0f;
    float backspaceInterval = 0.3f;

    public bool isActivate
    {
        get
        {
            return _isActivate;
        }
    }

    public event Action onActivate;
    public event Action onDeactivate;

    void LateUpdate()
    {
        if (_isActivate)
        {
            InputHandle();
        }
    }

    void OnDestroy()
    {
        DeactivateInputField(false);
    }

    public void ActivateInputField()
    {
        _isActivate = true;
        if (onActivate != null)
        {
            onActivate();
        }
        // hideInput is a static Unity setting, so it is set before opening and applies to every
        // keyboard opened afterwards.
        TouchScreenKeyboard.hideInput = isHideInput;
        keyboard = TouchScreenKeyboard.Open(string.Empty, keyBoardType, false, false, false, false);
        // The keyboard is opened with an empty string and then given the current text.
        keyboard.text = text;
    }

    public void DeactivateInputField(bool forced = false)
    {
        // Returns early unless input is active or the call is forced; OnDestroy passes false, so
        // destroying an idle field does nothing here.
        if (!_isActivate && !forced)
        {
            return;
        }
        _isActivate = false;
        if (onDeactivate != null)
        {
            onDeactivate();
        }
        if (keyboard != null)
        {
            keyboard.active = false;
            keyboard = null;
        }
    }

    private void InputHandle()
    {
        if (keyboard == null
        || !keyboard.active
        || keyboard.done
        || keyboard.wasCanceled)
        {
            DeactivateInputField();
        }
        else
        {
            // When onValueChanged is set, the new text goes only to the handler, and the keyboard
            // is then reset to text. A handler that does not assign text therefore makes the
            // keyboard go back to the old value.
            string keyboardText = keyboard.text;
            if (lastFrameInput != keyboardText)
            {
                if (onValueChanged != null)
                {
                    onValueChanged(keyboardText);
                }
                else
                {
                    text = keyboardText;
                }
                keyboard.text = text;
                // Storing the accepted text keeps the same keyboard contents from being reported
                // again on the next frame.
                lastFrameInput = text;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_isActivate)
        {
            ActivateInputField();
        }
    }

    void InputChar(char c)
    {
        var change = text + c.ToString();
        if (onValueChanged != null)
        {
            onValueChanged(change);
        }
        text = change;
    }

    void InputBackspace(bool forced = false)
    {
        // Repeated deletions are paced. A call that is not forced needs non-empty text and more
        // than backspaceInterval since the last deletion, and then sets the interval to 0.1
        // seconds; a forced call sets it back to 0.3. At t 1.0 with the starting values, one
        // character goes, and the next unforced deletion needs t above 1.1.
        if (forced || (Time.time - backspaceTime > backspaceInterval && text.Length > 0))
        {
            backspaceInterval = forced ? 0.3f : 0.1f;
            backspaceTime = Time.time;
            var change = text.Substring(0, text.Length - 1);
            if (onValueChanged != null)
            {
                onValueChanged(change);
            }
            text = change;
        }
    }
}
