/// <summary>
/// Text keys of the Language_BanderQ table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_BanderQ) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_BanderQ
{
    KEY_GAME9BDQ_RULE_TITLE1 = 1,
    KEY_GAME9BDQ_RULE_TITLE2 = 2,
    KEY_GAME9BDQ_RULE_TITLE3 = 3,
}
