/*
 * Ad-for-dollars gift panel: after a rewarded video it pays addDollarNum and starts a cool-down
 * whose end time is kept in PlayerPrefs through NextAdTime. While the cool-down runs the button
 * ignores taps and Update shows the time left. MainUi reads the same NextAdTime and is told to
 * refresh through EV_REFRESH_GIFT_PACKAGE_TIME.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class GiftPackagePanel : MonoBehaviour {

    public const string NEXT_AD_GIFT_TIME = nameof(NEXT_AD_GIFT_TIME);


    private Text title;

    private Text addDollarNumText;

    public int addDollarNum = 100;

    private GameObject adButton;

    private Text adButtonText;

    private GameObject closeButton;

    /// <summary>
    /// 下次可以接受广告奖励的时间
    /// </summary>
    public static DateTime NextAdTime
    {
        get
        {
            string timeStr = PlayerPrefs.GetString(NEXT_AD_GIFT_TIME, string.Empty);
            if (timeStr == string.Empty)
            {
                // No stored time means no cool-down yet, so any comparison with now finds the
                // reward available.
                return DateTime.MinValue;
            }

            // Saved and read in the invariant culture, so a change of the device's language or
            // region does not break it.
            return Convert.ToDateTime(timeStr, CultureInfo.InvariantCulture);
        }
        set
        {
            PlayerPrefs.SetString(NEXT_AD_GIFT_TIME, value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 广告奖励间隔
    /// </summary>
    public float adRewardOffTime = 2f;

    private bool isTimingAd = false;

    private Text giftTimeText;


    void Awake()
    {
        InitComponent();
    }

	// Use this for initialization
	void Start () {
        RefreshAdGiftTime();
	}

    void InitComponent()
    {
        title = transform.Find("title").GetComponent<Text>();
        title.text = LanguageManager.Instance.GetLanguageByKey("gift_package");
        addDollarNumText =  transform.Find("diamondAddNum").GetComponent<Text>();
        // Runs in Awake, after Unity has applied serialized values, so the shown amount matches
        // the inspector value of addDollarNum, +100 by default.
        addDollarNumText.text = "+"+addDollarNum.ToString();

        adButton = transform.Find("adButton").gameObject;
        adButtonText = adButton.transform.Find("Text").GetComponent<Text>();
        adButtonText.text = LanguageManager.Instance.GetLanguageByKey("get");
        UIEventListener.Get(adButton).onClick = OnClickAdButton;
        

        closeButton = transform.Find("closeButton").gameObject;
        UIEventListener.Get(closeButton).onClick = CloseThis;

        giftTimeText = adButton.transform.Find("timingText").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only a running cool-down is re-checked each frame; once it expires, RefreshAdGiftTime
        // clears isTimingAd and hides the timer, and nothing updates again until a new claim
        // restarts the timing.
        if (isTimingAd)
        {
            RefreshAdGiftTime();
            if(isTimingAd)
            {
               giftTimeText.text = TimeTools.GetHourStrByTs(NextAdTime - DateTime.Now);
            }
        }
    }

    public void RefreshAdGiftTime()
    {
        // Positive seconds remaining means the cool-down is active; an end time exactly equal to
        // now counts as expired.
        isTimingAd = (NextAdTime - DateTime.Now).TotalSeconds > 0;
        giftTimeText.gameObject.SetActive(isTimingAd);
    }

    public void OnClickAdButton(GameObject objs)
    {
        if(isTimingAd)
        {
            return;
        }
        AdsManager.Instance.ShowVedioAd();
    }

    public void ShowVedioAdComplete()
    {
        UserDataManager.Instance.ChangeDollar(addDollarNum);
        TalkingDataTools.Instance.TkGetVirtualMonney(addDollarNum,"看广告领；礼包");
        // adRewardOffTime is in hours: a claim at 14:00 with the default 2 sets the next allowed
        // time to 16:00.
        NextAdTime = DateTime.Now.AddHours(adRewardOffTime);
        RefreshAdGiftTime();
        EventDispatcher.Instance.InvokeEvent(EventNameList.EV_REFRESH_GIFT_PACKAGE_TIME,null);
    }

    public void CloseThis(GameObject obj)
    {
        UIManager.Instance.PopUi();
        EventDispatcher.Instance.InvokeEvent(EventNameList.EV_SHOW_MAIN_EFFECT, null);
    }
}
