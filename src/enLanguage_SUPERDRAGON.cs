using UnityEngine;

/* 多语言专用，查找说明UILanguage.cs
 * 后续追加从 KEY_GAME19_GAMENAME 开始追加即可
 */
public enum enLanguage_SUPERDRAGON
{
    /// <summary>
    /// Value 0 is unused, so an unset key shows no text.
    /// </summary>
    KEY_GAME19_NONE = 0,                    // 无用
    KEY_GAME19_RULE_TOP = 1,
    KEY_GAME19_RULE_BOT = 2,
    KEY_GAME19_RULE_ODDS = 3,
    KEY_GAME19_RULE_ANY = 4,                //武术可以作为四种动物牌中的任何一种（Spanish  android Apk/21001 iOS Apk/306）
    KEY_GAME19_DOWNLOAD_PROMPT_CONTENT = 5, //您需要重新下载该游戏（Spanish  android Apk/21001 iOS Apk/306）
    KEY_GAME19_RECORDS_BASEGAME_WIN = 6,    //Gani（Spanish  android Apk/21001 iOS Apk/306）
    KEY_GAME19_RECORDS_BASEGAME_LOSS = 7,   //Gagal（Spanish  android Apk/21001 iOS Apk/306）
    /// <summary>
    /// Game name sits last at 8, after the record keys. New keys continue from here.
    /// </summary>
    KEY_GAME19_GAMENAME = 8,                //超级龙虎（Spanish  android Apk/21001 iOS Apk/306）
}
