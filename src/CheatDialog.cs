using UnityEngine;
using UnityEngine.UI;
using ValnovoUI;
using RalbeVex.Public;
using Tools = RalbeVex.Public.Tools;
using AY_Localization = RalbeVex.Public.AY_Localization;
using RalbeVex.UI.PDollarGesture;
using LanbeBex.Utility.UI;
using P_ScrollView = ValnovoUI.P_ScrollerView;

using AYJson;
using RalbeVex.Public;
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
        CheatInputField.text = string.Empty;
        if (!string.IsNullOrEmpty(cheatCode))
        {
            GameCheat.ExecuteCheatCode(cheatCode, true);
        }
    }
}
