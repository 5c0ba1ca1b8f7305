/*
 * Dialog with no behavior beyond the base dialog view.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class SizeMentionDialog : AY_DialogView
{
    
}
