using UnityEngine;
using UnityEngine.UI;
using ValnovoUI.UIFrame;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using LanbeBex.Utility.UI;
using SYVORIX.UIFrame;

public class DailyFailedDialog : AY_DialogView
{

}
