/*
 * Dialog that reads a typed cheat code, clears the field and passes any non-empty code to
 * GameCheat.ExecuteCheatCode with true as its second argument.
 */
using UnityEngine;
using UnityEngine.UI;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;

using SYVORIX.UIFrame;

public class CheatDialog : AY_DialogView
{
    public InputField CheatInputField;

    private void OnBtnDoCheatClick()
    {
        CheatInput();
    }

    private void CheatInput()
    {
        string cheatCode = CheatInputField.text;
        // The field is cleared before the empty check, so even a blank submission leaves it empty.
        CheatInputField.text = string.Empty;
        if (!string.IsNullOrEmpty(cheatCode))
        {
            GameCheat.ExecuteCheatCode(cheatCode, true);
        }
    }
}
