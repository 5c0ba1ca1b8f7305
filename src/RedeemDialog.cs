/*
 * Dialog for entering and submitting a redeem code. Typed text is filtered to uppercase letters
 * and digits. The input listeners are added on load and removed on unload. Submitting blocks input
 * and shows the loading indicator until AY_Redeem calls back.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class RedeemDialog : AY_DialogView
{

	public InputField CodeInputField;

	public override void OnLoad(object args)
	{
		base.OnLoad(args);

		CodeInputField.onValueChanged.AddListener (OnInputChanged);
		CodeInputField.onEndEdit.AddListener (OnInputEndEdit);
	}

	public override void OnUnload()
	{
		base.OnUnload();

		CodeInputField.onValueChanged.RemoveListener (OnInputChanged);
		CodeInputField.onEndEdit.RemoveListener (OnInputEndEdit);
	}

    /// <summary>
    /// The _closing flag makes a repeated close request a no-op. onBeginClose receives closeDetail
    /// before the dialog is closed by its own viewName.
    /// </summary>
    protected override void NormalClose()
    {
        if (!_closing)
        {
            _closing = true;

            onBeginClose.Invoke(closeDetail);

            viewManager.CloseDialog(viewName);
        }
    }

	/// <summary>
	/// When editing ends with empty text, the placeholder is shown again, provided the field has
	/// one.
	/// </summary>
	void OnInputEndEdit(string s)
	{
		if (CodeInputField.placeholder != null)
		{
			if (string.IsNullOrEmpty(s))
			{
				CodeInputField.placeholder.enabled = true;
			}
		}
	}

	/// <summary>
	/// Uppercases the text and keeps only A–Z and 0–9 (the ASCII ranges 65–90 and 48–57). For
	/// example, "ab-1" becomes "AB1".
	/// </summary>
	void OnInputChanged(string input)
	{
		if (string.IsNullOrEmpty(input))
			return;
		
		string str = input.ToUpper ();
		string ret = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			if ((str[i] >= 65 && str[i] <= 90)
				|| (str[i] >= 48 && str[i] <= 57))
			{
				ret += str[i];
			}
		}
		// Setting CodeInputField.text raises onValueChanged again. On that second pass the text is
		// already filtered and equals ret, so the method returns instead of looping.
		if (ret == input)
			return;
		
		CodeInputField.text = ret;
	}

    private void OnBtnExcuteRedeemClick()
    {
		string code = CodeInputField.text;
		if (code == string.Empty)
			return;

		SetDisable ();
		AY_ViewManager.SetLoadingHud (true, 0);

		// The callback re-enables this dialog and the main view manager and hides the loading
		// indicator, whatever result code it receives.
		AY_Redeem.FetchRedeem (code, (int ret)=>{

			SetEnable();
			AY_ViewManager.main.SetEnable();
			AY_ViewManager.SetLoadingHud (false, 8f);	

		});
    }
}
