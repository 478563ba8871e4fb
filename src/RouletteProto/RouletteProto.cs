/*
 * Declares the roulette table's messages and enums as plain serializable classes with public
 * fields. Bets go out as CS_SUBS_SEND_BET and come back as oneBet. The room-enter JSON
 * PveRoomRouletteInfo nests an SC_SUBS_GAME_STATUS, which carries the last result and the
 * historyBallLists roads; the result message and SC_SUBS_QUERY_HISTORY carry the same road type.
 * History has two levels: SC_SUBS_QUERY_ROW_HISTORY lists rows, each with an int historyUniqueId
 * matching the field of CS_SUBS_QUERY_HISTORY_DETAIL, and SC_SUBS_QUERY_HISTORY_Detail holds the
 * balls and HistoryBet lines.
 */
using System;

namespace RouletteProto
{
	/// <summary>
	/// Bet kinds of the roulette table; the value is also the index into the room's odds and
	/// limit lists.
	/// </summary>
	public enum enOddsType
	{
		/// <summary>
		/// The members take 0 to 8 in declaration order, so an odds or limit list needs nine
		/// entries to cover every kind, and enOdds_dozen is 4, read at odds[4].
		/// </summary>
		enOdds_straightSingle = 0,
		enOdds_redBlack,
		enOdds_smallBig,
		enOdds_evenOdd,
		enOdds_dozen,
		enOdds_2to1,
		enOdds_head,
		enOdds_bigEvenOdd,
		enOdds_smallEvenOdd
	}

	/// <summary>
	/// Numbered 0 to 4 in declaration order; the stop-bet, dealing and status messages carry one as
	/// gameStatus.
	/// </summary>
	public enum enGameState
	{
		enGameState_noStart = 0,
		enGameState_bet,
		enGameState_waitDealing,
		enGameState_dealing,
		enGameState_result
	}

	//one bet: its kind, the number it starts at and its amount
	[Serializable]
	public class oneBet
	{
		/// <summary>
		/// This is an int, while CS_SUBS_SEND_BET uses enOddsType; the int holds the enum's number,
		/// so 1 means enOdds_redBlack.
		/// </summary>
		public int betType;
		public int betStart;
		public long betCount;
	}

	//one drawn ball placed on the statistics road
	[Serializable]
	public class historyBall
	{
		public int row;
		public int column;
		public int ball;
	}

	[Serializable]
	public class historyBallLists
	{
		/// <summary>
		/// balls is a flat list of drawn numbers, while evenLists and bigLists give each ball with
		/// its own road cell.
		/// </summary>
		public int[] balls;
		public historyBall[] evenLists;
		public historyBall[] bigLists;
	}

	[Serializable]
	public class ChairStatus
	{
		public string playerid;
		public string playerNickName;
		public long jetton;
		public oneBet[] notSureBetList;
		public oneBet[] confirmBetLists;
	}

	//the player's share of a result
	[Serializable]
	public class ResultPlayer
	{
		public string playerid;
		public string nickName;
		public long bet;
		public long confirmBet;
		public long totalJetton;
		public long winLose;
	}

	[Serializable]
	public class WinBet
	{
		public enOddsType betType;
		public long winJetton;
	}

	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public enOddsType betType;
		public int betStart;
		public long betCount;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public string playerid;
		public oneBet bet;
		public long totalJetton;
		public int logicSeq;
	}

	//confirm, undo, clear, same and double are sent empty and answered with the bets they leave
	[Serializable]
	public class SC_SUBS_SEND_BET_CONFIRM
	{
		public string playerid;
		public oneBet[] betConfirm;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET_UNDO
	{
		public string playerid;
		public oneBet[] newBetLists;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET_CLEAR
	{
		public string playerid;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_SAME_GAME
	{
		public string playerid;
		public oneBet[] newBetLists;
		public string errorMsg;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET_2X
	{
		public string playerid;
		public oneBet[] newBetLists;
		public string errorMsg;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_BET_ERROR
	{
		public string errorMsg;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public string gameUniqueId;
		public int waitTime;            //ms
		public string vedioAddress;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_STOP_BET
	{
		public enGameState gameStatus;
		public string gameUniqueId;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_DEALING
	{
		public enGameState gameStatus;
		public string gameUniqueId;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_RESULET
	{
		/// <summary>
		/// A single number here, unlike the three-dice results of the dice games; bigBallList sends
		/// the roads along with it.
		/// </summary>
		public int ball;
		public ResultPlayer nowPlayer;
		public WinBet[] winBet;
		public historyBallLists bigBallList;
		public int logicSeq;
	}

	//the table as the room-enter snapshot gives it
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public enGameState gameStatus;
		public string gameUniqueId;
		/// <summary>
		/// Both values are in ms: curOpRemainSec over curOpAllSce gives the part left, so 6000 of
		/// 15000 is 40%.
		/// </summary>
		public int curOpAllSce;         //ms
		public int curOpRemainSec;      //ms
		public ChairStatus nowPlayer;
		public oneBet[] allConfirmBetLists;
		public SC_SUBS_GAME_RESULET lastResult;
		public historyBallLists bigBallList;
		public string vedioAddress;
		public int logicSeq;
	}

	//fixRoomPrivate of a roulette room
	[Serializable]
	public class PveRoomRouletteInfo
	{
		public long blindMin;
		public long blindMax;
		public long[] blindShow;
		/// <summary>
		/// The odds are float and the limits long, each read at an enOddsType index; blindMin and
		/// blindMax are single values kept beside the lists.
		/// </summary>
		public float[] odds;
		public long[] blindMinLists;
		public long[] blindMaxLists;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	[Serializable]
	public class SC_SUBS_QUERY_HISTORY
	{
		public historyBallLists bigBallList;
	}

	//one row of the payment history
	[Serializable]
	public class GameHistory
	{
		public string gameId;
		public int roomType;
		public int periode;
		public string type;
		public long amount;
		public long finalJetton;
		/// <summary>
		/// It has the same name and int type as the field of CS_SUBS_QUERY_HISTORY_DETAIL, so a
		/// row's id can be sent back as it is.
		/// </summary>
		public int historyUniqueId;
	}

	[Serializable]
	public class SC_SUBS_QUERY_ROW_HISTORY
	{
		public GameHistory[] his;
	}

	[Serializable]
	public class CS_SUBS_QUERY_HISTORY_DETAIL
	{
		public int historyUniqueId;
	}

	//one bet of a history row
	[Serializable]
	public class HistoryBet
	{
		public oneBet bet;
		public float odds;
		public long win;
		public long time;               //ms
		public long winTime;            //ms
	}

	[Serializable]
	public class SC_SUBS_QUERY_HISTORY_Detail
	{
		public string gameId;
		/// <summary>
		/// An array here, though the live result sends a single int.
		/// </summary>
		public int[] ball;
		public HistoryBet[] betLists;
	}

	[Serializable]
	public class SC_SUBS_ROOM_BACKLOBBY
	{
		public string levelPlayerId;
		public bool result;
		public string reason;
		public long jetton;
	}

	[Serializable]
	public class oneRoom
	{
		public int roomId;
		public int roomType;
		public long blindMin;
		public long blindMax;
		public int playerCount;
		public int[] balls;
	}

	[Serializable]
	public class SC_SUBS_QUERY_ROOMLIST
	{
		public oneRoom[] roomList;
		public string willShowMessage;
	}
}
