/// <summary>
/// Event names used with EventDispatcher.
/// </summary>
public class EventNameList
{
    public const string EV_SHOW_MAIN_EFFECT = "EV_SHOW_MAIN_EFFECT";
    public const string EV_REFRESH_GIFT_PACKAGE_TIME = "EV_REFRESH_GIFT_PACKAGE_TIME";
    public const string EV_REFRESH_MAIN_LANGUAGE_TEXT = "EV_REFRESH_MAIN_LANGUAGE_TEXT";
}
