/*
 * Binds one pack entry of a grid list. If the caption is "coming soon" in any letter case, the
 * entry is replaced: every child of the first child except GridView is hidden, and a new copy of
 * m_lastItemPrefab is placed first. Any other caption reads a Hashtable with a PackInfo under
 * "pack", an int under "progressState" and a value under "progress". It then fills the icon,
 * caption, description, progress text and arrow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RalbeVex.Utils;

/// <summary>
/// 关卡包按钮视图。
/// </summary>
public class PackItemView : SYVORIX.AY_GridView.AY_GridItemViewBase {
    [SerializeField]
    private Image m_IconImage       ; //包图标。

    [SerializeField]
    private Text m_IconText;
    [SerializeField]
    private string m_IconTextField;
    
    [SerializeField]
    private Text m_CaptionText      ; //关卡包标题。
    [SerializeField]
    private Text m_DescText         ; //关卡包描述。
    [SerializeField]
    private Text m_ProgressText     ; //关卡包进度。
    [SerializeField]
    private Image m_ArrowImage      ; //状态箭头。
    [SerializeField]
    private Sprite[] m_ArrowSprites = new Sprite[3]; //三种状态的图片数组。
    [SerializeField]
    private GameObject m_lastItemPrefab;

    protected override void OnCommitData(SYVORIX.AY_GridView.GridItem item) {
        base.OnCommitData(item);

        this.interactable = item.interactable;

        // ToLower makes the match ignore case, so "Coming Soon" also takes this branch.
        if (item.caption.ToLower() == "coming soon") {
            Transform trans = this.transform.GetChild(0);
            for (int i = 0; i < trans.childCount; i++) {
                Transform child = trans.GetChild(i);
                if (child.name != "GridView") {
                    child.gameObject.SetActive(false);
                }
            }
            GameObject lastItem = GameObject.Instantiate(m_lastItemPrefab);
            lastItem.name = "ComingSoon";
            // SetSiblingIndex(0) moves the placeholder to the top of the child order, ahead of the
            // hidden children.
            lastItem.SetParentAndAlign(trans.gameObject);
            lastItem.transform.SetSiblingIndex(0);
        }
        else {
            System.Collections.Hashtable hashTable  = item.args as System.Collections.Hashtable;
            PackInfo packInfo                       = hashTable["pack"] as PackInfo;
            int progressState                       = (int)hashTable["progressState"];
            string progress                         = hashTable["progress"].ToString();

            //更新IconImage。
            if (m_IconImage != null) {
                m_IconImage.sprite = item.icon;
                m_IconImage.SetNativeSize();
            }
            if (m_IconText != null && !string.IsNullOrEmpty(m_IconTextField)) {
                // Shows the pack's specTitles entry for the configured key. An unset key leaves
                // the icon text as it was.
                m_IconText.text = packInfo.specTitles[m_IconTextField];
            }

            if (m_ProgressText != null) {
                // State 1 replaces the arrow with the progress text; any other state shows the
                // arrow. Without m_ProgressText, the arrow keeps whatever active state it had.
                if (progressState == 1) {
                    m_ArrowImage.gameObject.SetActive(false);
                    m_ProgressText.gameObject.SetActive(true);
                    m_ProgressText.text = progress;
                } else {
                    m_ArrowImage.gameObject.SetActive(true);
                    m_ProgressText.gameObject.SetActive(false);
                }
            }
        
            m_CaptionText.text = item.caption;
            m_DescText.text = item.desc;


            //更新状态箭头显示。
            m_ArrowImage.sprite = m_ArrowSprites[progressState];
            m_ArrowImage.SetNativeSize();
        }
    }
}
