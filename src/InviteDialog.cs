/*
 * Lists the player's invitable Facebook friends as selectable rows and sends an invite to the
 * chosen ones. Loading shows the HUD and subscribes to DoInviteBtnUpdate; once the enter animation
 * ends, the rows are built and the HUD is hidden. SetDoInviteBtn shows the invite button while at
 * least one row is selected and shows the mask otherwise. Inviting collects the selected IDs,
 * clears their toggles, closes the dialog and calls AY_Facebook.InviteFriends, blocking the UI
 * until the callback arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RalbeVex.Public;
using System.Linq;
using AY_Localization = RalbeVex.Public.AY_Localization;
using SYVORIX.UIFrame;
using UnityEngine.UI;

public class InviteDialog : AY_DialogView
{
    public RectTransform InvitePool;
    public GameObject InvitePrefab;
    public GameObject Invitebtn;
    public GameObject InviteMask;

    [SerializeField]
    private Text m_NonInvitableText;

    /// <summary>
    /// Reused for each invite and cleared before the selected IDs are collected.
    /// </summary>
    private List<string> inviteIDs = new List<string>();
    private List<U_InvitePrefab> AllInvitePrefabs = new List<U_InvitePrefab>();
    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        AY_ViewManager.SetLoadingHud(true, 8.0f);
        viewManager.AddListener(GameEventType.DoInviteBtnUpdate, this.SetDoInviteBtn);

        m_NonInvitableText.gameObject.SetActive(false);
        m_NonInvitableText.text = AY_Localization.GetText("NonInvitableFriends");
    }

    public override void OnEnterEnd()
    {
        base.OnEnterEnd();
        UpdateInvitePanel();
    }

    void OnBtnDoInviteClick()
    {
        DoInvite();
    }

    private void UpdateInvitePanel()
    {
        AllInvitePrefabs.Clear();
        AY_ViewManager.main.SetEnable();
        AY_ViewManager.SetLoadingHud(false, 8.0f);
        FBFriend[] friends = AY_Facebook.fbInvitableFriends.Values.ToArray();
        // A test flag on the player forces an empty list, which shows the no-friends text.
        if(GameApp.player._non_invitable_friends_test)
            friends = new FBFriend[0];
        if (friends.Length < 1)
        {
            m_NonInvitableText.gameObject.SetActive(true);
        }
        else
        {
            m_NonInvitableText.gameObject.SetActive(false);
        }
        U_InvitePrefab inviteRow = null;
        // Builds one row per friend, parented to InvitePool with world position kept, then resets
        // the scale to one.
        for (int i = 0, count = friends.Length; i < count; i++)
        {
            inviteRow = Instantiate<GameObject>(InvitePrefab).GetComponent<U_InvitePrefab>();
            U_InvitePrefab.Init(inviteRow);
            inviteRow.transform.SetParent(InvitePool, true);
            inviteRow.transform.localScale = Vector3.one;
            U_InvitePrefab.Update(inviteRow, friends[i]);
            AllInvitePrefabs.Add(inviteRow);
        }
        InvitePool.anchoredPosition = new Vector2(InvitePool.sizeDelta.x, 0f);
        SetDoInviteBtn();
    }

    /// <summary>
    /// Returns at the first selected row, so one selection is enough to show the invite button.
    /// </summary>
    public void SetDoInviteBtn()
    {
        for (int i = 0; i < AllInvitePrefabs.Count; i++)
        {
            if (AllInvitePrefabs[i].isSelected)
            {
                InviteMask.SetActive(false);
                Invitebtn.SetActive(true);
                return;
            }
        }
        InviteMask.SetActive(true);
        Invitebtn.SetActive(false);
    }

    public void DoInvite()
    {
        inviteIDs.Clear();
        for (int i = 0; i < AllInvitePrefabs.Count; i++)
        {
            if (AllInvitePrefabs[i].isSelected)
            {
                inviteIDs.Add(AllInvitePrefabs[i].aFriend.fbId);
                U_InviteToggle.SetSelected(AllInvitePrefabs[i].selectToggle, false);
            }
        }
        // The dialog closes before the request is sent; the collected IDs stay on the instance for
        // the call.
        AY_ViewManager.main.CloseCurrDialogByDef();

        Invite();
    }

    private void Invite()
    {
        AY_ViewManager.main.SetDisable();
        AY_ViewManager.SetLoadingHud(true, 8.0f);
        // The title fills {0} with the player's Facebook name; the HUD and input are restored
        // whatever the result, and a message appears only on success.
        AY_Facebook.InviteFriends(string.Format(AY_Localization.GetText("FBInviteTitle"), AY_Facebook.me.name), AY_Localization.GetText("FBInviteMessage"), this.inviteIDs, delegate (bool success)
        {
            AY_ViewManager.main.SetEnable();
            AY_ViewManager.SetLoadingHud(false, 8.0f);
            if (success)
            {
                AY_ViewManager.ShowMessage("Hint", AY_Localization.GetText("FacebookSend"));
            }
        });
    }
}
