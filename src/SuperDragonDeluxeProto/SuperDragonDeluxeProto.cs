/*
 * Serializable message and record classes for one slot game: bet changes, spin start and results,
 * reel holding, table state, leaving a room and per-round history queries. They hold only public
 * fields and no logic, so each field's name and type define the data shape that a field-based
 * serializer reads and writes. Renaming a field changes that shape. Request classes carry the
 * player's input alone, while their SC_ counterparts echo it back with a logicSeq added.
 */
namespace SuperDragonDeluxeProto
{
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
		/// The grid is sent as an array of SymbolList wrappers rather than a jagged int array, and
		/// each wrapper holds its own int array of symbols.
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
		/// <summary>
		/// Each GameOddsUnit pairs a type number with its odds value, and the whole table's odds
		/// arrive in this one array.
		/// </summary>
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
		/// <summary>
		/// These fields have two-letter names, so their meaning rests only on the trailing
		/// comments. This record reaches the client nested in the history reply body as recode.
		/// </summary>
		public int ui; // 隨機號碼
		public string gi;  // 遊戲回應
		public string pe;  // 遊戲局號
		public int ee;     // 時戳
		public int we;  //  總線數
		public int ie;  //  免費遊戲
		public int tp;  //      0=一般用戶, <br /> 1=試玩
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
		/// The request wraps a cmd number around a body class. The reply uses the same envelope, so
		/// only the body carries the room and the round being looked up.
		/// </summary>
		public int cmd;
		public CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
	}
	[System.Serializable]
	public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
	{
		public int roomId;    //房間號
		public long periode;   //局號
		/// <summary>
		/// The reply echoes roomId and periode from the request body and adds the GameRecord for
		/// that round.
		/// </summary>
		public GameRecord recode; //游戏记录
	}
	[System.Serializable]
	public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		public int cmd;
		public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
	}
	
}
