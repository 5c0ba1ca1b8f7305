using SimpleJSON;
using UnityEngine;

namespace RalbeVex.Public
{
    /// <summary>
    /// The base of the game's app object: it lives for the whole run and handles redeem actions.
    /// </summary>
    public class AY_BaseGameApp : MonoBehaviour
    {
        private static AY_BaseGameApp instance;

        protected void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        protected virtual void OnVersionUpdate()
        {
        }

        protected virtual bool DealRedeemAction(JSONNode actionJson)
        {
            return false;
        }

        /// <summary>
        /// Hands a redeemed action to the running app.
        /// </summary>
        internal static bool DealRedeem(JSONNode actionJson)
        {
            return instance != null && instance.DealRedeemAction(actionJson);
        }
    }
}
