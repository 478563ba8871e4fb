/// <summary>
/// Text keys of the Language_5Poker table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_5Poker) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_5Poker
{
    KEY_GAME30_DOWNLOAD_CONTENT_FiveJoker = 1,
    KEY_GAME5POKER_BACKTITLE = 2,
    KEY_GAME5POKER_BALANCENT = 3,
    KEY_GAME5POKER_HAPPYROYALTitle = 4,
}
