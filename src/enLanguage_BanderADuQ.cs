/// <summary>
/// Text keys of the Language_BanderADuQ table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_BanderADuQ) reads the row in the
/// chosen language.
/// None (0) names no row.
/// </summary>
public enum enLanguage_BanderADuQ
{
    None = 0,
    KEY_GAME10BDADuQ_TITLE1 = 1,
    KEY_GAME10BDADuQ_TITLE2 = 2,
    KEY_GAME10BDADuQ_TITLE3 = 3,
}
