/*
 * Asset of reward rows; GetRewardDataById returns the first row with a matching id or null, and
 * GetRewardDataList returns the stored list unsorted.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptObject/SignRewardObject")]
public class SignRewardObject : ScriptableObject
{
    public List<SignRewardData> rewardDataList;

    public SignRewardData GetRewardDataById(int id)
    {
        foreach (var item in rewardDataList)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public List<SignRewardData> GetRewardDataList()
    {
        return rewardDataList;
    }
}
