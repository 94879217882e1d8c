/*
 * Builds the achievements screen. Awake caches the child widgets, localizes the title and OK text,
 * and looks up the item, trail and skin data tables. Start then spawns one AchieveUiItem row per
 * achievement and hands each row this panel. After a row grants a reward it calls GetRewardShow,
 * which fills in the shared reward popup and plays a scale animation; the OK button hides the
 * popup again. The close button pops this UI and fires the main-effect event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievePanel : MonoBehaviour
{
    private GameObject closeButton;

    private Text titleText;


    private Transform achieveUiRoot;

    private List<AchievementData> achieveDataList;
    private List<AchieveUiItem> curAchieveUiList = new List<AchieveUiItem>();

    private GameObject getRewardPanel;
    private Transform getRewardContain;
    private Image getRewardIcon;
    private Image getRewardSkinIcon;
    private Image getRewardTrailIcon;
    private Text getRewardNumText;
    private GameObject getRewardOkButton;
    private Text getRewardOkText;

    // Use this for initialization
    void Awake()
    {
        InitComponent();
    }

    void Start()
    {
        // Rows are built in Start rather than Awake, after InitComponent has found achieveUiRoot
        // and read the achievement list.
        InitUi();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private AllTypeObject allTypeObject;
    private TrailDataObject trailDataObject;
    private SkinDataObject skinDataObject;

    private void InitComponent()
    {
        closeButton = transform.Find("closeButton").gameObject;
        UIEventListener.Get(closeButton).onClick = CloseThis;

        titleText = transform.Find("title").GetComponent<Text>();
        titleText.text = LanguageManager.Instance.GetLanguageByKey("achieve");

        achieveUiRoot = transform.Find("Scroll View/Viewport/Content");
        achieveDataList = AchievementManager.Instance.curAchieveDataList;

        // The reward popup is found once here and reused for every claim; it appears only through
        // GetRewardShow.
        getRewardPanel = transform.Find("towLevelPanel").gameObject;

        getRewardPanel.SetActive(true);
        getRewardContain = getRewardPanel.transform.Find("Allcontain");

        getRewardIcon = getRewardContain.Find("canvas/rewardImage").GetComponent<Image>();
        getRewardSkinIcon = getRewardContain.Find("canvas/skinImage").GetComponent<Image>();
        getRewardTrailIcon = getRewardContain.Find("canvas/trailImage").GetComponent<Image>();
        getRewardNumText = getRewardContain.Find("canvas/rewardNum").GetComponent<Text>();
        getRewardOkButton = getRewardPanel.transform.Find("okButton").gameObject;
        UIEventListener.Get(getRewardOkButton).onClick = OnClickGetRewardOk;
        getRewardOkText = getRewardOkButton.transform.Find("Text").GetComponent<Text>();

        getRewardOkText.text = LanguageManager.Instance.GetLanguageByKey("ok");
        // Left inactive so the popup stays hidden until a row claims a reward.
        getRewardPanel.SetActive(false);

        allTypeObject = ScriptObjectManager.Instance.GetScriptObjectByName("AllTypeObject") as AllTypeObject;
        trailDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject") as TrailDataObject;
        skinDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject") as SkinDataObject;
    }

    public void CloseThis(GameObject obj)
    {
        UIManager.Instance.PopUi();

        // After the pop, the main screen is told to show its effect again; the event carries no
        // argument.
        EventDispatcher.Instance.InvokeEvent(EventNameList.EV_SHOW_MAIN_EFFECT,null);
    }

    void InitUi()
    {
        foreach(AchievementData d in achieveDataList)
        {
            GameObject pre = Util.GetObjectByPath("Prefabs/AchieveUiItem");
            AchieveUiItem item = GameObject.Instantiate(pre, achieveUiRoot).GetComponent<AchieveUiItem>();

            // Instantiate has already run the row's Awake, but its Start, which reads this data in
            // RefreshUI, runs later, so SetAchieveData must be called here before the next frame.
            item.SetAchieveData(d, this);
        }

    }

    public void GetRewardShow(AchievementData achieveData)
    {
        ObjectDatas data = allTypeObject.GetObjectDataById(achieveData.rewardId);

        // Exchange-rate and cash rewards share one image with a fixed sprite, while skins and
        // trails each have their own image; any other item type leaves all three hidden.
        getRewardIcon.gameObject.SetActive(data.itemType == AllTypeObject.EXCHANGE_RATE_TYPE || data.itemType == AllTypeObject.CASH_TYPE);

        getRewardSkinIcon.gameObject.SetActive(data.itemType == AllTypeObject.SKIN_TYPE);
        getRewardTrailIcon.gameObject.SetActive(data.itemType == AllTypeObject.TRAIL_TYPE);

        switch (data.itemType)
        {
            case AllTypeObject.EXCHANGE_RATE_TYPE:
                getRewardIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "exchangeRate");
                break;
            case AllTypeObject.CASH_TYPE:
                getRewardIcon.sprite = AtlasManager.Instance.GetSpriteByName("UICommon", "rotaryCash");
                break;
            case AllTypeObject.TRAIL_TYPE:
                TrailData trailData = trailDataObject.GetTrailDataById(data.itemId);
                getRewardTrailIcon.sprite = AtlasManager.Instance.GetSpriteByName(trailData.atlasName, trailData.spriteName);
                break;
            case AllTypeObject.SKIN_TYPE:
                SkinData skinData = skinDataObject.GetSkinDataById(data.itemId);
                getRewardSkinIcon.sprite = AtlasManager.Instance.GetSpriteByName(skinData.atlasName, skinData.spriteName);
                break;
        }

        // The count shows only above one: a reward of 5 shows "+ 5", and a single item shows no
        // number, though the text is still set.
        getRewardNumText.gameObject.SetActive(achieveData.rewardNum > 1);
        getRewardNumText.text = "+ " + achieveData.rewardNum;

        // The ScaleAnim is added on first use, and its Awake sets the container's scale to zero.
        if (getRewardContain.GetComponent<ScaleAnim>() == null)
        {
            getRewardContain.gameObject.AddComponent<ScaleAnim>();
        }
        // At speed 4 the container grows from scale 0 to 1 in a quarter of a second, then holds at
        // 1.
        getRewardContain.GetComponent<ScaleAnim>().StartChange(4);

        getRewardPanel.SetActive(true);
    }

    private void OnClickGetRewardOk(GameObject obj)
    {
        getRewardPanel.SetActive(false);
    }
}
