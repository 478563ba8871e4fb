/*
 * Defines the messages and records of a five-reel slot game with paying lines, a free game, a
 * dragon-turnover jackpot and a card gamble. Each CS_ class carries what the player picks (lines
 * and bet, a dragon to turn over or select, a suit to gamble on), and the SC_ class of the same
 * name carries the server's outcome. Every SC_ message except the room list carries logicSeq, and
 * several repeat the four jackpot scores. TableInfo and the *_Scene types hold a table's state,
 * while GameRecord and the record types after it shape the round history.
 */
using System;

namespace Dragons5Proto
{
	//转轴一行的符号
	[System.Serializable]
	public class SymbolList
	{
		/// <summary>
		/// The spin and free-game replies send the reel window as an array of these, and row tells
		/// which row an entry's Symbol strings fill.
		/// </summary>
		public int row;
		public string[] Symbol;
	}

	//中奖线
	[System.Serializable]
	public class PayLineData
	{
		/// <summary>
		/// Each result lists one of these per paying line: iLineNum identifies the line and
		/// winScore is that line's win, while the message's iTotalWinScore carries the total.
		/// </summary>
		public int iLineNum;
		public string WinSymbol;
		public long winScore;
		public int WildCnt;
		public int SelectMultiplier;
	}

	[System.Serializable]
	public class RoomUnit
	{
		public int roomId;
		public string playerName;
		public bool bIsCanPlay;
		public long MinorScore;
		public long MiniScore;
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
		public long showJetton;
		/// <summary>
		/// The room list carries only the two larger jackpots; each RoomUnit carries its own
		/// MinorScore and MiniScore.
		/// </summary>
		public long GrandScore;
		public long MajorScore;
	}

	[System.Serializable]
	public class TableInfo
	{
		/// <summary>
		/// Unlike the room list, the table state carries all four jackpot scores, along with
		/// bOpenGamble, which the spin, free-game, turnover and select-dragon replies also repeat.
		/// </summary>
		public long gameUniqueId;
		public enGameState gameStatus;
		public int logicSeq;
		public int playerState;
		public string lastSubMessage;
		public string sceneInfo;
		public int betCnt;
		public int lineCnt;
		public int roomType;
		public int[] betArry;
		public long curTimestamp;
		public bool bOpenGamble;
		public long GrandScore;
		public long MajorScore;
		public long MinorScore;
		public long MiniScore;
	}

	//游戏开始押注
	[System.Serializable]
	public class CS_SUBS_GAME_START
	{
		/// <summary>
		/// The reply has matching iLineCnt and iBet fields, and an autoTimes count that goes with
		/// bIsAuto.
		/// </summary>
		public int LineCount;
		public int iBet;
		public bool bIsAuto;
	}

	//游戏开始押注
	[System.Serializable]
	public class SC_SUBS_GAME_START
	{
		public SymbolList[] iLineBolck;
		public PayLineData[] winPayLineInfo;
		public long iTotalWinScore;
		public int autoTimes;
		public int iBet;
		public int iLineCnt;
		public long periode;
		public long curJetton;
		public int logicSeq;
		public long timestamp;
		/// <summary>
		/// Per the record comments on hsg and hj, these two flags tell whether the spin opened the
		/// dragon turnover or the free game.
		/// </summary>
		public bool bHaveJackPot;
		public bool bHaveSmallGame;
		public bool bOpenGamble;
		public long GrandScore;
		public long MajorScore;
		public long MinorScore;
		public long MiniScore;
	}

	//免费游戏
	[System.Serializable]
	public class SC_SUBS_GAME_SMALLGAME_START
	{
		public SymbolList[] iLineBolck;
		public PayLineData[] winPayLineInfo;
		public long iTotalWinScore;
		/// <summary>
		/// curUseFreeTimes and curTotalFreeTimes track progress through the free game;
		/// rmaindSelectDragonTimes counts the selections left for the select-dragon message.
		/// </summary>
		public int curTotalFreeTimes;
		public int curUseFreeTimes;
		public int rmaindSelectDragonTimes;
		public int RedEnvelopeTimes;
		public int PayLineNum;
		public bool bAddSmallGame;
		public int bHaveJackPot;
		public bool bOpenGamble;
		public long curJetton;
		public int logicSeq;
		public long timestamp;
		public long GrandScore;
		public long MajorScore;
		public long MinorScore;
		public long MiniScore;
	}

	//奖池
	[System.Serializable]
	public class SC_SUBS_UPDATE_JACKPOT_POOL
	{
		public long GrandScore;
		public long MajorScore;
		public long MinorScore;
		public long MiniScore;
		public int logicSeq;
	}

	//开始翻龙
	[System.Serializable]
	public class SC_SUBS_GAME_START_JACKPOT
	{
		/// <summary>
		/// showDragonSeq opens the turnover. Each pick then names dragonSeqIndex with a board
		/// position, and the reply returns the dragon found there along with bAward and
		/// jackPotScore.
		/// </summary>
		public int[] showDragonSeq;
		public int logicSeq;
	}

	//翻龙
	[System.Serializable]
	public class CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
	{
		public int dragonSeqIndex;
		public int posX;
		public int posY;
	}

	[System.Serializable]
	public class SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
	{
		public int posX;
		public int dragonSeqIndex;
		public int dragon;
		public bool bAward;
		public int JackPotDragon;
		public long totalWin;
		public long jackPotScore;
		public long curJetton;
		public bool bOpenGamble;
		public int logicSeq;
	}

	//选龙
	[System.Serializable]
	public class CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON
	{
		/// <summary>
		/// The reply repeats SelectWildName, together with PayLineNum and the free-game counts that
		/// follow the choice.
		/// </summary>
		public string SelectWildName;
	}

	[System.Serializable]
	public class SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
	{
		public string SelectWildName;
		public int PayLineNum;
		public int rmaindSelectDragonTimes;
		public int iBet;
		public int curFreeTimes;
		public int curTotalFreeTimes;
		public bool bOpenGamble;
		public long GrandScore;
		public long MajorScore;
		public long MinorScore;
		public long MiniScore;
		public int logicSeq;
	}

	//比倍
	[System.Serializable]
	public class CS_SUBS_GAMBLE_SELECT
	{
		/// <summary>
		/// The reply returns the drawn cardValue, the new GambleAmount and the updated cardHistory.
		/// </summary>
		public int selectNextCardSuit;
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
		public int selectNextCardSuit;
		public int cardValue;
		public long GambleAmount;
		public int[] cardHistory;
		public int logicSeq;
	}

	//遊戲場景內容
	[System.Serializable]
	public class Gamble_Scene
	{
		/// <summary>
		/// Holds cardColorHistory and haveShowCard as two separate int arrays, unlike the single
		/// cardHistory in the live gamble messages.
		/// </summary>
		public long GambleAmount;
		public int[] cardColorHistory;
		public int[] haveShowCard;
	}

	[System.Serializable]
	public class FreeGame_Scene
	{
		/// <summary>
		/// Uses TotalFreeTimes and selectDragonName where the live messages use curTotalFreeTimes
		/// and SelectWildName.
		/// </summary>
		public long totalWin;
		public int curFreeTimes;
		public int TotalFreeTimes;
		public int rmaindSelectDragonTimes;
		public string selectDragonName;
	}

	//已翻开的龙
	[System.Serializable]
	public class TurnOverDragon
	{
		public int posX;
		public int Dragon;
	}

	[System.Serializable]
	public class TurnOverDragon_Scene
	{
		/// <summary>
		/// Lists the dragons already turned, each with its posX.
		/// </summary>
		public long totalWin;
		public TurnOverDragon[] haveTurnOver;
	}

	//游戏记录
	[System.Serializable]
	public class GameRecord
	{
		/// <summary>
		/// Each section is kept as a string or a string array, and nothing in this type ties it to
		/// BaseGameRecord or the other record classes below.
		/// </summary>
		public string gi;  // 遊戲回應
		public string pe;  // 遊戲局號
		public long we;    // 總贏分
		public long tp;    // 時戳
		public string be;  // 主遊戲
		public string[] ft;  // 免費遊戲
		public string[] go;  // 比倍
		public string jn;  // 翻龍
	}

	[System.Serializable]
	public class BaseGameRecord
	{
		public string[] lb;  // 輪盤停留
		public string[] wo;  // 贏分
		public long te;  // 贏分
		public int bet;  // 投注
		public int pm;  // 線數
		public bool hsg;  // 有免費遊戲
		public bool hj;  // 有翻龍
	}

	[System.Serializable]
	public class FreeGameRecord
	{
		public string[] lb;
		public string[] wo;
		public long tw;
		public int cfs;
		public int tcfs;
		public int cft;
		public int rt;
		public bool bsg;
	}

	[System.Serializable]
	public class GambolRecord
	{
		public int c;
		public long w;
	}

	[System.Serializable]
	public class DragonUnit
	{
		public int x;
		public int e;
	}

	[System.Serializable]
	public class JackPotWinRecord
	{
		/// <summary>
		/// sq nests the DragonUnit entries.
		/// </summary>
		public int e;
		public long w;
		public DragonUnit[] sq;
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
		/// <summary>
		/// An envelope: cmd sits beside a body that names the room and periode and holds the
		/// GameRecord under recode.
		/// </summary>
		public int cmd;
		public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
	}
}
