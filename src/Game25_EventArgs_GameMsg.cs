using NostrumProto;

public struct Game25_EventArgs_GameMsg
{
    /// <summary>
    /// iCmd picks which field is set.
    /// </summary>
    public int iCmd;
    public SC_SUBS_GAME_START mStart;
    public SC_SUBS_LEAVE mLeave;
    public SC_SUBS_REFRESH_BALANCE mRefreshBalance;
    public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL mHistoryDetail;
    public SC_SUBS_HOLD_REEL mHoldReel;
}
