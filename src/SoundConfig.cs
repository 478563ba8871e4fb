/*
 * Names audio clip keys as strings and defines DownLoadProgress, a plain holder for the state of a
 * resource download. The first four keys are mutable static fields, while the TEXAS keys are
 * const. Only the const keys are compile-time constants that can appear in case labels and
 * attributes, and their values are copied into calling code when it is compiled.
 */
using UnityEngine;

public class SoundConfig
{
    public static string CLICK = "click";
    public static string BGM = "bgmglx";
    public static string CLOSE = "close";
    public static string SEND_MAIL = "sendmail";
    public const string TEXAS_all_in = "Texas_all_in";
    public const string TEXAS_card_dealer = "Texas_card_dealer";
    public const string TEXAS_card_fold = "Texas_card_fold";
    public const string TEXAS_card_shuffle = "Texas_card_shuffle";
    public const string TEXAS_cardtype_fourofakind = "Texas_cardtype_fourofakind";
    public const string TEXAS_cardtype_fullhouse = "Texas_cardtype_fullhouse";
    public const string TEXAS_cardtype_royalflush = "Texas_cardtype_royalflush";
    public const string TEXAS_cardtype_straightflush = "Texas_cardtype_straightflush";
    public const string TEXAS_check = "Texas_check";
    public const string TEXAS_chips_change = "Texas_chips_change";
    public const string TEXAS_moving_onto_table = "Texas_chips_moving_onto_table";
    public const string TEXAS_collect_chips = "Texas_collect_chips";
    public const string TEXAS_flop_flip = "Texas_flop_flip";
    public const string TEXAS_game_bigwin = "Texas_game_bigwin";
    public const string TEXAS_game_turn = "Texas_game_turn";
    public const string TEXAS_game_win = "Texas_game_win";
    public const string TEXAS_gold = "Texas_gold";
    public const string TEXAS_player_flipping_cards = "Texas_player_flipping_cards";
    public const string TEXAS_player_sit = "Texas_player_sit";
    public const string TEXAS_turnriver_flip = "Texas_turnriver_flip";
}

/// <summary>
/// All fields are public and the class has no logic. Whatever runs the download must keep the
/// counters, byte totals and state flags consistent with each other.
/// </summary>
public class DownLoadProgress
{
    /// <summary> 下載的檔案編號 </summary>
    public int iFileIndex = 0;
    /// <summary> 總共需要的下載檔案數量 </summary>
    public int iTotalFileCount = 0;
    /// <summary> 已經下載 </summary>
    public long fDownLoadBytes = 0;
    /// <summary> 下載總量 </summary>
    public long fTotalBytes = 0;

    /// <summary> 下載進度 </summary>
    public decimal fProgress = 0;

    //The download is complete.
    public bool bDownloadFinsih = false;
    //Starts a download and checks for updates.
    public bool bDownload = false;
    //Resources are compressing.
    public bool bCompressing = false;
    //Resources compressing finish.
    public bool bCompressFinish = false;
    /// <summary>
    /// Unity's legacy WWW request for the current download. Nothing in this class creates or
    /// disposes it.
    /// </summary>
    public WWW wDownload;
    /// <summary>
    /// fProgress is a decimal while fProportion and fPreProportion are floats. The class derives
    /// none of them from the byte counts.
    /// </summary>
    public float fProportion;
    public float fPreProportion; //用于记录上次下载的值
}
