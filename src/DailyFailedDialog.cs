/*
 * Dialog view that adds no behaviour to AY_DialogView.
 */
using UnityEngine;
using UnityEngine.UI;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;

public class DailyFailedDialog : AY_DialogView
{

}
