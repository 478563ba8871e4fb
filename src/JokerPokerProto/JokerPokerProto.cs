/*
 * Declares the plain serializable classes of the joker poker game: the table state, the deal, the
 * held cards, the gamble round, the requested cards, the jackpot query, the saved scene contents,
 * the room list, the room history and the game log. Classes prefixed CS_ and SC_ come in pairs
 * that share a suffix, and the other classes are carried inside them as fields or arrays. They
 * hold only public fields and no logic.
 */
using System;

namespace JokerPokerProto
{
	[System.Serializable]
	public class TableInfo
	{
		public long gameUniqueId;
		public enGameState gameStatus;
		public int logicSeq;
		public int roomType;
		public int betCnt;
		public int[] betArry;
		/// <summary>
		/// The odds list uses SuperDragonProto's GameOddsUnit; no odds type is declared in this
		/// namespace.
		/// </summary>
		public SuperDragonProto.GameOddsUnit[] gameOddsList;
		public long localJackpotScore;
		public long onlineJackpotScore;
		public bool bIsReset;
		public string sceneInfo;
		public string lastSubMessage;
		public string mLastHoldMsg;
	}

	//发牌
	[System.Serializable]
	public class SC_SUBS_GAME_START
	{
		public int[] cardList;
		public int iBet;
		public long allPacketJetton;
		public long periode;
		public long localJackpotScore;
		public long onlineJackpotScore;
		/// <summary>
		/// The same logicSeq field appears in TableInfo and in the start, hold, gamble start and
		/// gamble replies.
		/// </summary>
		public int logicSeq;
	}

	//保留牌
	[System.Serializable]
	public class CS_SUBS_HOLD_CARD
	{
		public int[] holdCardIndexList;
	}

	[System.Serializable]
	public class SC_SUBS_HOLD_CARD
	{
		public int[] cardList;
		public int[] clientHoldSeq;
		public int[] winCardList;
		public int winCardType;
		/// <summary>
		/// gambleButton is an int array in this reply, in SC_SUBS_GAMBLE_SELECT and in Gamble_Scene
		/// alike.
		/// </summary>
		public int[] gambleButton;
		public int iBet;
		public long iWinScore;
		public int winJackPotType;
		public long winJackPotScore;
		public long allPacketJetton;
		public long periode;
		public long localJackpotScore;
		public long onlineJackpotScore;
		public int logicSeq;
	}

	//比倍
	[System.Serializable]
	public class CS_SUBS_GAMBLE_SELECT
	{
		public bool IsBig;
		public int gambleBetType;
	}

	[System.Serializable]
	public class SC_SUBS_GAMBLE_SELECT_START
	{
		public long GambleAmount;
		public int[] cardHistory;
		public int logicSeq;
	}

	[System.Serializable]
	public class SC_SUBS_GAMBLE_SELECT
	{
		public int cardValue;
		/// <summary>
		/// Both gamble messages carry cardHistory, while Gamble_Scene carries cardColorHistory
		/// instead.
		/// </summary>
		public int[] cardHistory;
		public long GambleAmount;
		public long curWin;
		public long gambolWin;
		public long allPacketJetton;
		public bool bPlayNext;
		public int[] gambleButton;
		public int logicSeq;
	}

	//指定牌
	[System.Serializable]
	public class CS_SUBS_GM_MESSAGE
	{
		public int[] wantCardList;
	}

	[System.Serializable]
	public class SC_SUBS_GM_MESSAGE
	{
		public int cardType;
		public int[] keyCardList;
	}

	//奖池
	[System.Serializable]
	public class SC_SUBS_QUERY_JACKPOT
	{
		public long localJackpotScore;
		public long onlineJackpotScore;
	}

	//遊戲場景內容
	[System.Serializable]
	public class Draw_Scene
	{
		public int[] cardList;
	}

	[System.Serializable]
	public class Gamble_Scene
	{
		public long GambleAmount;
		public long GambleWin;
		public int[] cardColorHistory;
		public int[] gambleButton;
	}

	//房间今日牌型
	[System.Serializable]
	public class HistorySnapshotNew
	{
		public int t;
		public int c;
	}

	[System.Serializable]
	public class RoomUnit
	{
		public int roomId;
		public string playerName;
		public long localJackPotScore;
		public HistorySnapshotNew[] history;
	}

	//房间列表
	[System.Serializable]
	public class SC_SUBS_QUERY_ROOMLIST
	{
		public int roomType;
		public RoomUnit[] roomList;
		public string willShowMessage;
		public int[] roomTypeList;
		public RoomTyJackPot[] jackpotRoomType;
		public long OnlineJackPotScore;
	}

	//房间历史
	[System.Serializable]
	public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		public int roomId;
	}

	[System.Serializable]
	public class HistoryDetail
	{
		public int roomId;
		public int periode;
		public string nickName;
		public int cardType;
		public long Bet;
		public long score;
		public int[] cardList;
		public int[] WinCardList;
		public int timeStamp;
	}

	[System.Serializable]
	public class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		public int roomId;
		public HistoryDetail[] histroyList;
	}

	//游戏记录
	[System.Serializable]
	public class CS_SUBS_QUERY_ROOM_GAME_LOG
	{
		public int room_id;
		/// <summary>
		/// The reply, SC_SUBS_QUERY_ROOM_GAME_LOG, has these same two fields plus a detail string.
		/// </summary>
		public long periode;
	}

	[System.Serializable]
	public class SC_SUBS_QUERY_ROOM_GAME_LOG
	{
		public int room_id;
		public long periode;
		public string detail;
	}
}
