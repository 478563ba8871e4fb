using System;

namespace AduQProto
{
	// The messages of AduQ (game "10"): each player's dominoes against the banker's.

	//one seat of the table
	[Serializable]
	public class ChairStatus
	{
		public int charId;
		public string playerid;
		public bool bIsSet;             //someone sits here
		public bool isPlaying;          //the seat plays this round
		public long jetton;             //chips on the table
		public int bet;
		public long allPacketJetton;    //the player's whole purse
		public int[] cardList;          //the seat's two dominoes, once dealt
		public bool isShowCard;         //the seat has turned its dominoes
		public bool willSameGame;
		public bool willStandUp;
		public bool willLobby;
	}

	//a seat's dominoes
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int charId;
		public int[] cardList;
		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betCount;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int iCharId;
		public long betCount;
		public long totalJetton;        //chips on the table
		public long allPacketJetton;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_SAME_GAME
	{
		public int iCharId;
		public bool willSameGame;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_LOBBY
	{
		public int iCharId;
		public bool willLobby;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_WILL_STANDUP
	{
		public int iCharId;
		public bool willStandUp;
		public int logicSeq;
	}

	//one seat's result against the banker
	[Serializable]
	public class CmpPlayer
	{
		public int CharId;
		public string playerid;
		public long bet;
		public long winJetton;          //negative for a loss
		public long feeJetton;
		public long totalJetton;
		public long allPacketJetton;
		public int[] holeCards;         //the seat's dominoes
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
		public int button;              //the banker's seat, -1 for none
		public int gameUniqueId;
		public int waitTime;            //milliseconds to bet
		public int[] shortHistory;         //enHistoryWinShortType
		public int logicSeq;
	}

	//the room's state, sent on entering it (FixRoomTexasInfo.gameStatus)
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int gameStatus;          //enGameState
		public int button;
		public int gameUniqueId;
		public int curOpAllSce;         //milliseconds the state lasts
		public int curOpRemainSec;      //milliseconds left in this state
		public ChairStatus[] chairStatusList;
		public SC_SUBS_COMP_CARDS_RES lastResult;
		public int[] shortHistory;         //enHistoryWinShortType
		public string vedioAddress;     //the live stream
		public int logicSeq;
	}

	//one seat's bet when the bets close
	[Serializable]
	public class betSure
	{
		public int charId;
		public int bet;
		public long totalJetton;
		public long allPacketJetton;
	}

	//the bets are closed: every seat's bet
	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		public enGameState gameStatus;
		public betSure[] chairBetSure;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_DEALING
	{
		public int waitTime;
		public int logicSeq;
	}

	[Serializable]
	public class CS_SUBS_ADD_CHIPS
	{
		public long addToJetton;
	}

	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int iCharId;
		public long addToJetton;        //the chips on the table after adding
		public long bet;
		public long allPacketJetton;
		public int logicSeq;
	}

	//a seat turns its dominoes (hit card)
	[Serializable]
	public class SC_SUBS_SHOW_CARD
	{
		public int charId;
		public int[] cardList;
	}

	[Serializable]
	public class SC_SUBS_IS_ONLINE
	{
		public long uniqueId;
	}

	//the room's fixed settings: the JSON held in roomInfo.fixRoomPrivate
	[Serializable]
	public class FixRoomTexasInfo
	{
		public int minGold;
		public int maxGold;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	//one round of the history (CMD_QUERY_GAMEHISTORY)
	[Serializable]
	public class GameHistory
	{
		public int uniqueId;
		public bool isVoid;
		public int Button;
		public int[] dice;              //two dominoes a seat, seat by seat
		public TexaspokerProto.hisMemberInfo[] memList;
	}

	// The sub-commands as the AduQ table tells its messages apart (Game10_EventArgs_GameMsg.iCmd):
	// those of AduQProto.command, with hit card the 13 that the server's show card arrives as.
	public enum enGameStatusID
	{
		enGameStatusID_SUBS_HAND_CARD = 1,
		enGameStatusID_SUBS_SEND_BET = 2,
		enGameStatusID_SUBS_SAME_GAME = 3,
		enGameStatusID_SUBS_sBACK_LOBBY = 4,
		enGameStatusID_SUBS_STAND_UP = 5,
		enGameStatusID_SUBS_COMP_CARDS = 6,
		enGameStatusID_SUBS_GAME_START = 7,
		enGameStatusID_SUBS_STOP_BET = 9,
		enGameStatusID_SUBS_GAME_DEALING = 10,
		enGameStatusID_SUBS_GAME_ADDJETTON = 11,
		enGameStatusID_SUBS_HIT_CARD = 13,
		enGameStatusID_SUBS_SHOW_CARD = 14,
	}
}
