/*
 * Builds a leaderboard list inside a scroll view from a stored rank list, and merges the local
 * player in at their place by dollar score. Awake finds the close button and scroll content and
 * takes a snapshot of the player's name and dollars. Start then loads the rank list and creates
 * one item row per slot. The close button pops this UI and fires the main-effect event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : MonoBehaviour {
    private GameObject closeButton;
    private Transform rankUIRoot;
    private List<RankList> rankDataList;
    private RankList playerData;

    void Awake () {
        InitComponent ();
    }

    void Start () {
        InitRankListData ();
        InitUi ();
    }

    private void InitComponent () {
        closeButton = transform.Find ("CloseButton").gameObject;
        UIEventListener.Get (closeButton).onClick = CloseThis;

        rankUIRoot = transform.Find ("Scroll View/Viewport/Content");

        // The player entry is built once in Awake, so dollar changes made while the panel is open
        // are not shown.
        playerData = new RankList ();
        playerData._name = UserDataManager.Instance.UserName;
        playerData.score = UserDataManager.Instance.Dollar;
    }

    private void InitRankListData () {
        RankListObject rankListObject =
            ScriptObjectManager.Instance.GetScriptObjectByName ("RankListObject") as RankListObject;
        rankDataList = rankListObject.GetRankList ();
    }

    public void InitUi () {
        int rankCount = rankDataList.Count;
        int rankDataIndex = 0;
        // The last entry is taken as the lowest score, so the list is expected in descending order
        // and must not be empty. The player is ranked only if their score at least equals that
        // last entry.
        bool isPlayerInRank= playerData.score >= rankDataList [rankCount - 1].score;
        bool isHaveAddPlayerRank=false;
        // Example: scores 900, 700, 500 and player 600. Rows 1 and 2 show 900 and 700. At i=2,
        // 600>=500 places the player third. Exactly rankCount rows are made, so 500 is pushed off
        // the list.
        for (int i = 0; i < rankCount; i++) {
            bool isAddPlayerRank = false;
            if (isPlayerInRank&&!isHaveAddPlayerRank) {
                // The >= puts the player above an entry with an equal score. isHaveAddPlayerRank
                // makes sure the player is placed only once.
                if(playerData.score >= rankDataList [rankDataIndex].score)
                {
                    InstantiateRankUi(playerData, i + 1);
                    isAddPlayerRank=true;
                    isHaveAddPlayerRank=true;
                }
            }
            
            if (!isAddPlayerRank) {
                InstantiateRankUi (rankDataList [rankDataIndex], i + 1);
                // The index moves only when a list entry is shown, so the entry the player
                // displaced is shown on the next row.
                rankDataIndex++;
            }
            }
           }

    private void InstantiateRankUi (RankList rankData, int rankNum) {

        // Each row loads the prefab by path and makes a new instance under the scroll content, so
        // rows stack in the order they are made.
        GameObject rankUiObj=Util.GetObjectByPath("Prefabs/RankUiItem");
        RankUIItem rankUIItem=GameObject.Instantiate(rankUiObj,rankUIRoot).GetComponent<RankUIItem>();
        rankUIItem.InitUI(rankData,rankNum);
        

    }

    public void CloseThis (GameObject obj) {
        UIManager.Instance.PopUi ();
        EventDispatcher.Instance.InvokeEvent (EventNameList.EV_SHOW_MAIN_EFFECT);
    }

}
