using UnityEngine;

/// <summary>
/// 标题显示更新的基类。
/// </summary>
public class ITitleUpdater : MonoBehaviour {
    /// <summary>
    /// Does nothing by default; subclasses override it to fill their own title widgets.
    /// </summary>
    public virtual void UpdateDisplay() {
    }
}
