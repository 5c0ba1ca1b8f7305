/*
 * Check box for an invite row. Init registers a pointer-down that selects the object and a click
 * that flips isSelected. Every SetSelected call swaps the sprite and dispatches DoInviteBtnUpdate
 * through the main view manager.
 */
using UnityEngine;
using UnityEngine.UI;
using SYVORIX.UIFrame;

public class U_InviteToggle : U_MonoSelectItem {
    public bool isSelected;
    public Sprite tog_selected;
    public Sprite tog_unselected;
    public Image mImage;

    public static void Init(U_InviteToggle temp) {
        temp.Trigger.Add(temp.SelectThis, P_EventType.OnDown);
        temp.Trigger.Add(temp.OnClick, P_EventType.OnClick);
    }

    public void OnClick() {
        SetSelected(this, !isSelected);
        mImage.sprite = (isSelected) ? tog_selected : tog_unselected;
    }

    public static void SetSelected(U_InviteToggle temp, bool ifSelected) {
        temp.isSelected = ifSelected;
        temp.mImage.sprite = (temp.isSelected) ? temp.tog_selected : temp.tog_unselected;
        OnChangeInvitePrefabToggle();
    }

    public static void OnChangeInvitePrefabToggle() {
        AY_ViewManager.main.Dispatch(GameEventType.DoInviteBtnUpdate);
    }

}
