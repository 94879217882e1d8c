/*
 * Asset holding rank entries; GetRankList sorts them in place by descending score, e.g. 10, 30, 20
 * becomes 30, 20, 10.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptObject/RankListObject")]
public class RankListObject : ScriptableObject
{
    public List<RankList> rankList;

    public List<RankList> GetRankList()
    {
        rankList.Sort((RankList x, RankList y) =>
        {
            return y.score - x.score;
        });
        return rankList;
    }
}
