/*
 * Drives banner, interstitial and rewarded video ads through the PolyBaseApi and UPSDK wrappers.
 * Start binds the SDK callbacks, initializes the SDK and requests a bottom banner. Interstitials
 * are shown on demand or by CheckShowInsertOverGame, which counts game ends in PlayerPrefs and
 * tries an ad once the count reaches playInsertAdOffTime. A rewarded video runs in three steps:
 * ShowVedioAd clears haveFinishVedio and shows the ad, the reward-given callback sets the flag,
 * and the close callback then calls ShowVedioAdComplete. That method hands the reward to whichever
 * panel is on top of the UI stack.
 */
using UnityEngine;

using Polymer;

public class AdsManager : MonoBehaviour
{

    public static AdsManager Instance;

    /// <summary>
    /// Keeping the count in PlayerPrefs carries the interstitial spacing across app restarts.
    /// </summary>
    private const string TIMES_AFTER_INSERT_AD = "TIMES_AFTER_INSERT_AD";

    /// <summary>
    /// With the default of 2, the counter goes from 0 to 1 on the first game end and to 2 on the
    /// second; at 2 an ad is tried and, if it is shown, the counter resets to 0.
    /// </summary>
    public int playInsertAdOffTime = 2;

    /// <summary>
    /// Cleared before each video is shown and set only by the reward-given callback, so a closed
    /// video pays out only when the SDK reported the reward.
    /// </summary>
    private bool haveFinishVedio = false;

    public int TimesAfterLastInsert
    {
        get { return PlayerPrefs.GetInt(TIMES_AFTER_INSERT_AD, 0); }
        set { PlayerPrefs.SetInt(TIMES_AFTER_INSERT_AD, value); }
    }


    void Awake()
    {
        Instance = this;  
    }

    private void Start()
    {
       
        // 广告
        InitAdvertise();

        // The banner is requested right after the init call, without waiting for the init-finished
        // callback.
        PolyBaseApi.showBannerAdAtBottom("banner");
    }

    public void InitAdvertise()
    {
        // Handlers are assigned with = rather than +=, so calling this again replaces them instead
        // of doubling them. They are bound before initPolyAdSDK so that events raised during init
        // find them.
        UPSDK.UPSDKInitFinishedCallback = actionForSdkInitFinish;

        // 插屏
        UPSDK.UPInterstitialDidCloseCallback = actionForInterstitialDidClose;
        UPSDK.UPInterstitialDidShowCallback = actionForInterstitialDidShow;
        UPSDK.UPInterstitialDidClickCallback = actionForInterstitialDidClick;

        // banner
        UPSDK.UPBannerDidShowCallback = actionForSdkBannerDidShow;
        UPSDK.UPBannerDidClickCallback = actionForSdkBannerDidClick;
        UPSDK.UPBannerDidRemoveCallback = actionForSdkBannerRemove;

        // 激励
        UPSDK.UPRewardDidOpenCallback = actionForSdkRewardDidOpen;
        UPSDK.UPRewardDidClickCallback = actionForSdkRewardDidClick;
        UPSDK.UPRewardDidCloseCallback = actionForSdkRewardDidClose;
        UPSDK.UPRewardDidGivenCallback = actionForSdkRewardDidGiven;
        UPSDK.UPRewardDidAbandonCallback = actionForSdkRewardDidAbandon;

        PolyBaseApi.setIntersitialLoadCallback("interstitial", actionForIntsLoadSuccess, actionForIntsLoadFail);
        PolyBaseApi.setRewardVideoLoadCallback(actionForRewardLoadSuccess, actionForRewardLoadFail);

        PolyBaseApi.initPolyAdSDK(0);
    }

    private void actionForSdkRewardDidOpen(string placeId, string msg)
    {
    }

    private void actionForSdkRewardDidClick(string placeId, string msg)
    {
    }

    private void actionForSdkRewardDidClose(string placeId, string msg)
    {
        // The reward is granted on close rather than on the given event, so the panel reacts after
        // the video is dismissed; if the given callback has not fired by close, nothing is
        // granted.
        if (haveFinishVedio) {
            ShowVedioAdComplete();
        }
       
    }

    private void actionForSdkRewardDidGiven(string placeId, string msg)
    {
        haveFinishVedio = true;


    }

    private void actionForSdkRewardDidAbandon(string placeId, string msg)
    {
    }





    private void actionForSdkBannerRemove(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkBannerRemove Callback at: " + placeId);
    }

    private void actionForSdkBannerDidClick(string placeId, string msg)
    {
    }

    private void actionForSdkBannerDidShow(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkBannerDidShow Callback at: " + placeId);
    }




    private void actionForSdkInitFinish(bool result, string msg)
    {
        Debug.Log("===> actionForSdkInitFinish Callback r: " + result + ", msg: " + msg);
    }

    private void actionForInterstitialDidShow(string placeId, string msg)
    {      
    }

    private void actionForInterstitialDidClick(string placeId, string msg)
    {
       
    }

    private void actionForInterstitialDidClose(string placeId, string msg)
    {
      
    }


    private void actionForIconAdLoadSuccess(string placeId, string msg)
    {
        Debug.Log("===> actionForIconAdLoadSuccess Callback at:" + placeId);
    }

    private void actionForIconAdLoadFail(string placeId, string msg)
    {
        Debug.Log("===> actionForIconAdLoadFail Callback at:" + placeId);
    }

    private void actionForIconAdDidShow(string placeId, string msg)
    {
        Debug.Log("===> actionForIconAdDidShow Callback at:" + placeId);
    }

    private void actionForIconAdDidClick(string placeId, string msg)
    {
        Debug.Log("===> actionForIconAdDidClick Callback at:" + placeId);
    }


    private void actionForIntsLoadFail(string placeId, string msg)
    {
     
    }

    private void actionForIntsLoadSuccess(string placeId, string msg)
    {
      
    }

    private void actionForRewardLoadFail(string placeId, string msg)
    {
    }

    private void actionForRewardLoadSuccess(string placeId, string msg)
    {
    }



    /// <summary>
    /// Returns false with no side effects when no interstitial is loaded, leaving the caller to
    /// choose a fallback.
    /// </summary>
    public bool ShowInsertAd()
    {
        if (PolyBaseApi.isInterstitialReady("interstitial"))
        {
            PolyBaseApi.showIntersitialAd("interstitial");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does not show the ad itself: when one is ready, it only opens the UI_INSERT_AD_TIP panel and
    /// reports true.
    /// </summary>
    public bool ShowInsertAdWithTip()
    {
        if (PolyBaseApi.isInterstitialReady("interstitial"))
        {
            UIManager.Instance.CreateUI(UIType.UI_INSERT_AD_TIP);
            return true;
        }
        return false;
    }


    public void CheckShowInsertOverGame()
    {
        // The counter grows even when the ad cannot be shown, so after the threshold each later
        // game end retries until an ad actually plays.
        TimesAfterLastInsert++;
        if (TimesAfterLastInsert >= playInsertAdOffTime)
        {
            if (ShowInsertAd()) {
                TalkingDataTools.Instance.TkEvent("TK_PLAY_INSERT_AD", "EndGame");
                TimesAfterLastInsert = 0;
            }
        }
    }

    // 展示一波广告
    public bool ShowVedioAd()
    {
        // When no video is ready, the player sees the UI_NO_AD_TIP panel instead and no reward
        // callbacks follow.
        if (PolyBaseApi.isRewardReady())
        {
            haveFinishVedio = false;

            PolyBaseApi.showRewardAd("video");
            return true;
        }

        UIManager.Instance.CreateUI(UIType.UI_NO_AD_TIP);
        return false;
    }


    public void ShowVedioAdComplete()
    {
        // The reward goes to the topmost UI only; an empty stack, or a panel type not listed
        // below, grants nothing and logs no event.
        UIClass curUI = UIManager.Instance.PeekUi();
        bool isSuccess = true;
        if (curUI != null)
        {
            UIType curType = curUI.type;
            switch (curType)
            {
                case UIType.UI_ROTARY:
                    {
                        RotaryPanel rotaryPanel = curUI.obj.GetComponent<RotaryPanel>();
                        rotaryPanel.FinishShowVedioAd();
                    }
                    break;
                case UIType.UI_SHOP:
                    {
                        ShopPanel shopPanel = curUI.obj.GetComponent<ShopPanel>();
                        shopPanel.ShowVedioAdComplete();
                    }
                    break;
                case UIType.UI_GIFT_PACKAGE:
                    {
                        GiftPackagePanel giftPackagePanel = curUI.obj.GetComponent<GiftPackagePanel>();
                        giftPackagePanel.ShowVedioAdComplete();
                    }
                    break;
                case UIType.UI_GAME_OVER:
                    {
                        GameOverPanel gameOver = curUI.obj.GetComponent<GameOverPanel>();
                        gameOver.ShowVedioComplete();
                    }
                    break;
                case UIType.UI_FINISH_LEVEL:
                   
                    {
                        WinPanel winPanel = curUI.obj.GetComponent<WinPanel>();
                        winPanel.ShowVedioComplete();
                    }
                    break;
                default:
                    isSuccess = false;
                    break;
            }

            if (isSuccess) {
                // The analytics event label is the enum name of the panel that received the
                // reward.
                TalkingDataTools.Instance.TkEvent("TK_PLAY_VEDIO_AD", curType.ToString());
            }
        }
      
    }

  
}
