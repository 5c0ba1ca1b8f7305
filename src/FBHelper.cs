using System;
using UnityEngine.Events;

/// <summary>
/// Game-side Facebook actions.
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
            throw new NotImplementedException();
        }
    }

    public static UnityEvent onFBConnect = new UnityEvent();
    public static UnityEvent onFBDisconnect = new UnityEvent();

    public static void ShowInviteDlg()
    {
        throw new NotImplementedException();
    }

    public static void DisConnectFB()
    {
        throw new NotImplementedException();
    }

    public static void TryAgain()
    {
        throw new NotImplementedException();
    }

    public static void ConnectFBAndDoStackedOperation()
    {
        throw new NotImplementedException();
    }
}
