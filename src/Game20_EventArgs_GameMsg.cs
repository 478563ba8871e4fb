using SuperDragonDeluxeProto;

/// <summary>
/// Holds SuperDragonDeluxeProto game messages: iCmd plus seven fields. Auto times and balance
/// refresh are fully qualified SuperDragonProto types.
/// </summary>
public struct Game20_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_START mStart;
    public SC_SUBS_LEAVE mLeave;
    public SC_SUBS_BROAD_CHANGE_BET mChangeBet;
    public SuperDragonProto.SC_SUBS_SET_AUTO_TIMES mAutoTimes;
    public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL mHistoryDetail;
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE mRefreshBalance;
    public SC_SUBS_HOLD_REEL mHoldReel;
}
