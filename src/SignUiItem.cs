/*
 * Shows one daily check-in reward and lets the player claim it. RefreshUi stores the reward data,
 * looks up the rewarded object by id, shows the icon for its type and decides whether the claim
 * button appears. Whether a day can be claimed depends on a first-day timestamp, stored in
 * PlayerPrefs on first use, and on a per-reward claimed flag that is also kept in PlayerPrefs.
 * Claiming pays currency through UserDataManager or unlocks a skin or trail, then marks the reward
 * as claimed.
 */
using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.UI;

public class SignUiItem : MonoBehaviour
{
    private AllTypeObject allObjectData;
    private TrailDataObject trailObjectData;
    private SkinDataObject skinObjectData;
    /// <summary>
    /// Null until RefreshUi runs. IsHaveAccept, IsCanAccept and the click handler all read it.
    /// </summary>
    private SignRewardData curSignRewardData;
    private ObjectDatas curRewardObject;

    private Text dayText;
    private Image trailIcon;
    private Image coinIcon;
    private GameObject exchangeRateIcon;
    private Image dollarIcon;
    private Image skinIcon;
    private Text rewardNum;
    private GameObject getButton;
    private Text getText;
    private GameObject haveAcceptIcon;

    private const string IS_HAVE_ACCEPT = "IS_HAVE_ACCEPT";
    /// <summary>
    /// This single key has no id, so every reward row shares the same first day.
    /// </summary>
    private const string FIRST_DAY_TIME = "FIRST_DAY_TIME";
    /// <summary>
    /// The key is "IS_HAVE_ACCEPT" followed by the reward id, so id 3 uses "IS_HAVE_ACCEPT3". This
    /// only works after RefreshUi has set curSignRewardData.
    /// </summary>
    public bool IsHaveAccept
    {
        get
        {
            return PlayerPrefs.GetInt(IS_HAVE_ACCEPT + curSignRewardData.id, 0) == 1;
        }
        set
        {
            int tempValue = value ? 1 : 0;
            PlayerPrefs.SetInt(IS_HAVE_ACCEPT + curSignRewardData.id, tempValue);
        }
    }

    /// <summary>
    /// If nothing is stored yet, this saves the current time and returns it, which starts the
    /// check-in calendar. Later calls return the stored time, so day 1 is the day this method was
    /// first called.
    /// </summary>
    public DateTime GetFirstDay()
    {
        string firstDay = PlayerPrefs.GetString(FIRST_DAY_TIME, string.Empty);
        if (firstDay != string.Empty)
        {
            // The date is saved and parsed in the invariant culture, whatever the device's culture.
            return Convert.ToDateTime(firstDay, CultureInfo.InvariantCulture);
        }
        else
        {
            PlayerPrefs.SetString(FIRST_DAY_TIME, DateTime.Now.ToString(CultureInfo.InvariantCulture));
            return DateTime.Now;
        }
    }

    // Use this for initialization
    void Awake()
    {
        InitComponent();
    }

    private void InitComponent()
    {
        allObjectData = ScriptObjectManager.Instance.GetScriptObjectByName("AllTypeObject") as AllTypeObject;
        dayText = transform.Find("Text").GetComponent<Text>();
        trailIcon = transform.Find("trailIcon").GetComponent<Image>();
        coinIcon = transform.Find("coinIcon").GetComponent<Image>();
        exchangeRateIcon = transform.Find("exchangeRateIcon").gameObject;
        dollarIcon = transform.Find("cashIcon").GetComponent<Image>();
        skinIcon = transform.Find("skinIcon").GetComponent<Image>();
        rewardNum = transform.Find("rewardNum").GetComponent<Text>();
        getButton = transform.Find("getButton").gameObject;
        UIEventListener.Get(getButton).onClick = OnClickGetButton;
        getText = getButton.transform.Find("Text").GetComponent<Text>();
        getText.text = LanguageManager.Instance.GetLanguageByKey("get");
        haveAcceptIcon = transform.Find("haveAcceptIcon").gameObject;
        trailObjectData = ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject") as TrailDataObject;
        skinObjectData = ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject") as SkinDataObject;
    }

    public void RefreshUi(SignRewardData signRewardData)
    {
        curSignRewardData = signRewardData;
        // For reward id 3, this reads as 3 followed by the localized word for day.
        dayText.text = curSignRewardData.id + " " + LanguageManager.Instance.GetLanguageByKey("day");
        curRewardObject = allObjectData.GetObjectDataById(curSignRewardData.rewardId);
        // Each icon is active only when itemType equals its own type constant. An itemType that
        // matches none of the five leaves every icon hidden.
        trailIcon.gameObject.SetActive(curRewardObject.itemType == AllTypeObject.TRAIL_TYPE);
        coinIcon.gameObject.SetActive(curRewardObject.itemType == AllTypeObject.COIN_TYPE);
        exchangeRateIcon.SetActive(curRewardObject.itemType == AllTypeObject.EXCHANGE_RATE_TYPE);
        dollarIcon.gameObject.SetActive(curRewardObject.itemType == AllTypeObject.CASH_TYPE);
        skinIcon.gameObject.SetActive(curRewardObject.itemType == AllTypeObject.SKIN_TYPE);
        haveAcceptIcon.SetActive(IsHaveAccept);
        // Amounts above 1 are shown as text, so 50 shows as +50, while an amount of 1 or less
        // shows nothing.
        rewardNum.text = curSignRewardData.rewardNum > 1 ? "+" + curSignRewardData.rewardNum.ToString() : string.Empty;
        // Must run after curSignRewardData is set, because IsCanAccept and IsHaveAccept read its
        // id.
        getButton.SetActive(IsCanAccept());

        // Only trail and skin rewards take their sprite from item data. The other icons keep
        // whatever sprite they already have.
        switch (curRewardObject.itemType)
        {
            case AllTypeObject.TRAIL_TYPE:
                TrailData trailData = trailObjectData.GetTrailDataById(curRewardObject.itemId);
                trailIcon.sprite = AtlasManager.Instance.GetSpriteByName(trailData.atlasName, trailData.spriteName);
                break;
            case AllTypeObject.SKIN_TYPE:
                SkinData skinData = skinObjectData.GetSkinDataById(curRewardObject.itemId);
                skinIcon.sprite = AtlasManager.Instance.GetSpriteByName(skinData.atlasName, skinData.spriteName);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The reward for id n becomes claimable at firstDay plus n minus 1 days. It can be claimed
    /// when the current time is on the same day as that moment, according to TimeTools.IsSameDay,
    /// or is after it. For example, on the first day id 1 can be claimed, but id 3, which falls two
    /// days ahead, cannot. A missed day stays claimable on any later day, and a reward that was
    /// already claimed can never be claimed again.
    /// </summary>
    private bool IsCanAccept()
    {
        bool tempcanAcceptTime = false;
        DateTime firstDay = GetFirstDay();
        DateTime curTime = DateTime.Now;
        DateTime curAcceptDay = firstDay.AddDays(curSignRewardData.id - 1);
        bool tempIsSameDay = TimeTools.IsSameDay(curTime, curAcceptDay);
        if (!tempIsSameDay)
        {
            tempcanAcceptTime = (curTime - curAcceptDay).TotalSeconds > 0;
        }
        else
        {
            tempcanAcceptTime = true;
        }
        return !IsHaveAccept && tempcanAcceptTime;
    }

    public void OnClickGetButton(GameObject obj)
    {
        // Checked again at click time, so a claimed or not-yet-due reward pays nothing even if the
        // button is still active.
        if (IsCanAccept())
        {
            switch (curRewardObject.itemType)
            {
                // Coins are the player's cash, so they are paid as a cash reward.
                case AllTypeObject.COIN_TYPE:
                    goto case AllTypeObject.CASH_TYPE;
                case AllTypeObject.EXCHANGE_RATE_TYPE:
                    // Exchange notes are increased by the reward amount, without the analytics
                    // call that is made for cash.
                    UserDataManager.Instance.ChangeExchangeNote(curSignRewardData.rewardNum);
                    break;
                case AllTypeObject.CASH_TYPE:
                    UserDataManager.Instance.ChangeDollar(curSignRewardData.rewardNum);
                    TalkingDataTools.Instance.TkGetVirtualMonney(curSignRewardData.rewardNum, "签到奖励");
                    break;
                case AllTypeObject.SKIN_TYPE:
                    // Skins and trails ignore rewardNum and are simply unlocked by item id.
                    skinObjectData.SetSkinUnlockSta(curRewardObject.itemId, true);
                    break;
                case AllTypeObject.TRAIL_TYPE:
                    trailObjectData.SetTrailUnlockSta(curRewardObject.itemId, true);
                    break;
                default:
                    break;

            }
            // This is stored in PlayerPrefs, so on later RefreshUi calls the button stays hidden
            // and the claimed icon shows.
            IsHaveAccept = true;
            getButton.SetActive(false);
            haveAcceptIcon.SetActive(true);
            Util.PlayVoice("get", 1f);
            TalkingDataTools.Instance.TkEvent("TK_GET_SIGN_REWARD", curRewardObject.id.ToString());
        }
    }
}
