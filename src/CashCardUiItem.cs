/*
 * One card tile in the exchange list: Awake finds its child image and texts and binds the button,
 * InitUi fills them from a CashCardData and remembers the owning CashCardPanel, and a tap plays a
 * sound and hands the data and this tile to that panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashCardUiItem : MonoBehaviour
{

    private Image cashCardSprite;

    private Text cardValue;

    private Text cardPrice;

    private CashCardData curCashCardData;

    private CashCardPanel cashCardPanel;

    private Text typeText;
    // Use this for initialization
    void Awake()
    {
        InitComponent();
    }

    private void InitComponent()
    {
        cashCardSprite = transform.Find("cashCardIcon").GetComponent<Image>();
        cardValue = transform.Find("cashValue").GetComponent<Text>();
        cardPrice = transform.Find("price").GetComponent<Text>();
        typeText = transform.Find("typeText").GetComponent<Text>();
        Button buttonItem = GetComponent<Button>();
        // Existing listeners are cleared so a tap runs only OnClickThis.
        buttonItem.onClick.RemoveAllListeners();
        buttonItem.onClick.AddListener(OnClickThis);
    }

    public void InitUi(CashCardData cashCardData, CashCardPanel cashCardPanel)
    {
        curCashCardData = cashCardData;
        this.cashCardPanel = cashCardPanel;
        cashCardSprite.sprite = AtlasManager.Instance.GetSpriteByName(curCashCardData.atlasName, curCashCardData.spriteName);
        cardValue.text = "$ "+ curCashCardData.moneyValue;
        cardPrice.text = GetStrByPrice(curCashCardData.price);
    }

    public string GetPriceStr()
    {
        return GetStrByPrice(curCashCardData.price);
    }

    /// <summary>
    /// Adds thousands separators from the right: 12345 becomes 12,345, and 1234567 becomes 1234,567
    /// then 1,234,567. The second Insert uses the original length minus 6, which still lands
    /// correctly because that position lies left of the first comma.
    /// </summary>
    private string GetStrByPrice(int price)
    {
        string priceNoComma = price.ToString();
        if (price < 1000)
        {
            return priceNoComma;
        }
        else if (price < 1000000)
        {
            return priceNoComma.Insert(priceNoComma.Length - 3, ",");
        }
        else
        {
            return priceNoComma.Insert(priceNoComma.Length - 3, ",").Insert(priceNoComma.Length - 6, ",");
        }
    }

    public void OnClickThis()
    {
        Util.PlayVoice("button", 1f);
        cashCardPanel.OnClickCashCard(curCashCardData, this);
    }

    public void ShowTypeText()
    {
        typeText.text = curCashCardData.typeName;
        typeText.gameObject.SetActive(true);
    }
}
