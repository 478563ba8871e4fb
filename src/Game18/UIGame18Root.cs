/*
 * Runs one table of a five-by-three reel game from a single MonoBehaviour. It reads the room
 * snapshot on entry, sends spin, bet, auto-count and leave requests, and turns server broadcasts
 * into reel, text, chip and effect updates for a horizontal layout and an optional vertical one.
 * Incoming messages pass a logic-sequence check before ProcessGameMessage dispatches them, and on
 * reconnect the stored last message is replayed through the same path with isRevert set. Shared
 * fields hold the game state, the auto-spin timer, the pending-free-game flag and the
 * deferred-leave flag, and Update polls them to fire the next spin. Message handling begins only
 * after MyStart subscribes to the global events.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game18
{
    /// <summary>
    /// 游戏18 CashCove的根组件，负责整局游戏的逻辑
    /// </summary>
    internal sealed class UIGame18Root : MonoBehaviour
    {
        //横版滚动核心
        [SerializeField]
        private UIWhirlScp m_WhrilScp;
        //滚动核心
        [SerializeField]
        private UIGame18ScrollWhirlScp m_ScrollWhirlScp;
        //玩家玩家信息
        [Space(10)]
        [SerializeField]
        private UIGame18PlayerInfo m_PlayerInfoScp;
        /// <summary>
        /// Horizontal button panel. Unlike the vertical counterparts, it is used without null
        /// checks in UpdateRoom, SetGameStatus and the auto handlers, so it has to be assigned in
        /// the inspector.
        /// </summary>
        [SerializeField]
        private UIGame18Button m_GameButtonScp;
        /// <summary>
        /// Text panel for bets, wins, room ids and the debug readout set through SetSpecialText.
        /// MyStart and UpdateRoom call it without checks.
        /// </summary>
        [SerializeField]
        private UIGame18Text m_GameTextScp;
        /// <summary>
        /// Spin button handed this root through Init(this). When its CurClickStatus is LongStatus,
        /// Update and AutoStart keep spinning even without auto mode.
        /// </summary>
        [SerializeField]
        private UIGame18SpinButton m_SpinButton;

        //纵版滚动核心
        [Space(5)]
        [SerializeField]
        private UIGame18Button m_GameButtonScpV;
        /// <summary>
        /// The vertical fields, such as this one, are null-checked at each use, so the vertical
        /// layout may be left unassigned and only the horizontal one is required.
        /// </summary>
        [SerializeField]
        private UIGame18SpinButton m_SpinButtonV;

        //横版主游戏
        [Space(10)]
        [Header("Main Game")]
        [SerializeField]
        private GameObject m_MainGameRoot;
        /// <summary>
        /// Logos are reset to scale one on every switch into their state, because IEFreeGameWin and
        /// IEFreeGameTrigger tween their scale.
        /// </summary>
        [SerializeField]
        private GameObject m_MainGameLogo;
        /// <summary>
        /// SetGameStatus shows and hides the main-game roots together with their parent objects, so
        /// the parent's visibility follows the root.
        /// </summary>
        [SerializeField]
        //纵版主游戏
        private GameObject m_MainGameRootV;
        [SerializeField]
        private GameObject m_MainGameLogoV;

        //背景图片
        [SerializeField]
        private Image m_MainGameBGImg;
        /// <summary>
        /// Background images are hidden by giving them a fully transparent colour rather than by
        /// deactivating them, which lets IEFreeGameWin fade them with DOColor.
        /// </summary>
        [SerializeField]
        private Image m_MainGameBGImgV;
        
        //横版免费游戏
        [Space(10)]
        [Header("Free Game")]
        [SerializeField]
        private GameObject m_FreeGameRoot;
        /// <summary>
        /// Gates IEFreeGameWin: the whole end-of-free-game sequence runs only when this horizontal
        /// root is assigned.
        /// </summary>
        [SerializeField]
        private GameObject m_FreeWinRoot;
        [SerializeField]
        private GameObject m_FreeGameLogo;
        /// <summary>
        /// Gates IEFreeGameTrigger in the same way: the free-game entry sequence runs only when
        /// this horizontal trigger root is assigned.
        /// </summary>
        [SerializeField]
        private GameObject m_FreeGameTriggerRoot;
        [SerializeField]
        private GameObject m_FreeGameTriggerSceneBGGo;
        /// <summary>
        /// Square scaled from zero to one with an OutBack ease at the start of IEFreeGameTrigger,
        /// then reset to zero once the scene has switched.
        /// </summary>
        [SerializeField]
        private GameObject m_FreeGamesquare;
        /// <summary>
        /// Overlay whose colour goes from transparent to black and back during the trigger
        /// sequence, covering the swap from main-game roots to free-game roots.
        /// </summary>
        [SerializeField]
        private Image m_FreeGameTriggerSceneMaskImg;
        /// <summary>
        /// Free-game background. It is set to _showColor when the free state is entered and faded
        /// from white to transparent white when the free game ends.
        /// </summary>
        [SerializeField]
        private Image m_FreeGameBGImg;
        /// <summary>
        /// Multiplier readout. ProcessFreeStart calls StartJump with iTimes minus one.
        /// StopAniAtRoot, a skip click and the end of a round stop it.
        /// </summary>
        [SerializeField]
        private UIGame18TextForMultiplier m_TextForMultiplierScp;
        //纵版免费游戏
        [Space(5)]
        [SerializeField]
        private GameObject m_FreeGameRootV;
        [SerializeField]
        private GameObject m_FreeWinRootV;
        [SerializeField]
        private GameObject m_FreeGameLogoV;
        [SerializeField]
        private GameObject m_FreeGamesquareV;
        [SerializeField]
        private GameObject m_FreeGameTriggerRootV;
        [SerializeField]
        private GameObject m_FreeGameTriggerSceneBGGoV;
        [SerializeField]
        private Image m_FreeGameTriggerSceneMaskImgV;
        [SerializeField]
        private Image m_FreeGameBGImgV;
        [SerializeField]
        private UIGame18TextForMultiplier m_TextForMultiplierScpV;


        //观众及不是玩家情况下的显示
        [Space(10)]
        [Header("Audience not have")]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRoot;
        /// <summary>
        /// Owner-only controls. SetCurPlayerInMe activates these when the local account is the
        /// seated player and shows the observer root instead otherwise.
        /// </summary>
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRoot;
        /// <summary>
        /// Observer view root, active exactly when the owner-only roots are inactive.
        /// </summary>
        [SerializeField]
        private GameObject m_ViewRootGo;
        //纵版
        [Space(5)]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField]
        private GameObject m_ViewRootGoV;

        //特效播放
        [Space(10)]
        [Header("Animation")]
        [SerializeField]
        private UIGame18FrameAnimation m_FrameAniScp;
        /// <summary>
        /// The vertical effects get the same calls as the horizontal ones, but PlayScrollAni_ANIH
        /// reports only the horizontal result back to the reel script.
        /// </summary>
        [SerializeField]
        private UIGame18FrameAnimation m_FrameAniScpV;

        //其它值
        //当前游戏的房间逻辑，用于断线重连
        internal int LogicSeq { get; private set; }
        //游戏ID
        internal string GameId { get; private set; }
        //是否是自己玩
        internal bool IsMyPlayNow { get { return _bIsMyPlayNow; } }
        //当前游戏状态
        internal CashCoveProto.enGameState CurGameStatus { get { return _curGameStatus; } }
        //当前玩家状态
        internal CashCoveProto.enPlayerState CurPlayerStatus { get { return _curPlayerStatus; } }
        //最近一次服务器时间戳
        internal long LastServerTimestamp { get { return _lLastServerTimestamp; } }
        //线数
        internal int LineCount { get { return _iLineCount; } }
        //房间倍数
        internal double RoomType { get { return _roomType; } }
        //单注额度
        internal float BetCount { get { return _iBetCount; } }
        //剩余免费次数
        internal int FreeTimes { get { return _iFreeTimes; } }

        //当前游戏状态
        private CashCoveProto.enGameState _curGameStatus = CashCoveProto.enGameState.enGameState_Init;
        //当前玩家状态
        private CashCoveProto.enPlayerState _curPlayerStatus = CashCoveProto.enPlayerState.enPlayerState_Init;
        //是否指自己玩
        private bool _bIsMyPlayNow;
        //滚轴核心正在滚动或者结算中
        internal bool IsWhirlingNow { get; set; }
        //每次服务器传来的时间戳，用与播放动画等
        private long _lLastServerTimestamp;
        //当前选中线 默认为30
        private int _iLineCount = 30;
        //计价
        private float _iBetCount;
        //自动次数
        private int _iAutoTimes;
        //免费次数
        private int _iFreeTimes;
        //是否自动中
        private bool _bIsAuto;
        //总赢取
        private long _lCurTotalWin;
        //计数器显示颜色
        private Color _showColor = Color.white;
        //透明
        private Color _hideBlackColor = new Color(0, 0, 0, 0);
        //透明
        private Color _hideWhiteColor = new Color(1, 1, 1, 0);

        //房间类型
        private float _roomType = 1;

        //auto状态时间结算相关
        //自动状态下下一轮的时间
        [Header("Auto time")]
        private float _fAutoNextTime;
        //自动状态下暂停
        private bool _bIsAutoPasume;
        //下注列表
        private int[] _iBetAray;

        //免费游戏相关---------------------
        //免费中：免费游戏将要出发或进行中
        [Header("free game")]
        private bool _bIsFreeGameWill;
        //免费游戏增加轮数
        private bool _bIsFreeGameAdd;
        //为免费游戏准备的协程
        private Coroutine _freeGameTriggerCor;
        //免费游戏中奖内容
        private Coroutine _freeGameWinCor;
        //免费游戏中的总赢取
        private long _lFreeGameTotalWin;
        //在免费游戏模式下允许再次点击
        private int _iFreeGameAllowTimes;

        /// <summary>
        /// Tweens started by the trigger and win coroutines. Each phase kills and clears the
        /// previous ones, and StopAniAtRoot kills whatever is left, so an interrupted transition
        /// leaves no tween running. The list is created on first use.
        /// </summary>
        private List<Tweener> _freeGameLst;
        
        //规则展示
        [Header("Rule")]
        private GameObject m_RuleRoot;

        //房间当前退出提示框
        private GameObject _gTuichuBox;

        //记录服务器发来的退出原因
        private string _sKnickReason;

        int colIndex;

        //发送后等待服务器返回的截止时间
        private float _fLocalResendOrRecetStartTime = -1;

        //单例实现
        private static UIGame18Root _instance;
        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy, so it reads null before the component wakes
        /// and after it is destroyed.
        /// </summary>
        internal static UIGame18Root Instance { get { return _instance; } }

        //方法Method---------------------------
        internal static readonly float _betMultiple = 10f;

        #region tools
        #region gameStatusChange
        /// <summary>
        /// Sets up the table. It is not a Unity message, so it runs only when called. Child scripts
        /// are started and reel events wired before UpdateRoom, because UpdateRoom already drives
        /// the reels and buttons. GameId is also set before UpdateRoom, since
        /// ReverseThePreviousProtocol ignores stored messages whose game id differs.
        /// </summary>
        internal void MyStart()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BG_DRAGON), true);

            // Clears any leave that ProcessLeave deferred earlier on this component.
            _bKnickFromServerForGetoutAfterScroll = false;
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.MyStart();
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.MyStart();
            }

            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.MyStart();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.Init(this);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.Init(this);
            }
            if (m_ScrollWhirlScp != null)
            {
                // Wires the reel script back into this class. Status changes drive the spin
                // buttons, the win event drives chips, auto and the free-game transitions, and the
                // other four route effects and sounds. OnDestroy removes the same six handlers.
                m_ScrollWhirlScp.onScrollStatusChangeEvent += HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += DoThingsEndOfWhirlAndWin;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayScrollAni_ANIH;
                m_ScrollWhirlScp.onPlaySound += PlayWhirlSound;
                m_ScrollWhirlScp.onStopSound += StopWhirlSound;
                m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAni;
            }
            GameId = "18";
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            //事件
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            // Room entries and re-entries arrive through HandleRoomRevertEvent, as game messages
            // arrive through HandleGameMessageEvent just above. OnDestroy unsubscribes both.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            //默认关闭规则页面
            CloseRulePage();
            //加载房间消息数据
            UpdateRoom();
            //设置调试文本为空
            m_GameTextScp.SetSpecialText(string.Empty);
            //当横竖切换时增加的监听
            if (m_WhrilScp != null)
            {
                // When the layout switches orientation, the music button of the panel now shown is
                // synced with the background-music state.
                m_WhrilScp.onWhirlChange += HandleWirlChangeEvent;
            }
        }

        //当横竖切换时增加的监听
        private void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            // Only the panel for the new orientation is updated. Its music button receives the
            // inverse of IsBGPlaying.
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.SetMusicButtonShow(!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying());
                }
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetMusicButtonShow(!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying());
                }
            }
        }

        //记录单例
        private void Awake()
        {
            // Set in Awake, so Instance is available as soon as the component wakes, before
            // MyStart runs.
            _instance = this;
        }

        //当游戏退出销毁一些东西
        private void OnDestroy()
        {
            //当横竖切换时增加的监听
            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange -= HandleWirlChangeEvent;
            }

            // Unsubscribes only when the notifier instance exists, matching the two subscriptions
            // made in MyStart.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            }
            // Drops the exit-box reference and clears Instance, so nothing reaches this destroyed
            // root through them.
            _gTuichuBox = null;
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent -= DoThingsEndOfWhirlAndWin;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayScrollAni_ANIH;
                m_ScrollWhirlScp.onPlaySound -= PlayWhirlSound;
                m_ScrollWhirlScp.onStopSound -= StopWhirlSound;
                m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAni;
            }
            _sKnickReason = null;
        }

        //进入本游戏
        private void OnEnable()
        {
        }

        //点击退出按钮退出到大厅
        internal void SendLeaveGame()
        {
            //有时会超时断线
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_CashCove;
            // Shows the network page while the reply is pending. ProcessLeave pops it when this
            // account's leave result arrives.
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

            // The leave request uses the room back-to-lobby command rather than the game
            // sub-command channel, and it does not advance LogicSeq.
            ClientProto.CS_CMD_ROOM_BACKLOBBY cs = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            cs.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            NetworkManager.Send(JsonUtility.ToJson(cs), false);
        }

        #endregion

        #region update

        #region 时间循环
        //执行循环
        private void Update()
        {
            //如果滚轴没有运行则检查自动时间
            if (_fAutoNextTime != -1 && Time.realtimeSinceStartup > _fAutoNextTime && !IsWhirlingNow && _fLocalResendOrRecetStartTime == -1)
            {
                //当游戏在普通游戏中的时候
                if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame || _curGameStatus == CashCoveProto.enGameState.enGameState_Init)
                {
                    //已经自动了才自动下一轮
                    if (_bIsAuto)
                    {
                        // The timer is disarmed before sending so a later frame cannot fire a
                        // second spin, and AutoStart re-arms it after the round. The condition
                        // above also waits while reels turn and while a send deadline is pending
                        // (_fLocalResendOrRecetStartTime not -1). _fAutoNextTime starts at 0
                        // rather than -1, so it counts as due until first disarmed.
                        _fAutoNextTime = -1;
                        // Re-applies the stored auto count to _bIsAuto before sending. The count
                        // is refreshed from autoTimes when the next SUBS_GAME_START arrives.
                        SetForAutoStatus(_iAutoTimes);
                        SendGameStart();
                    }
                    else if (m_SpinButton != null && m_SpinButton.CurClickStatus == UIGame18SpinButton.EnClickStatus.LongStatus)
                    {
                        // Holding the spin button keeps spinning without auto mode: each time the
                        // timer comes due while LongStatus holds, one more main spin is sent.
                        _fAutoNextTime = -1;
                        SendGameStart();
                    }
                }
                //当游戏在免费游戏中的时候
                else if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
                {
                    // Free spins fire automatically while rounds remain. SendFreeGameStart repeats
                    // the ownership and reel checks.
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1;
                        SendFreeGameStart();
                    }
                }
            }
            // Once the send deadline has passed and no reply has cleared it, the auto timer is
            // disarmed on every frame, so no spin is stacked on an unanswered one.
            // ProcessGameStart, ProcessFreeStart and UpdateRoom clear the deadline.
            if (_fLocalResendOrRecetStartTime != -1 && Time.realtimeSinceStartup > _fLocalResendOrRecetStartTime)
            {
                //当游戏在普通游戏中的时候
                if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame || _curGameStatus == CashCoveProto.enGameState.enGameState_Init)
                {
                    _fAutoNextTime = -1;
                }
                //当游戏在免费游戏中的时候
                else if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
                {
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1;
                    }
                }
            }
            //Esc按键处理
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape toggles the exit confirmation, with the same free-game restriction as the
                // exit button.
                ShowTuichuBox();
            }
        }

        //仅供编辑器调试使用 任何时候都不调用 防止出现问题 当前游戏房间时间进度条修改
        private void TestAtUpdateOnlyInEditor()
        {
        }
        #endregion
        #endregion

        #region RoomInfo
        //更新当前房间并设置房间内玩家信息
        private void UpdateRoom()
        {
            //从当前游戏的大厅里面脱离出来
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            // Rebuilds all table state from the lobby's room-entry snapshot and runs from MyStart
            // and from HandleRoomRevertEvent. Without a snapshot the table keeps its current
            // state.
            if (roomInfo == null)
            {
                return;
            }

            //停止特效
            StopAniAtRoot();

            //参数缓存 ---------------
            //缓存房间信息的FixRoomPrivate
            ClientProto.FixRoomInfo fixRoomInfo = roomInfo.roomInfo;
            if (fixRoomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            // fixRoomPrivate holds the table's JSON, which is parsed into TableInfo below.
            string data = fixRoomInfo.fixRoomPrivate;
            if (data == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            //缓存房间内信息
            CashCoveProto.TableInfo gameRoomInfo = JsonUtility.FromJson<CashCoveProto.TableInfo>(data);
            //是否时已进入当前游戏的玩家
            _bIsMyPlayNow = true;
            //房间逻辑ID
            LogicSeq = gameRoomInfo.logicSeq;
            //房间类型用做倍数
            _roomType = gameRoomInfo.roomType == 0 ? 1 : gameRoomInfo.roomType;
            //线数 ALL WAY 为一条线 可点击1---50
            _iLineCount = 1;
            //下注额度 = 服务器的默认下注额 / 10
            _iBetCount = gameRoomInfo.betCnt / 10f;
            //设置是否在轮滚
            IsWhirlingNow = false;
            //默认免费游戏不值行
            _bIsFreeGameWill = false;
            //默认不暂停自动游戏
            _bIsAutoPasume = false;
            //免费游戏总赢取线
            _lFreeGameTotalWin = 0;
            // Clears any pending send deadline, so Update's auto timer is not held back by a
            // request sent before this snapshot.
            _fLocalResendOrRecetStartTime = -1;

            //房间的下注数列表
            _iBetAray = gameRoomInfo.betArry;
            //缓存当前服务器时间
            _lLastServerTimestamp = gameRoomInfo.curTimestamp;

            //设置玩家信息 筹码 是否是自己玩  名字 头像等
            if (roomInfo.memberlist.Length > 0)
            {
                // Only the first member is treated as the seated player. Its icon and name go to
                // the player panel together with the table's chip count.
                m_PlayerInfoScp.SetPlayerInfo(roomInfo.memberlist[0].icon, gameRoomInfo.curJetton, roomInfo.memberlist[0].name);
                //判断是自己玩时把玩家进度条等显示出来
                if (roomInfo.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                {
                    // Any other account id makes this client an observer, and SetCurPlayerInMe
                    // below then hides the owner controls.
                    _bIsMyPlayNow = false;
                }
            }

            //设置UI显示
            SetCurPlayerInMe(_bIsMyPlayNow);

            //增加逻辑序列号为uniqueGameID
            m_GameTextScp.SetRoomUniqueIDForGame(gameRoomInfo.gameUniqueId.ToString());
            //房间ID
            m_GameTextScp.SetRoomIDForGame(fixRoomInfo.roomId);
            //总下注数
            long iBet = System.Convert.ToInt64(_iBetCount * _iLineCount);
            // The total bet is the per-line bet times the line count. With the line count forced
            // to 1 above, a betCnt of 50 gives 5.0 and the text shows 5. Convert.ToInt64 rounds to
            // the nearest integer, with halves going to even.
            m_GameTextScp.SetTotalBetForGame(iBet);
            //总赢取设置
            m_GameTextScp.SetTotalWInForGame(0);

            //设置游戏状态 主游戏还是免费游戏这些
            SetGameStatus(gameRoomInfo.gameStatus);
            //设置按钮是否是自动按钮 默认打开自动按钮菜单
            m_GameButtonScp.SerAutoMenuStatus(true);
            //设置按钮为非自动状态 且不可加
            m_GameButtonScp.SetAutoStatus(false, 0, false);
            //隐藏下注列表
            m_GameButtonScp.HideBetMenu();
            //设置下注列表
            m_GameButtonScp.SetBetMenuShow(gameRoomInfo.betArry);
            //纵版
            if (m_GameButtonScpV != null)
            {
                //设置按钮是否是自动按钮 默认打开自动按钮菜单
                m_GameButtonScpV.SerAutoMenuStatus(true);
                //设置按钮为非自动状态 且不可加
                m_GameButtonScpV.SetAutoStatus(false, 0, false);
                //隐藏下注列表
                m_GameButtonScpV.HideBetMenu();
                //设置下注列表
                m_GameButtonScpV.SetBetMenuShow(gameRoomInfo.betArry);
            }

            //更新滚轴状态
            SetForAutoStatus(0);

            //设置主场显示文本信息
            //设置线数
            m_GameTextScp.SetLineCount(1);
            //设置下注数
            m_GameTextScp.SetOneBet(_iBetCount, _iLineCount);

            //根据玩家状态进行刷新
            SetPlayerStatusAndSceneStatus((CashCoveProto.enPlayerState)gameRoomInfo.playerState, gameRoomInfo.sceneInfo);
            //执行上一步的操作
            ReverseThePreviousProtocol(gameRoomInfo.lastSubMessage);

            //添加倍数提示
            GameObject tp = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            // Runs after ReverseThePreviousProtocol, so player state, scene info and the replayed
            // last message are already applied on top of the snapshot. The tip formats the room
            // type into the open-room text and is shown to observers as well.
            if (tp != null)
            {
                UITipsPage tpsp = tp.GetComponent<UITipsPage>();
                if (tpsp != null)
                {
                    string noteRate = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS), 1, RoomType);
                    tpsp.OpenTipsPage(noteRate, 2);
                }
            }
        }

        //退出房间后关闭本游戏
        private void LeaveThisGame()
        {
            // Switches to the home state only while the state machine is still in the game state,
            // so a repeated call after the switch does nothing. The stored kick reason becomes the
            // lobby's back-lobby text.
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(_sKnickReason);
            }
        }

        #endregion

        #region HandleMessage
        //当游戏消息提示的时候解析游戏 view类型发来的东西皆是广播，在其他的发送中Root完成自己的逻辑中也发出广播
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // Ignores events whose payload type is not exactly Game18_EventArgs_GameMsg. GetType
            // is compared, so a subclass would be dropped as well.
            if (args.GetType() != typeof(Game18_EventArgs_GameMsg))
            {
                return;
            }
            Game18_EventArgs_GameMsg eventArgs = (Game18_EventArgs_GameMsg)args;
            // When the sequence check has asked the server for a revert, the message is dropped,
            // and the table is rebuilt when HandleRoomRevertEvent next sees a room entry.
            if (CheckNeedRevertGame(eventArgs))
            {
                return;
            }
            ProcessGameMessage(eventArgs, false);
        }

        //当游戏消息传到的时候解析游戏分类
        private void ProcessGameMessage(Game18_EventArgs_GameMsg gameMsg, bool isRevert)// 是否在信息滚动的时候
        {
            // Shared dispatcher for live broadcasts and for the replayed last message. isRevert
            // only stops the start handlers from overwriting _lLastServerTimestamp. Commands
            // without a case, such as SUBS_BROAD_CHANGE_LINE, are ignored.
            switch (gameMsg.iCmd)
            {
                //开始游戏
                case (int)CashCoveProto.command.SUBS_GAME_START:
                    ProcessGameStart(gameMsg.mStart, isRevert);
                    break;
                //开始自由游戏
                case (int)CashCoveProto.command.SUBS_GAME_SMALLGAME_START:
                    ProcessFreeStart(gameMsg.mFreeGame, isRevert);
                    break;
                //离开游戏
                case (int)CashCoveProto.command.SUBS_LEAVE:
                    ProcessLeave(gameMsg.mLeave);
                    break;
                //改变下注
                case (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET:
                    ProcessChangeBet(gameMsg.mChangeBet);
                    break;
                //设置自动次数
                case (int)CashCoveProto.command.SUBS_SET_AUTO_TIMES:
                    ProcessSetAutoTimes(gameMsg.mAutoTimes);
                    break;
                //刷新余额
                case (int)CashCoveProto.command.SUBS_REFRESH_BALANCE:
                    ProcessRefreshBalance(gameMsg.mRefreshBalance);
                    break;
                //跳过滚动
                case (int)CashCoveProto.command.SUBS_STOP_SHOWRESULT:
                    // Skip broadcasts make observers follow the owner's skip; ProgressWhrilSkip
                    // ignores them for the owner.
                    ProgressWhrilSkip();
                    break;
            }
        }

        //检查是否需要退回游戏
        private bool CheckNeedRevertGame(Game18_EventArgs_GameMsg gameMsg)
        {
            // Only start, free-start and bet-change messages carry a checked logicSeq. Leave,
            // auto-count, balance and skip messages always pass.
            bool isNeedRevert = false;
            //房间回退的时候ISEQ的判断在进入房间的时候回退数据
            switch (gameMsg.iCmd)
            {
                case (int)CashCoveProto.command.SUBS_GAME_START:
                    isNeedRevert = ProcessNeedRevertGame(gameMsg.mStart.logicSeq);
                    break;
                case (int)CashCoveProto.command.SUBS_GAME_SMALLGAME_START:
                    isNeedRevert = ProcessNeedRevertGame(gameMsg.mFreeGame.logicSeq);
                    break;
                case (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET:
                    isNeedRevert = ProcessNeedRevertGame(gameMsg.mChangeBet.logicSeq);
                    break;
                case (int)CashCoveProto.command.SUBS_REFRESH_BALANCE:
                    break;
            }

            return isNeedRevert;
        }

        //解析发来的参数是否异常
        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            // Accepts an incoming sequence equal to LogicSeq or up to two ahead, and adopts it.
            // With LogicSeq 7, the values 7, 8 and 9 pass and become the new LogicSeq, while 6 or
            // 10 trigger a revert. Sequenced sends increment LogicSeq locally, so the window is
            // measured from that advanced value.
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2 )
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                // Setting -1 means HandleRoomRevertEvent rebuilds from the next reconnect
                // snapshot, because its skip needs the snapshot's sequence to equal LogicSeq,
                // unless the snapshot also carries -1.
                LogicSeq = -1;
                // Pushes the next heartbeat two seconds out, then asks the server to revert the
                // game.
                NetworkManager.SetSendHeartBeatTime(UnityEngine.Time.realtimeSinceStartup + 2f);
                NetworkManager.SendRevertGame();
                return true;
            }
            else
            {
                LogicSeq = iLogicSeq;
            }
            return false;
        }

        //当进入房间的时候退回缓存数据
        private void HandleRoomRevertEvent(int iEventId, object args)
        {

            // A first entry always rebuilds. On reconnect, the rebuild is skipped only when the
            // snapshot's logicSeq is nonzero and equals LogicSeq. For example, local 12 with
            // snapshot 12 keeps the current screen, while snapshot 13 rebuilds.
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomInfo == null)
            {
                return;
            }
            //排除游戏第一次进入情况
            if (roomInfo.isReconnect)
            {
                //参数缓存 ---------------
                //缓存房间信息的FixRoomPrivate
                ClientProto.FixRoomInfo fixRoomInfo = roomInfo.roomInfo;
                CashCoveProto.TableInfo gameRoomInfo = JsonUtility.FromJson<CashCoveProto.TableInfo>(fixRoomInfo.fixRoomPrivate);
                //如果时断线重连且逻辑序列号已建立则不需要重新进入房间因为房间状态没变
                if (!(gameRoomInfo.logicSeq != 0 && gameRoomInfo.logicSeq == LogicSeq))
                {
                    UpdateRoom();
                }
            }
            else
            {
                UpdateRoom();
            }
        }
        #endregion

        #region GameStartLogic ---------------

        #region ViewProcess 广播内容解析 等价于进入房间
        //解析游戏开始广播
        private void ProcessGameStart(CashCoveProto.SC_SUBS_GAME_START start, bool isRevert)
        {
            //显示自己的筹码
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);

            //清空上一轮数据
            _lFreeGameTotalWin = 0;
            // The reply has arrived, so the send deadline is cleared and Update's auto timer may
            // fire again.
            _fLocalResendOrRecetStartTime = -1;
            //复制一些参数
            if (!isRevert)
            {
                // A replayed message keeps the timestamp already cached from the snapshot.
                _lLastServerTimestamp = start.timestamp;
            }
            //停止特效
            StopAniAtRoot();
            // Bet and line count come from the message, not from local state: an iBet of 50 gives
            // 5.0 per line on one line.
            _iBetCount = start.iBet / 10f;
            _iLineCount = 1;
            // _lCurTotalWin is kept in room-scaled units, and displays divide it by RoomType.
            // After curJetton is shown, the stake of bet × lines × RoomType, for example 5.0 × 1 ×
            // 2 = 10, is deducted locally.
            _lCurTotalWin = start.iTotalWinScore;
            //清楚显示赢取文本的值
            m_GameTextScp.SetTotalWInForGame(0);
            //设置游戏状态
            SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
            //改变总下注文本
            m_GameTextScp.SetTotalBetForGame(System.Convert.ToInt64(_iBetCount * _iLineCount));

            //扣除下注的筹码
            m_PlayerInfoScp.ReduceChips(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType));


            //重置滚轴显示图
            string[,] newCardArr = TransformServerLineToLocalLine(start.iLineBolck);
            // The server's symbol list becomes a 5×3 grid for the reel script. StartWhirl then
            // starts the spin with the message timestamp.
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(newCardArr);
            //重置中奖线
            long curWin = GetCurRoundWin(start.winPayLineInfo, 1);
            // Main-game wins use multiplier 1; GetCurRoundWin shows the scaling.
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, curWin, 1);
            //开始滚动
            m_ScrollWhirlScp.StartWhirl(start.timestamp);

            //下一场是否免费游戏
            _bIsFreeGameWill = start.bHaveSmallGame;
            // A pending free game pauses auto, so AutoStart will not arm another main spin in the
            // common state unless the button is held. SendGameStart also refuses while the flag is
            // set. IEFreeGameTrigger clears the flag at its end.
            if (_bIsFreeGameWill)
            {
                PasumeAuto();
            }

            //积累自动滚动次数
            SetForAutoStatus(start.autoTimes);
            //默认的自动状态的设置
            m_GameButtonScp.SetAutoStatus(_bIsAuto && !_bIsAutoPasume, start.autoTimes, true);
            // The auto indicator shows on only when auto is on and not paused, so it reads off
            // while a free game is pending.
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto && !_bIsAutoPasume, start.autoTimes, true);
            }

            //调试文本部分
            m_GameTextScp.SetRoomUniqueIDForGame(start.periode.ToString());
            if (start.winPayLineInfo != null)
            {
                // Debug readout only, with one block per winning line. Total Win is winScore ×
                // BetCount / 10 truncated by the long cast, so 15 × 5.0 / 10 = 7.5 is shown as 7.
                string showStr = string.Empty;
                for (int i = 0; i < start.winPayLineInfo.Length; i++)
                {
                    showStr += "Periode : " + start.periode.ToString() + "\n";
                    showStr += "combination : " + TransformSymbolListToString(start.winPayLineInfo[i].symbolList) + "\n";
                    showStr += "Bet amount : " + BetCount.ToString() + "\n";
                    showStr += "Odds : " + start.winPayLineInfo[i].winScore.ToString() + "\n";
                    showStr += "Total Win : " + ((long)(start.winPayLineInfo[i].winScore * BetCount / _betMultiple)).ToString() + "\n";
                    showStr += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(showStr);
            }
        }

        //解析免费场开始广播
        private void ProcessFreeStart(CashCoveProto.SC_SUBS_GAME_SMALLGAME_START start, bool isRevert)
        {
            //显示自己的筹码
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);

            //停止特效
            StopAniAtRoot();
            _fLocalResendOrRecetStartTime = -1;
            //复制一些参数
            if (!isRevert)
            {
                _lLastServerTimestamp = start.timestamp;
            }
            // Rounds left are total minus used, so 12 total with 3 used leaves 9. Update stops
            // sending free spins at 0, and DoThingsEndOfWhirlAndWin then plays the free-game
            // ending.
            _iFreeTimes = start.curTotalFreeTimes - start.curUseFreeTimes;
            _lCurTotalWin = start.iTotalWinScore;
            //设置游戏状态
            SetGameStatus(CashCoveProto.enGameState.enGameState_In_SmallGame);
            //改变总下注文本
            m_GameTextScp.SetTotalBetForGame(System.Convert.ToInt64(_iBetCount * _iLineCount));
            //改变线数文本
            m_GameTextScp.SetLineCount(1);
            //改变当前局数
            m_GameTextScp.SetFreeGameTime(start.curUseFreeTimes, start.curTotalFreeTimes);


            //重置减速时的点击变成免费游戏下一轮
            _iFreeGameAllowTimes = 0;

            //重置滚轴显示图
            string[,] newCardArr = TransformServerLineToLocalLine(start.iLineBolck);
            // The same grid conversion as for a main spin; no stake is deducted for a free round.
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(newCardArr);
            //重置中奖线
            long curWin = GetCurRoundWin(start.winPayLineInfo, start.iTimes);
            // Free-round wins are scaled by the round multiplier iTimes instead of 1;
            // GetCurRoundWin shows the arithmetic.
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, curWin, start.iTimes);
            //开始滚动
            m_ScrollWhirlScp.StartWhirl(start.timestamp);

            //下一场免费游戏增加局数暂时无用
            _bIsFreeGameAdd = start.bAddSmallGame;

            // The free-game running total is taken from the same server total as _lCurTotalWin.
            _lFreeGameTotalWin = start.iTotalWinScore;
            if (m_TextForMultiplierScp != null)
            {
                // The multiplier readout starts from iTimes − 1, for example 2 for a ×3 round.
                m_TextForMultiplierScp.StartJump(start.iTimes - 1);
            }
            if (m_TextForMultiplierScpV != null)
            {
                m_TextForMultiplierScpV.StartJump(start.iTimes - 1);
            }

            //调试文本部分
            if (start.winPayLineInfo != null)
            {
                string showStr = string.Empty;
                for (int i = 0; i < start.winPayLineInfo.Length; i++)
                {
                    showStr += "Periode : - \n";
                    showStr += "combination : " + TransformSymbolListToString(start.winPayLineInfo[i].symbolList) + "\n";
                    showStr += "Bet amount : " + BetCount.ToString() + "\n";
                    showStr += "Odds : " + start.winPayLineInfo[i].winScore.ToString() + "\n";
                    showStr += "Times : " + start.iTimes.ToString() + "x\n";
                    // Round Win applies the multiplier: 15 × 5.0 × 3 / 10 = 22.5, shown as 22.
                    // Total Win divides the room-scaled total by RoomType.
                    showStr += "Round Win : " + ((long)(start.winPayLineInfo[i].winScore * BetCount * start.iTimes / _betMultiple)).ToString() + "\n";
                    showStr += "Total Win : " + UIGame18Config.FloatToLong(_lCurTotalWin / RoomType).ToString() + "\n";
                    showStr += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(showStr);
            }
        }

        //处理离开游戏消息
        private void ProcessLeave(SuperDragonProto.SC_SUBS_LEAVE leave)
        {
            // A leave for another account id resets the table to the initial player state, zeroes
            // both totals and switches this client to the owner view.
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                //清楚一些东西
                SetPlayerStatusAndSceneStatus(CashCoveProto.enPlayerState.enPlayerState_Init, string.Empty);
                //发送离开消息
                m_GameTextScp.SetTotalWInForGame(0);
                m_GameTextScp.SetTotalBetForGame(0);
                SetCurPlayerInMe(true);
            }
            else
            {
                // This account's own leave: the exit box and network page close whatever the
                // result.
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                _gTuichuBox = null;
                UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                if (leave.result)
                {
                    // Coins are stored only when jetton is above this bound.
                    if (leave.jetton > -999999999)//当返回值不满足特殊情况 设置回他
                    {
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                    }


                    //判断一下是不是在滚动，最后允许时再退
                    _sKnickReason = leave.reason;
                    // When the reels are spinning or settling in either game mode, leaving waits
                    // for the round to end, and DoThingsEndOfWhirlAndWin or IEFreeGameWin then
                    // calls LeaveThisGame.
                    if (m_ScrollWhirlScp.CurWhirlStatus != UIGame18ScrollWhirlScp.EnWhirlStatus.Defalut && (CurGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame || CurGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame))
                    {
                        _bKnickFromServerForGetoutAfterScroll = true;
                    }
                    else { 
                        // With idle reels, bMustOut leaves at once. Otherwise the leave is still
                        // deferred until a round ends.
                        if (leave.bMustOut)
                        {
                            LeaveThisGame();
                        }
                        else {
                            _bKnickFromServerForGetoutAfterScroll = true;
                        }
                    }
                }
                else
                {
                    // A failed leave only shows the reason as a tip, and the player stays at the
                    // table.
                    GameManager.ShowReasonType(leave.reason, GameManager.enMessageType.enType_Tip, string.Empty);
                }
            }
        }

        //处理改变下注命令
        private void ProcessChangeBet(SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET bet)
        {
            // Applies a broadcast bet: 20 from the server becomes 2.0 per line, and with one line
            // the total-bet text shows 2. Both layouts' bet menus close.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BET_CHANGE));
            _iBetCount = bet.bet / 10f;
            m_GameTextScp.SetOneBet(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBetForGame(System.Convert.ToInt64(_iBetCount * _iLineCount));
            //隐藏下注列表
            m_GameButtonScp.HideBetMenu();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.HideBetMenu();
            }

        }

        //改变自动时处理逻辑
        private void ProcessSetAutoTimes(SuperDragonProto.SC_SUBS_SET_AUTO_TIMES auto)
        {
            //更新滚轴状态
            SetForAutoStatus(auto.autoTimes);
            // Server-confirmed auto count. RestartAuto(true) clears any pause and arms the timer
            // for now, so with idle reels and no pending send a positive count spins on the next
            // frame. With 0, auto is off and the armed timer fires nothing unless the button is
            // held.
            m_GameButtonScp.SetAutoStatus(_bIsAuto, auto.autoTimes, false);
            //打开自动点击
            m_GameButtonScp.SerAutoMenuStatus(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto, auto.autoTimes, false);
                //打开自动点击
                m_GameButtonScpV.SerAutoMenuStatus(true);
            }

            //重置自动时间
            RestartAuto(true);
        }

        //游戏中刷新自己的余额
        private void ProcessRefreshBalance(SuperDragonProto.SC_SUBS_REFRESH_BALANCE rb)
        {
            // Stores the server balance and refreshes the panel from it.
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(rb.allPacketJetton);
            m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
        }

        //玩家跳过滚动阶段结果 观察者同步跳过
        private void ProgressWhrilSkip()
        {
            // The owner already skipped locally in HandleSpinSortClick, so only observers act on
            // the skip broadcast.
            if (IsMyPlayNow)
            {
                return;
            }
            HandleSpinSortClick();
        }

        //观察者主游戏游戏场景
        private void ViewHandleMainGameScene(string sceneInfo)
        {
            // A main-game snapshot's scene info carries the remaining auto count. Auto restarts
            // with the usual delay, and the buttons show the count.
            SuperDragonProto.CommonGame_Show_Scene scene = JsonUtility.FromJson<SuperDragonProto.CommonGame_Show_Scene>(sceneInfo);
            //设置自动滚动的次数
            SetForAutoStatus(scene.remaindAutoTimes);
            //重置自动状态
            RestartAuto(false);
            m_GameButtonScp.SetAutoStatus(_bIsAuto, scene.remaindAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto, scene.remaindAutoTimes, false);
            }
        }

        //观察者免费游戏场景
        private void ViewHandleFreeGameScene(string sceneInfo)
        {
            // Restores a free game from a snapshot: 4 used of 12 leaves 8 rounds, and the
            // multiplier-free total is taken from scene.totalWin for both running totals.
            CashCoveProto.FreeGame_Scene scene = JsonUtility.FromJson<CashCoveProto.FreeGame_Scene>(sceneInfo);
            //设置当前赢取
            _lCurTotalWin = scene.totalWin;
            //设置免费游戏总赢取
            _lFreeGameTotalWin = scene.totalWin;
            //改变当前局数
            m_GameTextScp.SetFreeGameTime(scene.curFreeTimes, scene.TotalFreeTimes);
            _iFreeTimes = scene.TotalFreeTimes - scene.curFreeTimes;
            _iFreeGameAllowTimes = 0;

            // When used has reached or passed the total, the free game is over and the table falls
            // back to the main game.
            if (scene.curFreeTimes - scene.TotalFreeTimes >= 0)
            {
                SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
            }
        }

        //处理观察者免费游戏触发后游戏玩法展示
        private void ViewHandleFreeGameTriggerAfterDragons()
        {
            // Switches to the free-game layout and arms the timer with the normal delay. In the
            // free state AutoStart always arms it.
            SetGameStatus(CashCoveProto.enGameState.enGameState_In_SmallGame);
            //开始自动操作
            AutoStart(false);
        }

        //免费游戏触发展示
        private void ViewHandleFreeGameWin()
        {
            // Clearing the pending flag lets SendGameStart accept spins again. Any running win
            // sequence is replaced, so only one IEFreeGameWin runs.
            _bIsFreeGameWill = false;
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = StartCoroutine(IEFreeGameWin());
        }

        #endregion

        //观察者进入免费游戏场景
        private void ViewFreeGameTriggerNow(bool isChangeStatus)
        {
            // Restarts rather than stacks the trigger sequence, keeping _freeGameTriggerCor
            // pointing at the single running instance.
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = StartCoroutine(IEFreeGameTrigger(isChangeStatus));
        }

        //当游戏状态改变
        private void SetGameStatus(CashCoveProto.enGameState gameStatus)
        {
            //主游戏的根
            m_MainGameRoot.SetActive(false);
            // Hides every root, logo and background of both layouts first, then shows only those
            // of the requested state, so a call leaves one mode visible. The roots' parents are
            // toggled together with them.
            m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            //纵版主游戏的根
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }
            //主场logo
            if (m_MainGameLogo != null)
            {
                m_MainGameLogo.SetActive(false);
            }
            //纵版主游戏的logo
            if (m_MainGameLogoV != null)
            {
                m_MainGameLogoV.SetActive(false);
            }
            //免费游戏标志
            if (m_FreeGameLogo != null)
            {
                m_FreeGameLogo.SetActive(false);
            }
            //纵版主游戏的logoV
            if (m_FreeGameLogoV != null)
            {
                m_FreeGameLogoV.SetActive(false);
            }
            //免费游戏root
            if (m_FreeGameRoot != null)
            {
                m_FreeGameRoot.SetActive(false);
            }
            //纵版主游戏的rootV
            if (m_FreeGameRootV != null)
            {
                m_FreeGameRootV.SetActive(false);
            }
            //免费游戏触发
            if (m_FreeGameTriggerRoot != null)
            {
                m_FreeGameTriggerRoot.SetActive(false);
            }
            //纵版主游戏的FreeGameTriggerRootV
            if (m_FreeGameTriggerRootV != null)
            {
                m_FreeGameTriggerRootV.SetActive(false);
            }
            //免费游戏赢取
            if (m_FreeWinRoot != null)
            {
                m_FreeWinRoot.SetActive(false);
            }
            //纵版主游戏的FreeWinRootV
            if (m_FreeWinRootV != null)
            {
                m_FreeWinRootV.SetActive(false);
            }
            //主场数字背景框
            if (m_MainGameBGImg != null)
            {
                m_MainGameBGImg.color = _hideBlackColor;
            }
            //纵版主场背景
            if (m_MainGameBGImgV != null)
            {
                m_MainGameBGImgV.color = _hideBlackColor;
            }
            //免费游戏
            if (m_FreeGameBGImg != null)
            {
                m_FreeGameBGImg.color = _hideBlackColor;
            }
            //纵版免费游戏背景
            if (m_FreeGameBGImgV != null)
            {
                m_FreeGameBGImgV.color = _hideBlackColor;
            }

            // The state is stored before the switch. Init shares the main-game branch, and any
            // other unlisted state leaves all roots hidden.
            _curGameStatus = gameStatus;
            switch (gameStatus)
            {
                case CashCoveProto.enGameState.enGameState_Init:
                case CashCoveProto.enGameState.enGameState_In_CommonGame:
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BG_DRAGON));
                    //横版主场
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    //纵版
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    m_GameButtonScp.SetBetMenuButtonShow(true);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetBetMenuButtonShow(true);
                    }
                    // Entering the main game re-enables the spin buttons and the bet-menu button.
                    m_SpinButton.ResetButtonStatusForCLick();
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ResetButtonStatusForCLick();
                    }
                    //横版
                    if (m_MainGameLogo != null)
                    {
                        m_MainGameLogo.SetActive(true);
                        m_MainGameLogo.transform.localScale = Vector3.one;
                    }
                    //纵版
                    if (m_MainGameLogoV != null)
                    {
                        m_MainGameLogoV.SetActive(true);
                        m_MainGameLogoV.transform.localScale = Vector3.one;
                    }
                    if (m_MainGameBGImg != null)
                    {
                        m_MainGameBGImg.color = _showColor;
                    }
                    //纵版
                    if (m_MainGameBGImgV != null)
                    {
                        m_MainGameBGImgV.color = _showColor;
                    }
                    break;
                case CashCoveProto.enGameState.enGameState_In_SmallGame:
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_BG_FREEGAME));
                    //横版
                    m_FreeGameRoot.SetActive(true);
                    m_FreeGameRoot.transform.parent.gameObject.SetActive(true);
                    //纵版
                    if (m_FreeGameRootV != null)
                    {
                        m_FreeGameRootV.SetActive(true);
                        m_FreeGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    // The bet-menu button is hidden during free games, matching SendBetAdd and
                    // SendBetChange, which refuse in that state.
                    m_GameButtonScp.SetBetMenuButtonShow(false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetBetMenuButtonShow(false);
                    }
                    //横版
                    if (m_FreeGameLogo != null)
                    {
                        m_FreeGameLogo.SetActive(true);
                        m_FreeGameLogo.transform.localScale = Vector3.one;
                    }
                    //纵版
                    if (m_FreeGameLogoV != null)
                    {
                        m_FreeGameLogoV.SetActive(true);
                        m_FreeGameLogoV.transform.localScale = Vector3.one;
                    }

                    if (m_TextForMultiplierScp != null)
                    {
                        // The multiplier readouts are re-initialised on each entry into the free
                        // state.
                        m_TextForMultiplierScp.Init();
                    }
                    if (m_TextForMultiplierScpV != null)
                    {
                        m_TextForMultiplierScpV.Init();
                    }
                    //根据显示变色
                    if (m_FreeGameBGImg != null)
                    {
                        m_FreeGameBGImg.color = _showColor;
                    }
                    //纵版
                    if (m_FreeGameBGImgV != null)
                    {
                        m_FreeGameBGImgV.color = _showColor;
                    }
                    break;
                default:
                    break;
            }
        }

        //设置玩家状态和场景显示
        private void SetPlayerStatusAndSceneStatus(CashCoveProto.enPlayerState playerStatus, string sceneInfo)
        {
            // Does nothing when the player panel is missing. Unity's bool conversion also treats a
            // destroyed component as missing.
            if (!m_PlayerInfoScp)
            {
                return;
            }
            // Records the state, then chooses the panel refresh and the game mode. Only the two
            // Playing_*_Show states also apply the scene JSON.
            _curPlayerStatus = playerStatus;
            switch (playerStatus)
            {
                // default(enPlayerState) is the enum's zero value. Duplicate case labels don't
                // compile, so it differs from enPlayerState_Init, and both clear the panel.
                case default(CashCoveProto.enPlayerState):
                case CashCoveProto.enPlayerState.enPlayerState_Init:
                    //刷新数值
                    m_PlayerInfoScp.ClearInfo();
                    //切换入主游戏
                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
                    break;
                case CashCoveProto.enPlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.RefreshInfo(false);
                    //切换入主游戏
                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
                    break;
                case CashCoveProto.enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.RefreshInfo(false);
                    //切换入主游戏
                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
                    ViewHandleMainGameScene(sceneInfo);
                    break;
                case CashCoveProto.enPlayerState.enPlayerState_Playing_Small_Game_Show://免费游戏
                    m_PlayerInfoScp.RefreshInfo(false);
                    //切换入免费游戏
                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_SmallGame);
                    ViewHandleFreeGameScene(sceneInfo);
                    break;
                // Offline clears the panel but leaves the game mode as it was.
                case CashCoveProto.enPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearInfo();
                    break;
            }
        }

        //反演上一次协议到达最新位置 当玩家进入房间时 发来的 proMsg 传来的消息就是上一次的消息 本功能就是解析这个消息协议
        private void ReverseThePreviousProtocol(string msg)
        {
            // Replays the last sub-message stored in the snapshot, and does nothing when that
            // message is empty.
            if (string.IsNullOrEmpty(msg)) 
            {
                return;
            }
            ClientProto.SC_CMD_GAME_MESSAGE gdm = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(msg);
            // Messages for another game id are ignored, which is why MyStart sets GameId before
            // UpdateRoom.
            if (gdm.gameid.CompareTo(GameId) != 0) 
            {
                return;
            }

            // Errors inside the replay are logged with the sub-command and swallowed, so the rest
            // of UpdateRoom continues. The outer message is parsed before this try.
            try
            {
                Game18_EventArgs_GameMsg progressMsg = new Game18_EventArgs_GameMsg();
                progressMsg.iCmd = gdm.subcmd; 

                bool needRevert = true; 
                switch ((CashCoveProto.command)gdm.subcmd)
                {
                    //处理开始游戏
                    case CashCoveProto.command.SUBS_GAME_START:
                        // Chip arithmetic for a replayed start: the stake (bet × lines × RoomType)
                        // is added back and the round's total win deducted, then curJetton is set.
                        // ProcessGameStart then sets curJetton again and deducts the stake.
                        progressMsg.mStart = JsonUtility.FromJson<CashCoveProto.SC_SUBS_GAME_START>(gdm.body.privatedata);
                        // A replayed start without a free game drops its win lines, so re-entry
                        // does not show past line wins. With a pending free game the lines are
                        // kept.
                        if (!progressMsg.mStart.bHaveSmallGame) 
                        {
                            //没有免费游戏时不再展示中奖线
                            progressMsg.mStart.winPayLineInfo = null;
                        }
                        //退回本轮下注的筹码
                        m_PlayerInfoScp.AddChips(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
                        //扣除赢的筹码
                        m_PlayerInfoScp.ReduceChips(progressMsg.mStart.iTotalWinScore);
                        //UI展示金币
                        m_PlayerInfoScp.SetPlayerRealChipsFromServer(progressMsg.mStart.curJetton);
                        break;
                    //免费游戏开始
                    case CashCoveProto.command.SUBS_GAME_SMALLGAME_START:
                        progressMsg.mFreeGame = JsonUtility.FromJson<CashCoveProto.SC_SUBS_GAME_SMALLGAME_START>(gdm.body.privatedata);
                        // Replayed free rounds never show win lines, and the total-win text is set
                        // directly to iTotalWinScore / RoomType.
                        progressMsg.mFreeGame.winPayLineInfo = null;

                        m_GameTextScp.SetTotalWInForGame(UIGame18Config.FloatToLong(progressMsg.mFreeGame.iTotalWinScore / RoomType));
                        // When used equals total, the free game is already over: the message is
                        // not replayed and the table returns to the main game. Otherwise the total
                        // win is deducted from chips before the replay.
                        if (progressMsg.mFreeGame.curUseFreeTimes - progressMsg.mFreeGame.curTotalFreeTimes == 0)
                        {
                            progressMsg.mFreeGame = null;
                            needRevert = false;
                            
                            SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
                        }
                        else
                        {
                            m_PlayerInfoScp.ReduceChips(progressMsg.mFreeGame.iTotalWinScore);
                        }
                        break;
                    case CashCoveProto.command.SUBS_LEAVE:
                        progressMsg.mLeave = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(gdm.body.privatedata);
                        break;
                    case CashCoveProto.command.SUBS_BROAD_CHANGE_BET:
                        progressMsg.mChangeBet = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(gdm.body.privatedata);
                        break;
                    case CashCoveProto.command.SUBS_BROAD_CHANGE_LINE:
                        // Line changes are not replayed, because the line count is fixed at 1.
                        needRevert = false;
                        break;   
                    case CashCoveProto.command.SUBS_SET_AUTO_TIMES:
                        progressMsg.mAutoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(gdm.body.privatedata);
                        break;
                    default:
                        needRevert = false;
                        break;

                }

                // Replayed messages take the live dispatch path with isRevert set, but skip
                // CheckNeedRevertGame.
                if (needRevert)
                {
                    ProcessGameMessage(progressMsg, true);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("reverce last command error! " + e.Message + " " + gdm.subcmd);
            }

        }

        //将服务器信息变成本地样式
        private string[,] TransformServerLineToLocalLine(CashCoveProto.SymbolInfo[] lineBolck)
        {
            // Null input gives a null grid, which the callers pass on to the reel script as it is.
            if (lineBolck == null)
            {
                return null;
            }
            // The grid is indexed [column posX 0–4, row posY 0–2]. Entries with no symbol or
            // outside that range are skipped and leave null cells, and a later entry for the same
            // cell overwrites an earlier one. For example, {A, posX 4, posY 2} fills [4,2], while
            // posX 5 is dropped.
            string[,] localCardArr = new string[5, 3];
            for (int i = 0; i < lineBolck.Length; i++)
            {
                //排除空符号 去除超出范围的符号
                if (lineBolck[i].Symbol != null && 0 <= lineBolck[i].posX && lineBolck[i].posX <= 4 && 0 <= lineBolck[i].posY && lineBolck[i].posY <= 2)
                {
                    localCardArr[lineBolck[i].posX, lineBolck[i].posY] = lineBolck[i].Symbol;
                }
            }

            return localCardArr;
        }

        //放置X倍后获得的总多少钱
        private long GetCurRoundWin(CashCoveProto.winPayLine[] winInfo, int times)
        {
            // Each line's win is winScore × BetCount / 10 / RoomType converted with FloatToLong,
            // then summed and multiplied by times and RoomType. With winScore 20, BetCount 5.0 and
            // RoomType 2: 20 × 5 / 10 / 2 = 5, and with times 3 the result is 5 × 3 × 2 = 30. Null
            // or empty input gives 0.
            long curWin = 0;
            if (winInfo != null)
            {
                for (int i = 0; i < winInfo.Length; i++)
                {
                    curWin += UIGame18Config.FloatToLong(winInfo[i].winScore * BetCount / _betMultiple / RoomType);
                }
            }

            return UIGame18Config.FloatToLong(curWin * times * RoomType);
        }


        #region 自动时间
        //设置状态为自动状态
        private void SetForAutoStatus(int autoTime)
        {
            // Zero or negative counts switch auto off and store 0, and any positive count switches
            // it on. Only the flags change here; the timer is armed elsewhere.
            if (autoTime <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = autoTime;
            }
        }

        //开始自动时间
        private void AutoStart(bool isNow)
        {
            // Decides whether to arm the spin timer. It always arms in a free game, not while auto
            // is paused in the main game, and otherwise yes, and a held spin button arms it
            // regardless. Arming in the main game without auto or a held button has no effect,
            // because Update sends only in those cases.
            bool doNext = false;
            if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
            {
                doNext = true;
            }
            else if (_bIsAutoPasume)
            {
                doNext = false;
            }
            else
            {
                doNext = true;
            }
            if (m_SpinButton != null && m_SpinButton.CurClickStatus == UIGame18SpinButton.EnClickStatus.LongStatus)
            {
                doNext = true;
            }

            if (doNext)
            {
                if (isNow)
                {
                    // isNow arms the timer at the current time, so Update fires on a following
                    // frame. Otherwise it waits _AUTO_SCROLL_CLIP_TIME_ seconds.
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + UIGame18Config._AUTO_SCROLL_CLIP_TIME_;
                }
            }
            else
            {
                _fAutoNextTime = -1;
            }
        }

        //暂停自动
        private void PasumeAuto()
        {
            // Pausing keeps _iAutoTimes, so RestartAuto can resume the same count.
            _bIsAutoPasume = true;
            _fAutoNextTime = -1;
        }

        //继续自动
        private void RestartAuto(bool isNow)
        {
            // Clears the pause before AutoStart, so the main-game pause check no longer blocks
            // arming.
            _bIsAutoPasume = false;
            AutoStart(isNow);
        }
        #endregion

        /// <summary>
        /// Set by ProcessLeave when a server-ordered leave has to wait. It is checked after each
        /// round in DoThingsEndOfWhirlAndWin and after IEFreeGameWin, and reset in MyStart.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll;

        #endregion

        #region Coroutine
        //免费游戏进入提示
        private IEnumerator IEFreeGameTrigger(bool isChangeStatus)
        {
            // Free-game entry sequence, started after a main spin whose message set
            // bHaveSmallGame. The square pops in, a light effect plays, the screen fades to black,
            // the layout switches to free-game, the screen fades back, and the first free spin is
            // armed. The whole sequence is gated on the horizontal trigger root.
            if (m_FreeGameTriggerRoot != null)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_FREE_TRIGER));
                //横版
                if (m_FreeGameTriggerRoot != null)
                {
                    m_FreeGameTriggerRoot.SetActive(true);
                }

                //纵版
                if (m_FreeGameTriggerRootV != null)
                {
                    m_FreeGameTriggerRootV.SetActive(true);
                }

                //背景设置为黑色
                if (m_FreeGameTriggerSceneBGGo != null)
                {
                    m_FreeGameTriggerSceneBGGo.SetActive(true);
                }
                //纵版
                if (m_FreeGameTriggerSceneBGGoV != null)
                {
                    m_FreeGameTriggerSceneBGGoV.SetActive(true);
                }

                //横版
                if (m_FreeGameTriggerSceneMaskImg != null)
                {
                    m_FreeGameTriggerSceneMaskImg.color = _hideBlackColor;
                }

                //纵版
                if (m_FreeGameTriggerSceneMaskImgV != null)
                {
                    m_FreeGameTriggerSceneMaskImgV.color = _hideBlackColor;
                }

                // Tweens from an earlier transition are killed, so two sequences never animate the
                // same objects.
                if (_freeGameLst == null)
                {
                    _freeGameLst = new List<Tweener>();
                }
                foreach (Tweener item in _freeGameLst)
                {
                    item.Kill();
                }
                _freeGameLst.Clear();

                //屏蔽所有按钮
                m_SpinButton.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.CanNotClick);
                // Spin buttons are locked for the sequence. HandleScrollWhrilStatusChange unlocks
                // them when the reels next report Defalut.
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.CanNotClick);
                }
                //横版
                if (m_FreeGamesquare != null)
                {
                    m_FreeGamesquare.transform.localScale = Vector3.zero;
                    _freeGameLst.Add(m_FreeGamesquare.transform.DOScale(1, UIGame18Config._FREE_GAME_TRIGGER_SQUARE_ANI_TIME_).SetEase(Ease.OutBack));
                }
                //纵版
                if (m_FreeGamesquareV != null)
                {
                    m_FreeGamesquareV.transform.localScale = Vector3.zero;
                    _freeGameLst.Add(m_FreeGamesquareV.transform.DOScale(1, UIGame18Config._FREE_GAME_TRIGGER_SQUARE_ANI_TIME_).SetEase(Ease.OutBack));
                }
                // Waits the square tween's duration before killing the tween list.
                yield return new WaitForSeconds(UIGame18Config._FREE_GAME_TRIGGER_SQUARE_ANI_TIME_);

                //向中间缩小正方型并且显示免费游戏标志
                foreach (Tweener item in _freeGameLst)
                {
                    item.Kill();
                }
                _freeGameLst.Clear();

                //播放免费游戏特效
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.PlayLightFrame();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.PlayLightFrame();
                }

                //等待图像显示
                yield return new WaitForSeconds(UIGame18Config._FREE_GAME_TRIGGER_SQUARE_SHOW_TIME_);

                //背景差成黑色
                //横版
                if (m_FreeGameTriggerSceneMaskImg != null)
                {
                    // The mask fades to opaque black over _FREE_GAME_TRIGGER_BLACK_SCENE_TIME_,
                    // and the layout switch below happens under it.
                    _freeGameLst.Add(m_FreeGameTriggerSceneMaskImg.DOColor(Color.black, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                //纵版
                if (m_FreeGameTriggerSceneMaskImgV != null)
                {
                    _freeGameLst.Add(m_FreeGameTriggerSceneMaskImgV.DOColor(Color.black, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }

                //等待背景渐变色渐变结束
                yield return new WaitForSeconds(UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_);

                //关闭免费游戏特效
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopLightFrame();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopLightFrame();
                }

                foreach (Tweener item in _freeGameLst)
                {
                    item.Kill();
                }
                _freeGameLst.Clear();
                // SetGameStatus hides the trigger roots along with everything else, so they are
                // re-activated right after it.
                SetGameStatus(CashCoveProto.enGameState.enGameState_In_SmallGame);

                // Chips are refreshed and the on-screen total reset to zero before the free layout
                // fades in.
                m_PlayerInfoScp.RefreshPlayerChipsByServer(true);

                //总赢取设置
                m_GameTextScp.SetTotalWinForGameWithAni(0d, 0f, true);
                //横版
                if (m_FreeGameTriggerRoot != null)
                {
                    m_FreeGameTriggerRoot.SetActive(true);
                }
                //纵版
                if (m_FreeGameTriggerRootV != null)
                {
                    m_FreeGameTriggerRootV.SetActive(true);
                }

                //关闭黑色背景
                if (m_FreeGameTriggerSceneBGGo != null)
                {
                    m_FreeGameTriggerSceneBGGo.SetActive(false);
                }
                //纵版
                if (m_FreeGameTriggerSceneBGGoV != null)
                {
                    m_FreeGameTriggerSceneBGGoV.SetActive(false);
                }

                //横版
                if (m_FreeGamesquare != null)
                {
                    m_FreeGamesquare.transform.localScale = Vector3.zero;
                }
                //纵版
                if (m_FreeGamesquareV != null)
                {
                    m_FreeGamesquareV.transform.localScale = Vector3.zero;
                }

                //横版
                if (m_FreeGameTriggerSceneMaskImg != null)
                {
                    _freeGameLst.Add(m_FreeGameTriggerSceneMaskImg.DOColor(_hideBlackColor, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                //纵版
                if (m_FreeGameTriggerSceneMaskImgV != null)
                {
                    _freeGameLst.Add(m_FreeGameTriggerSceneMaskImgV.DOColor(_hideBlackColor, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }

                //更换局数
                m_GameTextScp.SetFreeGameTime(1, 12);
                yield return new WaitForSeconds(UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_);
                //赢取信息还原
                StopAniAtRoot();

                // isChangeStatus is true when DoThingsEndOfWhirlAndWin starts the sequence. It
                // resets the round counter to 1, so Update has a round to send.
                if (isChangeStatus)
                {
                    //赢取信息还原
                    StopAniAtRoot();
                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_SmallGame);
                    //设置turn时候 默认第一轮
                    m_GameTextScp.SetFreeGameTime(1, 12);
                    //设置自由轮数从一开始
                    _iFreeTimes = 1;
                }

                _bIsFreeGameWill = false;
                // Clearing the pending flag and arming the timer for now hands control to Update,
                // which sends SendFreeGameStart once the reels are idle and no send is pending.
                AutoStart(true);
            }
        }

        //免费游戏后获胜展示
        private IEnumerator IEFreeGameWin()
        {
            // End-of-free-game sequence. It waits for the big-win display, cross-fades the free
            // background and logo out and the main ones in, then returns to the main game and
            // resumes auto.
            if (m_FreeWinRoot)
            {
                //等待赢取展现完毕
                yield return new WaitForSeconds(UIGame18Config._MASSIVE_WIN_TOTAL_TIME_);
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.HideMassiveWinOrBigWin();
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_FREE_OVER));
                if (_freeGameLst == null)
                {
                    _freeGameLst = new List<Tweener>();
                }
                foreach (Tweener item in _freeGameLst)
                {
                    item.Kill();
                }
                _freeGameLst.Clear();

                //横版
                if (m_FreeGameBGImg != null)
                {
                    // Each image is set to its start colour before tweening, so the fade runs from
                    // a known value even if an earlier fade was cut off.
                    m_FreeGameBGImg.color = Color.white;
                    _freeGameLst.Add(m_FreeGameBGImg.DOColor(_hideWhiteColor, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                //纵版
                if (m_FreeGameBGImgV != null)
                {
                    m_FreeGameBGImgV.color = Color.white;
                    _freeGameLst.Add(m_FreeGameBGImgV.DOColor(_hideWhiteColor, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }

                //横版
                if (m_MainGameBGImg != null)
                {
                    m_MainGameBGImg.color = _hideWhiteColor;
                    _freeGameLst.Add(m_MainGameBGImg.DOColor(Color.white, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                //纵版
                if (m_MainGameBGImgV != null)
                {
                    m_MainGameBGImgV.color = _hideWhiteColor;
                    _freeGameLst.Add(m_MainGameBGImgV.DOColor(Color.white, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }

                //横版
                if (m_MainGameLogo != null)
                {
                    m_MainGameLogo.SetActive(true);
                    m_MainGameLogo.transform.localScale = Vector3.zero;
                    _freeGameLst.Add(m_MainGameLogo.transform.DOScale(1, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                //纵版
                if (m_MainGameLogoV != null)
                {
                    m_MainGameLogoV.SetActive(true);
                    m_MainGameLogoV.transform.localScale = Vector3.zero;
                    _freeGameLst.Add(m_MainGameLogoV.transform.DOScale(1, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }

                //横版
                if (m_FreeGameLogo != null)
                {
                    m_FreeGameLogo.SetActive(true);
                    m_FreeGameLogo.transform.localScale = Vector3.one;
                    _freeGameLst.Add(m_FreeGameLogo.transform.DOScale(0, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                //纵版
                if (m_FreeGameLogoV != null)
                {
                    m_FreeGameLogoV.SetActive(true);
                    m_FreeGameLogoV.transform.localScale = Vector3.one;
                    _freeGameLst.Add(m_FreeGameLogoV.transform.DOScale(0, UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_));
                }
                yield return new WaitForSeconds(UIGame18Config._FREE_GAME_TRIGGER_BLACK_SCENE_TIME_);


                //横版
                if (m_FreeWinRoot != null)
                {
                    m_FreeWinRoot.SetActive(false);
                }
                //纵版
                if (m_FreeWinRootV != null)
                {
                    m_FreeWinRootV.SetActive(false);
                }

                //赢取信息还原
                StopAniAtRoot();

                // With no extra free rounds allowed, chips are refreshed, the free total is
                // cleared, the total-win text shows _lCurTotalWin / RoomType, and the main game
                // resumes with its auto count. Otherwise the table stays in the free game with one
                // round queued.
                if (_iFreeGameAllowTimes <= 0)
                {
                    //刷新本地金币 并将免费游戏赢取清零
                    m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    _lFreeGameTotalWin = 0;
                    //设置一下当前游戏的总赢取，免费游戏不需要重置当前轮
                    m_GameTextScp.SetTotalWInForGame(UIGame18Config.FloatToLong(_lCurTotalWin / RoomType));

                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);

                    //默认回到游戏运行恢复自动滚动状态
                    RestartAutoTimeWithSetButton();
                    if (m_ScrollWhirlScp != null)
                    {
                        m_ScrollWhirlScp.SetWhrilPromptText();
                    }

                    m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                    }
                }
                else
                {
                    //免费游戏允许自动次数进入下一轮
                    SetGameStatus(CashCoveProto.enGameState.enGameState_In_SmallGame);
                    //设置turn时候 默认第一轮
                    _iFreeTimes = 1;
                }


                //设置退出wait
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    // A leave deferred during the free game takes effect only after the whole
                    // ending sequence.
                    LeaveThisGame();
                }
            }
        }

        //停止帧动画
        internal void StopFrameAni()
        {
            // Handler for the reel script's onStopFrameAniEvent; it stops both layouts' frame
            // effects.
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopBothAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopBothAni();
            }
        }
        #endregion

        //停止特效
        private void StopAniAtRoot()
        {
            // Central reset for effects. It stops both transition coroutines and nulls their
            // handles, stops text tweens, reel animations, frame effects and multiplier jumps, and
            // kills every stored tween. It runs before each new round and on every room rebuild,
            // so a late message cancels any transition still playing.
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = null;//设置为空

            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = null;

            if (m_GameTextScp != null)
            {
                m_GameTextScp.StopTween();
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.StopBothAniAndRestSceneStatus();
            }
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopBothAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopBothAni();
            }
            if (m_TextForMultiplierScp != null)
            {
                m_TextForMultiplierScp.StopJump();
            }
            if (m_TextForMultiplierScpV != null)
            {
                m_TextForMultiplierScpV.StopJump();
            }
            if (_freeGameLst != null)
            {
                foreach (var item in _freeGameLst)
                {
                    item.Kill();
                }
                _freeGameLst.Clear();
            }
        }

        //控制旋转
        #region ScrollWhirl status change func
        //滚轮核心状态变化复制委托
        private void HandleScrollWhrilStatusChange(UIGame18ScrollWhirlScp.EnWhirlStatus enWhirlStatus)
        {
            // Mirrors the reel status onto IsWhirlingNow and both spin buttons. Idle makes the
            // buttons clickable and clears the flag, while scrolling and settlement set it. Other
            // statuses, such as ScrollEnd, change nothing here.
            if (enWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Defalut)
            {
                IsWhirlingNow = false;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.Defalut);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.Defalut);
                }
            }
            else if (enWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                IsWhirlingNow = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.StopScroll);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.StopScroll);
                }
            }
            else if (enWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                IsWhirlingNow = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.StopSettlement);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.StopSettlement);
                }
            }
        }

        //游戏大赢进场和离场后 播放金币活动
        private IEnumerator PlayFullSceneCoinFly()
        {
            // Starts coin particles on both layouts half a second after the coroutine starts.
            yield return new WaitForSeconds(0.5f);
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayJinbiPS();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayJinbiPS();
            }
        }

        //游戏大赢进场和离场后停止金币活动
        private void StopFullSceneCoinFly()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopJinbiPS();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopJinbiPS();
            }
        }

        #endregion

        //TestFun Only
        private string TransformSymbolListToString(CashCoveProto.SymbolInfo[] symbolList)
        {
            // Builds the debug combination text from the first entry's symbol followed by every
            // entry's row in parentheses. Three entries of A at rows 0, 1 and 2 give A(0)(1)(2).
            // Null input gives an empty string.
            StringBuilder sb = new StringBuilder();

            if (symbolList != null)
            {
                sb.Append(symbolList[0].Symbol);
                for (int i = 0; i < symbolList.Length; i++)
                {
                    sb.Append(string.Format("({0})", symbolList[i].posY));
                }
            }
            return sb.ToString();
        }

        #region Cs As Send
        //发送带逻辑序列号的消息后序列号加一
        private void AddHeartIfHaveLogicInMessage()
        {
            // Each sequenced request advances LogicSeq by one, and ProcessNeedRevertGame measures
            // incoming sequences from that value. Start, free-start, bet and auto-count sends call
            // this; the refresh and skip requests do not.
            LogicSeq++;
        }

        //发送游戏开始
        internal bool SendGameStart()
        {
            //不允许其他玩家操作
            if (!_bIsMyPlayNow)
            {
                // Refused for observers, while the reels spin or settle, and while a free game is
                // pending; in those cases it returns false and sends nothing.
                return false;
            }

            //游戏滚动中或正在结算中
            if (IsWhirlingNow)
            {
                return false;
            }

            //下次免费游戏将要开始
            if (_bIsFreeGameWill)
            {
                return false;
            }

            //金钱哦不够
            if (!m_PlayerInfoScp.CheckReduiceChips(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType)))
            {
                //提示钱不够
                if (_bIsAuto)
                {
                    // When chips are short, auto mode ends, which sends the server an auto count
                    // of 0. A manual spin shows a coin-shortage tip instead. The stake checked is
                    // bet × lines × RoomType, for example 5.0 × 1 × 2 = 10.
                    StopAutoTime();
                }
                else
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                }

                return false;
            }


            // iBet goes out in server units, so 5.0 becomes 50.
            SuperDragonProto.CS_SUBS_GAME_START gameStart = new SuperDragonProto.CS_SUBS_GAME_START();
            //投注量
            gameStart.iBet = System.Convert.ToInt32(_iBetCount * _betMultiple);
            gameStart.bIsAuto = _bIsAuto;
            string sendMsg = JsonUtility.ToJson(gameStart);
            int cmd = (int)CashCoveProto.command.SUBS_GAME_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);   
            AddHeartIfHaveLogicInMessage();
            if (!_bIsAuto)
            {
                // Manual spins gray the spin button; auto spins leave it as it is.
                m_GameButtonScp.SetSpinButtonGray();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetSpinButtonGray();
                }
            }

            // Arms the send deadline. Until a start reply clears it, Update will not fire another
            // spin, and once it passes Update disarms the auto timer.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame18Config._TIME_NETWORK_BUFFER_;
            return true;
        }

        //发送免费的游戏开始
        internal void SendFreeGameStart()
        {
            //不允许其他玩家操作
            if (!_bIsMyPlayNow)
            {
                // Uses the same ownership and reel guards as SendGameStart plus a check for rounds
                // left. There is no chip check, and ProcessFreeStart deducts no stake.
                return;
            }

            //游戏滚动中或正在结算中
            if (IsWhirlingNow)
            {
                return;
            }

            //免费游戏余额不对
            if (_iFreeTimes <= 0)
            {
                return;
            }

            // The body is an empty start request; only the command id differs from a main spin.
            SuperDragonProto.CS_SUBS_GAME_START gameStart = new SuperDragonProto.CS_SUBS_GAME_START();
            string sendMsg = JsonUtility.ToJson(gameStart);
            int cmd = (int)CashCoveProto.command.SUBS_GAME_SMALLGAME_START;

            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);
            AddHeartIfHaveLogicInMessage();

            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame18Config._TIME_NETWORK_BUFFER_;
        }

        //向服务器发送下注额度
        internal void SendBetAdd(int addCount)
        {
            //不允许其他玩家操作
            if (!_bIsMyPlayNow)
            {
                // Steps the bet through _iBetAray by addCount, wrapping at both ends, and only
                // closes the menus during a free game. The current bet is found as _iBetCount ×
                // 10. With [10, 20, 50] and bet 5.0 at index 2, +1 gives 3, which wraps to 0 and
                // sends 10; bet 1.0 with −1 wraps to 50. If the current bet is not in the list,
                // the index stays 0.
                return;
            }

            //判断一下是不是在主游戏中
            if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.HideBetMenu();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.HideBetMenu();
                }
                return;
            }
            // Also refuses for observers, outside the main game and while the reels are not idle.
            if (!CheckForChangeBet())
            {
                return;
            }
            int index = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                if (System.Convert.ToInt64(_iBetCount * _betMultiple) == _iBetAray[i])
                {
                    index = i + addCount;
                    break;
                }
            }
            if (index < 0)
            {
                index = _iBetAray.Length - 1;
            }
            else if (index >= _iBetAray.Length)
            {
                index = 0;
            }

            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET bet = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET();
            bet.bet = _iBetAray[index];
            string sendMsg = JsonUtility.ToJson(bet);
            int cmd = (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);
            AddHeartIfHaveLogicInMessage();
        }

        //向服务器发送下注额度
        internal void SendBetChange(int index)
        {
            //不允许其他玩家操作
            if (!_bIsMyPlayNow)
            {
                // Sends the bet at a menu index directly. The displayed bet changes only when
                // ProcessChangeBet handles the broadcast.
                return;
            }
            
            //空情况
            if (_iBetAray == null)
            {
                return;
            }

            //判断一下是不是在主游戏中
            if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.HideBetMenu();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.HideBetMenu();
                }
                return;
            }

            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET bet = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET();
            bet.bet = _iBetAray[index];
            string sendMsg = JsonUtility.ToJson(bet);
            int cmd = (int)CashCoveProto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);
            AddHeartIfHaveLogicInMessage();
        }

        //向服务器发送自动次数
        internal void SendAutoTimes(int times)
        {
            //不允许其他玩家操作
            if (!_bIsMyPlayNow)
            {
                // Requests an auto count. Local auto state changes when ProcessSetAutoTimes
                // receives the confirmation; StopAutoTime is the exception, because it clears auto
                // first.
                return;
            }

            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES auto = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            auto.autoTimes = times;
            string sendMsg = JsonUtility.ToJson(auto);
            int cmd = (int)CashCoveProto.command.SUBS_SET_AUTO_TIMES;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);
            AddHeartIfHaveLogicInMessage();
        }

        //发送刷新余额请求
        internal void SendRefreshBalanceReq()
        {
            // Sends an empty refresh body. The answer arrives as SUBS_REFRESH_BALANCE and is
            // applied in ProcessRefreshBalance. There is no owner check, and LogicSeq does not
            // advance.
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE refreshBalance = new SuperDragonProto.SC_SUBS_REFRESH_BALANCE();
            string sendMsg = JsonUtility.ToJson(refreshBalance);
            int cmd = (int)CashCoveProto.command.SUBS_REFRESH_BALANCE;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);
        }

        //发送发送玩家自己跳过舞阶段
        internal void SendWhirlSkip()
        {
            // The body is an empty auto-times object. Observers act on the SUBS_STOP_SHOWRESULT
            // broadcast in ProgressWhrilSkip.
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES skip = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string sendMsg = JsonUtility.ToJson(skip);
            int cmd = (int)CashCoveProto.command.SUBS_STOP_SHOWRESULT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, sendMsg);
        }
        #endregion

        #region 自动游戏停止按钮相关
        //自动游戏按钮被点击
        internal void AutoTimeButtonClick()
        {
            // Passes false to SerAutoMenuStatus on both layouts. Auto state itself changes only
            // once a count is sent.
            m_GameButtonScp.SerAutoMenuStatus(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(false);
            }
        }

        //恢复运行恢复自动滚动状态
        internal void RestartAutoTimeWithSetButton()
        {
            // Restores both auto buttons and, when a count remains, resumes auto with the normal
            // delay. A held spin button also re-arms the timer.
            m_GameButtonScp.SerAutoMenuStatus(true);
            m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(true);
                m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
            }
            if (_iAutoTimes > 0)
            {
                RestartAuto(false);
            }
            if (m_SpinButton != null && m_SpinButton.CurClickStatus == UIGame18SpinButton.EnClickStatus.LongStatus)
            {
                AutoStart(false);
            }
        }

        //停止自动游戏
        internal void StopAutoTime()
        {
            // Clears auto locally at once, so Update stops sending, and then asks the server for
            // 0. The confirmation re-arms the timer in ProcessSetAutoTimes, which fires nothing
            // without auto.
            SetForAutoStatus(0);

            m_GameButtonScp.SerAutoMenuStatus(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(true);
            }
            SendAutoTimes(0);
        }

        //暂停自动游戏
        internal void PasumeAutoTimeForButton()
        {
            // The first press while auto runs pauses it, keeping the count and showing auto as
            // off. When auto is already paused or has no count, the press passes false to
            // SerAutoMenuStatus instead.
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                PasumeAuto();
                m_GameButtonScp.SetAutoStatus(false, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetAutoStatus(false, _iAutoTimes, false);
                }
            }
            else
            {
                m_GameButtonScp.SerAutoMenuStatus(false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SerAutoMenuStatus(false);
                }
            }
        }
        #endregion

        #region 免费游戏说明按钮
        //返回主游戏界面 在免费游戏内 不可用
        internal void BackToMainGame()
        {
            // Stops running effects and forces the main-game layout without sending any server
            // message.
            StopAniAtRoot();
            SetGameStatus(CashCoveProto.enGameState.enGameState_In_CommonGame);
        }
        #endregion

        //显示退出提示框
        internal void ShowTuichuBox()
        {
            // The owner cannot leave during a free game and only sees a tip. Observers and
            // main-game owners get the confirmation box.
            if(IsMyPlayNow && CurGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }

            // A second call closes an open box, so Escape toggles it. Cancel also clears the
            // reference, while OK sends the leave request and leaves closing the box to
            // ProcessLeave.
            if (_gTuichuBox != null)
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                UIMessageBoxPage mp = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (mp != null)
                {
                    mp.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL
                        , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE)
                        , LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE)
                        , delegate (enBoxType x)
                        {
                            if (x == enBoxType.OK)
                            {
                                SendLeaveGame();
                            }
                            else
                            {
                                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                                _gTuichuBox = null;
                            }
                        });
                }
            }
        }

        //显示提示
        internal void ShowTips(string showStr)
        {
            // Pushes the shared tips page and shows the text, doing nothing if the page or its
            // script is missing.
            GameObject popPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (popPage != null)
            {
                UITipsPage tpPage = popPage.GetComponent<UITipsPage>();
                if (tpPage != null)
                {
                    tpPage.OpenTipsPage(showStr, 1);
                }
            }
        }

        //滚动停止后做一些事情，金币飞舞，总赢取显示，进场动画等等 在这里点击的时候会设置免费游戏 点击
        internal void DoThingsEndOfWhirlAndWin(long totalWin, long curWin)
        {
            // Raised by the reel script when a round's result has been shown. totalWin is
            // room-scaled and is displayed divided by RoomType, so 60 with RoomType 2 shows 30.
            m_GameTextScp.StopTween();
            if (m_TextForMultiplierScp != null)
            {
                m_TextForMultiplierScp.StopJump();
            }
            if (m_TextForMultiplierScpV != null)
            {
                m_TextForMultiplierScpV.StopJump();
            }

            long tTotalWin = totalWin;
            long tCurWin = curWin;
            m_GameTextScp.SetTotalWinForGameWithAni(UIGame18Config.FloatToLong(tTotalWin / RoomType), 0, false);


            // The reels count as idle from here, so SendGameStart and Update can proceed.
            IsWhirlingNow = false;

            //当游戏为普通游戏模式
            if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame)
            {
                // A main spin that triggered a free game credits its win to chips without
                // refreshing the display, then runs the trigger sequence instead of arming the
                // next main spin.
                if (_bIsFreeGameWill)
                {
                    if (m_PlayerInfoScp != null && tTotalWin > 0)
                    {
                        m_PlayerInfoScp.AddChipsWithoutRefreshUI(tTotalWin);
                    }

                    ViewFreeGameTriggerNow(true);
                }
                else
                {
                    // Otherwise the next spin is armed with the usual delay, and chips are
                    // refreshed from the server value when the round won something.
                    AutoStart(false);
                    m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                    }

                    if (m_PlayerInfoScp != null && tTotalWin > 0)
                    {
                        m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    }
                }

                // A deferred leave happens after the round in both main-game branches.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    //跳转
                    LeaveThisGame();
                }
            }
            else if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
            {
                // In a free game, the last round plays the big win and the ending sequence, which
                // handles any deferred leave itself. Earlier rounds arm the next free spin.
                if (_iFreeTimes <= 0)
                {
                    if (m_ScrollWhirlScp != null)
                    {
                        m_ScrollWhirlScp.PlayBigWin(tTotalWin);
                    }
                    ViewHandleFreeGameWin();
                }
                else
                {
                    //开始自动操作
                    AutoStart(false);
                    //跳转
                    if (_bKnickFromServerForGetoutAfterScroll)
                    {
                        LeaveThisGame();
                    }
                }
            }
            else
            {
                //跳转
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }
            }
        }

        //设置是界面是否为我的界面，为了当不是我的时候，需要将东西屏蔽
        internal void SetCurPlayerInMe(bool isMe)
        {
            // Switches between owner and observer views. Owner roots follow isMe and observer
            // roots the opposite, and bet changes and the bank and refresh buttons are enabled
            // only for the owner.
            _bIsMyPlayNow = isMe;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetCurPlayerIsMe(_bIsMyPlayNow);
            }

            if (m_PlayerHaveMainGameBetRoot != null)
            {
                m_PlayerHaveMainGameBetRoot.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveMainGameBetRootV != null)
            {
                m_PlayerHaveMainGameBetRootV.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveFreeGameRoot != null)
            {
                m_PlayerHaveFreeGameRoot.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveFreeGameRootV != null)
            {
                m_PlayerHaveFreeGameRootV.SetActive(_bIsMyPlayNow);
            }

            if (m_ViewRootGo != null)
            {
                m_ViewRootGo.SetActive(!_bIsMyPlayNow);
            }

            if (m_ViewRootGoV != null)
            {
                m_ViewRootGoV.SetActive(!_bIsMyPlayNow);
            }
            //只有玩家才可更改下注以及自动时间
            if (m_GameButtonScp != null)
            {
                if (isMe)
                {
                    m_GameButtonScp.SetBetCanChange();
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetBetCanChange();
                    }
                }
                else
                {
                    m_GameButtonScp.SetBetCanNotChange();
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetBetCanNotChange();
                    }

                }

                m_GameButtonScp.SetBankAndRefreshStatue(isMe);
            }

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetBankAndRefreshStatue(isMe);
            }
        }

        //点击按钮后对点击行为的响应
        internal void HandleSpinSortClick()
        {
            //点击开始按钮
            if (m_ScrollWhirlScp.CurWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Defalut&&
                CurGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame && m_SpinButton.CurButtonStatus != UIGame18SpinButton.EnButtonStatus.CanNotClick)
            {
                // The click's meaning depends on the reel status: start a main spin when idle,
                // skip the spin while scrolling, skip the wait at ScrollEnd, and skip settlement.
                // With idle reels in a free game the click does nothing, because Update sends free
                // spins. Both buttons lock only when a start request was actually sent.
                if (SendGameStart())
                {
                    //设置滚轮状态不可重复滚动
                    m_SpinButton.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetButtonStatus(UIGame18SpinButton.EnButtonStatus.CanNotClick);
                    }
                }
            }
            //非普通滚动模式中滚动期间 单击为跳过滚动，直接进入NEextStatus
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    // Skipping jumps the reels to their result. The owner also tells the server,
                    // so observers follow, and the multiplier readout stops during a free game.
                    m_ScrollWhirlScp.SkipScrollingToEnd();
                }
                //如果是自己玩的时候发送跳转给服务器
                if (IsMyPlayNow)
                {
                    SendWhirlSkip();
                }

                //跳转文字
                if (CurGameStatus == CashCoveProto.enGameState.enGameState_In_SmallGame)
                {
                    if (m_TextForMultiplierScp != null)
                    {
                        m_TextForMultiplierScp.StopJump();
                    }
                    if (m_TextForMultiplierScpV != null)
                    {
                        m_TextForMultiplierScpV.StopJump();
                    }
                }
            }
            //当游戏等待时，跳转到结算
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    // At ScrollEnd the click moves straight to the next reel status.
                    m_ScrollWhirlScp.SkipScrollStatus();
                }
            }
            //当游戏结算中时的ButtonClick
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopBothAni();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopBothAni();
                }
                if (m_ScrollWhirlScp != null)
                {
                    // During settlement the frame effects stop first, and then the reel script
                    // ends settlement.
                    m_ScrollWhirlScp.SkipSettlement();
                }
            }
        }

        #region 长按早点停止或加速的动作
        //处理长按事件 免费游戏中不支持长按
        internal void HandleSpinLongClick(UIGame18SpinButton.EnClickStatus clickStatus)
        {
            // Long presses count only in the main game. Entering LongStatus sends one spin at
            // once, and while it lasts Update and AutoStart keep sending further spins.
            if (_curGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetClickStatus(clickStatus);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetClickStatus(clickStatus);
                }

                if (clickStatus == UIGame18SpinButton.EnClickStatus.LongStatus)
                {
                    SendGameStart();
                }
            }
        }
        #endregion

        #region 免费游戏按钮自动轮滚
        //处理免费游戏按钮点击 在免费游戏中时
        internal void HandleFreeGameButtonClick()
        {
            // The free-game button shares the spin button's click logic.
            HandleSpinSortClick();
        }
        #endregion


        #region 其它接口
        //检查一下是不是能允许修改bet 主要还是看是不是view
        internal bool CheckForChangeBet()
        {
            // True only for the owner, in Init or the main game, with the reels idle.
            bool isCan = false;
            if (!IsMyPlayNow)
            {
                return false;
            }
            if (CurGameStatus == CashCoveProto.enGameState.enGameState_Init || CurGameStatus == CashCoveProto.enGameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.CurWhirlStatus == UIGame18ScrollWhirlScp.EnWhirlStatus.Defalut)
                {
                    isCan = true;
                }
            }
            return isCan;
        }
        #endregion

        #region Rule
        internal void OpenRulePage()
        {
            // Re-activates the rule page already pushed. The first open pushes it and keeps the
            // reference.
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
            }
            else
            {
                m_RuleRoot = UGUITools.Push(UGUITools.S_GAME18_RULEPAGE, GameConfig.enGameName.CashCove.ToString());
            }
        }

        internal void CloseRulePage()
        {
            // Pops the page only when one was opened, then drops the reference, so the next open
            // pushes a fresh page.
            if (m_RuleRoot != null)
            {
                UGUITools.Pop(UGUITools.S_GAME18_RULEPAGE);
                m_RuleRoot = null;
            }
        }
        #endregion

        #region 滚动方法回调Test
        internal void PlayOtherWinPlaySound(string jpType)
        {
            // Plays the massive-win sound for a numeric type from 0 to 4. Other numbers and text
            // that does not parse play nothing.
            int realType = -1;
            if (int.TryParse(jpType, out realType))
            {
                if (0 <= realType && realType <= 4)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_CashCove.CASHCOVE_WIN_MASSIVE));
                }
            }
        }

        internal bool PlayScrollAni_ANIH(int index, UIGame18FrameAnimation.enFrameAni frameAni)
        {
            // Plays the reel effect on both layouts but returns only the horizontal result, which
            // is false when the horizontal script is missing.
            bool showEff = false;
            //横版
            if (m_FrameAniScp != null)
            {
                showEff = m_FrameAniScp.PlayScrollAni(index, frameAni);
            }
            //纵版
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayScrollAni(index, frameAni);
            }

            return showEff;
        }
        internal bool PlayScrollAni_ANIHV(int index, UIGame18FrameAnimation.enFrameAni frameAni)
        {
            // Vertical-only variant; it returns false without a vertical script.
            bool showEff = false;
            //纵版
            if (m_FrameAniScpV != null)
            {
                showEff = m_FrameAniScpV.PlayScrollAni(index, frameAni);
            }
            return showEff;
        }

        //播放滚轴中的音效 传入需要播放的音效来源以及是否需要Loop
        internal void PlayWhirlSound(enSound_CashCove soundName, bool needLoop)
        {
            // Looping and one-shot sounds go through different SoundManager calls, and LocManager
            // maps the enum value to a sound name.
            if (needLoop)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
            }
        }

        //停止某个音效
        internal void StopWhirlSound(enSound_CashCove soundName, bool needLoop)
        {
            // Stops the sound by name, whatever needLoop is.
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
        }

        //进入时的大额赢取
        internal void PlayJinbi()
        {
            //横版
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayJinbiPS();
            }
            //纵板
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayJinbiPS();
            }
        }

        //进入时的大额赢取
        internal void StopJinbi()
        {
            //横版
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopJinbiPS();
            }
            //纵板
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopJinbiPS();
            }
        }
        #endregion

        #endregion

        private int lineNume = 1;
    }
}
