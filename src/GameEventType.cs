/// <summary>
/// String constants used as event keys; DoInviteBtnUpdate's value is SetDoInviteBtn, not its own
/// name.
/// </summary>
public static class GameEventType
{
    public const string DoInviteBtnUpdate = "SetDoInviteBtn";

    public const string AD_INTERSTITIAL_HIDE = "adinterstitial_hide";
    public const string AD_BANNER_HIDE = "adbanner_hide";
    public const string AD_BANNER_SHOW = "adbanner_show";
}
