/*
 * Serializable message classes for a card game table, including fields marked for a Domino
 * variant: seating, game start, hand and public cards, bet prompts and bets, chip top-ups, card
 * comparison and jackpot results, pre-selection, pot updates, reconnect status and history. Each
 * class holds only public fields, so its field names define the serialized shape. Larger messages
 * nest smaller ones. ChairStatus fills SC_SUBS_GAME_START and SC_SUBS_GAME_STATUS, and
 * SC_SUBS_NOTICE_BET sits inside the status snapshot. CmpPlayer and JackpotRes make up the
 * comparison result, and hisMemberInfo fills GameHistory.
 */
using System;

namespace TexaspokerProto
{
	//加入房间,广播新加入的玩家
	[Serializable]
	public class SetPlayerinfo
	{
		public string Id;
		public long totalJetton;
		public int chairId;
	}

    //游戏开始
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        /// <summary>
        /// Despite its name, this list holds full ChairStatus entries, not bare ids.
        /// </summary>
        public ChairStatus[] playerIdList;
        public int checkCardCD;
        public int gameUniqueId;
        public int button;
        public int smallBlind;
        public int logicSeq;
    }

    //下发手牌
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int[] cardList;
        public int logicSeq;
        public bool isFirstTurn; //Domino: the first three cards, not the last one
    }

    //下发公共牌
    [Serializable]
    public class SC_SUBS_SEND_PUBLIC_CARDS
    {
        public int[] publicCardList;
        public int logicSeq;
    }

    //提醒下注
    [Serializable]
    public class SC_SUBS_NOTICE_BET
    {
        public int iCharId;

        public int remaindSec;
        public bool bShowCheck; //是否显示过牌
        public bool bShowBet;   //是否显示加注
        public long callValue;  //跟进价值
        public long iAllInVal;  //allIn 数值
        public bool bCanFullPot;//是否可以满池加注
        public bool bCanHalfPot;//是否可以半池加注
        public long iFullPot;   //满池数值
        public long iHalfPot;   //一半池数值

        public long iCurTurnMaxJetton;//下注时当前锅里已有的最大筹码数，用于做玩家手动下注的计算
        public long iRaiseLeast;      //加注起步价
        public long iTurnJetton;      //上一次该玩家下注筹码
        public long iAllInMost;       //一次下注最高筹码，是自己筹码的最大值
        public long iMyJetton;        //当前玩家可用筹码数

        public int logicSeq;

        //Domino: the pot and whether a bet of 1, 3 or 5 pots is allowed
        public long iPot;
        public bool bCanPot1;
        public bool bCanPot3;
        public bool bCanPot5;
    }

    //下注
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        //0-过牌 -1-检查 -2-allIn, -3-half pot ,-4-full pot
        public int betType;
        public long betCount; //手动下注的筹码数
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int iCharId;

        //0-过牌 -1-检查， -2-allIn, -3-half pot ,-4-full pot
        public int betType;
        /// <summary>
        /// Alongside the bet itself, the reply adds the seat's totals after the bet, totalJetton
        /// and allPacketJetton.
        /// </summary>
        public long betCount;
        public long totalJetton;
        public long allPacketJetton;
        public int logicSeq;
    }

    //重连
    [Serializable]
    public class CS_SUBS_IS_ONLINE
    {
        /// <summary>
        /// The request and the reply carry the same single uniqueId field.
        /// </summary>
        public long uniqueId;//玩家的guid
    }

    [Serializable]
    public class SC_SUBS_IS_ONLINE
    {
        public long uniqueId;//玩家的guid
    }

    //盲注后加币
    [Serializable]
    public class CS_SUBS_ADD_CHIPS
    {
        /// <summary>
        /// addToJetton is echoed in SC_SUBS_ADD_CHIPS together with the seat and its
        /// allPacketJetton.
        /// </summary>
        public long addToJetton;
    }

    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        public int iCharId;

        public long addToJetton;
        public long allPacketJetton;
        public int logicSeq;
    }

    //玩家信息
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public bool directOver;
        public long winJetton;
        public long feeJetton;
        public int cardType;
        public int[] cardList;
        public int[] holeCards;
        public long totalJetton;
        public long allPacketJetton;
    }

    //底池比牌结果
    [Serializable]
    public class PotCmpRes
    {
        /// <summary>
        /// There is one PotCmpRes per pot. CmpPlayerList holds full player entries while WinnerList
        /// holds plain ints.
        /// </summary>
        public CmpPlayer[] CmpPlayerList;
        public int[] WinnerList;
        public int[] ShowKeyCard;
        public int winNoticeType;
    }

    //jackpot
    [Serializable]
    public class JackpotRes
    {
        public int CharId;
        /// <summary>
        /// winJetton is an int here, while the win amounts in CmpPlayer are longs.
        /// </summary>
        public int winJetton;
    }
    //比牌结果
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        //底池的比牌结果
        public PotCmpRes[] GameResult;

        //所有玩家的比牌情况
        public CmpPlayer[] AllPlayerCmpRes; //排序存储

        //所有玩家中奖情况
        public JackpotRes[] AllJackpotWinRes;

        public int logicSeq;
    }
    /*jackpot*/
    [Serializable]
    public class CS_SUBS_BUY_JACKPOT
    {
        public int jackpotVal; //1 -2 -3 -4 分别表示花色
    }

    [Serializable]
    public class SC_SUBS_BUY_JACKPOT
    {
        public bool result;
        public int jackpotVal;
    }

    //所有玩家状态, 使用的时候是需要整体处理 ，用于初始化以及刷新
    [Serializable]
    public class ChairStatus
    {
        public int charId;
        public string playerid;
        public string playerNickName;
        public bool bIsSet;
        public long iTurnJetton;    //跟随下注筹码数
        public long totalJetton;
        public long allPacketJetton;
        public int betType;
        public bool isPlaying;

        //不为空的时候
        public int[] holeCards;

        //jackpot
        public int thisTurnBuyJackpot; //当局购买的mask -1表示不能买我的牌
        public int lastTurnBuyJackpot; //上局购买的mask -1表示不能买我的牌

        public int throughCardShow; //Domino: the shown last card, -1 for none
    }

    //游戏状态，断线数据极简 只有桌面的基本状态
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int gameUniqueId;
        /// <summary>
        /// gameStatus and gamePlayingStatus are both plain ints; the stages of the latter are
        /// listed in its own comment.
        /// </summary>
        public int gameStatus;
        public int logicSeq;
        public int button;
        public ChairStatus[] chairStatusList;

        //底池总筹码、主池、边池，作为数组给底池用
        public long[] potList;

        //发出的公开牌列表
        public int[] publicCardList;

        /*bettingRound*/ //curOp* Op:Operation 
        public int curOpChair;
        public int curOpRemainSec;
        public int curOpAllSce;
        /// <summary>
        /// noticeBet embeds the same prompt class that is also sent alone as SC_SUBS_NOTICE_BET, so
        /// the snapshot carries the current bet prompt in full.
        /// </summary>
        public SC_SUBS_NOTICE_BET noticeBet;
        public int leftSendCardTime;//发牌阶段剩余时间
        public int leftCheckCardTime;//比牌阶段剩余时间
        public int gamePlayingStatus;//当前桌面游戏状态0-未开始,1-玩家只要未点击过确定Button就为0, 2-游戏开始，玩家开始下注,3-所有玩家的下注动作已经响应完毕(进入发牌阶段),4-开始比牌过程中(发牌阶段和比牌阶段均为此状态,可以通过leftSendCardTime、leftCheckCardTime判定子逻辑阶段)

        /// <summary>
        /// The -1000 initializer is what a new instance holds before any value is assigned, which
        /// is the negative case the comment treats as stock not yet returned.
        /// </summary>
        public long myAllPackageMoney = -1000;//当前玩家要重连时,如果这个值负数说明库存还未返回,这个值客户端用于在重连库存返回时做界面刷新

        //Domino: the pots as shown and the time left to check the cards
        public long[] potShow;
        public int leftCheckCardTime4;
    }

    //预选择
    [Serializable]
    public class CS_SUBS_PRE_SELECTION
    {
        //0-checking 1- checkforAll 2-Call  3-Fold
        public int selectRes;
    }

    [Serializable]
    public class SC_SUBS_PRE_SELECTION
    {
        //0-checking 1- checkforAll 2-Call  3-Fold
        public int selectRes;
    }
    
    //预选择更新----添加一个可用充值按钮选项
    [Serializable]
    public class SC_SUBS_UPDATE_PRESELECTION
    {
        public int canSelect;//添加二进制掩码，与选择池中item一一对应
        public int selectRes; //0-checking 1- checkforAll 2-Call  3-Fold
    }
    
    //开启自动加注功能
    [Serializable]
    public class CS_SUBS_OPEN_RAISE
    {
    }

    [Serializable]
    public class SC_SUBS_OPEN_RAISE
    {
        /// <summary>
        /// The open-raise request has no fields, and this reply reports only result and the
        /// logicSeq.
        /// </summary>
        public bool result;
        public int logicSeq;
    }

    //底池更新
    [Serializable]
    public class SC_SUBS_UPDATE_POTLIST
    {
        /// <summary>
        /// potList and potShow travel together here, as they do in SC_SUBS_GAME_STATUS, so both
        /// views of the pots update in one message.
        /// </summary>
        public long[] potList;
        public long[] potShow; //Domino
        public int logicSeq;
    }
    
    //hisMember
    [Serializable]
    public class hisMemberInfo
    {
        public bool bIsSet;
        public bool bIsPlay;
        public string name;
        public int iChairId;
        public long winJetton;
        public long feeJetton;
        public long totalJetton;
        public string icon;
        public int[] handCards;
        public int betState;
    }

    //历史记录游戏
    [Serializable]
    public class GameHistory
    {
        /// <summary>
        /// One GameHistory holds one finished hand: the seats in memList, the board cards in
        /// publicCardList, and the blinds. The blind amounts and the blind counts are kept as
        /// separate fields.
        /// </summary>
        public int uniqueId;
        public int roomType;
        public int roomId;
        public int mxPlayer;
        public int time;

        //自己的座位号
        public int selfChair;
        public int Button;
        public int JackPot;
        public int[] ShowKeyCard;
        public int[] publicCardList;
        public int smallBlind;
        public int bigBlind;
        public hisMemberInfo[] memList;
        public int smallBlindCount;
        public int bigBlindCount;
    }

    //Jackpot中奖返回
    [Serializable]
    public class SC_SUBS_WIN_JACKPOT
    {
        public int val;
    }
}
