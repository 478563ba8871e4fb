/*
 * Holds CashCoveProto game messages: iCmd plus seven fields. Four of them reuse SuperDragonProto
 * types for leave, change bet, auto times and balance refresh.
 */
using CashCoveProto;

public struct Game18_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_START mStart;
    public SC_SUBS_GAME_SMALLGAME_START mFreeGame;
    public SuperDragonProto.SC_SUBS_LEAVE mLeave;
    public SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET mChangeBet;
    public SuperDragonProto.SC_SUBS_SET_AUTO_TIMES mAutoTimes;
    public SC_SUBS_QUERY_ROOM_HISTROY_DETAIL mHistoryDetail;
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE mRefreshBalance;
}
