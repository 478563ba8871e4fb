/*
 * Holds OGLOKProto game messages: iCmd plus sixteen fields. Two of those fields, the row history
 * and the history detail, use RouletteProto types, and the field names match the Roulette holder.
 * Fields that are not assigned keep their default values.
 */
using OGLOKProto;

public struct Game12_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_SEND_BET mBet;
    public SC_SUBS_GAME_START mStart;
    public SC_SUBS_SEND_BET_2X m2xBet;
    public SC_SUBS_GAME_STATUS mGameStus;
    public SC_SUBS_GAME_RESULET mGameRes;
    public SC_SUBS_GAME_DEALING mDealing;
    public SC_SUBS_GAME_STOP_BET mStopBet;
    public SC_SUBS_SEND_BET_UNDO mUndoBet;
    public SC_SUBS_SEND_BET_CLEAR mClearBet;
    public SC_SUBS_SEND_SAME_GAME mSameBet;
    public SC_SUBS_ROOM_BACKLOBBY mLeaveGame;
    public SC_SUBS_QUERY_BALL_LIST mHistory;
    public SC_SUBS_SEND_BET_CONFIRM mConfirmBet;
    public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY mRowHistoy;
    public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail mHistoyDetail;
    public SC_SUBS_BET_ERROR m_BetError;
}
