/*
 * Drives the shop window, which has a skin tab and a trail tab. Awake finds the UI children and
 * loads both data lists, Start fills the skin tab and shows the balances, and the trail tab is
 * filled only the first time it is opened. Each instantiated SkinShopItem or TrailShopItem gets
 * this panel, tells it which item is currently selected, and registers itself as the pending ad
 * reward before a video ad, which ShowVedioAdComplete later unlocks. Items call RefreshCurMonney
 * after spending exchange notes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    private Text shopTitle;
    private GameObject skinShop;
    private GameObject trailShop;
    private GameObject closeButton;
    private Image skinShopButton;
    private Text skinShopText;
    private Image trailShopButton;
    private Text trailShopText;
    private Transform skinRoot;
    private Transform trailRoot;
    public bool isSkinShop = true;//true为皮肤商店  false为拖尾商店
    /// <summary>
    /// Set by an item's InitUi when it is the unlocked, selected skin, and read by ClickSelectSkin
    /// so the previously selected row can be redrawn.
    /// </summary>
    public SkinShopItem curSkinItem;
    public TrailShopItem curTrailItem;
    /// <summary>
    /// These are the pending ad reward targets. GetSkinByAd and GetTrailByAd each clear the other
    /// one, so at most one is set at a time.
    /// </summary>
    public SkinShopItem curAdSkinItem;
    public TrailShopItem curAdTrailItem;

    private SkinDataObject skinDataObject;
    private List<SkinData> skinDataList;
    private TrailDataObject trailDataObject;
    private List<TrailData> trailDataList;
    /// <summary>
    /// Stays false until the trail tab is first opened, so trail rows are built once and never
    /// duplicated.
    /// </summary>
    public bool isInitTrailShop;
    private Text cashNum;
    private Text exchangeRateNum;
    // Use this for initialization
    void Awake()
    {
        // This must run in Awake, because Start relies on skinDataList, skinRoot and the balance
        // Text fields found here.
        InitComponent();
    }

    void Start()
    {
        InitSkinShopData();
        RefreshCurMonney();//刷新现在有多少钱
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitComponent()
    {
        shopTitle = transform.Find("shopTitle").GetComponent<Text>();
        shopTitle.text = LanguageManager.Instance.GetLanguageByKey("shop");
        skinShop = transform.Find("SkinShop").gameObject;
        trailShop = transform.Find("TrailShop").gameObject;
        closeButton = transform.Find("closeButton").gameObject;
        UIEventListener.Get(closeButton).onClick = CloseThis;
        skinShopButton = transform.Find("skinButton").GetComponent<Image>();
        UIEventListener.Get(skinShopButton.gameObject).onClick = OnClickSkinShop;
        skinShopText = skinShopButton.transform.Find("Text").GetComponent<Text>();
        skinShopText.text = LanguageManager.Instance.GetLanguageByKey("skin");
        trailShopButton = transform.Find("effectButton").GetComponent<Image>();
        UIEventListener.Get(trailShopButton.gameObject).onClick = OnClickTrailShop;
        trailShopText = trailShopButton.transform.Find("Text").GetComponent<Text>();
        trailShopText.text = LanguageManager.Instance.GetLanguageByKey("trail_effect");
        skinRoot = skinShop.transform.Find("Scroll View/Viewport/Content");
        trailRoot = trailShop.transform.Find("Scroll View/Viewport/Content");

        // Both data objects are looked up by name and cast with as. Their lists are read once here
        // and reused when the rows are built.
        skinDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject") as SkinDataObject;
        skinDataList = skinDataObject.GetSkinDataList();
        trailDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject") as TrailDataObject;
        trailDataList = trailDataObject.GetTrailDataList();
        // The window opens on the skin tab, which matches the default value of isSkinShop.
        trailShop.SetActive(false);

        cashNum = transform.Find("Cash/Text").GetComponent<Text>();
        exchangeRateNum = transform.Find("ExchangeRate/Text").GetComponent<Text>();
    }

    public void InitSkinShopData()
    {
        for (int i = 0; i < skinDataList.Count; i++)
        {
            // Each SkinData gets one prefab instance, parented under the scroll content. InitUi
            // receives this panel so the row can call back into it.
            GameObject skinPrefab = Util.GetObjectByPath("Prefabs/skinShopItem");
            GameObject skinItemObj = Instantiate(skinPrefab, skinRoot);
            skinItemObj.GetComponent<SkinShopItem>().InitUi(skinDataList[i], this);
        }
    }

    public void InitTrailShopData()
    {
        for (int i = 0; i < trailDataList.Count; i++)
        {
            GameObject trailPrefab = Util.GetObjectByPath("Prefabs/trailShopItem");
            GameObject trailItemObj = Instantiate(trailPrefab, trailRoot);
            trailItemObj.GetComponent<TrailShopItem>().InitUi(trailDataList[i], this);
        }
    }

    public void SetCurSkinItem(SkinShopItem skinItem)
    {
        curSkinItem = skinItem;
    }

    public void SetCurTrailItem(TrailShopItem trailItem)
    {
        curTrailItem = trailItem;
    }

    public SkinShopItem GetCurSkinItem()
    {
        return curSkinItem;
    }

    public TrailShopItem GetCurTrailItem()
    {
        return curTrailItem;
    }

    /// <summary>
    /// Called when a video ad is shown for a skin. Clearing curAdTrailItem makes
    /// ShowVedioAdComplete reward this skin.
    /// </summary>
    public void GetSkinByAd(SkinShopItem adSkinItem)
    {
        curAdSkinItem = adSkinItem;
        curAdTrailItem = null;
    }

    public void GetTrailByAd(TrailShopItem adTrailItem)
    {
        curAdTrailItem = adTrailItem;
        curAdSkinItem = null;
    }

    public void OnClickSkinShop(GameObject obj)
    {
        // Clicking the tab that is already open does nothing, so sprites and active states are not
        // reset.
        if (isSkinShop)
        {
            return;
        }
        trailShop.SetActive(false);
        skinShop.SetActive(true);
        skinShopButton.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "shopSelect");
        trailShopButton.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "shopNoSelect");
        isSkinShop = true;
    }

    public void OnClickTrailShop(GameObject obj)
    {
        if (!isSkinShop)
        {
            return;
        }
        trailShop.SetActive(true);
        skinShop.SetActive(false);
        // Trail rows are created here rather than in Start, and the flag prevents a second batch
        // of rows on later tab switches.
        if (!isInitTrailShop)
        {
            InitTrailShopData();
            isInitTrailShop = true;
        }
        skinShopButton.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "shopNoSelect");
        trailShopButton.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "shopSelect");
        isSkinShop = false;
    }

    void CloseThis(GameObject objs)
    {
        // Removes this window through the UI manager, then raises EV_SHOW_MAIN_EFFECT with no
        // argument.
        UIManager.Instance.PopUi();
        EventDispatcher.Instance.InvokeEvent(EventNameList.EV_SHOW_MAIN_EFFECT, null);
    }

    public void RefreshCurMonney()
    {
        // The cash text shows the Dollar balance and the exchange-rate text shows ExchangeNote.
        // Items call this after a purchase so the shown numbers stay current.
        cashNum.text = UserDataManager.Instance.Dollar.ToString();
        exchangeRateNum.text = UserDataManager.Instance.ExchangeNote.ToString();
    }

    /// <summary>
    /// Called once the video ad has finished. It rewards the item remembered by the last
    /// GetSkinByAd or GetTrailByAd, whichever tab is open now. If no ad item was recorded,
    /// nothing happens.
    /// </summary>
    public void ShowVedioAdComplete()
    {
        // A recorded trail item takes precedence; otherwise the skin item is rewarded if one was
        // recorded. GetThisSkin or GetThisTrail unlocks the item, and RefreshUI redraws its row.
        if (curAdTrailItem == null)
        {
            if (curAdSkinItem != null)
            {
                curAdSkinItem.GetThisSkin();
                curAdSkinItem.RefreshUI();
            }
        }
        else
        {
            if (curAdTrailItem != null)
            {
                curAdTrailItem.GetThisTrail();
                curAdTrailItem.RefreshUI();
            }
        }
    }
}
