/*
 * Holds BandarQProto game messages: iCmd plus twelve fields, named exactly as in the AduQProto
 * holder, show-card field included.
 */
using BandarQProto;

public struct Game9_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_SEND_HAND_CARD mSendHandCard;
    public SC_SUBS_SEND_BET mSendBet;
    public SC_SUBS_COMP_CARDS_RES mCompCardsRes;
    public SC_SUBS_GAME_START mGameStart;
    public SC_SUBS_GAME_STATUS mGameStatus;
    public SC_SUBS_ADD_CHIPS mAddChips;
    public SC_SUBS_WILL_LOBBY mBackLobby;
    public SC_SUBS_WILL_SAME_GAME mSameGame;
    public SC_SUBS_WILL_STANDUP mStandUp;
    public SC_SUBS_GAME_DEALING mDealing;
    public SC_SUBS_GAME_STOP_BET mStopBet;
    public SC_SUBS_SHOW_CARD mHitCard;
}
