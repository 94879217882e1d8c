/*
 * Skin catalog asset whose entries come from the inspector, while unlock flags and the selected id
 * live in PlayerPrefs; lookups scan skinList and return null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu(menuName = "ScriptObject/SkinDataObject")]
public class SkinDataObject : ScriptableObject
{
    public List<SkinData> skinList;

    private const string IS_SKIN_UNLOCKED = "IS_SKIN_UNLOCKED";
    private const string CUR_SELECTED_SKIN = "CUR_SELECTED_SKIN";

    public SkinData GetSkinDataById(int skinId)
    {
        foreach (var item in skinList)
        {
            if (item.id == skinId)
            {
                return item;
            }
        }
        return null;
    }

    public int GetCurSelectSkinId()
    {
        // Defaults to skin 1, the skin GetSkinDataList marks unlocked on each call;
        // GetCurSelectSkin returns null if the stored id is not in skinList.
        return PlayerPrefs.GetInt(CUR_SELECTED_SKIN, 1);
    }

    public SkinData GetCurSelectSkin()
    {
        int skinId = GetCurSelectSkinId();
        return GetSkinDataById(skinId);
    }

    public void SelectSkin(int id)
    {
        // Stores any id without checking that it is unlocked or listed.
        PlayerPrefs.SetInt(CUR_SELECTED_SKIN, id);
    }

    public List<SkinData> GetSkinDataList()
    {
        SetSkinUnlockSta(1, true);
        skinList.Sort((SkinData x, SkinData y) =>
        {
            return x.sortIndex - y.sortIndex;
        });
        return skinList;
    }

    public bool IsSkinUnlocked(int id)
    {
        // One key per skin, formed by appending the id, e.g. skin 3 uses "IS_SKIN_UNLOCKED3"; a
        // missing key means locked.
        int val = PlayerPrefs.GetInt(IS_SKIN_UNLOCKED + id, 0);
        return val == 1;
    }

    public void SetSkinUnlockSta(int id, bool isUnlock)
    {
        int val = isUnlock ? 1 : 0;
        PlayerPrefs.SetInt(IS_SKIN_UNLOCKED + id, val);
    }

    public int GetUnlockSkinNum()
    {
        int num = 0;
        foreach (var item in skinList)
        {
            // Only listed skins count; flags stored for other ids are ignored.
            if (IsSkinUnlocked(item.id))
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// 是否已经解锁所有skin，用于判断成就
    /// </summary>
    /// <returns></returns>
    public bool HaveUnlockAllSkin()
    {
        // An empty skinList counts as all unlocked.
        foreach (var item in skinList)
        {
            if (!IsSkinUnlocked(item.id))
            {
                return false;
            }
        }
        return true;
    }
}
