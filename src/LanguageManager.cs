/*
 * Looks up localized strings by key for the current language. Awake loads the LanguageData list
 * from ScriptObjectManager. GetLanguageByKey finds the entry for a key, picks the column that
 * matches curLanguageType, and turns each <n marker into a line break. The chosen language lives
 * in PlayerPrefs as the enum member's name, defaulting to ENGLISH, and the string constants are
 * the keys callers pass in.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;


    /// <summary>
    /// Each key must equal a LanguageData.key exactly, since the lookup uses ordinal string
    /// equality.
    /// </summary>
    public const string DAY = "day";

    public const string START_MAKE_MONNEY = "start_make_monney";

    public const string PLAY = "play";

    public const string OK = "ok";

    public const string DAILY_CHECK_IN = "daily_check_in";

    public const string GET = "get";

    public const string HAVE_NOT_ENOUGH_CASH = "have_not_enough_cash";

    public const string PRICE = "price";

    public const string CASH = "cash";

    public const string ENTER_YOUR_EMAIL = "enter_your_email";

    public const string CASH_CARD_DESCRIPTION = "cash_card_description";

    public const string SENT = "sent";

    public const string FREE = "free";

    public const string SHOP = "shop";

    public const string SKIN = "skin";

    public const string TRAIL_EFFECT = "trail_effect";

    public const string GIFT_PACKAGE = "gift_package";

    public const string SETTING = "setting";

    public const string SOUND= "sound";

    public const string VIBRATE = "vibrate";

    public const string LANGUAGE = "language";

    public const string ACHIEVE_DESC = "achieve_desc";

    public const string GO = "go";

    public const string NOT_FINISH = "not_finish";

    public const string MYSTERIOUS_REWARD = "mysterious_reward";

    public const string ACHIEVE = "achieve";

    public const string NEXT = "next";

    public const string DOUBLE_REWARD = "double_reward";

    public const string CHECK_IN = "check_in";

    public const string SKIP = "skip";

    public const string SELECT = "select";

    



    public LanguageType curLanguageType
    {
        // Parsed from PlayerPrefs on every read, so a change takes effect on the next lookup;
        // Enum.Parse throws if the stored text is not a member name.
        get { return (LanguageType)System.Enum.Parse(typeof(LanguageType), PlayerPrefs.GetString(CUR_LANGUAGE_TYPE, "ENGLISH")); }
        set { PlayerPrefs.SetString(CUR_LANGUAGE_TYPE, value.ToString()); }

    }

    private const string CUR_LANGUAGE_TYPE = "CUR_LANGUAGE_TYPE";

    public System.Collections.Generic.List<LanguageData> curLanguageData;


    private void Awake()
    {
        Instance = this;
        // Requires ScriptObjectManager to hold a LanguageObject under this name before this Awake
        // runs.
        LanguageObject languageObject = ScriptObjectManager.Instance.GetScriptObjectByName("LanguageObject") as LanguageObject;
        curLanguageData = languageObject.GetCurLanguageList();
    }

  


    public string GetLanguageByKey(string _key)
    {
        LanguageData languageData = GetLanguageDataByKey(_key);

        string text;
        // A missing key yields a fixed placeholder text instead of null, so callers can assign the
        // result directly.
        if (languageData == null)
        {
            text = "不存在的多语言key";
        }
        else
        {
            switch (curLanguageType)
            {
                case LanguageType.ENGLISH:
                    text = languageData.English;
                    break;
                case LanguageType.TRADITIONCN:
                    text = languageData.TraiditionCn;
                    break;
                case LanguageType.JAPAN:
                    text = languageData.Japan;
                    break;
                case LanguageType.KOREA:
                    text = languageData.Korea;
                    break;
                case LanguageType.THAI:
                    text = languageData.Thai;
                    break;
                case LanguageType.VIETNAMESE:
                    text = languageData.Vietnamese;
                    break;
                case LanguageType.FRENCH:
                    text = languageData.French;
                    break;
                case LanguageType.PORTUGUESE:
                    text = languageData.Portuguese;
                    break;
                // Any language value not listed in this switch also yields a placeholder text.
                default:
                    text = "不存在的语言类型";
                    break;
            }
        }

        // For example, the stored text Line1<nLine2 comes back as two lines.
        return text.Replace("<n","\n");
    }


    /// <summary>
    /// Linear scan over all entries; the first match wins, and null means the key is absent.
    /// </summary>
    public LanguageData GetLanguageDataByKey(string _key)
    {
        for (int i = 0; i < curLanguageData.Count; i++)
        {
            if (curLanguageData[i].key == _key)
            {
                return curLanguageData[i];
            }
        }

        return null;
    }


    /// <summary>
    /// Only persists the choice; text already on screen stays until it is fetched again.
    /// </summary>
    public void SetCurLanguage(LanguageType languageType)
    {
        curLanguageType = languageType;
    }
}
