/// <summary>
/// Panel types that UIManager can open; None means no panel.
/// </summary>
public enum UIType
{
    None,
    UI_MAIN,
    UI_ATM,
    UI_ROTARY,
    UI_RANK,
    UI_SHOP,
    UI_GIFT_PACKAGE,
    UI_SIGN_PANEL,
    UI_CASH_CARD,
    UI_GAME_OVER,
    UI_FINISH_LEVEL,
    UI_EVALUATE,
    UI_SETTING,
    UI_ACHIEVEMENT,
    UI_INSERT_AD_TIP,
    UI_NO_AD_TIP,
}
