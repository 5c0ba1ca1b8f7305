using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Game-side Facebook actions. A dialog that needs Facebook waits as the pending operation while
/// the player connects.
/// </summary>
public static class FBHelper
{
    /// <summary>
    /// Connection checks.
    /// </summary>
    public static class FBConnector
    {
        // True when connected and the network is reachable.
        public static bool CheckConnectedAndReach()
        {
            return AY_Facebook.IsConnected() && Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    public static UnityEvent onFBConnect = new UnityEvent();
    public static UnityEvent onFBDisconnect = new UnityEvent();

    private static string pendingDialog;

    public static void ShowInviteDlg()
    {
        ShowConnectedDialog("InviteDialog");
    }

    // Opens the dialog when connected, else asks the player to connect first.
    public static void ShowConnectedDialog(string dialog)
    {
        if (FBConnector.CheckConnectedAndReach())
        {
            AY_ViewManager.main.PopupDialogByDef(dialog);
        }
        else
        {
            pendingDialog = dialog;
            AY_ViewManager.main.PopupDialogByDef("FBDialog");
        }
    }

    public static void DisConnectFB()
    {
        AY_Facebook.Disconnect();
        onFBDisconnect.Invoke();
    }

    public static void TryAgain()
    {
        ConnectFBAndDoStackedOperation();
    }

    public static void ConnectFBAndDoStackedOperation()
    {
        AY_Facebook.Connect((bool success) =>
        {
            if (!success)
            {
                AY_ViewManager.main.PopupDialogByDef("FBFailedDialog");
                return;
            }
            onFBConnect.Invoke();
            if (pendingDialog != null)
            {
                string dialog = pendingDialog;
                pendingDialog = null;
                AY_ViewManager.main.PopupDialogByDef(dialog);
            }
        });
    }
}
