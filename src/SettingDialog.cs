/*
 * Settings dialog. It shows the version string, keeps the sound toggle and its label in step with
 * AY_AudioMgr.soundMute, and shows the logout button only while Facebook is connected, tracking
 * connect and disconnect events. It also hides a cheat button, which is revealed after
 * ShowCheatClickCount clicks on a hidden button within 15 seconds. Other buttons open dialogs,
 * screens or support actions.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class SettingDialog : AY_DialogView
{

    public GameObject CheatBtn;
    public GameObject LogoutBtn;

    public AY_Toggle SoundToggle;
    public Text SoundText;

    public Text VerText;

    /// <summary>
    /// Static, so once cheat mode is unlocked it stays on for later openings of the dialog. The
    /// click counter and timer belong to each instance.
    /// </summary>
    private static bool ifCheat = false;
    private int cheatCount = 0;
    private float timer = 0;

    public int ShowCheatClickCount = 30;

    /// <summary>
    /// SetCheatMode runs first, so the cheat button reflects the static flag before anything else
    /// is shown.
    /// </summary>
    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        SetCheatMode();

        VerText.text = string.Format(AY_Localization.GetText("SettingVer"), AY_Data.GetString("appcfg", "ver_string", string.Empty));

        SoundToggle.isOn = !AY_AudioMgr.soundMute;
        UpdateSoundText();

        SoundToggle.onClick.AddListener(OnSoundToggleClick);

        SetLogoutByConnected();

        FBHelper.onFBConnect.AddListener(OnFBConnect);
        FBHelper.onFBDisconnect.AddListener(OnFBDisconnect);
    }

    /// <summary>
    /// Removes this dialog's handlers from the static Facebook events so a closed dialog is not
    /// called again.
    /// </summary>
    public override void OnUnload()
    {
        FBHelper.onFBConnect.RemoveListener(OnFBConnect);
        FBHelper.onFBDisconnect.RemoveListener(OnFBDisconnect);

        base.OnUnload();
    }

    void OnFBConnect()
    {
        if (LogoutBtn != null)
        {
            LogoutBtn.SetActive(true);
        }
    }

    void OnFBDisconnect()
    {
        if (LogoutBtn != null)
        {
            LogoutBtn.SetActive(false);
        }
    }


    void SetLogoutByConnected()
    {
        if (FBHelper.FBConnector.CheckConnectedAndReach() == true)
        {
            OnFBConnect();
        }
        else
        {
            OnFBDisconnect();
        }
    }

    void UpdateSoundText()
    {
        if (SoundText != null)
        {
            if (AY_AudioMgr.soundMute)
            {
                SoundText.text = AY_Localization.GetText("SettingSoundOff", "SOUND OFF");
            }
            else
            {
                SoundText.text = AY_Localization.GetText("SettingSoundOn", "SOUND ON");
            }
        }
    }

    /// <summary>
    /// The mute state is taken from the toggle. The click sound plays only after unmuting, so
    /// turning sound on is heard and turning it off is silent.
    /// </summary>
    void OnSoundToggleClick(string name)
    {
        AY_AudioMgr.soundMute = !SoundToggle.isOn;
        UpdateSoundText();

        if (!AY_AudioMgr.soundMute)
        {
            AY_AudioMgr.PlaySound("OnButtonClick");
        }
    }

    void OnBtnOutSettingClick()
    {
        viewManager.GotoScreen("HomeScreen", GetEffectParam("HomeScreen", viewName, SCREEN_FORWARD));
    }

    void OnBtnCheatClick()
    {
        DealCheat();
    }

    void OnBtnHTPSettingClick()
    {
        AY_GTA.TrackeventTutorialView("howtoplay", "btn_HTPSetting");

        viewManager.PopupDialogByDef("HowToPlayDialog");
    }

    void OnBtnInviteClick()
    {
        FBHelper.ShowInviteDlg();
    }

    private void OnBtnToAppConfigClick()
    {
        RateHelper.HandleRateBtnClicked("btn_ToAppConfig");
    }

    private void BtnSupport()
    {
        AY_WebView.ShowSupport();
    }

    private void OnBtnRedeemClick()
    {
        viewManager.PopupDialog("RedeemDialog");
    }

    private void OnBtnSendEmailConfigClick()
    {
        AY_RalbeVex.SendSupportMail();
    }

    private void OnBtnLogoutClick()
    {
        viewManager.PopupDialogByDef("LogoutDialog");
    }

    private void OnBtnCheatDialogClick()
    {
        viewManager.PopupDialogByDef("CheatDialog");
    }

    /// <summary>
    /// The first click records the time. Each later click counts only if it comes within 15 seconds
    /// of that first click, not of the previous one. Otherwise the counter resets to 0, that click
    /// is not counted, and the next click starts a new window. With the default of 30, all 30
    /// clicks must fall inside one 15-second window.
    /// </summary>
    void DealCheat()
    {             
        if (!ifCheat)
        {        
            if (cheatCount == 0)
            {
                cheatCount += 1;
                timer = Time.time;
            }
            else
            {
                // The check that the elapsed time is not negative rejects a timer value later than
                // Time.time.
                if (Time.time - timer <= 15 && (Time.time - timer) >= 0)
                {
                    cheatCount += 1;
                }
                else
                {
                    cheatCount = 0;
                }
            }
            if (cheatCount >= ShowCheatClickCount)
            {
                ifCheat = true;
                SetCheatMode();
            }
        }
    }

    void SetCheatMode()
    {
        if (ifCheat)
        {                      
            OpenCheatMode();
        }
        else
        {
            CloseCheatMode();
        }
    }

    void CloseCheatMode()
    {
        CheatBtn.SetActive(false);
    }

    void OpenCheatMode()
    {
        CheatBtn.SetActive(true);
    }
}
