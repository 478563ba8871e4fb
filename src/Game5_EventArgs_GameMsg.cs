/*
 * Holds iCmd plus twelve message fields. Their types resolve from either TexaspokerProto or
 * DominoProto. The field list matches the Texas poker holder plus a show-last-card field.
 */
using TexaspokerProto;
using DominoProto;

public struct Game5_EventArgs_GameMsg
{
    public int iCmd;
    public SC_SUBS_SEND_HAND_CARD mSendHandCard;
    public SC_SUBS_SEND_PUBLIC_CARDS mSendPublicCard;
    public SC_SUBS_NOTICE_BET mNoticeBet;
    public SC_SUBS_SEND_BET mSendBet;
    public SC_SUBS_COMP_CARDS_RES mCompCardsRes;
    public SC_SUBS_GAME_START mGameStart;
    public SC_SUBS_GAME_STATUS mGameStatus;
    public SC_SUBS_PRE_SELECTION mPreSelection;
    public SC_SUBS_UPDATE_PRESELECTION mUpdatePreSelection;
    public SC_SUBS_UPDATE_POTLIST mUpdatePotlist;
    public SC_SUBS_ADD_CHIPS mAddChips;
    public SC_SUBS_SHOW_LAST_CARD mShowLastCard;
}
