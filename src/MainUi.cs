/*
 * Main menu screen: it binds the menu buttons, most of which hide the logo particle effect and
 * open another UI, and keeps the gift button's cool-down display in step with
 * GiftPackagePanel.NextAdTime. It asks for a player name when none is stored, and opens the sign
 * panel once while the first login is within about a week. Three EventDispatcher listeners are
 * added in Awake and removed in OnDestroy, letting other panels show the effect again, restart the
 * gift timer and re-apply localized text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainUi : MonoBehaviour {

    private Transform buttonsRoot;

    private GameObject shareButton;

    private GameObject settingButton;

    private GameObject signButton;

    private GameObject playButton;

    private GameObject atmButton;

    private GameObject rankButton;

    private GameObject cashCardButton;

    private GameObject evaluateButton;

    private GameObject shopButton;

    private GameObject rotaryButton;

    private GameObject giftPackageButton;
    private Animation giftAnim;
    private GameObject achieveButton;
    private Text giftTimeText;
    private Text playText;

    /// <summary>
    /// True while the gift cool-down runs; gates the per-frame countdown in Update.
    /// </summary>
    private bool isTimingAdGift = false;

    private GameObject inputNameImage;
    private Text      inputTitleText;
    private InputField inputName;
    private GameObject okButton;
    private Text       okText;

    private GameObject effect;

    private Text nameText;

    void Awake()
    {
        InitComponent();
    }

    void Start()
    {  
 
        RefreshInputNameShow();
        // Registers the main camera's AudioSource with AudioManager before refreshing, so the
        // newly added source is part of the refresh.
        AudioManager.Instance.AddSource(Camera.main.GetComponent<AudioSource>());
        AudioManager.Instance.RefreshAudioSources();
        RefreshAdGiftTime(gameObject);
        RefreshName();
        CheckOpenSignPanel();
        RefreshLanguageText(gameObject);
    }

    void Update()
    {
        // Same pattern as GiftPackagePanel.Update: the countdown text updates only while the
        // cool-down is active and stops once RefreshAdGiftTime finds it expired;
        // EV_REFRESH_GIFT_PACKAGE_TIME restarts it after a new claim.
        if(isTimingAdGift)
        {
            RefreshAdGiftTime(gameObject);
            if(isTimingAdGift)
            {
                giftTimeText.text = TimeTools.GetHourStrByTs(GiftPackagePanel.NextAdTime - DateTime.Now);
            }
        }
    }

    /// <summary>
    /// 初始化组件
    /// </summary>
    void InitComponent()
    {
        buttonsRoot = transform.Find("AllContain/Buttons");

        shareButton = buttonsRoot.Find("shareButton").gameObject;
        UIEventListener.Get(shareButton).onClick = OnClickShareButton;

        settingButton = buttonsRoot.Find("settingButton").gameObject;
        UIEventListener.Get(settingButton).onClick = OnClickSettingButton;

        signButton = buttonsRoot.Find("signButton").gameObject;
        UIEventListener.Get(signButton).onClick = OnClickSignButton;

        playButton = buttonsRoot.Find("playButton").gameObject;
        UIEventListener.Get(playButton).onClick = ClickPlayButton;
        playText = playButton.transform.Find("playText").GetComponent<Text>();
        atmButton = buttonsRoot.Find("atmButton").gameObject;
        UIEventListener.Get(atmButton).onClick = OnClickAtmButton;

        rankButton = buttonsRoot.Find("rankButton").gameObject;
        UIEventListener.Get(rankButton).onClick = OnClickRankButton;

        cashCardButton = buttonsRoot.Find("cashCardButton").gameObject;
        UIEventListener.Get(cashCardButton).onClick = OnClickCashCardButton;

        evaluateButton = buttonsRoot.Find("evaluateButton").gameObject;
        UIEventListener.Get(evaluateButton).onClick = OnClickEvaluateButton;

        shopButton = buttonsRoot.Find("shopButton").gameObject;
        UIEventListener.Get(shopButton).onClick = OnClickShopButton;

        achieveButton = buttonsRoot.Find("achieveButton").gameObject;
        UIEventListener.Get(achieveButton).onClick = OnClickAchieve;

        rotaryButton = buttonsRoot.Find("rotaryButton").gameObject;
        UIEventListener.Get(rotaryButton).onClick = OnClickRotaryButton;

        giftPackageButton = buttonsRoot.Find("giftPackageButton").gameObject;
        UIEventListener.Get(giftPackageButton).onClick = OnClickGiftButton;
        giftAnim = giftPackageButton.transform.Find("Image").GetComponent<Animation>();
        giftTimeText = giftPackageButton.transform.Find("Text").GetComponent<Text>();

        inputNameImage = transform.Find("AllContain/inputNameImage").gameObject;
        // The name-entry panel is active only while its children are looked up and ends hidden;
        // RefreshInputNameShow in Start sets its real visibility.
        inputNameImage.SetActive(true);
        inputName = inputNameImage.transform.Find("InputField").GetComponent<InputField>();
        okButton = inputNameImage.transform.Find("okButton").gameObject;
        UIEventListener.Get(okButton).onClick = OnClickOkButton;
        okText = okButton.transform.Find("Text").GetComponent<Text>();

        effect = transform.Find("AllContain/logo/Particle System").gameObject;
        EventDispatcher.Instance.AddEventListener(EventNameList.EV_SHOW_MAIN_EFFECT,ShowEffect);

        nameText = transform.Find("AllContain/Name").GetComponent<Text>();
        EventDispatcher.Instance.AddEventListener(EventNameList.EV_REFRESH_GIFT_PACKAGE_TIME,RefreshAdGiftTime);
        inputTitleText = inputNameImage.transform.Find("Text").GetComponent<Text>();
        inputNameImage.SetActive(false);
        EventDispatcher.Instance.AddEventListener(EventNameList.EV_REFRESH_MAIN_LANGUAGE_TEXT, RefreshLanguageText);
    }

    #region 各种按钮的点击事件的响应
    private void OnClickSettingButton(GameObject obj)
    {
        // Each panel-opening handler hides the logo effect first; CashCardPanel and
        // GiftPackagePanel raise EV_SHOW_MAIN_EFFECT when closed to bring it back.
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_SETTING);
    }

    public void ClickPlayButton(GameObject obj)
    {
        // Starts a level, clears the UI stack and destroys this menu, which runs OnDestroy and
        // drops its event listeners.
        LevelManager.Instance.CreateLevel();
        UIManager.Instance.PopAll();
        Destroy(gameObject);
    }

    private void OnClickShareButton(GameObject obj)
    {
    }

    private void OnClickAtmButton(GameObject obj)
    {
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_ATM);
    }

    private void OnClickRankButton(GameObject obj)
    {
        effect.SetActive(false);
         UIManager.Instance.CreateUI(UIType.UI_RANK);
    }

    private void OnClickCashCardButton(GameObject obj)
    {
        // Logs an analytics event before opening the cash-card screen.
        TalkingDataTools.Instance.TkEvent("TK_CLICK_CASH_CARD", string.Empty);
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_CASH_CARD);
    }

    private void OnClickEvaluateButton(GameObject obj)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenledor.cashballwinner");
    }

    private void OnClickShopButton(GameObject obj)
    {
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_SHOP);
    }

    private void OnClickRotaryButton(GameObject obj)
    {
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_ROTARY);
    }

    private void OnClickGiftButton(GameObject obj)
    {
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_GIFT_PACKAGE);
    }

    private void OnClickSignButton(GameObject obj)
    {
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_SIGN_PANEL);
    }

    #endregion

    /// <summary>
    /// Takes an object parameter so it can serve as the EV_REFRESH_GIFT_PACKAGE_TIME handler as
    /// well as be called directly. During the cool-down the gift animation stops and the icon's
    /// scale is set back to one so it rests at normal size; with no cool-down left the animation
    /// plays and the timer text hides.
    /// </summary>
    public void RefreshAdGiftTime(object obj)
    {
        isTimingAdGift = (GiftPackagePanel.NextAdTime - DateTime.Now).TotalSeconds > 0;
        giftTimeText.gameObject.SetActive(isTimingAdGift);
        if (isTimingAdGift)
        {
            giftAnim.Stop();
            giftAnim.transform.localScale = Vector3.one;
        }
        else
        {
            giftAnim.Play();
        }
    }

    /// <summary>
    /// 刷新输入名字显示
    /// </summary>
    public void RefreshInputNameShow()
    {
        // With no name stored, the entry panel shows and the particle effect is hidden.
        bool haveNoName = string.IsNullOrEmpty(UserDataManager.Instance.UserName);
        effect.SetActive(!haveNoName);

        inputNameImage.SetActive(haveNoName);
    }

    public void OnClickOkButton(GameObject obj)
    {
        // An empty entry keeps the name panel open and stores nothing; RefreshName runs either
        // way.
        string nameStr = inputName.text;
        if (!string.IsNullOrEmpty(nameStr))
        {
            UserDataManager.Instance.UserName = nameStr;
            inputNameImage.SetActive(false);
            effect.SetActive(true);
        }
        RefreshName();
    }

    public void ShowEffect(object obj)
    {
        effect.SetActive(true);
    }

    void OnDestroy()
    {
        // Removes exactly the three listeners InitComponent added, using the same handler methods;
        // destroying the menu from ClickPlayButton also lands here.
        EventDispatcher.Instance.RemoveEventListener(EventNameList.EV_SHOW_MAIN_EFFECT,ShowEffect);
        EventDispatcher.Instance.RemoveEventListener(EventNameList.EV_REFRESH_GIFT_PACKAGE_TIME, RefreshAdGiftTime);
        EventDispatcher.Instance.RemoveEventListener(EventNameList.EV_REFRESH_MAIN_LANGUAGE_TEXT,RefreshLanguageText);
    }


    private void RefreshName()
    {
        // Shows the stored name after an "ID:" prefix; with no name yet the text is just "ID:".
        nameText.text = "ID:" + UserDataManager.Instance.UserName;
    }


    private void CheckOpenSignPanel()
    {
        // Opens the sign panel automatically only while UIManager's HaveOpenSign is false and
        // CheckSevenDayFromFirst is false, then sets the flag so later visits to this menu skip
        // it.
        bool haveShow = UIManager.Instance.HaveOpenSign;
        bool isSevenDay = CheckSevenDayFromFirst();
        if (!haveShow&&!isSevenDay)
        {
            UIManager.Instance.CreateUI(UIType.UI_SIGN_PANEL);
            UIManager.Instance.HaveOpenSign = true;
        }
    }

    /// <summary>
    /// 检测超过一周
    /// </summary>
    /// <returns></returns>
    private bool CheckSevenDayFromFirst()
    {
        //签到类
        DateTime firstSave = UIManager.Instance.GetFirstLoginDayTime();
        DateTime sevenDayTime = firstSave.AddDays(7);
        DateTime nowTime = DateTime.Now;

        // True only when now is past the first-login time plus seven days and
        // TimeTools.IsSameDay(sevenDayTime, now) is false; with a first login at 10:00, any moment
        // before 10:00 seven days later returns false.
        if((sevenDayTime - nowTime).TotalSeconds<0&&(!TimeTools.IsSameDay(sevenDayTime,nowTime)))
        {
           
            return true;
        }

        return false;
    }

    /// <summary>
    /// 刷新语言Text
    /// </summary>
    /// <param name="obj"></param>
    public void RefreshLanguageText(object obj)
    {
        // Also serves as the EV_REFRESH_MAIN_LANGUAGE_TEXT handler; re-reads the three localized
        // strings so a language change shows without rebuilding the menu.
        inputTitleText.text = LanguageManager.Instance.GetLanguageByKey("start_make_monney");
        playText.text = LanguageManager.Instance.GetLanguageByKey("play");
        okText.text = LanguageManager.Instance.GetLanguageByKey("ok");
    }

    public void OnClickAchieve(GameObject obj)
    {
        effect.SetActive(false);
        UIManager.Instance.CreateUI(UIType.UI_ACHIEVEMENT);
    }
}
