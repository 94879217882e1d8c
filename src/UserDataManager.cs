/*
 * Lazily created singleton over PlayerPrefs for the two balances, the user name, and the voice and
 * shake switches; each flag is stored as 1 or 0. ChangeExchangeNote and ChangeDollar clamp their
 * results at zero, and two setters notify other managers.
 */
using System.Text;
using UnityEngine;


public class UserDataManager
{
    private const string EXCHANGE_NOTE = "EXCHANGE_NOTE";
    private const string DOLLAR_KEY = "DOLLAR_KEY";
    private const string USER_NAME_KEY = "USER_NAME_KEY";


    private const string IS_CLOSE_VOICE = "IS_CLOSE_VOICE";
    private const string IS_CLOSE_SHAKE = "IS_CLOSE_SHAKE";
    private static UserDataManager _instance;
    public const string appUrl = "https://play.google.com/store/apps/details?id=com.zenledor.cashballwinner";
    public static UserDataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UserDataManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 兑换抵用券数量
    /// </summary>
    public int ExchangeNote
    {
        get
        {
            return PlayerPrefs.GetInt(EXCHANGE_NOTE, 0);
        }
        set
        {
            PlayerPrefs.SetInt(EXCHANGE_NOTE, value);
        }
    }

    public int Dollar
    {
        get
        {
            return PlayerPrefs.GetInt(DOLLAR_KEY, 0);
        }
        set
        {
            PlayerPrefs.SetInt(DOLLAR_KEY, value);
        }
    }

    public string UserName
    {
        get
        {
            return PlayerPrefs.GetString(USER_NAME_KEY, string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(USER_NAME_KEY, value);
            // Also forwards the new name through SetTkName on every assignment.
            TalkingDataTools.Instance.SetTkName(value);
        }
    }

    /// <summary>
    /// 是否关闭声音
    /// </summary>
    public bool IsCloseVoice
    {
        get
        {
            return PlayerPrefs.GetInt(IS_CLOSE_VOICE, 0) == 1;
        }
        set
        {
            int val = value ? 1 : 0;
            PlayerPrefs.SetInt(IS_CLOSE_VOICE, val);
            // Runs only after the flag is stored, so anything RefreshAudioSources reads from
            // IsCloseVoice already sees the new value.
            AudioManager.Instance.RefreshAudioSources();
        }
    }

    /// <summary>
    /// 是否关闭震动
    /// </summary>
    public bool IsCloseShake
    {
        get
        {
            return PlayerPrefs.GetInt(IS_CLOSE_SHAKE, 0) == 1;
        }
        set
        {
            int val = value ? 1 : 0;
            // Unlike IsCloseVoice, this setter notifies nothing.
            PlayerPrefs.SetInt(IS_CLOSE_SHAKE, val);
        }
    }

    public void ChangeExchangeNote(int changeNum)
    {
        int curNum = ExchangeNote;
        int resultNum = curNum + changeNum;
        // Floors at zero: 3 notes minus 5 stores 0.
        ExchangeNote = resultNum >= 0 ? resultNum : 0;
    }

    public void ChangeDollar(int changeNum)
    {
        int curNum = Dollar;
        int resultNum = curNum + changeNum;
        // Same floor, e.g. 30 minus 50 stores 0.
        Dollar = resultNum >= 0 ? resultNum : 0;
        // Only gains are added to the achievement total; spending leaves it unchanged.
        if (changeNum > 0)
        {
            AchievementManager.Instance.TotalGetCashNum += changeNum;
        }
    }
}
