/*
 * Hint shop dialog. On load it fills each price and title from IAP data keyed by the name of the
 * price-label object, tracks a view event, and subscribes to HintMgr.onBuyResult. A buy button
 * blocks input, shows the loading indicator and, one frame later, asks HintMgr to buy "hint_N".
 * The result callback re-enables input and hides the indicator. It then closes the shop on
 * success, opens the failure dialog on failure, and does nothing on cancel.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class ShopDialog : AY_DialogView
{

	[SerializeField]
	private Text m_TitleText;
    [SerializeField]
    private Text m_PromptTitleText;

    /// <summary>
    /// Matched by index. PriceTitle must be at least as long as PriceTag, and each PriceTag
    /// object's name is the IAP product id.
    /// </summary>
    public Text[] PriceTag;
    public Text[] PriceTitle;

    public override void OnLoad(object args)
    {       
        base.OnLoad(args);

        UpdatePriceTag();

        AY_GTA.TrackeventShopView();

        HintMgr.onBuyResult.AddListener(OnBuyResult);
    }

    /// <summary>
    /// The listener is removed before the base unload, and closeDetail is set back to 0 for the
    /// next opening.
    /// </summary>
    public override void OnUnload()
    {
        HintMgr.onBuyResult.RemoveListener(OnBuyResult);

        closeDetail = 0;

        base.OnUnload();
    }

    private void OnBtnBuy5Click()
    {
        AY_GTA.TrackeventShopClick("btn_Buy5");
        BuyHint(5);
    }

    private void OnBtnBuy4Click()
    {
        AY_GTA.TrackeventShopClick("btn_Buy4");
        BuyHint(4);
    }

    private void OnBtnBuy3Click()
    {
        AY_GTA.TrackeventShopClick("btn_Buy3");
        BuyHint(3);
    }

    private void OnBtnBuy2Click()
    {
        AY_GTA.TrackeventShopClick("btn_Buy2");
        BuyHint(2);
    }

    private void OnBtnBuy1Click()
    {
        AY_GTA.TrackeventShopClick("btn_Buy1");
        BuyHint(1);
    }

    /// <summary>
    /// When ads are removed, this clears the prompt title and moves the main title's vertical
    /// anchor position to 0.
    /// </summary>
    void UpdateTitle(object args)
    {
        if (m_PromptTitleText != null && AY_AdsUtils.IsRemoveAds())
        {
            m_PromptTitleText.text = string.Empty;

            Vector2 oldPos = (m_TitleText.transform as RectTransform).anchoredPosition;
            (m_TitleText.transform as RectTransform).anchoredPosition = new Vector2(oldPos.x, 0);
        }
    }

    void UpdatePriceTag()
    {
        for (int i = 0; i < PriceTag.Length; i++)
        {
            string item = AY_IAPMgr.GetIapData(PriceTag[i].name, "localized_price");
            string title = AY_IAPMgr.GetIapData(PriceTag[i].name, "title");
			// A missing price shows "$--" and a missing title shows "--". Titles are uppercased.
			PriceTag[i].text = string.IsNullOrEmpty(item) ? "$--" : item;
			PriceTitle[i].text = string.IsNullOrEmpty(title) ? "--" : title.ToUpper();
        }
    }

    void OnBuyResult(int feedback, int count, string goodsId)
    {
        viewManager.SetEnable();

        AY_ViewManager.SetLoadingHud(false, 8f);

        // success
        if (feedback == 0)
        {
            closeDetail = 1;
            viewManager.CloseDialog(base.name, AY_Tween.Hash("name", DIALOG_CLOSE));
        }
            // failed
        else if (feedback == 1)
        {
            viewManager.PopupDialogByDef("ShopFailedDialog", goodsId);
        }
            // cancel
        else if (feedback == 2)
        {
        }
    }

    void BuyHint(int type)
    {
        // For example, type 3 gives the goods id "hint_3".
        string goodsId = "hint_" + type;

        viewManager.SetDisable();
        AY_ViewManager.SetLoadingHud(true, 8f);

        GameUtils.WaitForFramesDo(1, () =>
        {
            HintMgr.BuyHint(goodsId);
        });
    }
}
