using UnityEngine;
using System;

[Serializable]
public class AchievementData
{
    public int id;
    public int achieveType;
    public int needNum;
    public int rewardId;
    public int rewardNum;
    public bool isBigReward;
    /// <summary>
    /// Ascending sort key used by GetCurAchieveData.
    /// </summary>
    public int sortIndex;
}
