using UnityEngine;

/// <summary>
/// Class For 调用原生android TD库类
/// </summary>
public class TalkingDataTools
{

    #region 参数类型String

    /// <summary>
    /// 插屏广告播出数量
    /// </summary>
    public const string TK_PLAY_INSERT_AD = "TK_PLAY_INSERT_AD";

    /// <summary>
    /// 视频广告播出数量
    /// </summary>
    public const string TK_PLAY_VEDIO_AD = "TK_PLAY_VEDIO_AD";

    /// <summary>
    /// 开始游戏
    /// </summary>
    public const string TK_PLAY_GAME = "TK_PLAY_GAME";

    /// <summary>
    /// 通关游戏
    /// </summary>
    public const string TK_WIN_GAME = "TK_WIN_GAME";

    /// <summary>
    /// 双倍奖励领取人数
    /// </summary>
    public const string TK_EFFECT_CLICK_DOUBLE_REWARD = "TK_EFFECT_CLICK_DOUBLE_REWARD";

    /// <summary>
    /// 转盘次数
    /// </summary>
    public const string TK_PLAY_ROTARY = "TK_PLAY_ROTARY";

    //购买皮肤数量
    public const string TK_BUY_SKIN = "TK_BUY_SKIN";

    //购买轨迹数量
    public const string TK_BUY_TRAIL = "TK_BUY_TRAIL";

    /// <summary>
    /// ATM取美金
    /// </summary>
    public const string TK_ATM_CASH = "TK_ATM_CASH";

    /// <summary>
    /// ATM取钻石
    /// </summary>
    public const string TK_ATM_DIAMOND = "TK_ATM_DIAMOND";

    /// <summary>
    /// 元宝换现金
    /// </summary>
    public const string TK_EXCHANGE_CASH_CARD = "TK_EXCHANGE_CASH_CARD";

    /// <summary>
    /// 点击保存领取现金卡
    /// </summary>
    public const string TK_CLICK_CASH_CARD = "TK_CLICK_CASH_CARD";

    /// <summary>
    /// 加载视频失败数
    /// </summary>
    public const string TK_FAILE_LOAD_VEDIO_AD = "TK_FAILE_LOAD_VEDIO_AD";

    /// <summary>
    /// 加载插屏广告失败数
    /// </summary>
    public const string TK_FAILE_LOAD_INNER_AD = "TK_FAILE_LOAD_INNER_AD";

    /// <summary>
    /// 加载横幅广告失败数
    /// </summary>
    public const string TK_FAILE_LOAD_BANNER_AD = "TK_FAILE_LOAD_BANNER_AD";

    //成就奖励领取
    public const string TK_GET_ACHIEVE_REWARD = "TK_GET_ACHIEVE_REWARD";

    //总关卡数
    public const string TK_TOTAL_FINISH_LEVEL = "TK_TOTAL_FINISH_LEVEL";

    //1.签到奖励
    public const string TK_GET_SIGN_REWARD = "TK_GET_SIGN_REWARD";
    #endregion
    #region 单例
    private static AndroidJavaObject TkAndroidObject;
    private static TalkingDataTools _instance;

    /// <summary>
    /// Private constructor, so the object is only obtained through Instance.
    /// </summary>
    private TalkingDataTools()
    {

    }

    public static TalkingDataTools Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TalkingDataTools();
                // The native object is created only here, together with the instance, so any call
                // has to go through Instance first.
                TkAndroidObject = new AndroidJavaObject("com.zenledor.cashballwinner.TalkingDataClass");
            }
            return _instance;
        }
    }
    #endregion


    #region 接口
    /// <summary>
    /// 设置TK所需的用户名
    /// </summary>
    /// <param name="_name">Name.</param>
    public void SetTkName(string _name)
    {
        // This call goes to the current activity, not to the TalkingData class, so the activity
        // must define SetTkUserName.
        AndroidNativeUtils.Instance.currentActivity.Call("SetTkUserName", new object[] { _name });
    }
    /// <summary>
    /// 设置余额
    /// </summary>
    /// <param name="num"></param>
    /// <param name="origin"></param>
    public void TkGetVirtualMonney(double num, string origin)
    {
        // num is sent as a double, so the native method must take a double here.
        Call("GetVirtualMonney", new object[] { num, origin });
    }
    /// <summary>
    /// 购买统计
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="num"></param>
    /// <param name="price"></param>
    public void TkUseVirtualMonney(string origin, int num, double price)
    {
        Call("UseVirtualMonney", new object[] { origin, num, price });
    }
    /// <summary>
    /// Tk事件
    /// </summary>
    /// <param name="eventKey">Event key.</param>
    /// <param name="eventValue">Event value.</param>
    public void TkEvent(string eventKey, string eventValue = "")
    {
        // eventValue defaults to an empty string, so the native method always receives two string
        // arguments.
        Call("TkEvent", new object[] { eventKey, eventValue});
    }
    #endregion
    /// <summary>
    /// 调用原生类的静态方法
    /// </summary>
    /// <param name="methodName">方法名</param>
    /// <param name="args">参数</param>
    public void Call(string methodName, params object[] args)
    {
        // Calls a static method of the native class by name; the name, argument count and argument
        // types must match the Java side exactly.
        TkAndroidObject.CallStatic(methodName, args);
    }
}
