using UnityEngine;

#region 百家乐
/// <summary>
/// 结果类别
/// </summary>
public enum pokerType
{
    /// <summary>
    /// Value 0 marks no hand result. The ranks climb from single at 1 to SFlush at 8, so a higher
    /// value means a stronger hand.
    /// </summary>
    zero = 0,//默认
    single = 1,//单牌
    pair,//对子
    triple,//三牌
    straight,//顺子
    flush,//同花
    fullHouse,//葫芦
    fourKind,//炸弹
    SFlush //同花顺
}


#endregion

#region ===== 扎金花 =====
namespace BandarQProto
{
    // 接收的各消息类型定义
    public enum command
    {
	    /// <summary>
	    /// The numbers are the message type codes exchanged with the server. Changing them breaks
	    /// the protocol, and AduQProto uses the same numbers.
	    /// </summary>
	    SUBS_SEND_HAND_CARD	= 1,			            //随牌
	    SUBS_SEND_BET		= 2,			            //下注
	    SUBS_WILL_SAME_GAME	= 3,			            //继续游戏
	    SUBS_WILL_LOBBY		= 4,			            //返回大厅
	    SUBS_WILL_STAND_UP	= 5,			            //站起
	    SUBS_COMP_CARDS_RES	= 6,			            //亮牌
	    SUBS_GAME_START		= 7,			            // 开始新一局
	    SUBS_GAME_STATUS	= 8,			            // 游戏状态
	    SUBS_GAME_STOP_BET	= 9,			            // 停止下注
	    SUBS_GAME_DEALING	= 10,			            // 通知开牌
	    SUBS_ADD_CHIPS		= 11,			            // 加减币请求
        SUBS_IS_ONLINE      = 12,                       // 是否在线
        SUBS_SHOW_CARD      = 13,                       // 展示桌面

    };

    public enum enTPCardType
    {
        /// <summary>
        /// Value 0 marks an invalid card type. Real types start at 1.
        /// </summary>
        CT_INVALID = 0,         // 无效数值 0
        CT_SINGLE = 1,
        CT_9 = 2,

    };




    // 加减币原因
    public enum enChgGoldReason
    {
        /// <summary>
        /// Values start at 3, not 0, because they are fixed codes matching the server.
        /// </summary>
        enChgGoldReason_BET = 3,			    // 下注
        enChgGoldReason_WIN = 4,			    // 赢得
    };

    // 游戏状态
    public enum enGameState
    {
        /// <summary>
        /// States advance in value order within a round, from 0 (not started) to 4 (settlement).
        /// </summary>
        enGameState_noStart = 0,		    // 未开始
        enGameState_bet = 1,			    // 下注
        enGameState_waitDealing = 2,	    // 停止下注
        enGameState_dealing = 3,		    // 开牌
        enGameState_result = 4,			    // 结算
        enGameState_wait = enGameState_noStart,         // the names UIGame9Root reads the states by
        enGameState_sieve = enGameState_waitDealing,
        enGameState_showSieve = enGameState_dealing,
        enGameState_showCard = enGameState_result,
    };

    public enum enHistoryWinShortType
    {
        /// <summary>
        /// Values 0 to 3 are implicit, so this order must match the encoding the history data uses.
        /// </summary>
        enWinShort_bandarWin = 0,       // 有庄家赢，有闲家赢
        enWinShort_bandarPlayerWin,     // 庄家赢，有闲家赢
        enWinShort_PlayerWin,           // 庄家没赢，有闲家赢
        enWinShort_notPlay,             // 本局游戏没有闲家参加
    };

};
#endregion
namespace AduQProto
{
    // 接收的各消息类型定义
    public enum command
    {
        /// <summary>
        /// Message codes are the same as in BandarQProto. Both must match the server.
        /// </summary>
        SUBS_SEND_HAND_CARD = 1,                        //随牌
        SUBS_SEND_BET = 2,                              //下注
        SUBS_WILL_SAME_GAME = 3,                        //继续游戏
        SUBS_WILL_LOBBY = 4,                            //返回大厅
        SUBS_WILL_STAND_UP = 5,                         //站起
        SUBS_COMP_CARDS_RES = 6,                        //亮牌
        SUBS_GAME_START = 7,                            // 开始新一局
        SUBS_GAME_STATUS = 8,                           // 游戏状态
        SUBS_GAME_STOP_BET = 9,                         // 停止下注
        SUBS_GAME_DEALING = 10,                         // 通知开牌
        SUBS_ADD_CHIPS = 11,                            // 加减币请求
        SUBS_IS_ONLINE = 12,                            // 是否在线
        SUBS_SHOW_CARD = 13,                            // 展示桌面

    };

    public enum enTPCardType
    {
        /// <summary>
        /// Value 0 marks an invalid card type.
        /// </summary>
        CT_INVALID = 0,         // 无效数值 0
        CT_SINGLE = 1,
        CT_9 = 2,

    };




    // 加减币原因
    public enum enChgGoldReason
    {
        /// <summary>
        /// Fixed server codes 3 and 4. Do not renumber them.
        /// </summary>
        enChgGoldReason_BET = 3,                // 下注
        enChgGoldReason_WIN = 4,                // 赢得
    };

    // 游戏状态
    public enum enGameState
    {
        /// <summary>
        /// States run 0 to 4 in the order of a round, as in BandarQProto.
        /// </summary>
        enGameState_noStart = 0,        // 未开始
        enGameState_bet = 1,            // 下注
        enGameState_waitDealing = 2,    // 停止下注
        enGameState_dealing = 3,        // 开牌
        enGameState_result = 4,         // 结算
    };

    public enum enHistoryWinShortType
    {
        /// <summary>
        /// The implicit values 0 to 3 must match the history encoding, so keep this order.
        /// </summary>
        enWinShort_bandarWin = 0,       // 有庄家赢，有闲家赢
        enWinShort_bandarPlayerWin,     // 庄家赢，有闲家赢
        enWinShort_PlayerWin,           // 庄家没赢，有闲家赢
        enWinShort_notPlay,             // 本局游戏没有闲家参加
    };

};
