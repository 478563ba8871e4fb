/// <summary>
/// Text keys of the Language_cashcove table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_CASHCOVE) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_CASHCOVE
{
    KEY_GAME18_DOWNLOAD_PROMPT_CONTENT = 1,
    KEY_GAME18_NAME = 2,
    KEY_GAME18_RECORDS_BASEGAME_LOSS = 3,
    KEY_GAME18_RECORDS_BASEGAME_WIN = 4,
    KEY_GAME18_RECORDS_FREEGAME_LOSS = 5,
    KEY_GAME18_RECORDS_FREEGAME_WIN = 6,
    KEY_GAME18_TEXT_WHIRL_LUCK = 7,
    KEY_GAME18_TEXT_WHIRL_OVER = 8,
    KEY_GAME18_TEXT_WHIRL_SPINE = 9,
    KEY_GAME18_TEXT_WHIRL_START = 10,
    KEY_GAME18_TEXT_WHIRL_START_FREE = 11,
    KEY_GAME18_TEXT_WHIRL_STATUS = 12,
    KEY_GAME18_TEXT_WHIRL_SYMBOL_THREE = 13,
    KEY_GAME18_TEXT_WHIRL_SYMBOL_TWO = 14,
}
