/*
 * Shows this tip for delayAdTime seconds, then an interstitial ad, then pops itself one second
 * later; both delays use Invoke with method names as strings, so renaming either method breaks the
 * chain.
 */
using UnityEngine;

public class InterstitialTipPanel : MonoBehaviour {

    public float delayAdTime = 2f;
    // Use this for initialization
    void Start () {
        Invoke("ShowInterstitialAd", delayAdTime);
    }
	
    /// <summary>
    /// 开启插屏广告
    /// </summary>
    public void ShowInterstitialAd()
    {
        AdsManager.Instance.ShowInsertAd();
        Invoke("CloseThis",1f);
    }

    public void CloseThis()
    {
        UIManager.Instance.PopUi();
    }
}
