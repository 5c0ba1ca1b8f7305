/*
 * Each frame while ifShow is set, resizes this RectTransform's height to the banner height
 * reported by AY_AdsUtils and keeps its width.
 */
using RalbeVex.Public;
using UnityEngine;
using UnityEngine.UI;
using SYVORIX.UIFrame;

public class TestBanner: MonoBehaviour {
    public bool ifShow;
    private RectTransform tran;
    private void Awake()
    {
        tran =GetComponent<RectTransform>();
    }

    void Update()
    {
        if (ifShow)
        {
            AutoHeight();
        } 
    }

    private void AutoHeight()
    {
        tran.sizeDelta=new Vector2(tran.sizeDelta.x,AY_AdsUtils.GetADBannerHeight());
    }
}
