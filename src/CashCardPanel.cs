/*
 * Runs the cash-card exchange screen: it creates one list item per card from CashCardObject, opens
 * a detail panel when an item is tapped, and spends the player's dollars when the email form is
 * sent. Awake must run first so InitComponent has found every child before Start builds the items
 * and fills the cash readouts. The detail panel and the email form both end setup hidden and open
 * in sequence: item tap, then enter button, then send. curChangeCardData carries the chosen card
 * from the tap to the send handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CashCardPanel : MonoBehaviour {

    private GameObject closeButton;

    private Transform cashCardRoot;

    private CashCardObject cashCardObject;

    private Transform cardPanel;

    private Text cardPanelValue;

    private Text cardPanelName;

    private Image cardPanelSprite;

    private Text cardPanelPrice;

    private Text cardPanelNotEnough;

    private Text cardPanelDescription;

    private GameObject enterEmailButton;

    private Text enterEmailText;

    private GameObject sendEmailPanel;

    private Text inputEmailTitle;

    private InputField inputField;

    private GameObject sendEmailButton;

    private Text sendEmailButtonText;

    /// <summary>
    /// Card chosen for exchange; written only when the player can afford the tapped card, and read
    /// by OnClickSendEmail to know what to charge.
    /// </summary>
    private CashCardData curChangeCardData;

    private Text cashNum, exchangeRateNum;

    /// <summary>
    /// Per-type lists of created items; here they only serve to detect the first item of each type
    /// so its type heading can be shown.
    /// </summary>
    private List<CashCardUiItem> googleCardList = new List<CashCardUiItem>();

    private List<CashCardUiItem> amazonCardList = new List<CashCardUiItem>();

    private List<CashCardUiItem> steamCardList = new List<CashCardUiItem>();

    private List<CashCardUiItem> payPalCardList = new List<CashCardUiItem>();

    // Use this for initialization
    void Awake()
    {
        InitComponent();
    }
    void Start () {
        InitCashCardUi();
        RefreshCurMonney();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Finds each child control by path and wires click handlers; if a child is renamed,
    /// Transform.Find returns null and the next member access on it throws.
    /// </summary>
    void InitComponent()
    {
        cashCardRoot = transform.Find("Scroll View/Viewport/Content");
        cashCardObject = ScriptObjectManager.Instance.GetScriptObjectByName("CashCardObject") as CashCardObject;
        closeButton = transform.Find("closeButton").gameObject;
        UIEventListener.Get(closeButton).onClick = CloseThis;

        cardPanel = transform.Find("changeDesImage");
        UIEventListener.Get(cardPanel.gameObject).onClick = (GameObject obj) =>
        {
            cardPanel.gameObject.SetActive(false);
        };
        cardPanel.gameObject.SetActive(true);
        cardPanelValue = cardPanel.Find("cardImage/cardValue").GetComponent<Text>();
        cardPanelName = cardPanel.Find("cardImage/cardName").GetComponent<Text>();
        cardPanelSprite = cardPanel.Find("cardImage/cardSprite").GetComponent<Image>();
        cardPanelPrice = cardPanel.Find("cardImage/price").GetComponent<Text>();
        cardPanelNotEnough = cardPanel.Find("cardImage/notEnough").GetComponent<Text>();
        cardPanelNotEnough.text = LanguageManager.Instance.GetLanguageByKey("have_not_enough_cash");
        cardPanelDescription = cardPanel.Find("cardImage/description").GetComponent<Text>();
        cardPanelDescription.text = LanguageManager.Instance.GetLanguageByKey("cash_card_description");

        enterEmailButton = cardPanel.Find("enterButton").gameObject;
        // This handler reads sendEmailPanel, which is assigned further down; that works because
        // the lambda only runs on a later click, after InitComponent has finished.
        UIEventListener.Get(enterEmailButton).onClick = (GameObject obj) =>
        {
            sendEmailPanel.SetActive(true);
        };
        enterEmailText = enterEmailButton.transform.Find("Text").GetComponent<Text>();
        enterEmailText.text = LanguageManager.Instance.GetLanguageByKey("enter_your_email");
        cardPanel.gameObject.SetActive(false);

        sendEmailPanel = transform.Find("sendEmailPanel").gameObject;
        UIEventListener.Get(sendEmailPanel).onClick = (GameObject obj) =>
        {
            sendEmailPanel.SetActive(false);
        };
        sendEmailPanel.SetActive(true);
        sendEmailButton = sendEmailPanel.transform.Find("sendButton").gameObject;
        UIEventListener.Get(sendEmailButton).onClick = OnClickSendEmail;
        sendEmailButtonText = sendEmailButton.transform.Find("Text").GetComponent<Text>();
        sendEmailButtonText.text = LanguageManager.Instance.GetLanguageByKey("sent");

        inputEmailTitle = sendEmailPanel.transform.Find("title").GetComponent<Text>();
        inputEmailTitle.text = LanguageManager.Instance.GetLanguageByKey("enter_your_email");
        inputField = sendEmailPanel.transform.Find("InputField").GetComponent<InputField>();
        sendEmailPanel.SetActive(false);
        cashNum = transform.Find("Cash/Text").GetComponent<Text>();
        exchangeRateNum=transform.Find("ExchangeRate/Text").GetComponent<Text>();

        GridLayoutGroup autoSetGridLayoutGroup =  transform.Find("Scroll View/Viewport/Content").GetComponent<GridLayoutGroup>();
        // Horizontal spacing is 67 times (width/height divided by 0.5625) times 0.8: at 1080x1920
        // the ratio term is 1, giving 53.6; at 1080x2340 it is about 0.82, giving about 44.
        // Vertical spacing stays 97.7.
        autoSetGridLayoutGroup.spacing = new Vector2(67 * (Screen.width* 1.0f / Screen.height / 0.5625f) * .8f,97.7f);
    }

    /// <summary>
    /// Instantiates one CashCardUiItem per entry from GetCashCardDatas, in list order, under the
    /// scroll content; InitUi relies on the item's Awake having already found its child controls
    /// during Instantiate.
    /// </summary>
    void InitCashCardUi()
    {
        List<CashCardData> cardDatas = cashCardObject.GetCashCardDatas();
        foreach(CashCardData data in cardDatas)
        {
            GameObject cashCardPrefab = Util.GetObjectByPath("Prefabs/CashCardUiItem");
            GameObject clone = GameObject.Instantiate(cashCardPrefab, cashCardRoot);
            CashCardUiItem cashCardUiItem = clone.GetComponent<CashCardUiItem>();
            cashCardUiItem.InitUi(data,this);
            // Only the first item of each recognised type shows its type heading: for data typed
            // X, X, Y in that order, items 1 and 3 get headings. Entries matching none of the four
            // type constants are still shown but get no heading and join no list.
            switch (data.cardType)
            {
                case CashCardObject.GOOGLE_TYPE:
                    if (googleCardList.Count == 0)
                    {
                        cashCardUiItem.ShowTypeText();
                    }
                    googleCardList.Add(cashCardUiItem);
                    break;
                case CashCardObject.AMAZON_TYPE:
                    if (amazonCardList.Count == 0)
                    {
                        cashCardUiItem.ShowTypeText();
                    }
                    amazonCardList.Add(cashCardUiItem);
                    break;
                case CashCardObject.STEAM_TYPE:
                    if (steamCardList.Count == 0)
                    {
                        cashCardUiItem.ShowTypeText();
                    }
                    steamCardList.Add(cashCardUiItem);
                    break;
                case CashCardObject.PAYPAL_TYPE:
                    if (payPalCardList.Count == 0)
                    {
                        cashCardUiItem.ShowTypeText();
                    }
                    payPalCardList.Add(cashCardUiItem);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 当点击某张现金卡的时候
    /// </summary>
    /// <param name="cashCardData"></param>
    /// <param name="cashCardUiItem"></param>
    public void OnClickCashCard(CashCardData cashCardData, CashCardUiItem cashCardUiItem)
    {
        // The detail panel opens for every card, but the enter button appears only when Dollar is
        // at least the price; otherwise the not-enough text shows. With 5000 dollars a card priced
        // 4000 becomes curChangeCardData, while one priced 6000 only shows details and leaves
        // curChangeCardData as it was.
        bool isEnough = UserDataManager.Instance.Dollar >= cashCardData.price;
        if (isEnough)
        {
            curChangeCardData = cashCardData;
        }
        cardPanel.gameObject.SetActive(true);
        cardPanelValue.text = cashCardData.moneyValue + "$";
        cardPanelName.text = cashCardData._name;
        // Shows the sprite the list item already holds, so a tap makes no new sprite.
        cardPanelSprite.sprite = cashCardUiItem.transform.Find("cashCardIcon").GetComponent<Image>().sprite;
        // Localized "price" label, then the comma-formatted price taken from the item, a space and
        // the localized "cash" label.
        cardPanelPrice.text = LanguageManager.Instance.GetLanguageByKey("price") + cashCardUiItem.GetPriceStr()+" "+ LanguageManager.Instance.GetLanguageByKey("cash");
        cardPanelNotEnough.gameObject.SetActive(!isEnough);
        enterEmailButton.SetActive(isEnough);
    }

    /// <summary>
    /// Pops this screen and raises EV_SHOW_MAIN_EFFECT so MainUi, which hid its particle effect
    /// when opening this one, shows it again.
    /// </summary>
    void CloseThis(GameObject obj)
    {
        UIManager.Instance.PopUi();
        EventDispatcher.Instance.InvokeEvent(EventNameList.EV_SHOW_MAIN_EFFECT,null);
    }

    /// <summary>
    /// Reachable only through the enter button, which OnClickCashCard shows just for an affordable
    /// card. Closes both panels, charges the price through ChangeDollar with a negative amount,
    /// logs card name, value and typed email, then refreshes the readouts.
    /// </summary>
    void OnClickSendEmail(GameObject obj)
    {
        sendEmailPanel.SetActive(false);
        cardPanel.gameObject.SetActive(false);
        UserDataManager.Instance.ChangeDollar(-curChangeCardData.price);
        TalkingDataTools.Instance.TkEvent("TK_EXCHANGE_CASH_CARD",curChangeCardData._name+ curChangeCardData.moneyValue+"$ Email:"+inputField.text);
        TalkingDataTools.Instance.TkUseVirtualMonney("兑换现金卡",1, curChangeCardData.price);
        RefreshCurMonney();
    }

    /// <summary>
    /// Copies the current Dollar and ExchangeNote values into the two header texts; runs at Start
    /// and after each exchange.
    /// </summary>
    public void RefreshCurMonney()
    {
        cashNum.text =  UserDataManager.Instance.Dollar.ToString();
        exchangeRateNum.text =  UserDataManager.Instance.ExchangeNote.ToString();
    }
}
