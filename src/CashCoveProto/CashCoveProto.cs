/*
 * Serializable message classes for the Cash Cove slot game: the reel symbols, the winning
 * paylines, the room list, the table state, the main and free spins, and the round records. They
 * hold only public fields and no logic, and each field name must match the key it is read from.
 * BaseGameRecord and FreeGameRecord give the short-keyed round records their own classes.
 */
using System;

namespace CashCoveProto
{
	//转轴上的一个符号
	[System.Serializable]
	public class SymbolInfo
	{
		/// <summary>
		/// Here a symbol is a string, unlike the int symbols of Birds Party.
		/// </summary>
		public string Symbol;
		public int posX;
		public int posY;
	}

	//中奖路
	[System.Serializable]
	public class winPayLine
	{
		/// <summary>
		/// symbolList holds only the cells on this line. Its winScore is an int, while the spin
		/// totals are longs.
		/// </summary>
		public SymbolInfo[] symbolList;
		public int winScore;
	}

	//房间列表
	[System.Serializable]
	public class SC_SUBS_QUERY_ROOMLIST
	{
		public int roomType;
		/// <summary>
		/// The rooms reuse SuperDragonProto.RoomUnit, so a change to that class changes this
		/// message as well.
		/// </summary>
		public SuperDragonProto.RoomUnit[] roomList;
		public string willShowMessage;
		public int[] roomTypeList;
		public RoomTyJackPot[] jackpotRoomType;
		public long showJetton;
	}

	[System.Serializable]
	public class TableInfo
	{
		public long gameUniqueId;
		public enGameState gameStatus;
		public int logicSeq;
		public int playerState;
		public string lastSubMessage;
		public string sceneInfo;
		public int betCnt;
		public int roomType;
		public int[] betArry;
		/// <summary>
		/// curTimestamp and curJetton let the table state carry the purse and a time without
		/// waiting for a spin.
		/// </summary>
		public long curTimestamp;
		public long curJetton;
	}

	//游戏开始押注
	[System.Serializable]
	public class SC_SUBS_GAME_START
	{
		/// <summary>
		/// iLineBolck holds the reel area as symbols with positions, and winPayLineInfo holds the
		/// lines that paid.
		/// </summary>
		public SymbolInfo[] iLineBolck;
		public winPayLine[] winPayLineInfo;
		public long iTotalWinScore;
		public int autoTimes;
		public int iBet;
		public long periode;
		public long curJetton;
		public int logicSeq;
		public long timestamp;
		public bool bHaveSmallGame;
	}

	//免费游戏
	[System.Serializable]
	public class SC_SUBS_GAME_SMALLGAME_START
	{
		public SymbolInfo[] iLineBolck;
		public winPayLine[] winPayLineInfo;
		public long iTotalWinScore;
		public int curTotalFreeTimes;
		public int curUseFreeTimes;
		/// <summary>
		/// iTimes comes only with free spins, beside the used and total free-spin counts.
		/// </summary>
		public int iTimes;
		public bool bAddSmallGame;
		public long curJetton;
		public int logicSeq;
		public long timestamp;
	}

	//遊戲場景內容
	[System.Serializable]
	public class FreeGame_Scene
	{
		public long totalWin;
		public int curFreeTimes;
		public int TotalFreeTimes;
	}

	//游戏记录
	[System.Serializable]
	public class GameRecord
	{
		public string gi;  // 遊戲回應
		public string pe;  // 遊戲局號
		public long we;    // 總贏分
		public long tp;    // 時戳
		public string be;  // 主遊戲
		public string[] ft;  // 免費遊戲
		public string[] go;
		public string jn;
	}

	[System.Serializable]
	public class BaseGameRecord
	{
		/// <summary>
		/// These short keys must stay exactly as sent, since the record is read by matching field
		/// names.
		/// </summary>
		public string[] lb;  // 輪盤停留
		public string[] wo;  // 贏分
		public long te;  // 贏分
		public int bet;  // 投注
		public bool hsg;  // 有免費遊戲
	}

	[System.Serializable]
	public class FreeGameRecord
	{
		/// <summary>
		/// A free-game record shares lb and wo with the base record and adds its own counters.
		/// </summary>
		public string[] lb;
		public string[] wo;
		public long tw;
		public int cfs;
		public int tcfs;
		public int cft;
		public int rts;
		public bool bsg;
	}

	[System.Serializable]
	public class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
	{
		public int roomId;    //房間號
		public long periode;   //局號
		public GameRecord recode; //游戏记录
	}
	[System.Serializable]
	public class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		/// <summary>
		/// cmd travels beside the body that carries the room, the round number and the record.
		/// </summary>
		public int cmd;
		public SC_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
	}
}
