/*
 * Paged dialog with previous and next arrow buttons, hidden on load, and optional preloading of
 * streamed textures in its children. The arrows move a P_ScrollCenterOnItem scroller by one item
 * and then enable or disable themselves for the new position.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class StackDialog : AY_DialogView
{

    [SerializeField]
    private bool m_PreloadStreamAsset;

    [SerializeField]
    private Button m_PrevBtn, m_NextBtn;

    private P_ScrollCenterOnItem scroller;

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        AY_ViewUtil.TransformFullParent(rectTransform);

        m_PrevBtn.gameObject.SetActive(false);
        m_NextBtn.gameObject.SetActive(false);

        if (m_PreloadStreamAsset)
        {
            StreamTextureLoader[] childrenLoaders = GetComponentsInChildren<StreamTextureLoader>(true);
            foreach (StreamTextureLoader l in childrenLoaders)
            {
                l.Load();
            }
        }
    }

    /// <summary>
    /// The first-index check comes first. With a single item, index 0 disables prev and leaves next
    /// enabled. At the last index next is disabled, and in between both arrows are enabled.
    /// </summary>
    void UpdateArrowBtnEnabled()
    {
        if (scroller.GetCurrIndex() <= 0)
        {
            m_PrevBtn.interactable = false;
            m_NextBtn.interactable = true;
        }
        else if (scroller.GetCurrIndex() >= scroller.GetItemCount() - 1)
        {
            m_PrevBtn.interactable = true;
            m_NextBtn.interactable = false;
        }
        else
        {
            m_PrevBtn.interactable = true;
            m_NextBtn.interactable = true;
        }
    }

    /// <summary>
    /// Only "prev" and "next" move the scroller. Any other value just refreshes the arrow states.
    /// </summary>
    void OnArrowBtnClick(string t)
    {
        if (t == "prev")
        {
            scroller.DoChange(scroller.GetCurrIndex() - 1);
        }
        else if (t == "next")
        {
            scroller.DoChange(scroller.GetCurrIndex() + 1);
        }

        UpdateArrowBtnEnabled();
    }

}
