/*
 * Holds Poker7Proto game messages: iCmd plus eleven fields, two of which share the comp-cards
 * type. Fields that are not assigned keep their default values.
 */
using Poker7Proto;

public struct Game6_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_SEND_HAND_CARD mSendHandCard;
    public SC_SUBS_SEND_PUBLIC_CARDS mSendPublicCard;
    public SC_SUBS_SEND_BET mSendBet;
    public SC_SUBS_COMP_CARDS_RES mCompCardsRes;
    /// <summary>
    /// A second field of the same comp-cards type, so two such results can be held at once.
    /// </summary>
    public SC_SUBS_COMP_CARDS_RES mCompCardsRes2;
    public SC_SUBS_GAME_START mGameStart;
    public SC_SUBS_GAME_STATUS mGameStatus;
    public SC_SUBS_SET_FULL mSendFull;
    public SC_SUBS_CALL_IN mCallIn;
    public SC_SUBS_ROOM_BACKLOBBY mBackLobby;
    public SC_SUBS_REFRESH_BALANCE mRefreshBalance;
}
