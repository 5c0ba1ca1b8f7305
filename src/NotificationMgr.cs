using System;

/// <summary>
/// Schedules the game's local notifications.
/// </summary>
public static class NotificationMgr
{
    public static void Init()
    {
        throw new NotImplementedException();
    }

    public static void ModifyDailyNotificationOnDailyFinished()
    {
        throw new NotImplementedException();
    }
}
