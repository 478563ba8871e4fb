/*
 * Declares the OGLOK dice table's messages and enums as plain serializable classes with public
 * fields. Bets go out as CS_SUBS_SEND_BET and come back as oneBet. The room-enter JSON
 * PveRoomOGLOKInfo nests an SC_SUBS_GAME_STATUS, which in turn nests the last
 * SC_SUBS_GAME_RESULET, so one snapshot carries the bets, the timer and the last dice. enOddsType
 * numbers both tag a bet and index the room's odds and limit arrays. The bet and round messages
 * carry a logicSeq; the query and leave messages don't.
 */
using System;

namespace OGLOKProto
{
	/// <summary>
	/// Bet kinds of the OGLOK dice table, in the order of the table's cells; the value is also the
	/// index into the room's odds and limit lists.
	/// </summary>
	public enum enOddsType
	{
		/// <summary>
		/// The members take 0 to 5 in declaration order, so enOdds_3In4 is 4 and is read at
		/// odds[4], blindMinLists[4] and blindMaxLists[4]; inserting or moving a member shifts
		/// every later index.
		/// </summary>
		enOdds_1In6 = 0,        //one face
		enOdds_3sameIn1,        //any triple
		enOdds_3sameIn6,        //a given triple
		enOdds_2sameIn6,        //a given double
		enOdds_3In4,            //three of four faces
		enOdds_2In15            //two different faces
	}

	/// <summary>
	/// Numbered 0 to 4 in declaration order; the stop-bet, dealing and status messages carry one of
	/// these as gameStatus.
	/// </summary>
	public enum enGameState
	{
		enGameState_noStart = 0,
		enGameState_bet,
		enGameState_waitDealing,
		enGameState_dealing,
		enGameState_result
	}

	[Serializable]
	public class oneBet
	{
		public enOddsType betType;
		public int betStart;
		public long betCount;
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
		public int[] ball;              //three faces, 1 to 6
		public ResultPlayer nowPlayer;
		public WinBet[] winBet;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public enGameState gameStatus;
		public string gameUniqueId;
		/// <summary>
		/// Both values are in ms, so their ratio needs no conversion: 6000 left of 15000 is 40% of
		/// the step.
		/// </summary>
		public int curOpAllSce;         //ms
		public int curOpRemainSec;      //ms
		public ChairStatus nowPlayer;
		public oneBet[] allConfirmBetLists;
		/// <summary>
		/// The previous round's result has the same shape as the live result message, so one reader
		/// serves both.
		/// </summary>
		public SC_SUBS_GAME_RESULET lastResult;
		public string vedioAddress;
		public int logicSeq;
	}

	//fixRoomPrivate of an OGLOK room
	[Serializable]
	public class PveRoomOGLOKInfo
	{
		public long blindMin;
		public long blindMax;
		public long[] blindShow;
		/// <summary>
		/// The odds are float while bet and win amounts are long; like the two limit lists, they
		/// are read at an enOddsType index.
		/// </summary>
		public float[] odds;
		public long[] blindMinLists;
		public long[] blindMaxLists;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	[Serializable]
	public class BallHistory
	{
		public int[] ball;
	}

	[Serializable]
	public class CS_SUBS_QUERY_BALL_LIST
	{
	}

	[Serializable]
	public class SC_SUBS_QUERY_BALL_LIST
	{
		public BallHistory[] his;
	}

	//sent empty; answered with RouletteProto.SC_SUBS_QUERY_ROW_HISTORY
	[Serializable]
	public class SC_SUBS_QUERY_ROW_HISTORY
	{
	}

	[Serializable]
	public class CS_SUBS_QUERY_HISTORY_Detail
	{
		/// <summary>
		/// An int, the same type as the historyUniqueId in RouletteProto's history rows and detail
		/// request.
		/// </summary>
		public int historyUniqueId;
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
