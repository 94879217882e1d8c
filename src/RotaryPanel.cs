/*
 * Runs a prize wheel that is spun either for a dollar cost or after a rewarded video ad. The prize
 * is picked and paid as soon as a spin starts: a weighted random draw chooses an item, its angle
 * becomes targetAngle, and GetReward credits the user. Update then animates the wheel. It speeds
 * up for at least rotateMinTime, switches to deceleration once enough angle is left before the
 * target, and stops within toTargetDiff of it. At that point it shows the reward popup and may
 * play an interstitial ad. The ad callback only sets isFinishAd, which Update consumes on the next
 * frame. PlayerPrefs hold the daily ad-spin count, the ad cooldown time and the spins since the
 * last interstitial.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RotaryPanel : MonoBehaviour {
    public enum RotaryAdReward {
        ROTARY,
        DOUBLE_REWARD,
    }

    /// <summary>
    /// Daily cap on ad-paid spins, compared against CurDayAdRotaryTime.
    /// </summary>
    public int adRotaryLimit = 5;
    public float adRotaryColdTime = 180f;
    public int rollTimesPlayInsert = 5;
    private GameObject rotary;
    private GameObject pointer;

    private GameObject closeButton;
    private GameObject dollarButton;
    private GameObject adButton;
    private Text adButtonText;
    private Text cashText;
    private Text exchangeText;
    public float rotateMinTime;
    public float maxRotateSpeed;
    public float minRotateSpeed;
    public float rotateSmooth;
    public float rotateSlowSmooth;
    public float curRotateSpeed;
    public float timer;
    public bool startRotate;
    /// <summary>
    /// Clockwise angle from local up to the chosen item, in degrees 0 to 360, as produced by
    /// GetRotateAngle.
    /// </summary>
    public float targetAngle;
    public float slowSpeedAngle = 250f;
    public bool startSlowSpeed;
    /// <summary>
    /// The stop tolerance in degrees, used on both sides of the target and across the 0/360 wrap.
    /// </summary>
    private float toTargetDiff = 2f;

    public float shakePointOffset = 1f;
    /// <summary>
    /// Per-item weights out of 1000, indexed in the same order as the children "rotary/Item1",
    /// "rotary/Item2" and so on.
    /// </summary>
    public int[] itemRates;

    public int needCashRotate;

    public Animation pointAnimation;
    public Transform pointPos;
    public List<Transform> pointShakeList;
    public GameObject lastShakePoint;
    private UIType fromUi = UIType.None;
    const string NEXT_AD_ROTARY_TIME = "NEXT_AD_ROTARY_TIME";
    const string AD_ROTARY_TIMES = "AD_ROTARY_TIMES";

    public Text adLimitText;

    #region

    private GameObject rewardPanel;
    private Image rewardPanelSprite;
    private Text rewardPanelNum;
    private GameObject rewardPanelSureButton;
    /// <summary>
    /// One-based index of the prize last paid; it selects the popup's sprite and text.
    /// </summary>
    private int curRewardIndex;
    public RotaryAdReward curAdRewardType;
    private AudioSource audioSource;
    public bool isFinishAd;
    #endregion

    UserDataManager userDataManager;
    DateTime NextAdTime {
        get {
            // With nothing stored, MinValue is returned, so the cooldown reads as already expired.
            string nextTimeStr = PlayerPrefs.GetString (NEXT_AD_ROTARY_TIME, string.Empty);
            if (nextTimeStr == string.Empty) {
                return DateTime.MinValue;
            }
            return Convert.ToDateTime (nextTimeStr, CultureInfo.InvariantCulture);
        }
        set {
            // Written with the invariant culture so the getter can parse it back the same way on
            // any device locale.
            PlayerPrefs.SetString (NEXT_AD_ROTARY_TIME, value.ToString (CultureInfo.InvariantCulture));
        }
    }

    public int CurDayAdRotaryTime {
        get {
            // The key puts the current date's string in front of the constant, so each calendar
            // day reads a fresh counter that starts at 0.
            return PlayerPrefs.GetInt (DateTime.Now.Date + AD_ROTARY_TIMES, 0);
        }
        set {
            PlayerPrefs.SetInt (DateTime.Now.Date + AD_ROTARY_TIMES, value);
        }
    }

    const string ROLL_TIMES_AFTER_LAST_INSERT = "ROLL_TIMES_AFTER_LAST_INSERT";
    public int RollTimesAfterLastInsert {
        get { return PlayerPrefs.GetInt (ROLL_TIMES_AFTER_LAST_INSERT); }
        set { PlayerPrefs.SetInt (ROLL_TIMES_AFTER_LAST_INSERT,value); }
    }
    void Awake () {
        InitComponent ();
    }

    void Start () {
        userDataManager = UserDataManager.Instance;

        RefreshMonneyShow ();
    }
    void Update () {
        // The ad callback only raises this flag; the reward is applied here on the next frame.
        if (isFinishAd) {
            switch (curAdRewardType) {
                case RotaryAdReward.ROTARY:
                    TalkingDataTools.Instance.TkEvent ("TK_PLAY_ROTARY", "AD");
                    StartRotate ();
                    // One ad spin is counted against today's limit, and the button text is updated
                    // to match.
                    CurDayAdRotaryTime++;
                    RefreshAdRotaryText ();
                    break;
                case RotaryAdReward.DOUBLE_REWARD:
                    break;
            }
            // Cleared after handling, so each finished ad is consumed once.
            isFinishAd = false;
        }

        if (startRotate) {
            CheckPointShake ();

            timer += Time.deltaTime;
            // For the first rotateMinTime seconds the wheel only speeds up, so a spin always lasts
            // at least that long.
            if (timer >= rotateMinTime) {
                // Rotation always adds positive z, so the angle left to travel is 360 - cur +
                // target when cur is past the target, or target - cur otherwise.
                float curAngle = rotary.transform.eulerAngles.z % 360;
                float angleDiff = curAngle - targetAngle;
                if (!startSlowSpeed) {
                    if (angleDiff > 0) {
                        // Deceleration starts only while at least slowSpeedAngle degrees remain.
                        // Example: slowSpeedAngle 250 and target 90. At cur 300 only 150 remain,
                        // so the wheel keeps going round. At cur 190, 260 remain and slowing
                        // begins.
                        if (360f - curAngle + targetAngle >= slowSpeedAngle) {
                            startSlowSpeed = true;
                            Debug.LogError ("curangle:" + curAngle);
                            Debug.LogError ("targetAngle:" + targetAngle);
                            // If the wheel is already within tolerance when slowing starts, it is
                            // pushed 2*toTargetDiff+0.1 degrees (4.1 with the default 2) past the
                            // target, so the stop check below does not end the spin in this same
                            // frame.
                            if (Mathf.Abs (angleDiff) <= toTargetDiff || 360f - Mathf.Abs (angleDiff) <= toTargetDiff) {
                                rotary.transform.Rotate (new Vector3 (0, 0, 2 * toTargetDiff + 0.1f));
                                curAngle = rotary.transform.eulerAngles.z % 360;
                                angleDiff = curAngle - targetAngle;
                            }
                        }

                    } else {
                        if (Mathf.Abs (angleDiff) >= slowSpeedAngle) {
                            startSlowSpeed = true;
                            Debug.LogError ("curangle:" + curAngle);
                            Debug.LogError ("targetAngle:" + targetAngle);
                            if (Mathf.Abs (angleDiff) <= toTargetDiff || 360f - Mathf.Abs (angleDiff) <= toTargetDiff) {
                                rotary.transform.Rotate (new Vector3 (0, 0, 2 * toTargetDiff + 0.1f));
                                curAngle = rotary.transform.eulerAngles.z % 360;
                                angleDiff = curAngle - targetAngle;
                            }
                        }
                    }
                }

                if (startSlowSpeed) {
                    // The second test handles the wrap: target 1 and cur 359 give a difference of
                    // 358, and 360-358=2 is within the default tolerance.
                    if (Mathf.Abs (angleDiff) <= toTargetDiff || 360f - Mathf.Abs (angleDiff) <= toTargetDiff) {
                        // The prize was already credited when the spin started, so the balance is
                        // only refreshed here.
                        RefreshMonneyShow ();
                        StopRotate ();
                        OpenAndRefreshRewardPanel ();
                        audioSource.Stop ();
                        CheckPlayInsertAd ();
                        // Returning skips the rotation below, so the wheel rests where it reached
                        // the tolerance.
                        return;
                    }
                    if (curRotateSpeed > minRotateSpeed) {
                        // Speed drops by rotateSlowSmooth per second but never below
                        // minRotateSpeed, so the wheel keeps moving until it reaches the target.
                        curRotateSpeed -= Time.deltaTime * rotateSlowSmooth;
                    } else {
                        curRotateSpeed = minRotateSpeed;
                    }
                } else {
                    curRotateSpeed += Time.deltaTime * rotateSmooth;
                    // Speed rises by rotateSmooth per second, capped at maxRotateSpeed.
                    curRotateSpeed = curRotateSpeed > maxRotateSpeed ? maxRotateSpeed : curRotateSpeed;
                }
                rotary.transform.Rotate (new Vector3 (0, 0, curRotateSpeed * Time.deltaTime));
            } else {
                if (curRotateSpeed < maxRotateSpeed) {
                    curRotateSpeed += Time.deltaTime * rotateSmooth;
                } else {
                    curRotateSpeed = maxRotateSpeed;
                }
                rotary.transform.Rotate (new Vector3 (0, 0, curRotateSpeed * Time.deltaTime));
            }
        }
    }

    private void InitComponent () {
        rotary = transform.Find ("rotary").gameObject;
        pointer = transform.Find ("pointer").gameObject;

        dollarButton = transform.Find ("DollarButton").gameObject;
        UIEventListener.Get (dollarButton).onClick = ClickDollarRotary;

        closeButton = transform.Find ("CloseButton").gameObject;
        UIEventListener.Get (closeButton).onClick = CloseThis;

        adButton = transform.Find ("AdButton").gameObject;
        UIEventListener.Get (adButton).onClick = ClickAdButton;
        adButtonText = adButton.transform.Find ("Text").GetComponent<Text> ();
        adButtonText.text = LanguageManager.Instance.GetLanguageByKey ("free");

        cashText = transform.Find ("Cash/cashText").GetComponent<Text> ();
        exchangeText = transform.Find ("ExchangeRate/exchangeText").GetComponent<Text> ();

        pointAnimation = transform.Find ("pointer/zhizheng").GetComponent<Animation> ();
        pointPos = transform.Find ("pointer/zhizhenpos");

        adLimitText = adButton.transform.Find ("times").GetComponent<Text> ();
        RefreshAdRotaryText ();

        #region
        rewardPanel = transform.Find ("towLevelPanel").gameObject;
        // The reward panel is switched on only for the child lookups and its button setup, then
        // hidden until a spin ends.
        rewardPanel.SetActive (true);
        rewardPanelSprite = rewardPanel.transform.Find ("canvas/rewardImage").GetComponent<Image> ();
        rewardPanelNum = rewardPanel.transform.Find ("canvas/rewardNum").GetComponent<Text> ();
        rewardPanelSureButton = rewardPanel.transform.Find ("canvas/okButton").gameObject;
        UIEventListener.Get (rewardPanelSureButton).onClick = (obj) => {
            rewardPanel.SetActive (false);
        };
        rewardPanel.SetActive (false);

        audioSource = GetComponent<AudioSource>();
        // The spin sound follows the user's sound setting and is registered with AudioManager;
        // OnDestroy unregisters it.
        audioSource.mute=UserDataManager.Instance.IsCloseVoice;
        AudioManager.Instance.AddSource(audioSource);
        #endregion
    }

    private void ResetTimer () {
        timer = 0;
    }
    private void StartRotate (bool isDollar = false) {
        // A spin starts only if a prize was drawn and paid. Dollars are charged only after that,
        // so a failed draw costs nothing.
        if (GetItemByRate ()) {
            if (isDollar) {
                userDataManager.ChangeDollar (-needCashRotate);
                TalkingDataTools.Instance.TkUseVirtualMonney ("转盘", 1, needCashRotate);
            }
            startRotate = true;
            audioSource.Play();
            AchievementManager.Instance.TotalRotaryTime++;
            AchievementManager.Instance.HaveUseRotary = true;
        }
    }

    private void StopRotate () {
        startRotate = false;
        startSlowSpeed = false;
        curRotateSpeed = 0;
        ResetTimer ();
    }

    /// <summary>
    /// Returns the clockwise angle from local up, from 0 to 360. Example: (1,0) gives 90, (0,-1)
    /// gives 180 and (-1,0) gives 270.
    /// </summary>
    public float GetRotateAngle (Vector3 localPos) {
        float rotateAngle = 0;
        if (localPos.x >= 0) {
            rotateAngle = Vector3.Angle (Vector3.up, localPos);
        } else {
            rotateAngle = 360 - Vector3.Angle (Vector3.up, localPos);
        }
        return rotateAngle;
    }

    public bool GetItemByRate () {
        // The integer Range has an exclusive upper bound, so the value runs from 1 to 1000.
        int randomValue = UnityEngine.Random.Range (1, 1001);
        int curValue = 0;
        int index = -1;
        // Weights are summed in order until the running total reaches the draw. Example: weights
        // 200, 100 and a draw of 250 give 200, then 300, so index 1, which is Item2. Zero weights
        // are skipped. If the weights sum to less than the draw, no item is picked and the spin is
        // refused.
        for (int i = 0; i < itemRates.Length; i++) {
            if (itemRates[i] == 0) {
                continue;
            }
            curValue += itemRates[i];
            if (randomValue <= curValue) {
                index = i;
                break;
            }
        }

        if (index >= 0) {
            var item = this.transform.Find ("rotary/Item" + (index + 1));
            targetAngle = GetRotateAngle (item.localPosition);

            // The prize is paid here, before the wheel moves; curRewardIndex is set only when
            // GetReward accepts the index.
            if (GetReward (index + 1)) {
                curRewardIndex = index + 1;
                return true;
            } else {
                return false;
            }
        }
        return false;

    }
  
    public bool GetReward (int index) {
        // Cases 1 and 4 add exchange notes, 2, 5 and 6 add dollars, and 3 pays nothing but still
        // counts as a valid spin. Any other index returns false.
        switch (index) {
            case 1:
                userDataManager.ChangeExchangeNote (200);
                return true;
            case 2:
                userDataManager.ChangeDollar (300);
                TalkingDataTools.Instance.TkGetVirtualMonney (300, "转盘奖励");
                return true;
            case 3:
                return true;
            case 4:
                userDataManager.ChangeExchangeNote (400);
                return true;
            case 5:
                userDataManager.ChangeDollar (500);
                TalkingDataTools.Instance.TkGetVirtualMonney (500, "转盘奖励");
                return true;
            case 6:
                userDataManager.ChangeDollar (100);
                TalkingDataTools.Instance.TkGetVirtualMonney (100, "转盘奖励");
                return true;
        }
        return false;
    }

    public void ClickDollarRotary (GameObject obj) {
        if (startRotate) {
            return;
        }

        // Taps are ignored while spinning or when the balance is below needCashRotate.
        if (userDataManager.Dollar < needCashRotate) {
            return;
        }
        TalkingDataTools.Instance.TkEvent ("TK_PLAY_ROTARY", "CASH");
        StartRotate (true);
    }

    public void CloseThis (GameObject obj) {
        // Closing is ignored mid-spin. Otherwise, if SetFromUi recorded a source UI it is
        // reopened, or else the main-effect event is fired.
        if (!startRotate) {
            UIManager.Instance.PopUi ();
            if (fromUi != UIType.None) {
                UIManager.Instance.CreateUI (fromUi);
            } else {
                EventDispatcher.Instance.InvokeEvent (EventNameList.EV_SHOW_MAIN_EFFECT);
            }
        }
    }

    public void SetFromUi (UIType fromUi) {
        this.fromUi = fromUi;
    }

    public void ClickAdButton (GameObject obj) {
        if (startRotate) {
            return;
        }
        // Ad spins are blocked mid-spin and once today's count reaches adRotaryLimit. The spin
        // itself begins only when the ad callback sets isFinishAd.
        if (!CanAdRotary ()) {
            return;
        }
        curAdRewardType = RotaryAdReward.ROTARY;
        AdsManager.Instance.ShowVedioAd ();
    }

    public void RefreshMonneyShow () {   
        cashText.text = userDataManager.Dollar.ToString ();
        exchangeText.text = userDataManager.ExchangeNote.ToString ();
    }

    public void CheckPointShake () {
        foreach (Transform point in pointShakeList) {
            // A peg triggers the pointer animation when it lies within shakePointOffset of the
            // pointer on both x and y. lastShakePoint stops the same peg from retriggering until
            // another peg is hit.
            if (Mathf.Abs (pointPos.position.x - point.position.x) <= shakePointOffset) {
                if (Mathf.Abs (pointPos.position.y - point.position.y) <= shakePointOffset) {
                    if (lastShakePoint != point.gameObject) {
                        pointAnimation.Play ("zhizheng");
                        lastShakePoint = point.gameObject;
                    }
                }
            }
        }
    }
    #region 广告相关
    public void TimingAdRotary () {
        var ts = NextAdTime - DateTime.Now;
        if (ts.TotalSeconds <= 0) {
            FinishTimingAd ();
        } else {
            TimeTools.GetMinuteStrByTs (ts);
        }
    }

    public bool IsAdTiming () {
        // True while the stored next-ad time is still in the future; StartTimingAd sets it
        // adRotaryColdTime seconds ahead.
        return (NextAdTime - DateTime.Now).TotalSeconds > 0;
    }

    //播放广告成功回调
    public void FinishShowVedioAd () {
        isFinishAd = true;
    }

    public void StartTimingAd () {
        DateTime dt = DateTime.Now.AddSeconds (adRotaryColdTime);
        NextAdTime = dt;
    }
    public void FinishTimingAd () {
    }

    #endregion

    public void OpenAndRefreshRewardPanel () {
        if (curRewardIndex <= 0) {
            return;
        }
        // The reward number's scale is reset to one each time before the popup is filled.
        rewardPanelNum.transform.localScale = Vector3.one;

        switch (curRewardIndex) {
            case 1:
                rewardPanelSprite.sprite = AtlasManager.Instance.GetSpriteByName ("UICommon", "exchangeRate");
                rewardPanelNum.text = "+ 200";
                break;
            case 2:
                rewardPanelSprite.sprite = AtlasManager.Instance.GetSpriteByName ("UICommon", "rotaryCash");
                rewardPanelNum.text = "+ 300";
                break;
            case 3:
                break;
            case 4:
                rewardPanelSprite.sprite = AtlasManager.Instance.GetSpriteByName ("UICommon", "exchangeRate");
                rewardPanelNum.text = "+ 400";
                break;
            case 5:
                rewardPanelSprite.sprite = AtlasManager.Instance.GetSpriteByName ("UICommon", "rotaryCash");
                rewardPanelNum.text = "+ 500";
                break;
            case 6:
                rewardPanelSprite.sprite = AtlasManager.Instance.GetSpriteByName ("UICommon", "rotaryCash");
                rewardPanelNum.text = "+ 100";
                break;
        }
        rewardPanel.SetActive (true);
        Util.PlayVoice("handClap");
    }

    void OnDestroy()
    {
        AudioManager.Instance.RemoveAudioSource(audioSource);
    }

    //检测是否满足播放插屏条件，满足条件播放插屏广告，播放广告标记为0
	public void CheckPlayInsertAd()
	{
		// Counts every completed spin. Because of the &&, the interstitial is requested only once
		// the count reaches rollTimesPlayInsert, and the count is reset only if that request
		// returns true. Otherwise it is tried again after the next spin.
		RollTimesAfterLastInsert++;
		if(RollTimesAfterLastInsert>=rollTimesPlayInsert&&AdsManager.Instance.ShowInsertAdWithTip())
		{
			 TalkingDataTools.Instance.TkEvent("TK_PLAY_INSERT_AD", "Rotary");
			 RollTimesAfterLastInsert=0;
		}

	}

    public void OnClickDoubleReward (GameObject obj) {
        // On completion, Update clears the flag without applying any effect for this type.
        curAdRewardType = RotaryAdReward.DOUBLE_REWARD;
        AdsManager.Instance.ShowVedioAd ();
    }

    public void RefreshAdRotaryText () {
        int leftTime = adRotaryLimit - CurDayAdRotaryTime;
        // Example: limit 5 with 7 used today gives -2, shown as 0/5.
        int showTime = leftTime < 0 ? 0 : leftTime;
        adLimitText.text = showTime + "/" + adRotaryLimit + " Days";
    }

    public bool CanAdRotary () {
        return adRotaryLimit - CurDayAdRotaryTime > 0;
    }
}
