using System;

namespace Poker7Proto
{
    //the seat: Seven Poker is played alone against the machine
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public long totalJetton;        //credit on the table
        public long allPacketJetton;    //cash in the wallet
        public int fullSet;             //the card chosen for the full-house bonus
        public int[] holeCards;
        /// <summary>
        /// enGameState has four waitBet steps, so this holds one entry for each step reached.
        /// </summary>
        public int[] betLists;          //the bets of this round, one for each betting step

        //what the round paid, by kind
        public long winJetton;
        public long jpWin;
        public long murniWin;
        public long fullWin;
        public long shadowWin;
    }

    //coin in and coin out
    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public int callCoinCount;
    }

    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public long nowCoin;
        public long allPacketJetton;
        public int logicSeq;
    }

    //choose the full-house card
    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }

    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int card;
        public int logicSeq;
    }

    //bet (5) or fold (1); the same message without a type saves
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int betType;
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        /// <summary>
        /// A plain int to be read as an enGameState, e.g. 4 is enGameState_waitBet_2.
        /// </summary>
        public int mGameState;          //an enGameState
        public int[] murniWinGet;       //the prizes the chips now stand for
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int[] cardList;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_PUBLIC_CARDS
    {
    }

    //the round's result, and the result of a save
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public ChairStatus nowPlayer;
        public int[] cardList;
        public int[] ShowKeyCard;       //the cards that make the hand
        public int cardType;
        public int jPCardType;          //the jackpot's hand
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public ChairStatus nowPlayer;
        /// <summary>
        /// An int here, where the dice and roulette games send a string.
        /// </summary>
        public int gameUniqueId;
        /// <summary>
        /// Typed as enGameState here but sent as an int in SC_SUBS_SEND_BET; the numbers are the
        /// same.
        /// </summary>
        public enGameState gameStatus;
        public int[] murniWinGet;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int gameUniqueId;
        public enGameState gameStatus;
        public ChairStatus nowPlayer;
        public SC_SUBS_COMP_CARDS_RES gameResult;
        public int fullSet;
        public int[] mWinGet;           //the jackpot values
        public int[] bBet;              //the chip prizes
        public int logicSeq;
    }

    //the JSON held in roomInfo.fixRoomPrivate of a Seven Poker room
    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public string levelPlayerId;
        public long jetton;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
        public int logicSeq;
    }

    //one room of the room list, with its jackpot counts and its hands of today and yesterday
    [Serializable]
    public class RoomUnit
    {
        public int roomId;
        public string nowName;
        public long royal;
        public long k5;
        public long str;
        public long k4;
        /// <summary>
        /// enCardShortStr starts at 1, so 0 names none of its hands.
        /// </summary>
        public int[] hisToday;          //enCardShortStr values
        public int[] hisYesterday;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public int[] roomTypeList;
        public RoomUnit[] roomList;
        public string willShowMessage;  //a localisation key or plain text
    }

    //one round of the room's history
    [Serializable]
    public class GameHistory
    {
        public int uniqueId;
        public int roomId;
        public int time;
        public string name;
        /// <summary>
        /// Spelt as the server's key; keep the spelling.
        /// </summary>
        public string tipe;             //the hand's short name
        public long bet;
        public long score;
        public int[] cardList;
        public int[] ShowKeyCard;
    }
}
