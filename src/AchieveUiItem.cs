/*
 * Shows one achievement row: its icon, localized description, reward preview, progress and a claim
 * or go button. The panel instantiates the row and calls SetAchieveData before the row's Start
 * runs RefreshUI, which reads the finished and received state from AchievementManager. Claiming
 * grants the reward according to its item type, marks the achievement received, updates the row in
 * place and asks the owning AchievePanel to show the reward popup. The go button instead replaces
 * this screen with the rotary screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveUiItem : MonoBehaviour
{
    private Image achieveIcon;
    private Text achieveDesc;
    private GameObject exchangeRateIcon;
    private GameObject skinIcon;
    private GameObject trailIcon;
    private GameObject cashIcon;
    private Text rewardNumText;
    private GameObject button;
    private Text buttonText;
    private GameObject finishIcon;
    private Text progressText;

    private AchievementData curAchieveData;
    private GameObject weizhiRewardIcon;
    private AllTypeObject allTypeObject;
    private SkinDataObject skinDataObject;
    private TrailDataObject trailDataObject;

    private AchievePanel achievePanel;
    // Use this for initialization
    void Awake()
    {
        InitComponent();
    }

    void Start()
    {
        // RefreshUI needs curAchieveData, so SetAchieveData has to be called between instantiation
        // and the first frame.
        RefreshUI();
    }

    void Update()
    {

    }

    private void InitComponent()
    {
        achieveIcon = transform.Find("achieveIcon").GetComponent<Image>();
        achieveDesc = transform.Find("achieveDesc").GetComponent<Text>();

        exchangeRateIcon = transform.Find("exchangeRateSprite").gameObject;
        skinIcon = transform.Find("skinRewardSprite").gameObject;
        trailIcon = transform.Find("trailRewardIcon").gameObject;
        cashIcon = transform.Find("cashRewardSprite").gameObject;
        rewardNumText = transform.Find("rewardNum").GetComponent<Text>();
        button = transform.Find("getButton").gameObject;
        buttonText = button.transform.Find("Text").GetComponent<Text>();
        finishIcon = transform.Find("haveReceive").gameObject;
        progressText = transform.Find("progressText").GetComponent<Text>();

        weizhiRewardIcon = transform.Find("weizhiRewardIcon").gameObject;

        allTypeObject = ScriptObjectManager.Instance.GetScriptObjectByName("AllTypeObject") as AllTypeObject;
        skinDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject") as SkinDataObject;
        trailDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject") as TrailDataObject;
    }

    public void SetAchieveData(AchievementData achieveData, AchievePanel achievePanel)
    {
        curAchieveData = achieveData;
        this.achievePanel = achievePanel;
    }

    #region 刷新界面
    public void RefreshUI()
    {
        // The received and finished flags are read fresh on each refresh and are not stored in the
        // row.
        bool isReceive = AchievementManager.Instance.IsAchieveReceive(curAchieveData.id);
        bool isFinish = AchievementManager.Instance.IsAchieveFinish(curAchieveData.id);

        // rewardId is an item id in the all-types table, and its itemType selects which icon and
        // which grant path apply.
        ObjectDatas data = allTypeObject.GetObjectDataById(curAchieveData.rewardId);

        achieveDesc.text = LanguageManager.Instance.GetLanguageByKey("achieve_desc" + curAchieveData.id);
        // A big reward hides all four type icons and shows weizhiRewardIcon instead, so its actual
        // item is not previewed.
        exchangeRateIcon.SetActive(data.itemType == AllTypeObject.EXCHANGE_RATE_TYPE && !curAchieveData.isBigReward);
        skinIcon.SetActive(data.itemType == AllTypeObject.SKIN_TYPE && !curAchieveData.isBigReward);
        trailIcon.SetActive(data.itemType == AllTypeObject.TRAIL_TYPE && !curAchieveData.isBigReward);
        cashIcon.SetActive(data.itemType == AllTypeObject.CASH_TYPE && !curAchieveData.isBigReward);
        weizhiRewardIcon.SetActive(curAchieveData.isBigReward);
        // The number line shows for counts above one or for a big reward, where it carries the
        // localized mysterious_reward text instead of a count; for example rewardNum 3 shows "+3"
        // and rewardNum 1 hides it.
        rewardNumText.gameObject.SetActive(curAchieveData.rewardNum > 1 || curAchieveData.isBigReward);
        if (curAchieveData.isBigReward)
        {

            rewardNumText.text = LanguageManager.Instance.GetLanguageByKey("mysterious_reward");

        }
        else
        {
            rewardNumText.text = "+" + curAchieveData.rewardNum;
        }
        //大奖操作能带转盘的都是指向转盘，最后几个不能转盘的都是已领取
        if ((isFinish && !isReceive)||(curAchieveData.achieveType == AchievementManager.FIRST_ROTARY_UNLOCK && !isReceive))
        {
            // The button appears for a finished, unclaimed achievement, or for an unclaimed
            // first-rotary achievement even before it is finished; a claimed row never shows it.
            button.SetActive(true);

            // Finished means claimable here; the only unfinished case that reaches this point is
            // first-rotary, which gets the go action.
            if (isFinish)
            {
                buttonText.text = LanguageManager.Instance.GetLanguageByKey("get");
                // Assigning onClick with = replaces the previous handler, so repeated refreshes
                // never stack callbacks.
                UIEventListener.Get(button).onClick = OnClickGetButton;
            }
            else
            {
                buttonText.text = LanguageManager.Instance.GetLanguageByKey("go");
                UIEventListener.Get(button).onClick = GoRotary;
            }

        }
        else
        {
            button.SetActive(false);
        }
        finishIcon.SetActive(isReceive);
        progressText.gameObject.SetActive(!isFinish);
        //成就类型5代表拥有全部皮肤和轨迹，没有进度
        progressText.text = GetProgressText();

        // Only trail and skin icons take sprites from their own data; the exchange-rate and cash
        // icons keep their prefab sprites, and big rewards hide these icons anyway.
        switch (data.itemType)
        {
            case AllTypeObject.TRAIL_TYPE:
                TrailData trailData = trailDataObject.GetTrailDataById(data.itemId);
                trailIcon.GetComponent<Image>().sprite = AtlasManager.Instance.GetSpriteByName(trailData.atlasName, trailData.spriteName);
                break;
            case AllTypeObject.SKIN_TYPE:
                SkinData skinData = skinDataObject.GetSkinDataById(data.itemId);
                skinIcon.GetComponent<Image>().sprite = AtlasManager.Instance.GetSpriteByName(skinData.atlasName, skinData.spriteName);
                break;
        }

        // Achievement types not listed here keep the prefab's icon sprite.
        switch (curAchieveData.achieveType)
        {
            case AchievementManager.LEVEL_UNLOCK:
                achieveIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "achieveLevel");
                break;
            case AchievementManager.FIRST_ROTARY_UNLOCK:
            case AchievementManager.ROTARY_TIMES:
                achieveIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "achieveRotary");
                break;
            case AchievementManager.TOTAL_GET_CASH_UNLOCK:
                achieveIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "achieveCash");
                break;
            case AchievementManager.SKIN_NUM_UNLOCK:
            case AchievementManager.HAVE_ALL_SKIN_EFFECT_UNLOCK:
                achieveIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "achiveBall");
                break;
            case AchievementManager.START_AGAIN_TIME:
                achieveIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "achieveStartAgain");
                break;
        }
        // Resizes the image to the chosen sprite's own pixel size, since the icons differ in size.
        achieveIcon.SetNativeSize();

    }

    private string GetProgressText()
    {
        string result = string.Empty;
        switch (curAchieveData.achieveType)
        {
            case AchievementManager.LEVEL_UNLOCK:
                // Counter types render as current/needed, for example 3 finished levels of 10
                // gives "3/10"; the current value is not clamped to needNum.
                result = AchievementManager.Instance.CurFinishLevelNum + "/" + curAchieveData.needNum;
                break;
            case AchievementManager.FIRST_ROTARY_UNLOCK://没有进度的显示
                break;
            case AchievementManager.ROTARY_TIMES:
                result = AchievementManager.Instance.TotalRotaryTime + "/" + curAchieveData.needNum;
                break;
            case AchievementManager.TOTAL_GET_CASH_UNLOCK:
                result = AchievementManager.Instance.TotalGetCashNum + "/" + curAchieveData.needNum;
                break;
            case AchievementManager.SKIN_NUM_UNLOCK:
                result = skinDataObject.GetUnlockSkinNum() + "/" + curAchieveData.needNum;
                break;
            case AchievementManager.HAVE_ALL_SKIN_EFFECT_UNLOCK:
                // This type has no count, so a localized not_finish text stands in for progress.
                result = LanguageManager.Instance.GetLanguageByKey("not_finish");
                break;
            case AchievementManager.START_AGAIN_TIME:
                result = AchievementManager.Instance.StartAgainTime + "/" + curAchieveData.needNum;
                break;
        }

        return result;
    }
    #endregion


    private void OnClickGetButton(GameObject obj)
    {
        ObjectDatas data = allTypeObject.GetObjectDataById(curAchieveData.rewardId);

        bool isRight = true;

        // Exchange-rate and cash rewards add rewardNum to the balance, while trail and skin
        // rewards unlock itemId and ignore rewardNum.
        switch (data.itemType)
        {
            case AllTypeObject.EXCHANGE_RATE_TYPE:
                UserDataManager.Instance.ChangeExchangeNote(curAchieveData.rewardNum);
                break;
            case AllTypeObject.CASH_TYPE:
                UserDataManager.Instance.ChangeDollar(curAchieveData.rewardNum);
                // The cash amount is also reported through TalkingDataTools with a fixed source
                // label.
                TalkingDataTools.Instance.TkGetVirtualMonney(curAchieveData.rewardNum, "成就领取");
                break;
            case AllTypeObject.TRAIL_TYPE:
                trailDataObject.SetTrailUnlockSta(data.itemId, true);
                break;
            case AllTypeObject.SKIN_TYPE:
                skinDataObject.SetSkinUnlockSta(data.itemId, true);
                break;
            // An unknown item type grants nothing and leaves the achievement unclaimed, with its
            // button still shown.
            default:
                isRight = false;
                break;
        }

        if (isRight)
        {

            // The row is updated in place instead of calling RefreshUI, so the button and the
            // received mark change at once.
            button.SetActive(false);
            finishIcon.SetActive(true);

            // The achievement is marked received only after the grant succeeded, so a later
            // refresh keeps the button hidden.
            AchievementManager.Instance.SetAchieveReceive(curAchieveData.id);

            achievePanel.GetRewardShow(curAchieveData);
            TalkingDataTools.Instance.TkEvent(TalkingDataTools.TK_GET_ACHIEVE_REWARD, curAchieveData.id.ToString());

        }
    }

    private void GoRotary(GameObject obj)
    {
        // The achievement screen is popped first; then the rotary screen is created and told it
        // was opened from the achievement screen.
        UIManager.Instance.PopUi();
        UIClass ui = UIManager.Instance.CreateUI(UIType.UI_ROTARY);
        ui.obj.GetComponent<RotaryPanel>().SetFromUi(UIType.UI_ACHIEVEMENT);
    }
}
