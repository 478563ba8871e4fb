using System;

namespace DaduProto
{
	// The messages of Bandar DaDu (game "8"): each player throws two dice against the banker's.

	//one seat of the table
	[Serializable]
	public class ChairStatus
	{
		public int charId;
		public string playerid;
		public bool bIsSet;             //someone sits here
		public bool isPlaying;          //the seat plays this round
		public bool isBandarSit;        //the seat is the banker's
		public long jetton;             //chips on the table
		public long bet;
		public long allPacketJetton;    //the player's whole purse
		public int[] cardList;          //the seat's two dice, once thrown
		public bool willSameGame;
		public bool willStandUp;
		public bool willLobby;
	}

	//a seat's dice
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
		/// <summary>
		/// Sent as an int; SC_SUBS_SEND_BET carries the bet back as a long.
		/// </summary>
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
		public int[] holeCards;         //the seat's dice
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
		/// <summary>
		/// Each seat's full ChairStatus, not only its player id.
		/// </summary>
		public ChairStatus[] playerIdList;
		public int button;              //the banker's seat, -1 for none
		public int gameUniqueId;
		public int waitTime;            //milliseconds to bet
		public enHistoryWinShortType[] shortHistory;
		public int logicSeq;
	}

	//the room's state, sent on entering it (FixRoomTexasInfo.gameStatus)
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int gameStatus;          //enGameState
		public int button;
		public int gameUniqueId;
		public int curOpRemainSec;      //milliseconds left in this state
		public ChairStatus[] chairStatusList;
		public SC_SUBS_COMP_CARDS_RES lastResult;
		public enHistoryWinShortType[] shortHistory;
		public string vedioAddress;     //the live stream
		public int logicSeq;
	}

	//the bets are closed: every seat's bet
	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		/// <summary>
		/// An enGameState value here, while SC_SUBS_GAME_STATUS carries the state as a plain int.
		/// </summary>
		public enGameState gameStatus;
		public AduQProto.betSure[] chairBetSure;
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
		/// <summary>
		/// The amount to add; the reply's addToJetton is instead the table total after adding.
		/// </summary>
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
		public int bandarBuyIn;         //the least a banker brings to the table
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	//one round of the history (CMD_QUERY_GAMEHISTORY)
	[Serializable]
	public class GameHistory
	{
		public int uniqueId;
		public bool isVoid;
		public int Button;
		/// <summary>
		/// The k-th seat listed, counting from 0, has its dice at indexes 2k and 2k+1, so three
		/// seats give six values.
		/// </summary>
		public int[] dice;              //two dice a seat, seat by seat
		public TexaspokerProto.hisMemberInfo[] memList;
	}
}
