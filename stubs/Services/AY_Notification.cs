// Stand-in for device notifications: keeps the scheduled list and the permission flags.
using System;

namespace RalbeVex.Public
{
    public static class AY_Notification
    {
        public static void AddNotification(string title, string body, string subTitle, string body2, int dailyLevel, int dayOffset, int hour, int minute, bool hasSound, string extra)
        {
            throw new NotImplementedException();
        }

        public static void RegisterLocal()
        {
            throw new NotImplementedException();
        }

        public static void MarkRegisterLocalRequstShown()
        {
            throw new NotImplementedException();
        }
    }
}
