using UnityEngine.UI;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// The studio's button.
    /// </summary>
    public class AY_Button : Button
    {
    }
}
