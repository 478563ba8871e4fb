using Dragons5Proto;

/// <summary>
/// Holds Dragons5Proto game messages: iCmd plus thirteen fields. Four of them reuse
/// SuperDragonProto types: leave, change bet, auto times and refresh balance. The others cover the
/// start, free game, jackpot and gamble messages. Fields that are not assigned keep their default
/// values.
/// </summary>
public struct Game17_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_GAME_START mStart;
    public SC_SUBS_GAME_SMALLGAME_START mFreeGame;
    public SC_SUBS_UPDATE_JACKPOT_POOL mUpdateJackpotPool;
    public SC_SUBS_GAME_START_JACKPOT mStartJackpot;
    public SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON mJackpotTurnover;
    public SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON mChoiceDragon;
    public SuperDragonProto.SC_SUBS_LEAVE mLeave;
    public SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET mChangeBet;
    public SC_SUBS_GAMBLE_SELECT_START mGambleStart;
    public SC_SUBS_GAMBLE_SELECT mGambleSelect;
    public SuperDragonProto.SC_SUBS_SET_AUTO_TIMES mAutoTimes;
    public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL mHistoryDetail;
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE mRefreshBalance;
}
