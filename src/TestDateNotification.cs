/*
 * Debug panel with two buttons. One builds two DateTimes from the six-element inspector arrays and
 * logs GameUtils.DateDiff between them. The other schedules 20:00 notifications through
 * AY_Notification, one per daily level up to 349, each with a random message.
 */
using System;
using RalbeVex.Public;
using UnityEngine;
using UnityEngine.UI;

public class TestDateNotification: MonoBehaviour {
    public bool ifShow;
    public int[] time1info;
    public int[] time2info;
    private string[] notificationMessages = {
        "A word exercise a day, keeps the troubles away!", 
        "Daily Exercise time! Are you ready to take the challenge today?", 
        "It's time to train your brain! Complete the Daily Exercise and get 1 hint now!", 
        "Earn 1 hint in today's Daily Exercise!", 
        "An unsolved Daily Exercise is waiting for you!",
        "New Daily Exercise has arrived! Limited time offer! Only 4 hours left!",
        "Bonus is offered in Daily Exercise today! Open Word Smart and get it!", 
        "Solve today's Daily Exercise to get your bonus!", 
        "Time to solve Daily Exercise!"}; 
    

     void OnGUI()
     {
         if(ifShow){
             if(GUILayout.Button("ShowTimeDistance")){
                ShowTimeDistance();
             }

             if (GUILayout.Button("AddNotification"))
             {
                 AddNotification();
             } 
         }
     }

     private void ShowTimeDistance()
     {
         // Arrays are read as year, month, day, hour, minute, second; fewer than six entries or
         // out-of-range values make the constructor throw.
         var time1 = new DateTime(time1info[0], time1info[1], time1info[2],time1info[3],time1info[4],time1info[5]);
         var time2 = new DateTime(time2info[0], time2info[1], time2info[2],time2info[3],time2info[4],time2info[5]);
         Debug.Log(GameUtils.DateDiff(time1,time2));
     }
     
     private void AddNotification()
     {
         string title = "Word Smart";
         string subTitle = "Word Smart";
         string body =
             notificationMessages[UnityEngine.Random.Range(0, notificationMessages.Length)];
         int hour = 20;
         int minute = 0;
         bool hasSound = false;
         
         Debug.Log(GameApp.levelMgr.CurrentDailyLevel);
         int nowDailyLevel = GameApp.levelMgr.CurrentDailyLevel;
         
         
         Debug.Log(DateTime.Now.Hour);
         // Today's notification, for the current level with offset 0, is added only while the
         // clock is still before 20:00.
         if (DateTime.Now.Hour < hour)
         {
             AY_Notification.AddNotification(title, body, subTitle, body, nowDailyLevel, 0, hour, minute, hasSound,
                 string.Empty);
         }

          // Later levels get offsets counted from the current one: at level 10, levels 11 to 349
          // get offsets 1 to 339; at level 349 or above nothing is added.
          for (int i = nowDailyLevel+1; i < 350; i++)
          {
              body = notificationMessages[UnityEngine.Random.Range(0, notificationMessages.Length)];
              AY_Notification.AddNotification(title, body, subTitle, body, i, i-nowDailyLevel, hour, minute, hasSound,string.Empty);
          }
     }
}
