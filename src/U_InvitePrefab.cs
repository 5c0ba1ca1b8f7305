/*
 * One friend row in an invite list, driven through static methods that take the row itself. Init
 * hooks up the row's toggle. Update shows the row, stores the friend, writes a shortened name,
 * starts downloading the picture and clears the selection.
 */
using UnityEngine;
using RalbeVex.Public;
using UnityEngine.UI;
using SYVORIX.UIFrame;
using System.Collections;
using System.Collections.Generic;

public class U_InvitePrefab : MonoBehaviour {
    [HideInInspector]
    public FBFriend aFriend;

    public GameObject Content;
    public U_InviteToggle selectToggle;
    public Text FBName;
    public Image pic;

    public bool isSelected {
        get { return selectToggle.isSelected; }
    }

    void Update() {

    }

    public static void Init(U_InvitePrefab temp) {
        U_InviteToggle.Init(temp.selectToggle);
    }

    public static void Update(U_InvitePrefab temp, FBFriend aFriend) {
        SetActive(temp, true);
        temp.aFriend = aFriend;
        SetName(temp);
        temp.StartCoroutine(SetPic(temp));
        U_InviteToggle.SetSelected(temp.selectToggle, false);
    }

    public static void SetActive(U_InvitePrefab temp, bool ifActive) {
        temp.gameObject.SetActive(ifActive);
    }

    private static void SetName(U_InvitePrefab temp) {
        temp.FBName.text = temp.aFriend.name;
        // Names longer than 14 characters become their first 13 plus "...". A 20-character name
        // shows as 16 characters, while one of exactly 14 stays whole.
        if (temp.FBName.text.Length > 14) {
            temp.FBName.text = temp.FBName.text.Substring(0, 13) + "...";
        }
    }

    private static IEnumerator SetPic(U_InvitePrefab temp) {
        WWW picWWW = new WWW(temp.aFriend.picUrl);
        while (!picWWW.isDone) {
            yield return new WaitForSeconds(1);
        }
        if (string.IsNullOrEmpty(picWWW.error)) {
            // Crops the picture to a square from its bottom-left corner using the shorter side, so
            // 200x150 gives a 150x150 sprite. On an error the old picture stays.
            int side = Mathf.Min(picWWW.texture.width, picWWW.texture.height);
            Rect textureRect = new Rect(0, 0, side, side);
            temp.pic.sprite = Sprite.Create(picWWW.texture, textureRect, new Vector2(0.5f, 0.5f));
        }
        picWWW.Dispose();
    }

}
