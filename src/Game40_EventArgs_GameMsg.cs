using LotteryProto;

/// <summary>
/// Holds LotteryProto game messages: iCmd plus five status, bet, lobby, country-list and balance
/// fields.
/// </summary>
public struct Game40_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_STATUS mGameStatus;
    public SC_SUBS_SEND_BET mSendBet;
    public SC_SUBS_ROOM_BACKLOBBY mBackLobby;
    public SC_SUBS_QUERY_COUNTRYLIST mRoomList;
    public SC_SUBS_REFRESH_BALANCE mRefreshCoin;
}
