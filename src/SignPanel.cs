/*
 * Shows the daily check-in window. Awake loads the sign-in reward list and wires the close button
 * and the title. Start hands each reward entry to a matching SignUiItem child. Closing pops the
 * window and raises EV_SHOW_MAIN_EFFECT.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SignPanel : MonoBehaviour
{
    private AllTypeObject allObjectData;
    private SignRewardObject signRewardObject;
    private List<SignRewardData> signRewardDataList;
    private GameObject rewardUIRoot;
    private GameObject closeButton;
    private Text titleText;

    private void Awake()
    {
        InitComponent();
    }

    // Use this for initialization
    void Start()
    {
        InitRewardUi();
    }

    private void InitComponent()
    {
        allObjectData = ScriptObjectManager.Instance.GetScriptObjectByName("AllTypeObject") as AllTypeObject;
        signRewardObject = ScriptObjectManager.Instance.GetScriptObjectByName("SignRewardObject") as SignRewardObject;
        signRewardDataList = signRewardObject.GetRewardDataList();
        rewardUIRoot = transform.Find("Bg/rewardRoot").gameObject;
        closeButton = transform.Find("Bg/closeButton").gameObject;
        UIEventListener.Get(closeButton).onClick = CloseThis;
        titleText = transform.Find("Bg/title").GetComponent<Text>();
        titleText.text = LanguageManager.Instance.GetLanguageByKey("daily_check_in");
    }

    private void InitRewardUi()
    {
        for (int i = 0; i < signRewardDataList.Count; i++)
        {
            // Rows are found by a 1-based name, so entry 0 fills rewardItem1 and entry 6 fills
            // rewardItem7. The list must not be longer than the number of such children, or Find
            // returns null and this line throws.
            SignUiItem signUiItem = rewardUIRoot.transform.Find("rewardItem" + (i + 1)).GetComponent<SignUiItem>();
            signUiItem.RefreshUi(signRewardDataList[i]);
        }
    }

    public void CloseThis(GameObject obj)
    {
        UIManager.Instance.PopUi();
        EventDispatcher.Instance.InvokeEvent(EventNameList.EV_SHOW_MAIN_EFFECT, null);

    }
}
