/*
 * Fills one leaderboard row from a rank entry and its position. Ranks 1 to 3 switch on a dedicated
 * child named "rankNum" plus the rank. Lower ranks show the generic number badge with the number
 * as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUIItem : MonoBehaviour {
	private GameObject normalRankNum;
	private Text normalRankText;
	private Text idText;
	private Text dollarText;
    

	void Awake () {
		InitComponent ();
	}

	public void InitComponent () {

		normalRankNum=transform.Find("normalRnakNum").gameObject;
		normalRankText=normalRankNum.transform.Find("rankNum").GetComponent<Text>();
		idText=transform.Find("IDText").GetComponent<Text>();
		dollarText=transform.Find("dollarNum").GetComponent<Text>();
	}

	public void InitUI (RankList rankData, int rankNum) {
		// A rank of zero or less returns early, which leaves the row with no badge, name or score.
		if(rankNum<=0)
		{
			return;
		}
		if(rankNum<=3)
		{
			transform.Find("rankNum"+rankNum).gameObject.SetActive(true);
		}
		else
		{
			normalRankNum.SetActive(true);
			normalRankText.text=rankNum.ToString();
		}
		idText.text = rankData._name;
		dollarText.text = ": "+ rankData.score;
	}

}
