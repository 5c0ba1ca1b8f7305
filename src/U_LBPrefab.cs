/*
 * One leaderboard row, driven through static methods on the row itself. Update shows the row and
 * looks up a score for the friend's Level property. It then writes the name, or "You" for the
 * player's own entry, plus the rank and cup, and downloads the picture in a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using RalbeVex.Public;
using System.Collections;
using System.Collections.Generic;

public class U_LBPrefab : MonoBehaviour {
    private FBFriend aFriend;
    private int rank;
    private int level;

    public GameObject Content;
    public Text FBName;
    public Text info;   //显示 关卡
    public Text rankText;   //提升的排名
    public Image pic;
    public Image cap;
    public Sprite unknowperson;

    public static void Update(U_LBPrefab temp, FBFriend friend, int rank) {
        SetActive(temp, true);
        SetInfo(temp, friend);
        SetNameRankCup(temp, rank);
        temp.StartCoroutine(SetPic(temp));
    }

    public static void SetInfo(U_LBPrefab temp, FBFriend friend) {
        temp.aFriend = friend;
        // If the Level property is not a number, TryParse stores 0, so the score is looked up for
        // level 0.
        int.TryParse(friend.property["Level"], out temp.level);
        int score = 0;
        GameApp.levelMgr.ScoreGetByLevel(temp.level, out score);
        temp.info.text = AY_Localization.GetText("LeaderBoardScore") + score.ToString();

    }

    private static void SetNameRankCup(U_LBPrefab temp, int rank) {
        // Compared by reference with AY_Facebook.me, so only that same object shows as "You".
        if (temp.aFriend != AY_Facebook.me) {
            temp.FBName.text = temp.aFriend.name;
        }
        else {
			temp.FBName.text = "You";
        }

        if (temp.FBName.text.Length > 14) {
            temp.FBName.text = temp.FBName.text.Substring(0, 13) + "...";
        }

        temp.rank = rank;
        // Ranks below 4 load lb_cup followed by the rank, so rank 2 loads lb_cup2; higher ranks
        // hide the cup.
        if (rank < 4) {
            temp.cap.enabled = true;
            temp.cap.sprite = Resources.Load<Sprite>("GameSprite/LeaderBoardPrefab/lb_cup" + rank);
        }
        else {
            temp.cap.enabled = false;
        }
        temp.rankText.text = temp.rank.ToString();
    }

    private static IEnumerator SetPic(U_LBPrefab temp) {
        WWW picWWW = new WWW(temp.aFriend.picUrl);
        while (!picWWW.isDone) {
            yield return new WaitForSeconds(1);
        }
        int side = Mathf.Min(picWWW.texture.width, picWWW.texture.height);
        Rect textureRect = new Rect(0, 0, side, side);
        temp.pic.sprite = Sprite.Create(picWWW.texture, textureRect, new Vector2(0.5f, 0.5f));
        if (!string.IsNullOrEmpty(picWWW.error)) {
            temp.pic.sprite = temp.unknowperson;
        }
    }

    internal static void SetActive(U_LBPrefab temp, bool ifActive) {
        temp.gameObject.SetActive(ifActive);
    }
}
