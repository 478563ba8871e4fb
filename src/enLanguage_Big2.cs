/// <summary>
/// Text keys of the Language_Big2 table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_Big2) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_Big2
{
    KEY_GAME14_DOWNLOAD_CONTENT_BIG2 = 1,
    KEY_GAME14_Flush = 2,
    KEY_GAME14_FourAK = 3,
    KEY_GAME14_FullH = 4,
    KEY_GAME14_JustPass = 5,
    KEY_GAME14_JustPlay = 6,
    KEY_GAME14_MOVEHISTORY_GAME_STARTNEW = 7,
    KEY_GAME14_MOVEHISTORY_SITDOWNNEW = 8,
    KEY_GAME14_MOVEHISTORY_STANDUPNEW = 9,
    KEY_GAME14_MOVEHISTORY_WINNEW = 10,
    KEY_GAME14_MUSTHAVECARD = 11,
    KEY_GAME14_MinBuyIn = 12,
    KEY_GAME14_NextGame = 13,
    KEY_GAME14_Pair = 14,
    KEY_GAME14_PassTitle = 15,
    KEY_GAME14_Single = 16,
    KEY_GAME14_Straight = 17,
    KEY_GAME14_StraightF = 18,
    KEY_GAME14_Three = 19,
    KEY_GAME14_WILLSTANDUP = 20,
}
