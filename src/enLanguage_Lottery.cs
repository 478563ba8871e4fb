/// <summary>
/// Text keys of the Language_Lottery table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_Lottery) reads the row in the
/// chosen language.
/// KEY_NONE (0) names no row. shio01 is 43: bet type 501 reads the key 43 and the twelve
/// zodiac keys follow it.
/// </summary>
public enum enLanguage_Lottery
{
    KEY_NONE = 0,
    KEY_CNTYPETYPEB = 1,
    KEY_GAMELOTTORY_DOWNLOAD = 2,
    KEY_GAMENAME_DONT3D = 3,
    KEY_GAMENAME_DONT4D = 4,
    KEY_GAMENAME_DONTNumber = 5,
    KEY_GAMETYPE_2DFRONT = 6,
    KEY_GAMETYPE_2DMIDDLE = 7,
    KEY_GAMETYPE_2DREAR = 8,
    KEY_GAMETYPE_Big = 9,
    KEY_GAMETYPE_Edge = 10,
    KEY_GAMETYPE_Even = 11,
    KEY_GAMETYPE_FRONT = 12,
    KEY_GAMETYPE_GUESS = 13,
    KEY_GAMETYPE_Head = 14,
    KEY_GAMETYPE_MIDDLE = 15,
    KEY_GAMETYPE_MIDDLE1 = 16,
    KEY_GAMETYPE_ODD = 17,
    KEY_GAMETYPE_REAR = 18,
    KEY_GAMETYPE_Small = 19,
    KEY_GAMETYPE_Tail = 20,
    KEY_SENDBETTITLE_ = 21,
    shio01 = 43,
}
