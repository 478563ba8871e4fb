using UnityEngine;

/* 多语言专用，查找说明UILanguage.cs
 * 后续追加从 KEY_GAME20_RECORDS_BASEGAME_LOSS 开始追加即可
 */
public enum enLanguage_SDDELUXE
{
    /// <summary>
    /// Value 0 is unused, so a default or unset field never points at real text.
    /// </summary>
    KEY_GAME20_NONE = 0,                    // 无用
    KEY_GAME20_RULE_TOP = 1,
    KEY_GAME20_RULE_BOT = 2,
    KEY_GAME20_RULE_ODDS = 3,
    KEY_GAME20_RULE_ANY = 4,                //武术可以作为四种动物牌中的任何一种（Spanish  android Apk/21055 iOS Apk/310）
    KEY_GAME20_GAMENAME = 5,
    KEY_GAME20_DOWNLOAD_PROMPT_CONTENT = 6, //您需要重新下载该游戏（Spanish  android Apk/21055 iOS Apk/310）
    /// <summary>
    /// New keys are appended after KEY_GAME20_RECORDS_BASEGAME_LOSS. Inserting a key earlier would
    /// shift the numbers that existing lookups depend on.
    /// </summary>
    KEY_GAME20_RECORDS_BASEGAME_WIN = 7,    //Gani（Spanish  android Apk/21055 iOS Apk/310）
    KEY_GAME20_RECORDS_BASEGAME_LOSS = 8,   //Gagal（Spanish  android Apk/21055 iOS Apk/310）
}
