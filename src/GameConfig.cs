/*
 * Holds process-wide static settings for the client: tag strings used as keys in the local
 * settings file, on/off values, UI switch flags, game-name strings, and BandarDaDu command codes
 * taken from DaduProto.command. Its methods are independent lookups with no shared state. A game
 * ID string becomes a localized display name through LocManager, and a colour index becomes either
 * a Unity Color or a hex string, which GetColorContent wraps around text as a rich-text colour
 * tag. NetworkConfig, declared alongside, keeps connection settings the same way, as public
 * statics.
 */
using System;
using UnityEngine;

/// <summary>
/// 全域設置表(各種設置約用參數，全域變化，非業務邏輯相關變數)
/// 使用方式 GameConfig.XX 直接調用
/// </summary>
public class GameConfig
{
    /// <summary> 設定檔的Tag   </summary>
    /// 用途 : 標註本機的.xml設定檔 專用於 : Setting.cs 和 SceneLogon.cs中
    public static string SETTING_SOUND = "_SETTING_SOUND_";
    /// <summary> 設定檔的Tag    </summary>
    public static string SETTING_MUSIC = "_SETTING_MUSIC_";
    /// <summary> 設定檔的Tag    </summary>
    public static string LOGIN_USERNAME = "_LOGIN_USERNAME_";
    /// <summary> 設定檔的Tag    </summary>
    public static string LOGIN_PASSWORD = "_LOGIN_PASSWORD_";
    /// <summary>
    /// Another settings-file tag with no summary. Like the others it is a plain mutable static
    /// string, so every reader and writer of the settings file must use the same value at the time
    /// they run.
    /// </summary>
    public static string LANGUAGE_TAG = "_LANGUAGE_TAG_";
    /// <summary> 設定檔的Tag    </summary>
    public static string LOGIN_LOGOURL = "_LOGIN_LOGOURL_";
    /// <summary> 設定檔的Tag    </summary>
    public static string LOGIN_ISCHIPS = "_LOGIN_ISCHIPS_";

    /// <summary>
    /// 設定檔數值的說明
    /// 只有開啟與關閉的切換按鈕，不用使用Boolean，但為了書寫上易讀性，定義之。
    /// </summary>
    public static int VAL_TRUE = 0;
    /// <summary> 標註數值為關閉狀態   </summary>
    public static int VAL_FALSE = 1;

    /// <summary> 換圖測試標籤，方便讀取new資源 </summary>
    public static bool IsNewDragon5UI = true;
    /// <summary>
    /// A resource-switch flag of the same kind as IsNewDragon5UI, but off by default. Both are
    /// ordinary statics that any code can change at runtime.
    /// </summary>
    public static bool IsNewCashCoveUI = false;

    /// <summary>
    /// 注意 游戏名稱要和真實的遊戲名對應
    /// </summary>
    public static readonly string GAME_NAME_NUMBERGAME = ("NumberGame");
    public static readonly string GAME_NAME_SEVENPOKER = ("SevenPoker");
    public static readonly string GAME_NAME_BANDARDADU = ("BandarDaDu");
    public static readonly string GAME_NAME_BIG2 = ("Big2");
    public static readonly string GAME_NAME_SLOTMACHINE = ("SlotMachine"); // 5龙
    public static readonly string GAME_NAME_TEST = ("Test");
    public static readonly string GAME_NAME_FiveJoker = "FiveJoker";
    public static readonly string GAME_NAME_NOSTRUMGEMS = "NostrumGems";
    public static readonly string GAME_NAME_LOTTERY = "Lottery";

    /// <summary> BandarDaDu 的消息 (Game8_EventArgs_GameMsg.iCmd)，即 DaduProto.command </summary>
    public const int CMD_SEND_HAND_POKER_NOT = (int)DaduProto.command.SUBS_SEND_HAND_CARD;
    public const int CMD_SEND_BET = (int)DaduProto.command.SUBS_SEND_BET;
    public const int CMD_SAMEGAME_REQ = (int)DaduProto.command.SUBS_WILL_SAME_GAME;
    public const int CMD_BACK_LOBBY_REQ = (int)DaduProto.command.SUBS_WILL_LOBBY;
    public const int CMD_STANDUP_REQ = (int)DaduProto.command.SUBS_WILL_STAND_UP;
    public const int CMD_GAME_END = (int)DaduProto.command.SUBS_COMP_CARDS_RES;
    public const int CMD_GAME_START = (int)DaduProto.command.SUBS_GAME_START;
    public const int CMD_START_BET = (int)DaduProto.command.SUBS_GAME_STATUS;
    public const int CMD_STOP_BET = (int)DaduProto.command.SUBS_GAME_STOP_BET;
    public const int CMD_DEALING = (int)DaduProto.command.SUBS_GAME_DEALING;
    public const int CMD_ADDMOREJETTON_POKER_NOT = (int)DaduProto.command.SUBS_ADD_CHIPS;

    /// <summary>
    /// 根据游戏ID 得到游戏名字
    /// </summary>
    public static string GetGameNameByGameId(string gameId)
    {
        // Unknown IDs fall through to default and return this empty string, and so does a null
        // gameId, because a string switch sends null to default.
        string strGameName = string.Empty;
        switch (gameId)
        {
            // IDs are compared as exact strings, so "04" or " 4" would not match this case and
            // would return an empty name.
            case "4":
                // Games 4 and 6 join two localized pieces with a single space. The other localized
                // cases each use one key.
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_LOBBY_POKERITEM_TITLE) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_LOBBY_POKERITEM_VALUE);
                break;
            case "5":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME5_GAME_NAME_UP);
                break;
            //DragonTiger
            case "6":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME6_GAMENAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME6_GAMENAME_DOWN);
                break;
            //SevenPoker
            case "7":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME7_GAME_NAME);
                break;
            case "17":
                // Cases 17 to 21 take their keys from separate per-game language enums rather than
                // enLanguage, but all go through the same LocManager instance.
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_GAMENAME_FIVEDRAGON);
                break;
            case "18":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CASHCOVE.KEY_GAME18_NAME);
                break;
            case "19":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SUPERDRAGON.KEY_GAME19_GAMENAME);
                break;
            case "20":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SDDELUXE.KEY_GAME20_GAMENAME);
                break;
            case "21":
                strGameName = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BirdsParty.KEY_GAME21_NAME);
                break;
            case "25":
                // Game 25 is not localized, so this literal name is returned whatever the current
                // language is.
                strGameName = "NostrumGems";
                break;
            default:
                break;
        } 
        return strGameName;
    }

    /// <summary> 圖片免費換顏色表 Version 0。(0不換色) </summary>
    /// 號碼顏色無遊戲，故以遊戲數量來記算，之後若有遊戲實做彈性將把GameEnd拿掉
    /// 以使用於實際號碼
    public static Color GetColor(int iColorIndex)
    {
        // The default is opaque white. It is returned for index 0 and for any index outside 1 to
        // 15.
        Color c = new Color(1, 1, 1, 1);
        switch (iColorIndex)
        {
            case 1:
                // Channels are written as 0–255 values divided by 255f to fit Color's 0–1 range.
                // Alpha is 1 in every case.
                c = new Color(230 / 255f, 206 / 255f, 148 / 255f, 1);
                break;
            case 2:
                c = new Color(1, 223 / 255f, 61 / 255f, 1);
                break;
            case 3:
                c = new Color(12 / 255f, 97 / 255f, 61 / 255f, 1);
                break;
            case 4:
                c = new Color(140 / 255f, 42 / 255f, 8 / 255f, 1);
                break;
            case 5:
                c = new Color(149 / 255f, 102 / 255f, 11 / 255f, 1);
                break;
            case 6:
                c = new Color(253 / 255f, 244 / 255f, 159 / 255f, 1);
                break;
            case 7:
                c = new Color(136 / 255f, 136 / 255f, 136 / 255f, 1);
                break;
            case 8:
                c = new Color(216 / 255f, 37 / 255f, 30 / 255f, 1);
                break;
            case 9:
                c = new Color(62 / 255f, 192 / 255f, 10 / 255f, 1);
                break;
            case 10:
                c = new Color(86 / 255f, 68 / 255f, 41 / 255f, 1);
                break;
            case 11:
                c = new Color(213 / 255f, 139 / 255f, 43 / 255f, 1);
                break;
            case 12:
                c = new Color(1, 184 / 255f, 82 / 255f, 1);
                break;
            case 13:
                c = new Color(254 / 255f, 236 / 255f, 110 / 255f, 1);
                break;
            //game5
            case 14:
                c = new Color(94 / 255f, 12 / 255f, 9 / 255f, 1);
                break;
            case 15:
                c = new Color(23 / 255f, 69 / 255f, 5 / 255f, 1);
                break;
            default:
                break;
        }
        return c;
    }

    /// <summary>
    /// Covers the same 1 to 15 index range as GetColor but returns a #RRGGBBAA string, with opaque
    /// white for any other index. The string form is what rich-text colour tags take.
    /// </summary>
    public static string Get16Color(int iColorIndex)
    {
        string colorHex = "#FFFFFFFF";
        switch (iColorIndex)
        {
            case 1:
                colorHex = "#e6ce94ff";
                break;
            case 2:
                colorHex = "#ffdf3dff";
                break;
            case 3:
                colorHex = "#0c6105ff";
                break;
            case 4:
                colorHex = "#8c2a08ff";
                break;
            case 5:
                colorHex = "#95660bff";
                break;
            case 6:
                colorHex = "#fdf49fff";
                break;
            case 7:
                colorHex = "#888888ff";
                break;
            case 8:
                colorHex = "#d8231eff";
                break;
            case 9:
                colorHex = "#3ec00aff";
                break;
            case 10:
                colorHex = "#564429ff";
                break;
            case 11:
                colorHex = "#d58b2bff";
                break;
            case 12:
                colorHex = "#ffb852ff";
                break;
            case 13:
                colorHex = "#feec6eff";
                break;
            //game5
            case 14:
                colorHex = "#5e0c09ff";
                break;
            case 15:
                colorHex = "#174505ff";
                break;
            default:
                break;
        }
        return colorHex;
    }

    public static string GetColorContent(int iColorIndex, string strContent)
    {
        // Example: index 7 with "Win" gives "<color=#888888ff>Win</color>". The colour only shows
        // where the target text renders rich text.
        return "<color=" + Get16Color(iColorIndex) + ">" + strContent + "</color>";
    }

    /// <summary>
    /// 在游戏里直接有两个游戏 特例定义
    /// </summary>
    internal enum enGameName
    {
        /// <summary>
        /// Values are numeric game IDs. FiveDragonNew and CashCoveNew are SlotMachine's and
        /// CashCove's values plus 1000, and End is one above the largest entry.
        /// </summary>
        None = 0,
        SevenPoker = 6,
        NumberGame = 7,
        BandarDaDu = 8,
        Big2 = 14,
        SlotMachine = 17,  // 5龙
        CashCove = 18,   //cash cove
        SuperDragon = 19,
        SuperDragonDeluxe = 20,
        BirdsParty = 21,
        NostrumGems = 25,
        FiveJoker = 30,
        Lottery = 40,
        FiveDragonNew = 1017, //5龙新界面
        CashCoveNew = 1018,   //cash cove
        End = 1019,
    }

    /// <summary>
    /// 游戏的名称
    /// </summary>
    public static string[] GetBothGameName()
    {
        // Enum.GetNames orders names by underlying value, which here matches declaration order.
        // The result includes None and End, so callers that want only games must skip those two.
        return Enum.GetNames(typeof(enGameName));
    }
}

/// <summary>
/// Connection settings kept as public mutable statics rather than const or readonly, so code can
/// repoint them at runtime before they are read.
/// </summary>
public class NetworkConfig
{
    /// <summary> 設置config檔路徑(JSON格式) 若路徑為空則代表不防INet。而目前執行為執行./Json/内config </summary>
    public static string JSON_CONFIG = "http://192.168.0.200/TexasHoldem/alpha.json";
    /// <summary> 設置公告欄路徑(JSON格式) 若路徑為空則代表不防INet。而目前執行為執行./Json/内config </summary>
    public static string ANNOUCEMENT_CONFIG = "";
    /// <summary> 測試環境，用內部的json </summary>
    public static bool UN_LOCAL_NET = false;
    /// <summary> 測試環境的Json格式 記載IP和ServerPort(連結至伺服器) </summary>
    public static string LOCAL_JSON_CONFIG = "alpha";
}
