/*
 * Serializable message classes for a slot game: room list, balance refresh, auto-play count, bet
 * changes, spin start and results, reel holding, table state, leaving and history lookups. Every
 * class holds public fields only and no behaviour, so its field names and types define the
 * serialized shape. Requests hold the player's input and replies add a logicSeq. Nested classes
 * such as SymbolList, GameOddsUnit and the history body classes build up the larger replies.
 */
using System;

namespace SuperDragonProto
{
	[Serializable]
	public class RoomUnit
	{
		public int		roomId;
		public string 	playerName;
		public bool		bIsCanPlay;
	}

	//试玩房间
	[Serializable]
	public class SC_SUBS_QUERY_ROOMLIST
	{
		public int roomType;
		public RoomUnit[] roomList;
		public string willShowMessage;
		public int[] roomTypeList;
		public long showJetton;
		/// <summary>
		/// This uses the GameOddsUnit declared further down in this namespace, the same type that
		/// TableInfo carries.
		/// </summary>
		public GameOddsUnit[] gameOddsList;
	}
	
	//广播剩余余额
	[System.Serializable]
	public class SC_SUBS_REFRESH_BALANCE
	{
		public int nowCoin;        //剩余金币
		/// <summary>
		/// nowCoin is an int while allPacketJetton is a long, so the displayed balance can go past
		/// int range but nowCoin cannot.
		/// </summary>
		public long allPacketJetton;//自己当前身上金币，用来显示
		public int logicSeq;
	}
	
	//设置自动游戏次数
	[System.Serializable]
	public class CS_SUBS_SET_AUTO_TIMES
	{
		/// <summary>
		/// The request sends only the count, and SC_SUBS_SET_AUTO_TIMES echoes it with a logicSeq.
		/// </summary>
		public int autoTimes;

	}
	
	//广播自动游戏次数
	[System.Serializable]
	public class SC_SUBS_SET_AUTO_TIMES
	{
		public int autoTimes;
		public int logicSeq;
	}
	
	//修改下注金额
	[System.Serializable]
	public class CS_SUBS_BROAD_CHANGE_BET
	{
		public int bet;
	}

	//修改下注金额
	[System.Serializable]
	public class SC_SUBS_BROAD_CHANGE_BET
	{
		public int bet;
		public int logicSeq;
	}
	
	//游戏开始押注
	[System.Serializable]
	public class CS_SUBS_GAME_START
	{
		public int iBet;
		public bool bIsAuto;
	}

	//英雄联盟：排序问题，所以采用结构体
	[System.Serializable]
	public class SymbolList
	{
		public int[] Symbol;
	}

	//游戏开始押注
	[System.Serializable]
	public class SC_SUBS_GAME_START
	{
		/// <summary>
		/// This is an array of SymbolList wrappers, each holding its own int array, used in place
		/// of a jagged array.
		/// </summary>
		public SymbolList[] iLineBolck;
		public int[] winPayLineInfo;
		public long iTotalWinScore;
		public int autoTimes;
		public int iBet;
		public long periode;
		public long curJetton;
		public int logicSeq;
		public int timestamp;
		//        0=无,1=大満贯，2=满贯，3=大赢,4=赢
		public int winType;
	}

	//持续模式锁住指定的轮子
	[System.Serializable]
	public class CS_SUBS_HOLD_REEL
	{
		public int reel;
	}

	//当前保持轮子列表
	[System.Serializable]
	public class SC_SUBS_HOLD_REEL
	{
		public int[] haveHoldReel;
		public int logicSeq;
	}
	
	[System.Serializable]
	public class ChairStatus
	{
		public int betCnt;
	}
	
	//遊戲場景內容
	[System.Serializable]
	public class CommonGame_Show_Scene
	{
		public int remaindAutoTimes;
	}

	[System.Serializable]
	public class GameOddsUnit {
		public int type;
		public int odds;
	}
	
	[System.Serializable]
	public class TableInfo
	{
		public int gameUniqueId;
		public enGameState gameStatus;
		public int logicSeq;
		public int playerState;
		public string lastSubMessage;
		public string sceneInfo;
		public int betCnt;
		public int roomType;
		public int[] betArry;
		public int curTimestamp;
		public int[] haveHoldReelList;
		public GameOddsUnit[] gameOddsList;
	}
	
	//离开房间
	[System.Serializable]
	public class SC_SUBS_LEAVE
	{
		public bool result;
		public string levelPlayerId;
		public long jetton;
		public string reason;
		public bool bMustOut;
		
	}
	[System.Serializable]
	public class BaseGameRecord
    {
		public string[] lb;  // 輪盤停留
		public string[] wo;  // 贏分
		public int te;  // 倍數
		public int bet;  // 投注
    }

	[System.Serializable]
	public class GameRecord {
		public int ui; // 隨機號碼
		public string gi;  // 遊戲回應
		public string pe;  // 遊戲局號
		public long ee;     // 時戳
		public int we;  //  總線數
		public int ie;  //  免費遊戲
		public long tp;  //      0=一般用戶, <br /> 1=試玩
		public string be;  //      base64序列化後的押注資訊
	}
	
	
	[System.Serializable]
	public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
	{
		public int roomId;    //房間號
		public long periode;   //局號
	}
	[System.Serializable]
	public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		/// <summary>
		/// History lookups use a cmd plus body envelope, unlike the flat messages above. The reply
		/// mirrors this envelope and echoes roomId and periode beside the GameRecord.
		/// </summary>
		public int cmd;
		public CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
	}
	[System.Serializable]
	public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
	{
		public int roomId;    //房間號
		public long periode;   //局號
		public GameRecord recode; //游戏记录
	}
	[System.Serializable]
	public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		public int cmd;
		public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
	}
	
}
