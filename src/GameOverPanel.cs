/*
 * Game-over screen with buttons for home, retry, shop, rating and an ad-gated level skip. All
 * handlers are bound in Awake; the skip is split in two, with OnClickJumpLevel starting a video ad
 * and ShowVedioComplete carrying out the skip.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour {

    private GameObject homeButton;

    private GameObject skipButton;

    private Text skipButtonText;

    private GameObject evaluateButton;

    private GameObject againButton;

    private GameObject shopButton;

	// Use this for initialization
	void Awake () {
        InitComponent();
    }

    void Start() {
        
    }
	
	// Update is called once per frame
	void Update () {
	}

    void InitComponent()
    {
        homeButton = transform.Find("homeButton").gameObject;
        UIEventListener.Get(homeButton).onClick = OnClickHomeButton;
        skipButton = transform.Find("Contains/skipButton").gameObject;
        UIEventListener.Get(skipButton).onClick = OnClickJumpLevel;
        skipButtonText = skipButton.transform.Find("Text").GetComponent<Text>();
        skipButtonText.text = LanguageManager.Instance.GetLanguageByKey("skip");
        // The skip button shows only when LevelManager.IsFailOverTime() returns true at the moment
        // this panel wakes.
        skipButton.SetActive(LevelManager.Instance.IsFailOverTime());
        evaluateButton = transform.Find("Contains/evaluateButton").gameObject;
        UIEventListener.Get(evaluateButton).onClick = OnClickEvaluate;
        againButton = transform.Find("Contains/againButton").gameObject;
        UIEventListener.Get(againButton).onClick = OnClickResetButton;
        shopButton = transform.Find("Contains/shopButton").gameObject;
        UIEventListener.Get(shopButton).onClick = OnClickShopButton;
    }

    void OnClickHomeButton(GameObject obj)
    {
        // Levels are torn down and the UI stack emptied before the main UI is created, so PopAll
        // cannot remove the new main screen.
        LevelManager.Instance.DestroyAllLevels();
        UIManager.Instance.PopAll();
        UIManager.Instance.CreateUI(UIType.UI_MAIN);
    }

    public void OnClickResetButton(GameObject obj)
    {
        LevelManager.Instance.CreateLevel();
        UIManager.Instance.PopAll();
        // Counts this retry in the achievement stats.
        AchievementManager.Instance.StartAgainTime += 1;
    }

    public void OnClickShopButton(GameObject obj)
    {
        UIManager.Instance.CreateUI(UIType.UI_SHOP);
    }

    public void OnClickJumpLevel(GameObject obj)
    {
        AdsManager.Instance.ShowVedioAd();
    }

    /// <summary>
    /// Second half of the skip: the current level is closed with FinishLevel(false) before a new
    /// one is created, and then the game-over UI is cleared.
    /// </summary>
    public void ShowVedioComplete()
    {
        skipButton.SetActive(false);
        LevelManager.Instance.FinishLevel(false);
        LevelManager.Instance.CreateLevel();
        UIManager.Instance.PopAll();
    }

    public void OnClickEvaluate(GameObject obj)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenledor.cashballwinner");
    }
}
