/*
 * Runs the window shown after a level is won. Awake credits RewardCashNum once, shows it, and
 * wires the home, next and double-reward buttons. Watching a video ad leads to ShowVedioComplete,
 * which credits the same amount again and starts Update counting the shown number up to double.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPanel : MonoBehaviour
{
    private GameObject homeButton;
    private Text rewardNum;
    private GameObject nextButton;
    private Text nextText;
    private GameObject adDoubleRewardButton;
    private Text adDoubleRewardText;
    /// <summary>
    /// While true, Update counts the label up from changeNumber to targetCashNum at changeSpeed per
    /// second.
    /// </summary>
    private bool isStartChangeCoin = false;
    private float changeNumber = 0;
    public int changeSpeed = 50;
    private int targetCashNum = 0;
    /// <summary>
    /// Read in Awake, so the amount credited is whatever this field holds when the object wakes.
    /// </summary>
    public int RewardCashNum = 0;
    private bool haveClickAdButton = false;

    void Awake()
    {
        InitComponent();
    }

    // Use this for initialization
    void Start()
    {
        Util.PlayVoice("handClap", 1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartChangeCoin)
        {
            changeNumber = changeNumber + Time.deltaTime * changeSpeed;
            if (changeNumber >= targetCashNum)
            {
                // Snaps to the exact target so the fraction left in changeNumber never shows.
                rewardNum.text = "+ " + targetCashNum;
                isStartChangeCoin = false;
            }
            else
            {
                rewardNum.text = "+ " + (int)changeNumber;
            }
        }
    }

    private void InitComponent()
    {
        homeButton = transform.Find("homeButton").gameObject;
        UIEventListener.Get(homeButton).onClick = OnClickHomeButton;
        rewardNum = transform.Find("Contains/getCoinNum").GetComponent<Text>();
        rewardNum.text = "+ " + RewardCashNum;
        // The base reward is paid as soon as the window is built, before any button is pressed.
        UserDataManager.Instance.ChangeDollar(RewardCashNum);
        TalkingDataTools.Instance.TkGetVirtualMonney(RewardCashNum, "通过关卡");
        nextButton = transform.Find("Contains/nextButton").gameObject;
        nextText = nextButton.transform.Find("Text").GetComponent<Text>();
        nextText.text = LanguageManager.Instance.GetLanguageByKey("next");
        UIEventListener.Get(nextButton).onClick = OnClickNextButton;
        adDoubleRewardButton = transform.Find("Contains/doubleRewardButton").gameObject;
        adDoubleRewardText = adDoubleRewardButton.transform.Find("Text").GetComponent<Text>();
        adDoubleRewardText.text = LanguageManager.Instance.GetLanguageByKey("double_reward");
        UIEventListener.Get(adDoubleRewardButton).onClick = OnClickDoubleReward;
    }

    private void OnClickHomeButton(GameObject obj)
    {
        // Home clears every window before creating the main one, while Next builds the next level
        // and then clears all windows.
        UIManager.Instance.PopAll();
        UIManager.Instance.CreateUI(UIType.UI_MAIN);
    }

    private void OnClickNextButton(GameObject obj)
    {
        LevelManager.Instance.CreateLevel();
        UIManager.Instance.PopAll();
    }

    private void OnClickDoubleReward(GameObject obj)
    {
        // The analytics event is sent only on the first click, but every click requests a video
        // ad.
        if (!haveClickAdButton)
        {
            TalkingDataTools.Instance.TkEvent("TK_EFFECT_CLICK_DOUBLE_REWARD", string.Empty);
            haveClickAdButton = true;
        }
        AdsManager.Instance.ShowVedioAd();
    }

    public void ShowVedioComplete()
    {
        // Hiding the button means the ad reward cannot be requested again from this window.
        adDoubleRewardButton.SetActive(false);
        UserDataManager.Instance.ChangeDollar(RewardCashNum);
        TalkingDataTools.Instance.TkGetVirtualMonney(RewardCashNum, "通过关卡 看广告奖励翻倍");
        // For example, with RewardCashNum 40 and changeSpeed 50, a second 40 is credited and the
        // label counts from 40 to 80 in about 0.8 seconds.
        targetCashNum = RewardCashNum * 2;
        changeNumber = RewardCashNum;
        isStartChangeCoin = true;
    }
}
