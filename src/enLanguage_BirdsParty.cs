/// <summary>
/// Text keys of the Language_birdsparty table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_BirdsParty) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_BirdsParty
{
    KEY_GAME21_NAME = 1,
    KEY_GAME21_RECORD_BOTTXT_2 = 2,
    KEY_GAME21_RECORD_BOTTXT_3 = 3,
}
