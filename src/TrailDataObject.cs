/*
 * Trail catalog asset that mirrors the skin one: entries come from the inspector, while per-trail
 * unlock flags and the selected id are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu(menuName = "ScriptObject/TrailDataObject")]
public class TrailDataObject : ScriptableObject
{
    public List<TrailData> trailList;

    private const string IS_TRAIL_UNLOCKED = "IS_TRAIL_UNLOCKED";
    private const string CUR_SELECTED_TRAIL = "CUR_SELECTED_TRAIL";

    public TrailData GetTrailDataById(int trailId)
    {
        // Linear scan that returns the first trail with a matching id or null, which also makes
        // GetCurSelectTrail null for an unlisted stored id.
        foreach (var item in trailList)
        {
            if (item.id == trailId)
            {
                return item;
            }
        }
        return null;
    }

    public int GetCurSelectTrailId()
    {
        // Defaults to trail 0, the trail that GetTrailDataList always marks unlocked.
        return PlayerPrefs.GetInt(CUR_SELECTED_TRAIL, 0);
    }

    public TrailData GetCurSelectTrail()
    {
        int trailId = GetCurSelectTrailId();
        return GetTrailDataById(trailId);
    }

    public void SelectTrail(int id)
    {
        // Stores any id without checking that it is unlocked or listed.
        PlayerPrefs.SetInt(CUR_SELECTED_TRAIL, id);
    }

    public List<TrailData> GetTrailDataList()
    {
        // Fetching the list always unlocks trail 0, so the default trail never appears locked.
        SetTrailUnlockSta(0, true);
        // Sorts the stored list in place, so callers and the asset share the same reordered list.
        trailList.Sort((TrailData x, TrailData y) =>
        {
            return x.sortIndex - y.sortIndex;
        });
        return trailList;
    }

    public bool IsTrailUnlocked(int id)
    {
        // Key is the prefix plus the id, e.g. trail 2 reads "IS_TRAIL_UNLOCKED2"; a missing key
        // means locked.
        int val = PlayerPrefs.GetInt(IS_TRAIL_UNLOCKED + id, 0);
        return val == 1;
    }

    public void SetTrailUnlockSta(int id, bool isUnlock)
    {
        int val = isUnlock ? 1 : 0;
        PlayerPrefs.SetInt(IS_TRAIL_UNLOCKED + id, val);
    }

    /// <summary>
    /// 是否已经解锁所有trail，用于判断成就
    /// </summary>
    /// <returns></returns>
    public bool HaveUnlockAllTrail()
    {
        // An empty trailList counts as all unlocked.
        foreach (var item in trailList)
        {
            if (!IsTrailUnlocked(item.id))
            {
                return false;
            }
        }
        return true;
    }
}
