/*
 * One row of the trail shop, built by ShopPanel when the trail tab is first opened. InitUi reads
 * the unlock and selection state, sets the price, ad, select and sign elements, and binds the row
 * button for the trail's getType; RefreshUI runs it again. Exchange-note purchases unlock the
 * trail at once, ad purchases wait for ShopPanel to call GetThisTrail, and check-in trails open
 * the sign window.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailShopItem : MonoBehaviour
{
    private GameObject clickButton;
    private Text priceText;
    private GameObject exchangeRateIcon;
    private GameObject adIcon;
    private GameObject selectText;
    private Image trailSprite;
    private TrailDataObject trailDataObject;
    private TrailData curTrailData;
    private ShopPanel shopPanel;
    private GameObject selectIcon;
    private GameObject signText;

    void Awake()
    {
        InitComponent();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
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
        trailSprite = transform.Find("trailSprite").GetComponent<Image>();
        trailDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject") as TrailDataObject;
        selectIcon = transform.Find("selectIcon").gameObject;
        signText = clickButton.transform.Find("signText").gameObject;
    }

    public void InitUi(TrailData trailData, ShopPanel shopPanel)
    {
        curTrailData = trailData;
        this.shopPanel = shopPanel;
        trailSprite.sprite = AtlasManager.Instance.GetSpriteByName(curTrailData.atlasName, curTrailData.spriteName);
        bool isUnlock = trailDataObject.IsTrailUnlocked(curTrailData.id);
        int getType = curTrailData.getType;//0默认  1竞技场 2兑换券兑换 3视频广告 4签到奖励 5成就解锁
        bool isSelect = (trailDataObject.GetCurSelectTrailId() == curTrailData.id);
        // The price and the exchange icon show only for locked trails that are bought with
        // exchange notes (getType 2).
        priceText.gameObject.SetActive(getType == 2 && !isUnlock);
        priceText.text = curTrailData.price.ToString();
        exchangeRateIcon.SetActive(getType == 2 && !isUnlock);
        adIcon.SetActive(getType == 3 && !isUnlock);
        // Only check-in trails (getType 4) show the label while they are locked.
        signText.SetActive(curTrailData.getType == 4 && !isUnlock);
        signText.GetComponent<Text>().text = GetButtonStr();
        selectText.SetActive(isUnlock && !isSelect);
        // An unlocked, selected trail hides the button and shows the select icon instead.
        clickButton.SetActive(!(isUnlock && isSelect));
        selectIcon.SetActive(isUnlock && isSelect);
        if (isUnlock && isSelect)
        {
            // Registers this row as the panel's current trail, so a later selection can redraw it.
            shopPanel.SetCurTrailItem(this);
        }
        // Unlocked trails get the select handler. Locked trails get a handler only for getType 2,
        // 3 or 4, and any other type gets no new handler here.
        if (isUnlock)
        {
            UIEventListener.Get(clickButton).onClick = ClickSelectTrail;
        }
        else
        {
            if (getType == 2)
            {
                UIEventListener.Get(clickButton).onClick = ClickGetTrailByRate;
            }
            else if (getType == 3)
            {
                UIEventListener.Get(clickButton).onClick = ClickGetTrailByAd;
            }
            else if (getType == 4)
            {
                UIEventListener.Get(clickButton).onClick = ClickSignInGetTrail;
            }
            else
            {
            }
        }
    }

    public string GetButtonStr()
    {
        string returnString = string.Empty;
        if (curTrailData.getType == 4)
        {
            returnString = LanguageManager.Instance.GetLanguageByKey("check_in");
        }
        else if (curTrailData.getType == 5)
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
        InitUi(curTrailData, shopPanel);
    }

    public void ClickSelectTrail(GameObject obj)
    {
        trailDataObject.SelectTrail(curTrailData.id);
        // The previous current row is fetched before this row refreshes, because RefreshUI
        // registers this row as current again. The old row is redrawn to remove its select icon.
        TrailShopItem tempTrailItem = shopPanel.GetCurTrailItem();
        if (tempTrailItem != null)
        {
            tempTrailItem.RefreshUI();
        }
        RefreshUI();
    }

    public void ClickGetTrailByRate(GameObject obj)
    {
        int tempPrice = curTrailData.price;
        // Exchange notes are spent only when the balance covers the price; for example, a price of
        // 40 with exactly 40 notes succeeds and leaves 0.
        if (UserDataManager.Instance.ExchangeNote >= tempPrice)
        {
            UserDataManager.Instance.ChangeExchangeNote(-tempPrice);
            GetThisTrail();
            RefreshUI();
            shopPanel.RefreshCurMonney();
            Util.PlayVoice("buy", 1f);
        }
        else
        {
        }
    }

    public void ClickGetTrailByAd(GameObject objs)
    {
        // Unlocking waits for ShopPanel.ShowVedioAdComplete, and the row is recorded only when
        // ShowVedioAd returns true.
        if (AdsManager.Instance.ShowVedioAd())
        {
            shopPanel.GetTrailByAd(this);
        }
    }

    public void GetThisTrail()
    {
        trailDataObject.SetTrailUnlockSta(curTrailData.id, true);
    }

    public void ClickSignInGetTrail(GameObject obj)
    {
        // Closes the shop and opens the check-in window, where this trail is earned.
        UIManager.Instance.PopUi();
        UIManager.Instance.CreateUI(UIType.UI_SIGN_PANEL);
    }
}
