/*
 * One row of the skin shop. InitUi reads the unlock and selection state from the skin data object,
 * sets the price, ad, select and sign elements to match, and binds the row button to the action
 * for the skin's getType. RefreshUI runs it again with the stored data. Buying with exchange notes
 * unlocks the skin at once, an ad purchase waits for ShopPanel to call GetThisSkin after the
 * video, and check-in or achievement skins only open those windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinShopItem : MonoBehaviour
{
    private GameObject clickButton;
    private Text priceText;
    private GameObject exchangeRateIcon;
    private GameObject adIcon;
    private GameObject selectText;
    private Image skinSprite;
    private SkinDataObject skinDataObject;
    private SkinData curSkinData;
    private ShopPanel shopPanel;
    private GameObject selectIcon;
    private GameObject signText;

    // Use this for initialization
    void Awake()
    {
        InitComponent();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void InitComponent()
    {
        clickButton = transform.Find("clickButton").gameObject;
        priceText = clickButton.transform.Find("priceText").GetComponent<Text>();
        exchangeRateIcon = clickButton.transform.Find("exchangeRateIcon").gameObject;
        adIcon = clickButton.transform.Find("adIcon").gameObject;
        selectText = clickButton.transform.Find("selectText").gameObject;
        selectText.GetComponent<Text>().text = LanguageManager.Instance.GetLanguageByKey("select");
        skinSprite = transform.Find("skinSprite").GetComponent<Image>();
        skinDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject") as SkinDataObject;
        selectIcon = transform.Find("selectIcon").gameObject;
        signText = clickButton.transform.Find("signText").gameObject;
    }

    public void InitUi(SkinData skinData, ShopPanel shopPanel)
    {
        curSkinData = skinData;
        this.shopPanel = shopPanel;
        skinSprite.sprite = AtlasManager.Instance.GetSpriteByName(curSkinData.atlasName, curSkinData.spriteName);
        bool isUnlock = skinDataObject.IsSkinUnlocked(curSkinData.id);
        int getType = curSkinData.getType;//0默认  1竞技场 2兑换券兑换 3视频广告 4签到奖励 5成就解锁
        bool isSelect = (skinDataObject.GetCurSelectSkinId() == curSkinData.id);
        // The price and the exchange icon appear only for locked skins that are bought with
        // exchange notes (getType 2).
        priceText.gameObject.SetActive(getType == 2 && !isUnlock);
        priceText.text = curSkinData.price.ToString();
        exchangeRateIcon.SetActive(getType == 2 && !isUnlock);
        adIcon.SetActive(getType == 3 && !isUnlock);
        selectText.SetActive(isUnlock && !isSelect);
        // Check-in (4) and achievement (5) skins show a text label from GetButtonStr while they
        // are still locked.
        signText.SetActive((curSkinData.getType == 4 || curSkinData.getType == 5) && !isUnlock);
        signText.GetComponent<Text>().text = GetButtonStr();
        // An unlocked, selected skin hides the button and shows the select icon. An unlocked skin
        // that is not selected shows the select text instead.
        clickButton.SetActive(!(isUnlock && isSelect));
        selectIcon.SetActive(isUnlock && isSelect);
        if (isUnlock && isSelect)
        {
            // Registers this row with the panel as the current skin, so the next selection can
            // redraw it.
            shopPanel.SetCurSkinItem(this);
        }
        // Unlocked skins always get the select handler. Locked skins get the purchase path for
        // their getType, and types 0 and 1 get no new handler here.
        if (isUnlock)
        {
            UIEventListener.Get(clickButton).onClick = ClickSelectSkin;
        }
        else
        {
            if (getType == 2)
            {
                UIEventListener.Get(clickButton).onClick = ClickGetSkinByRate;
            }
            if (getType == 3)
            {
                UIEventListener.Get(clickButton).onClick = ClickGetSkinByAd;
            }
            else if (getType == 4)
            {
                UIEventListener.Get(clickButton).onClick = ClickSignInGetSkin;
            }
            else if (getType == 5)
            {
                UIEventListener.Get(clickButton).onClick = ClickAchieveGetSkin;
            }
            else
            {
            }

        }
    }

    public string GetButtonStr()
    {
        string returnString = string.Empty;
        if (curSkinData.getType == 4)
        {
            returnString = LanguageManager.Instance.GetLanguageByKey("check_in");
        }
        else if (curSkinData.getType == 5)
        {
            returnString = LanguageManager.Instance.GetLanguageByKey("achieve");
        }
        else
        {
        }
        return returnString;
    }

    public void RefreshUI()
    {
        InitUi(curSkinData, shopPanel);
    }

    public void ClickSelectSkin(GameObject obj)
    {
        skinDataObject.SelectSkin(curSkinData.id);
        // The previous current row is read before this row refreshes, because RefreshUI makes this
        // row the panel's current skin. Redrawing the old row turns off its select icon.
        SkinShopItem tempSkinShopItem = shopPanel.GetCurSkinItem();
        if (tempSkinShopItem != null)
        {
            tempSkinShopItem.RefreshUI();
        }
        RefreshUI();
    }

    public void ClickGetSkinByRate(GameObject obj)
    {
        int tempPrice = curSkinData.price;
        // Exchange notes are spent only when the balance covers the price; for example, a price of
        // 30 with 25 notes changes nothing.
        if (UserDataManager.Instance.ExchangeNote >= tempPrice)
        {
            UserDataManager.Instance.ChangeExchangeNote(-tempPrice);
            GetThisSkin();
            RefreshUI();
            shopPanel.RefreshCurMonney();
            Util.PlayVoice("buy", 1f);
        }
        else
        {
        }
    }

    public void ClickGetSkinByAd(GameObject objs)
    {
        // The skin is not unlocked here. The panel records this row only if ShowVedioAd returned
        // true, and unlocks it in ShowVedioAdComplete.
        if (AdsManager.Instance.ShowVedioAd())
        {
            shopPanel.GetSkinByAd(this);
        }
    }

    public void ClickSignInGetSkin(GameObject obj)
    {
        // Closes the shop and opens the check-in window, where this skin is earned.
        UIManager.Instance.PopUi();
        UIManager.Instance.CreateUI(UIType.UI_SIGN_PANEL);
    }

    public void ClickAchieveGetSkin(GameObject obj)
    {
        UIManager.Instance.PopUi();
        UIManager.Instance.CreateUI(UIType.UI_ACHIEVEMENT);
    }

    public void GetThisSkin()
    {
        skinDataObject.SetSkinUnlockSta(curSkinData.id, true);
    }
}
