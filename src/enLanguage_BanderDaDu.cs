/// <summary>
/// Text keys of the Language_BanderDaDu table. Each value is the mID of its row, so a value
/// once given stays fixed. LocManager.GetText(enLanguage_BanderDaDu) reads the row in the
/// chosen language.
/// </summary>
public enum enLanguage_BanderDaDu
{
    KEY_DOWNLOAD_PROMPT_CONTENT_BABDARADUQ = 1,
    KEY_DOWNLOAD_PROMPT_CONTENT_BABDARDADU = 2,
    KEY_DOWNLOAD_PROMPT_CONTENT_BABDARQ = 3,
    KEY_DOWNLOAD_PROMPT_CONTENT_BABDARSK = 4,
    KEY_GAME8BDDADU_BTHTIPS_LOBBY = 5,
    KEY_GAME8BDDADU_BTHTIPS_NotBANDAR = 6,
    KEY_GAME8BDDADU_BTHTIPS_STANDUP = 7,
    KEY_GAME8BDDADU_NETPROBLEM = 8,
    KEY_GAME8BDDADU_RULESTitle = 9,
}
