using BirdsPartyProto;

/// <summary>
/// Holds BirdsPartyProto game messages: iCmd plus eight fields. Five of them are SuperDragonProto
/// types, the room list among them; start, free start and history detail come from BirdsPartyProto.
/// </summary>
public struct Game21_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_START mStart;
    public SC_SUBS_GAME_SMALLGAME_START mFreeStart;
    public SuperDragonProto.SC_SUBS_QUERY_ROOMLIST mRoomList;
    public SuperDragonProto.SC_SUBS_LEAVE mLeave;
    public SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET mChangeBet;
    public SuperDragonProto.SC_SUBS_SET_AUTO_TIMES mAutoTimes;
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE mRefreshBalance;
    public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL mHistoryDetail;
}
