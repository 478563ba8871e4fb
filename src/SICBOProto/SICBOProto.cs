using System;

namespace SICBOProto
{
	/// <summary>
	/// Bet kinds of the SICBO table; the value is also the index into the room's odds and limit
	/// lists. The sums 4 to 17 follow one another from 7.
	/// </summary>
	public enum enOddsType
	{
		/// <summary>
		/// The index into odds and the limit lists; the sums start at 7, so sum s is at s + 3, e.g.
		/// sum 10 is at 13.
		/// </summary>
		enOdds_1In6 = 0,        //one face
		enOdds_3sameIn1,        //any triple
		enOdds_3sameIn6,        //a given triple
		enOdds_2In15,           //two different faces
		enOdds_BigSmall,
		enOdds_OddEven,
		enOdds_2sameIn6,        //a given double
		enOdds_4,
		enOdds_5,
		enOdds_6,
		enOdds_7,
		enOdds_8,
		enOdds_9,
		enOdds_10,
		enOdds_11,
		enOdds_12,
		enOdds_13,
		enOdds_14,
		enOdds_15,
		enOdds_16,
		enOdds_17
	}

	public enum enGameState
	{
		enGameState_noStart = 0,
		enGameState_bet,
		enGameState_waitDealing,
		enGameState_dealing,
		enGameState_result
	}

	/// <summary>
	/// What the dealer takes on a triple; any other value takes every bet.
	/// </summary>
	public enum enLeopardDealerType
	{
		/// <summary>
		/// Any other value, 0 included, has the dealer take every bet on a triple.
		/// </summary>
		EAT_EXCEPT_DICE = 1,            //all but the face bets
		EAT_EXCEPT_NUMBER_DICE = 2      //all but the face and sum bets
	}

	[Serializable]
	public class oneBet
	{
		public enOddsType betType;
		public int betStart;
		public long betCount;
	}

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
		public int[] ball;              //three dice, 1 to 6
		public ResultPlayer nowPlayer;
		public WinBet[] winBet;
		public int logicSeq;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public enGameState gameStatus;
		/// <summary>
		/// A status that omits this field reads as 0, so on a triple the dealer takes every bet.
		/// </summary>
		public enLeopardDealerType leopardType;
		public string gameUniqueId;
		/// <summary>
		/// Both in milliseconds; the time spent is curOpAllSce minus curOpRemainSec, e.g. 12000 -
		/// 2000 = 10000 ms.
		/// </summary>
		public int curOpAllSce;         //ms
		public int curOpRemainSec;      //ms
		public ChairStatus nowPlayer;
		public oneBet[] allConfirmBetLists;
		public SC_SUBS_GAME_RESULET lastResult;
		public string vedioAddress;
		public int logicSeq;
	}

	//fixRoomPrivate of a SICBO room
	[Serializable]
	public class PveRoomSICBOInfo
	{
		/// <summary>
		/// Whole numbers here, where the roulette and OGLOK rooms use long limits and float odds.
		/// </summary>
		public int blindMin;
		public int blindMax;
		public int[] blindShow;
		public int[] odds;
		public int[] blindMinLists;
		public int[] blindMaxLists;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	//the big/small and odd/even roads; sent empty as the request
	[Serializable]
	public class SC_SUBS_QUERY_HISTORY
	{
		public historyBallLists bigBallList;
	}

	[Serializable]
	public class BallHistory
	{
		public int periode;
		public int[] ball;
	}

	//the dice of the last rounds; sent empty as the request
	[Serializable]
	public class SC_SUBS_QUERY_BALL_HISTORY
	{
		public BallHistory[] his;
	}

	//sent empty; answered with RouletteProto.SC_SUBS_QUERY_ROW_HISTORY
	[Serializable]
	public class SC_SUBS_QUERY_ROW_HISTORY
	{
	}

	[Serializable]
	public class GameHistory
	{
		public int periode;
		public long amount;
		public long finalJetton;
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
