/// <summary>
/// Text keys of the Language_WelmeTor table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_WelmeTor) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_WelmeTor
{
    Key_GAME11BDSK_RULE_TITLE1 = 1,
    Key_GAME11BDSK_RULE_TITLE2 = 2,
    Key_GAME11BDSK_RULE_TITLE3 = 3,
    Key_GAME11BDSK_RULE_TITLE4 = 4,
}
