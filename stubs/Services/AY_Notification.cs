// Stand-in for device notifications: keeps the scheduled list and the permission flags.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace RalbeVex.Public
{
    public static class AY_Notification
    {
        private const string State = "notification";

        // One scheduled notification; fireTime is local ISO text.
        public class Item
        {
            public string title, body, subTitle, body2;
            public int dailyLevel, dayOffset, hour, minute;
            public bool hasSound;
            public string tag, fireTime;
        }

        // Schedules a notification for today + dayOffset at hour:minute; extra is its tag.
        public static void AddNotification(string title, string body, string subTitle, string body2, int dailyLevel, int dayOffset, int hour, int minute, bool hasSound, string extra)
        {
            Item item = new Item
            {
                title = title, body = body, subTitle = subTitle, body2 = body2, dailyLevel = dailyLevel,
                dayOffset = dayOffset, hour = hour, minute = minute, hasSound = hasSound, tag = extra,
                fireTime = DateTime.Today.AddDays(dayOffset).AddHours(hour).AddMinutes(minute).ToString("s", CultureInfo.InvariantCulture)
            };
            AY_ServerState.Update(State, s => AY_ServerState.List(s, "scheduled").Add(JsonSerializer.SerializeToNode(item, AY_ServerState.Options)));
        }

        // Drops the scheduled notifications with this tag.
        public static void ClearNotifications(string tag)
        {
            AY_ServerState.Update(State, s => AY_ServerState.List(s, "scheduled").RemoveAll(n => AY_ServerState.Text(n?["tag"]) == tag));
        }

        public static List<Item> GetNotifications()
        {
            List<Item> items = new List<Item>();
            foreach (JsonNode node in AY_ServerState.List(AY_ServerState.Load(State), "scheduled"))
            {
                items.Add(node.Deserialize<Item>(AY_ServerState.Options));
            }
            return items;
        }

        // The user allowed notifications.
        public static void RegisterLocal()
        {
            AY_ServerState.Update(State, s => s["registered"] = true);
        }

        public static bool IsRegisteredLocal()
        {
            return AY_ServerState.Flag(AY_ServerState.Load(State), "registered");
        }

        // The permission request was shown.
        public static void MarkRegisterLocalRequstShown()
        {
            AY_ServerState.Update(State, s => s["requestShown"] = true);
        }

        public static bool IsRegisterLocalRequstShown()
        {
            return AY_ServerState.Flag(AY_ServerState.Load(State), "requestShown");
        }
    }
}
