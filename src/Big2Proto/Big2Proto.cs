using System;

namespace Big2Proto
{
    //one seat's state, used in the start and status messages
    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public string playerid;
        public long totalJetton;
        public bool isPlaying;
        public int cardCount;                //cards left in the hand
        public int[] holeCards;              //the hand, for the player's own seat only
        public int[] playCardList;           //the last cards this seat played; empty for a pass
        public enTPBetState playerAction;    //the seat's last action this turn
    }

    //deal the hand
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int[] cardList;
        public int logicSeq;
    }

    //whose turn it is, and what that seat may play
    [Serializable]
    public class SC_SUBS_NOTICE_BET
    {
        public int iCharId;
        public enButtonState buttonState;
        public enTPCardType playCardType;    //the type of the hand to beat, CT_INVALID for a free lead
        public int[] bigThancardList;        //the hand to beat
        public int mustHaveCard;             //a card the play must hold, such as the three of diamonds to open
        public int turnSec;                  //time for the acting seat, as the other seats show it
        public int selfTurnSec;              //time for the player's own turn
        public int logicSeq;
    }

    //play or pass
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public enTPBetState betType;
        public enTPCardType playCardType;
        public int[] cardList;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int iCharId;
        /// <summary>
        /// When false, error holds the reason and the play is not applied.
        /// </summary>
        public bool isOk;
        public string error;
        public enTPBetState betType;
        public enTPCardType playCardType;
        public int[] cardList;
        public int leftCardCount;
        public bool isNewPlay;               //the play opens a new round
        public bool isAutoPlay;              //the seat is played by the server
        public int logicSeq;
    }

    //one player's result
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public long winJetton;
        public long finalJetton;
    }

    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public CmpPlayer[] AllPlayerCmpRes;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public ChairStatus[] playerIdList;
        public int gameUniqueId;
        public int logicSeq;
    }

    //the table's state, for entering or rejoining a room
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int gameUniqueId;
        /// <summary>
        /// An int holding an enGameState value, not the enum type.
        /// </summary>
        public int gameStatus;               //an enGameState
        public int logicSeq;
        public ChairStatus[] chairStatusList;
        /// <summary>
        /// The seat whose turn is running, the one that curOpRemainSec counts down for.
        /// </summary>
        public int curOpChair;
        public int curOpRemainSec;           //ms
        /// <summary>
        /// Time spent is curOpAllSce - curOpRemainSec: 20000 and 5000 mean 15000 ms gone.
        /// </summary>
        public int curOpAllSce;              //ms
        /// <summary>
        /// Lets a rejoining player see what the acting seat must beat, as the live notice would
        /// show.
        /// </summary>
        public SC_SUBS_NOTICE_BET noticeBet;
        public bool isAutoPlay;
        public long myAllPackageMoney;
    }

    //the JSON held in roomInfo.fixRoomPrivate of a Big Two room
    [Serializable]
    public class FixRoomBig2Info
    {
        public int smallStake;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class SC_SUBS_WILL_STANDUP
    {
        public int iCharId;
        public bool willStandUp;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_WILL_LOBBY
    {
        /// <summary>
        /// It carries no seat or flag, only the sequence.
        /// </summary>
        public int logicSeq;
    }

    /// <summary>
    /// An empty body: the command alone asks the server to stop auto-play.
    /// </summary>
    [Serializable]
    public class CS_SUBS_CANCEL_AUTOPLAY
    {
    }

    [Serializable]
    public class SC_SUBS_CANCEL_AUTOPLAY
    {
        /// <summary>
        /// Named chairId, while the other messages name the seat iCharId.
        /// </summary>
        public int chairId;
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_IS_ONLINE
    {
        public long uniqueId;
    }

    //one room of the room list
    [Serializable]
    public class RoomUnit
    {
        public int roomId;
        public int blind;
        public int playerCount;
        public bool fast;
        public int[] playerIcon;
        public string[] playerName;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public RoomUnit[] roomList;
        public string willShowMessage;       //a localisation key or plain text
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOM_DETAIL
    {
        public RoomUnit[] roomList;
    }

    //history
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public string name;
        public int icon;
        public long winJetton;
        public long totalJetton;
        public int cardCount;
    }

    [Serializable]
    public class GameHistory
    {
        public int uniqueId;
        public int roomId;
        public int time;
        public int blind;
        public int chair;                    //the player's own seat, -1 when watching
        public int[] handLeftCard;           //the player's cards left at the end
        public hisMemberInfo[] memList;
    }
}
