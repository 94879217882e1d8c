/*
 * Decides whether each configured achievement is reached and remembers reward claims, with both
 * kept in PlayerPrefs. Awake publishes the instance and loads the achievement list plus the skin
 * and trail data objects from ScriptObjectManager. IsAchieveFinish finds an entry by id and
 * returns its stored finished flag if one exists. Otherwise it tests the entry's condition against
 * counters kept in PlayerPrefs, level progress from LevelManager, or skin and trail unlock state,
 * and stores the flag once the test passes. Claiming a reward is a separate flag, written by
 * SetAchieveReceive and read by IsAchieveReceive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and null until then; callers elsewhere reach the manager only through this
    /// field.
    /// </summary>
    public static AchievementManager Instance;

    public List<AchievementData> curAchieveDataList = null;

    /// <summary>
    /// Values of AchievementData.achieveType tested in IsAchieveFinish; an entry whose type matches
    /// none of them is never reported finished.
    /// </summary>
    public const int LEVEL_UNLOCK = 1;
    public const int FIRST_ROTARY_UNLOCK = 2;
    public const int TOTAL_GET_CASH_UNLOCK = 3;
    public const int SKIN_NUM_UNLOCK = 4;
    public const int HAVE_ALL_SKIN_EFFECT_UNLOCK = 5;
    public const int START_AGAIN_TIME = 6;
    public const int ROTARY_TIMES = 7;

    /// <summary>
    /// Key prefixes; the per-achievement flags append the id directly, so id 3 uses the key
    /// LOCAL_ACHIEVE_HAVE_FINISH3.
    /// </summary>
    public const string LOCAL_ACHIEVE_HAVE_FINISH = "LOCAL_ACHIEVE_HAVE_FINISH";
    public const string LOCAL_ACHIEVE_HAVE_RECEIVE = "LOCAL_ACHIEVE_HAVE_RECEIVE";
    public const string LOCAL_HAVE_USE_ROTARY = "LOCAL_HAVE_USE_ROTARY";
    public const string LOCAL_TOTAL_GET_CASH_NUM = "LOCAL_TOTAL_GET_CASH_NUM";
    public const string LOCAL_START_AGAIN_TIME = "LOCAL_START_AGAIN_TIME";
    public const string LOCAL_ROTARY_TIME = "LOCAL_ROTARY_TIME";

    SkinDataObject skinDataObject;
    TrailDataObject trailDataObject;

    public int CurFinishLevelNum
    {
        get {
            return LevelManager.Instance.TotalFinishLevel;
        }
    }

    /// <summary>
    /// PlayerPrefs holds no booleans, so the flag is stored as 1 or 0, and a missing key reads as
    /// false.
    /// </summary>
    public bool HaveUseRotary
    {
        get {
            return PlayerPrefs.GetInt(LOCAL_HAVE_USE_ROTARY, 0) == 1;
        }
        set {
            int num = value ? 1 : 0;
            PlayerPrefs.SetInt(LOCAL_HAVE_USE_ROTARY, num);
        }
    }

    /// <summary>
    /// Running totals are read and written straight through PlayerPrefs; other code raises them,
    /// and a missing key counts as 0.
    /// </summary>
    public int TotalGetCashNum
    {
        get {
            return PlayerPrefs.GetInt(LOCAL_TOTAL_GET_CASH_NUM, 0);
        }
        set {
            PlayerPrefs.SetInt(LOCAL_TOTAL_GET_CASH_NUM, value);
        }
    }

    public int StartAgainTime
    {
        get {
            return PlayerPrefs.GetInt(LOCAL_START_AGAIN_TIME, 0);
        }
        set {
            PlayerPrefs.SetInt(LOCAL_START_AGAIN_TIME, value);
        }
    }

    public int TotalRotaryTime
    {
        get {
            return PlayerPrefs.GetInt(LOCAL_ROTARY_TIME, 0);
        }
        set {
            PlayerPrefs.SetInt(LOCAL_ROTARY_TIME, value);
        }
    }


    void Awake()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
        // Needs ScriptObjectManager to hold objects under these exact names; the as casts give
        // null if an object has another type.
        AchievementObject achieveObj = ScriptObjectManager.Instance.GetScriptObjectByName("AchievementObject") as AchievementObject;
        curAchieveDataList = achieveObj.GetCurAchieveData();

        skinDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject") as SkinDataObject;
        trailDataObject = ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject") as TrailDataObject;

    }



    /// <summary>
    /// Linear scan of the loaded list; the first entry with a matching id wins, and null means no
    /// such id.
    /// </summary>
    public AchievementData GetAchieveDataById(int id)
    {
        for (int i = 0; i < curAchieveDataList.Count; i++)
        {
            if (curAchieveDataList[i].id == id)
            {
                return curAchieveDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Finished state only latches upward: once the flag is saved, a later drop in a counter cannot
    /// make this return false. Unknown ids give false without touching PlayerPrefs.
    /// </summary>
    public bool IsAchieveFinish(int id)
    {
        AchievementData achieveData = GetAchieveDataById(id);
        if (achieveData == null)
        {
            return false;
        }
        else
        {
            // 如果已经达成过，就返回true
            bool isHaveFinished = PlayerPrefs.GetInt(LOCAL_ACHIEVE_HAVE_FINISH + id, 0) == 1;
            if (isHaveFinished)
            {
                return isHaveFinished;
            }
            bool isAchieveFinish = false;
            // Each case compares one live value with needNum; for example, a LEVEL_UNLOCK entry
            // with needNum 10 becomes finished once CurFinishLevelNum reaches 10, and 12 passes as
            // well.
            switch (achieveData.achieveType)
            {
                case LEVEL_UNLOCK:
                    {
                        int curLv = CurFinishLevelNum;
                        if (curLv >= achieveData.needNum)
                        {
                            isAchieveFinish = true;
                        }
                    }
                    
                    break;
                case FIRST_ROTARY_UNLOCK:
                    if (HaveUseRotary)
                    {
                        isAchieveFinish = true;
                    }
                    break;
                case ROTARY_TIMES:
                    {
                        int times = TotalRotaryTime;
                        if (times >= achieveData.needNum)
                        {
                            isAchieveFinish = true;
                        }
                    }
                    break;
                case TOTAL_GET_CASH_UNLOCK:
                    int cash = TotalGetCashNum;
                    if (cash >= achieveData.needNum)
                    {
                        isAchieveFinish = true;
                    }
                    break;
                case SKIN_NUM_UNLOCK:
                    {
                        int curSkinNum = skinDataObject.GetUnlockSkinNum();
                        if (curSkinNum >= achieveData.needNum)
                        {
                            isAchieveFinish = true;
                        }

                    }
                    break;
                // This case ignores needNum and needs every skin and every trail unlocked.
                case HAVE_ALL_SKIN_EFFECT_UNLOCK:
                    if (skinDataObject.HaveUnlockAllSkin() && trailDataObject.HaveUnlockAllTrail())
                    {
                        isAchieveFinish = true;
                    }
                    break;
                case START_AGAIN_TIME:
                    {
                        int startAgainTime = StartAgainTime;
                        if (startAgainTime >= achieveData.needNum)
                        {
                            isAchieveFinish = true;
                        }
                    }
                    break;
                default:
                    break;
            }

            // Only success is saved, so a false result is recomputed on every call.
            if (isAchieveFinish)
            {
                PlayerPrefs.SetInt(LOCAL_ACHIEVE_HAVE_FINISH + id, 1);
            }
            return isAchieveFinish;
        }
    }

    /// <summary>
    /// The claim flag is independent of the finished flag; neither this method nor
    /// SetAchieveReceive checks that the achievement is finished.
    /// </summary>
    public bool IsAchieveReceive(int id)
    {
        return PlayerPrefs.GetInt(LOCAL_ACHIEVE_HAVE_RECEIVE + id, 0) == 1;
    }

    public void SetAchieveReceive(int id)
    {
        PlayerPrefs.SetInt(LOCAL_ACHIEVE_HAVE_RECEIVE + id, 1);
    }
}
