/*
 * Holds Big2Proto game messages: iCmd plus nine fields, including a notice-bet field and a
 * cancel-autoplay field. Fields that are not assigned keep their default values.
 */
using Big2Proto;

public struct Game14_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_SEND_HAND_CARD mSendHandCard;
    public SC_SUBS_SEND_BET mSendBet;
    public SC_SUBS_COMP_CARDS_RES mCompCardsRes;
    public SC_SUBS_GAME_START mGameStart;
    public SC_SUBS_GAME_STATUS mGameStatus;
    public SC_SUBS_NOTICE_BET mNoticeBet;
    public SC_SUBS_WILL_LOBBY mLobby;
    public SC_SUBS_WILL_STANDUP mStandUp;
    public SC_SUBS_CANCEL_AUTOPLAY mAutoPlay;
}
