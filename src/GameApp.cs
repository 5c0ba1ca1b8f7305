/*
 * Application entry component that holds a static Instance and the shared LevelMgr, Player and
 * game Mode. Awake sets up services in a fixed order, and Start then initialises Facebook, player
 * data, the view manager and notifications. The target frame rate is applied five seconds after
 * startup. It also checks the notification request after a version update and handles a redeem
 * action that restores a level through a cheat code.
 */
using UnityEngine;
using SimpleJSON;
using System;
using RalbeVex.Public;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;

using System.Collections.Generic;
using System.Collections;
using Random = UnityEngine.Random;

public class GameApp : AY_BaseGameApp
{
    public static GameApp Instance;

	public DateTime AppStartTime;

    public static LevelMgr levelMgr = new LevelMgr();

	public static GameMode Mode;

	public static Player player = new Player();
	
	private bool appAwakened = false;

	public int TargetFPS = 60;

    public static bool NewVersionFirstRun
    {
        get { return AY_RalbeVex.IsJustUpdated(); }
    }

    /// <summary>
    /// Reads a range such as "3-7" from gameparams; if the version before the update is at least 3
    /// and below 7, the local notification request is marked as shown. A part that is not a number
    /// leaves its bound at 0.
    /// </summary>
    protected override void OnVersionUpdate()
    {
        string versionRange = AY_Data.GetString("gameparams", "nt_reqshown_ver", ParamsUtils.GetDefault<string>("nt_reqshown_ver"));
        string[] versionBounds = versionRange.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
        int minver = 0;
        int maxver = 0;
        int.TryParse(versionBounds[0], out minver);
        int.TryParse(versionBounds[1], out maxver);
        if (AY_RalbeVex.GetVersionBeforeUpdate() >= minver
            && AY_RalbeVex.GetVersionBeforeUpdate() < maxver)
        {
            AY_Notification.MarkRegisterLocalRequstShown();
        }
    }

	private void Awake()
	{
        base.Awake();
        Instance = this;

        //must be set at UI start
        Input.multiTouchEnabled = false;
        StartCoroutine(SetTargetFrameRate());

        AppStartTime = DateTime.Now;

        AY_Data.AddResourceCategory("gameparams", "Data/gameparams");
        AY_RalbeVex.Init();
        HintMgr.Init();
        AY_Localization.InitLanguage(); //it depends on HintMgr's init
        ADHelper.Init();  //it's need setting save after app version update
        OnVersionUpdate();
        levelMgr.Init();

        appAwakened = true;
    }

	private IEnumerator SetTargetFrameRate()
    {
		//shouldn't be set at appawake!
		yield return new WaitForSeconds(5f);
		Application.targetFrameRate = TargetFPS;
    }

	private void Start()
	{
		InitGameForMobile();
	}

	private void InitGameForMobile()
	{
        AY_Facebook.Init(null);

        player.InitData(false, null);

		AY_ViewManager.main.Init();
		NotificationMgr.Init();
	}

    /// <summary>
    /// The restore_level action turns its value, with surrounding quotes trimmed, into a gotolevel
    /// cheat, so a quoted 25 runs gotolevel25; any other or incomplete action goes to the base
    /// handler.
    /// </summary>
    protected override bool DealRedeemAction(JSONNode actionJson)
    {
        bool isDone = false;
        if (actionJson != null && actionJson["action"] != null)
        {
            string action = actionJson["action"].Value;
            if (action == "restore_level" && actionJson["value"] != null)
            {
                string levelIdStr = actionJson["value"].Value.Trim('"');
                GameCheat.ExecuteCheatCode("gotolevel" + levelIdStr, false);
                isDone = true;
            }
        }
        if (!isDone)
        {
            return base.DealRedeemAction(actionJson);
        }
        return isDone;
    }
}
