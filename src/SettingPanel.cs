/*
 * Settings popup with sound and vibration toggles and a set of language buttons. Each toggle is a
 * pair of buttons, only one of which is visible, matching the stored user setting; clicking the
 * visible one flips the setting and swaps the pair. Language buttons are matched to LanguageType
 * values by their GameObject names. The current one is shown with a yellow sprite, and a change
 * refreshes this panel's text and tells the main UI to refresh. Awake must run InitComponent
 * before Start, which relies on allContain.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour {
	private  Text titleText;
	private Text voiceText;
	private Text vibrateText;
	private Text languageText;
	private Transform allContain;
	private GameObject openVoiceButton;
	private GameObject closeVoiceButton;
	private GameObject openVibrateButton;
	private GameObject closeVibrateButton;
	private GameObject closeButton;
	private  Image lastLanguageImage;
	

	void Awake () {
		InitComponent ();
	}

	void Start () {
		InitLanguageClick();
		RefreshLanguageText();

	}
	void Update()
	{

	}

	

	public void InitComponent () {
		titleText=transform.Find("title").GetComponent<Text>();
		allContain = transform.Find("AllContain");
		voiceText = allContain.Find("Voice/Text").GetComponent<Text>();
		vibrateText = allContain.Find("Vibrate/Text").GetComponent<Text>();
		languageText = allContain.Find("languageText").GetComponent<Text>();

		openVoiceButton = allContain.Find("Voice/openVoice").gameObject;
		// Only one button of each pair is active. The "open" one shows while the setting is on,
		// and the "close" one while it is off.
		openVoiceButton.SetActive(!UserDataManager.Instance.IsCloseVoice);
		UIEventListener.Get (openVoiceButton).onClick = OnClickVoiceButton;

		closeVoiceButton = allContain.Find("Voice/closeVoice").gameObject;
		closeVoiceButton.SetActive(UserDataManager.Instance.IsCloseVoice);
		UIEventListener.Get (closeVoiceButton).onClick = OnClickVoiceButton;

		openVibrateButton = allContain.Find("Vibrate/openVibrate").gameObject;
		openVibrateButton.SetActive(!UserDataManager.Instance.IsCloseShake);
		UIEventListener.Get(openVibrateButton).onClick=OnClickVibrate;

		closeVibrateButton = allContain.Find("Vibrate/closeVibrate").gameObject;
		closeVibrateButton.SetActive(UserDataManager.Instance.IsCloseShake);
		UIEventListener.Get(closeVibrateButton).onClick=OnClickVibrate;


		closeButton=transform.Find("closeButton").gameObject;
		UIEventListener.Get(closeButton).onClick=CloseThis;

		
	}
	public void OnClickVoiceButton(GameObject obj)
	{
		// The clicked button's name decides the action: clicking "openVoice" turns sound off, and
		// any other name turns it on.
		if(obj.name=="openVoice")
		{
			UserDataManager.Instance.IsCloseVoice = true;
			openVoiceButton.SetActive(false);
			closeVoiceButton.SetActive(true);
		}
		else
		{
			UserDataManager.Instance.IsCloseVoice = false;
			openVoiceButton.SetActive(true);
			closeVoiceButton.SetActive(false);
		}
		
	}
	private void OnClickVibrate(GameObject obj)
	{
		// Works like the voice toggle: clicking "openVibrate" turns vibration off, and any other
		// button turns it on.
		if(obj.name=="openVibrate")
		{
			UserDataManager.Instance.IsCloseShake = true;
			openVibrateButton.SetActive(false);
			closeVibrateButton.SetActive(true);
		}
		else
		{
			UserDataManager.Instance.IsCloseShake = false;
			openVibrateButton.SetActive(true);
			closeVibrateButton.SetActive(false);
		}
		

	}
	
	public void CloseThis(GameObject obj)
	{
		// The main-effect event is fired before this UI is popped.
		EventDispatcher.Instance.InvokeEvent(EventNameList.EV_SHOW_MAIN_EFFECT);
		UIManager.Instance.PopUi();
	}

	public void OnClickLanguage(GameObject obj)
	{
		// Enum.Parse throws if the button name is not a LanguageType member, so each language
		// button must be named exactly after one.
		LanguageType type = (LanguageType) System.Enum.Parse (typeof (LanguageType),obj.name);
		if(type==LanguageManager.Instance.curLanguageType)
		{
			return;
		}
		LanguageManager.Instance.SetCurLanguage(type);

		Image newLanguageImage=obj.GetComponent<Image>();

		newLanguageImage.sprite=AtlasManager.Instance.GetSpriteByName("UICommon","yellowButton");
		// lastLanguageImage must already hold the highlighted button from InitLanguageClick. Only
		// a button matching the current language sets it there.
		lastLanguageImage.sprite=AtlasManager.Instance.GetSpriteByName("UICommon","greenButton");
		lastLanguageImage=newLanguageImage;
		RefreshLanguageText();
		// This panel's text is refreshed first; the event then asks the main UI to refresh its
		// text in the new language.
		EventDispatcher.Instance.InvokeEvent(EventNameList.EV_REFRESH_MAIN_LANGUAGE_TEXT);
	}

	public void InitLanguageClick()
	{
		var languageButtons=allContain.Find("languageButtons");
		// GetComponentsInChildren without arguments skips inactive buttons, so hidden language
		// buttons get no handler and no highlight.
		foreach (var btn in languageButtons.GetComponentsInChildren<Button>()) {
			UIEventListener.Get(btn.gameObject).onClick=OnClickLanguage;
			LanguageType type = (LanguageType) System.Enum.Parse (typeof (LanguageType),btn.name);
			if(type==LanguageManager.Instance.curLanguageType)
			{
				Image curLanguageImage=btn.GetComponent<Image>();
				curLanguageImage.sprite=AtlasManager.Instance.GetSpriteByName("UICommon","yellowButton");
				lastLanguageImage=curLanguageImage;

			}
		}
	}
	public void RefreshLanguageText()
	{
		titleText.text = LanguageManager.Instance.GetLanguageByKey("setting");
		voiceText.text = LanguageManager.Instance.GetLanguageByKey("sound");
		vibrateText.text = LanguageManager.Instance.GetLanguageByKey("vibrate");
		languageText.text = LanguageManager.Instance.GetLanguageByKey("language");
	}
}
