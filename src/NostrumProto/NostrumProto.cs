using System;

namespace NostrumProto
{
	/// <summary>
	/// Sub-commands of the Nostrum Gems slot ("25") that the code names. The history detail is 17,
	/// as LobbyManager tags it; the others are the numbers the Super Dragon Deluxe root switches
	/// on (start 1, leave 8, balance 18, hold reel 19), and 7 is the room list as in the other slots.
	/// </summary>
	public enum command
	{
		SUBS_GAME_START = 1,
		SUBS_QUERY_ROOMLIST = 7,
		SUBS_LEAVE = 8,
		SUBS_QUERY_ROOM_HISTROY_DETAIL = 17,
		SUBS_REFRESH_BALANCE = 18,
		SUBS_HOLD_REEL = 19
	}

	/// <summary>
	/// The value is the multiple itself.
	/// </summary>
	public enum enMultipleType
	{
		enMultiple_1 = 1,
		enMultiple_2 = 2,
		enMultiple_3 = 3,
		enMultiple_5 = 5,
		enMultiple_10 = 10,
		enMultiple_15 = 15
	}

	//线上的一格
	[System.Serializable]
	public class LinePoint
	{
		public int reel;
		public int Column;
	}

	//一条线
	[System.Serializable]
	public class LineBase
	{
		public int lineNum;
		public LinePoint[] lineDetail;
	}

	//中奖线
	[System.Serializable]
	public class PayLineData
	{
		public int iLineNum;
		public long winScore;
	}

	//游戏记录的主游戏
	[System.Serializable]
	public class BaseGameRecord
	{
		public string[] lb;  // 輪盤停留
		public PayLineData[] wo;  // 贏分
		public int te;  // 倍數
		public int bet;  // 投注
	}

	[System.Serializable]
	public class TableInfo
	{
		public long gameUniqueId;
		public int logicSeq;
		public int roomType;
		public int betCnt;
		public int[] betArry;
		public SuperDragonProto.GameOddsUnit[] gameOddsList;
		public LineBase[] lineInfo;
	}

	//游戏开始押注
	[System.Serializable]
	public class SC_SUBS_GAME_START
	{
		public SuperDragonProto.SymbolList[] iLineBolck;
		public PayLineData[] winPayLineInfo;
		public long iTotalWinScore;
		public int iBet;
		public long periode;
		public enMultipleType multipleType;
		public int logicSeq;
	}
}
