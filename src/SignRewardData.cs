/*
 * Serializable reward row: an id with a reward id and amount.
 */
using UnityEngine;
using System;

[Serializable]
public class SignRewardData
{
    public int id;
    public int rewardId;
    public int rewardNum;
}
