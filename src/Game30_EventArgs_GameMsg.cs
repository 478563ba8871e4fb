using JokerPokerProto;

/// <summary>
/// Holds JokerPokerProto game messages: iCmd plus nine fields. Leave and coin refresh are
/// SuperDragonProto types; the rest cover hold, gamble, GM message, jackpot and game log.
/// </summary>
public struct Game30_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_START mGameStart;
    public SC_SUBS_HOLD_CARD mHoldCard;
    public SC_SUBS_GAMBLE_SELECT mSelect;
    public SC_SUBS_GAMBLE_SELECT_START mSelectStart;
    public SuperDragonProto.SC_SUBS_LEAVE mLeave;
    public SC_SUBS_GM_MESSAGE mGmMessage;
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE mRefreshCoin;
    public SC_SUBS_QUERY_JACKPOT mRefreshJackpot;
    public SC_SUBS_QUERY_ROOM_GAME_LOG mRoomGameLog;
}
