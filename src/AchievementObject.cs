/*
 * Asset holding achievement rows; GetCurAchieveData sorts that list in place by ascending
 * sortIndex and returns the same list object, so the asset's stored order changes too.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu(menuName = "ScriptObject/AchievementObject")]
public class AchievementObject : ScriptableObject
{
    public List<AchievementData> achievementDataList;

    public List<AchievementData> GetCurAchieveData()
    {
        achievementDataList.Sort((AchievementData x, AchievementData y) =>
        {
            return x.sortIndex - y.sortIndex;
        });
        return achievementDataList;
    }
}
