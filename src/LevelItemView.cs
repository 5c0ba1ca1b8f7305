/*
 * Binds one level entry of a grid list. OnCommitData writes the item's number, caption,
 * description and progress arrow, and asks for a thumbnail that arrives later through
 * CreateThumbnailCallback. item.args must be a Hashtable with a LevelInfo under "level" and an int
 * under "progressState".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using RalbeVex.Utils;

/// <summary>
/// 关卡列表的按钮视图。
/// </summary>
public class LevelItemView : SYVORIX.AY_GridView.AY_GridItemViewBase {
    [SerializeField]
    private Text m_LevelNumText;
    [SerializeField]
    private Image m_ThumbnailImage  ;
    [SerializeField]
    private Text m_CaptionText      ;
    [SerializeField]
    private Text m_DescText         ;
    [SerializeField]
    private Image m_ArrowImage      ;
    [SerializeField]
    private Sprite[] m_ArrowSprites = new Sprite[3];
    [SerializeField]
    private bool m_PlayThumbnailAnim;

    /// <summary>
    /// Receives the finished thumbnail. It resets the colour to white and, when enabled, grows the
    /// image from 30% to full scale with an overshooting ease.
    /// </summary>
    private void CreateThumbnailCallback(Sprite sprite) {
        if (m_ThumbnailImage != null) {
            m_ThumbnailImage.sprite = sprite;
            m_ThumbnailImage.color = Color.white;

            if (m_PlayThumbnailAnim) {
                m_ThumbnailImage.transform.localScale = new Vector2(0.3f, 0.3f);
                AY_Tween.ScaleTo(m_ThumbnailImage.gameObject,
                    AY_Tween.Hash("time", 0.3f, "islocal", true,
                    "x", 1.0f, "y", 1.0f, "easetype", AY_Tween.EaseType.easeOutBack));
            }
        }
    }

    protected override void OnCommitData(SYVORIX.AY_GridView.GridItem item) {
        base.OnCommitData(item);

        // 更新按钮可交互状态。
        this.interactable = item.interactable;

        //更新文本。
        if (m_LevelNumText != null) {
            // Shows the zero-based index as a one-based number, so index 0 displays 1.
            m_LevelNumText.text = (item.itemIndex + 1).ToString();
        }

        System.Collections.Hashtable hashTable          = item.args as System.Collections.Hashtable;
        LevelInfo levelInfo                             = hashTable["level"] as LevelInfo;
        // An unboxing cast, which throws if the key is missing or holds a non-int. The value must
        // be a valid index into m_ArrowSprites, which starts with three slots.
        int progressState                               = (int)hashTable["progressState"];

        //更新关卡缩略图。
        if (m_ThumbnailImage != null) {
            LevelThumbnailCreater.instance.FetchThumbnail(levelInfo.queue, levelInfo.mapSize, true, CreateThumbnailCallback);
        }

        m_CaptionText.text = item.caption;

        if (m_DescText != null) {
            m_DescText.text = item.desc;
        }

        //更新状态箭头显示。
        m_ArrowImage.sprite = m_ArrowSprites[progressState];
        m_ArrowImage.SetNativeSize();
    }
}
