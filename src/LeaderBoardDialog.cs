/*
 * Rebuilds the leaderboard on each load. Old rows are destroyed, the friends and the player are
 * gathered, and one server request fetches everyone's Level. When it answers, friends take the
 * server values, all players are sorted from highest level down, and one numbered row is made per
 * player.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

using SYVORIX.UIFrame;
using RalbeVex.Public;

/// <summary>
/// The connected player and their friends, ranked by the level the server holds for each.
/// </summary>
public class LeaderBoardDialog : AY_DialogView
{
    [SerializeField]
    private RectTransform m_Pool;
    [SerializeField]
    private GameObject m_RowPrefab;

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        for (int i = m_Pool.childCount - 1; i >= 0; i--)
        {
            Destroy(m_Pool.GetChild(i).gameObject);
        }

        List<FBFriend> players = new List<FBFriend>(AY_Facebook.fbFriends.Values);
        FBFriend me = AY_Facebook.me;
        // The server keeps Level-1; our own row shows the device's.
        me.property["Level"] = (GameApp.player.TopLevel - 1).ToString();
        players.Add(me);
        List<string> ids = players.ConvertAll(f => f.fbId);

        AY_Api.GetFBData(ids, new List<string> { "Level" }, (string response) =>
        {
            // Unity's == treats a destroyed dialog as null, so a late answer after closing does
            // nothing.
            if (this == null)
            {
                return;
            }
            JSONNode levels = string.IsNullOrEmpty(response) ? null : JSONNode.Parse(response)["response"];
            foreach (FBFriend player in players)
            {
                // The player's own row is skipped so the device value set above stays. A failed or
                // empty answer leaves friends' levels as they were.
                if (player != me && levels != null && levels[player.fbId]["Level"] != null)
                {
                    player.property["Level"] = levels[player.fbId]["Level"].Value;
                }
            }
            players.Sort((a, b) => Level(b).CompareTo(Level(a)));
            for (int i = 0; i < players.Count; i++)
            {
                GameObject row = (GameObject)Instantiate(m_RowPrefab, m_Pool, false);
                row.name = "Row" + (i + 1);
                U_LBPrefab.Update(row.GetComponent<U_LBPrefab>(), players[i], i + 1);
            }
        });
    }

    private static int Level(FBFriend player)
    {
        int level;
        // Text that doesn't parse gives 0.
        int.TryParse(player.property["Level"], out level);
        return level;
    }
}
