using RalbeVex.Public;

/// <summary>
/// Schedules the daily-puzzle reminders: one a day at 20:00 for the coming week.
/// </summary>
public static class NotificationMgr
{
    private const string TAG = "daily";
    private const int HOUR = 20;

    public static void Init()
    {
        Schedule(GameApp.levelMgr.IsEffectiveDailyLevel);
    }

    public static void ModifyDailyNotificationOnDailyFinished()
    {
        Schedule(false);
    }

    // Today's reminder only while today's daily is not finished.
    private static void Schedule(bool withToday)
    {
        if (!AY_Notification.IsRegisteredLocal())
        {
            return;
        }
        AY_Notification.ClearNotifications(TAG);
        int today = GameApp.levelMgr.CurrentDailyLevel;
        for (int day = withToday ? 0 : 1; day < 7; day++)
        {
            string body = AY_Localization.GetText("NotificationBody");
            AY_Notification.AddNotification(AY_Localization.GetText("NotificationTitle"), body, string.Empty, body,
                today + day, day, HOUR, 0, true, TAG);
        }
    }
}
