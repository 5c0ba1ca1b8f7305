//事件类型
public enum P_EventType
{
    //控制器基本事件
    OnClick,
    OnDown,
    OnUp,
    OnEnter,
    OnExit,

    CustomEventA,

    /// <summary>
    /// Values follow declaration order from zero, so OnClick is 0 and CustomEventB is 6.
    /// </summary>
    CustomEventB
}
