/*
 * Serializable message classes for the Birds Party slot game: the grid of symbols, the
 * eliminations and what each paid, the stage progress, the table state, and the records of past
 * rounds. The classes hold only public fields and no logic. A message fills them by matching its
 * keys to these field names, so renaming a field breaks that match.
 */
using System;

namespace BirdsPartyProto
{
	//一个格子的符号
	[System.Serializable]
	public class SymbolInfo
	{
		public int posx;
		public int posy;
		public int symbol;
	}

	//一次消除
	[System.Serializable]
	public class DelSymbolList
	{
		/// <summary>
		/// allPoint lists the cells cleared by this one elimination, and winScore is what that
		/// elimination alone paid.
		/// </summary>
		public SymbolInfo[] allPoint;
		public long winScore;
	}

	//关卡
	[System.Serializable]
	public class StageInfo
	{
		/// <summary>
		/// These four stage fields also come flat in SC_SUBS_GAME_START and
		/// SC_SUBS_GAME_SMALLGAME_START, so a change here should be made there too.
		/// </summary>
		public int curStage;
		public int curStageSymbol;
		public int curStageSymbolCnt;
		public int curStageSymbolTotal;
	}

	[System.Serializable]
	public class TableInfo
	{
		public long gameUniqueId;
		/// <summary>
		/// This is typed as enGameState, while playerState stays a plain int.
		/// </summary>
		public enGameState gameStatus;
		public int logicSeq;
		public int playerState;
		public string lastSubMessage;
		public string sceneInfo;
		public int betCnt;
		public int roomType;
		public int[] betArry;
		public StageInfo stageInfo;
	}

	//游戏开始押注
	[System.Serializable]
	public class SC_SUBS_GAME_START
	{
		public SymbolInfo[] allSymbol;
		/// <summary>
		/// Each delInfo entry carries its own winScore, and iTotalWinScore comes beside them as a
		/// separate field.
		/// </summary>
		public DelSymbolList[] delInfo;
		public long iTotalWinScore;
		public int iBet;
		public long periode;
		public long curJetton;
		public int logicSeq;
		public bool bHaveSmallGame;
		public int lastStage;
		public int curStage;
		public int curStageSymbol;
		public int curStageSymbolCnt;
		public int curStageSymbolTotal;
		public int freeGameOverride;
	}

	//免费游戏
	[System.Serializable]
	public class SC_SUBS_GAME_SMALLGAME_START
	{
		public SymbolInfo[] allSymbol;
		public DelSymbolList[] delInfo;
		public long iTotalWinScore;
		public long curJetton;
		public int logicSeq;
		public bool bAddSmallGame;
		/// <summary>
		/// Both free-game counts arrive with every free spin, next to the same stage fields as the
		/// main spin.
		/// </summary>
		public int curTotalFreeTimes;
		public int curUseFreeTimes;
		public int curStage;
		public int curStageSymbol;
		public int curStageSymbolCnt;
		public int curStageSymbolTotal;
		public int freeGameOverride;
	}

	//遊戲場景內容
	[System.Serializable]
	public class FreeGame_Scene
	{
		public long totalWin;
		public int curFreeTimes;
		public int TotalFreeTimes;
	}

	//记录里一次中奖
	[System.Serializable]
	public class GameGraphWinInfo
	{
		public int[] da;
	}

	//记录里的一局
	[System.Serializable]
	public class GameGraphEx
	{
		public bool isWin;
		public long totalScore;
		public GameGraphWinInfo[] winInfo;
		public bool bF;
		public int freeGameOverride;
	}

	//游戏记录
	[System.Serializable]
	public class GameRecord
	{
		/// <summary>
		/// be and ft are held as text, so the rounds inside them need a parse of their own.
		/// </summary>
		public string gi;  // 遊戲回應
		public string pe;  // 遊戲局號
		public long we;    // 總贏分
		public long tp;    // 時戳
		public long bet;   // 投注
		public string be;  // 主遊戲
		public string[] ft;  // 免費遊戲
	}

	[System.Serializable]
	public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
	{
		/// <summary>
		/// This body is wrapped with the command number in SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL.
		/// </summary>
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
