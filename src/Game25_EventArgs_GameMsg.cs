using NostrumProto;

/// <summary>
/// Holds NostrumProto game messages: iCmd plus five fields. Every field except mStart is a
/// SuperDragonProto type.
/// </summary>
public struct Game25_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_START mStart;
    public SuperDragonProto.SC_SUBS_LEAVE mLeave;
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE mRefreshBalance;
    public SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL mHistoryDetail;
    public SuperDragonProto.SC_SUBS_HOLD_REEL mHoldReel;
}
