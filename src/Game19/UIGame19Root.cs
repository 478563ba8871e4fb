/*
 * Runs a reel game screen as a MonoBehaviour singleton. It reads the room snapshot from
 * LobbyManager to restore seat, bet, auto-spin and scene state, then turns server sub-messages
 * (start, leave, bet change, auto times, balance refresh, reel hold) into updates on the reel,
 * text, button, player-info and frame-animation components. Player input arrives through the
 * internal Send and Handle methods, which serialize requests as JSON for UGUITools, and reel
 * status and win events come back through handlers wired in MyStart. A local LogicSeq, bumped by
 * each logic request, is compared with incoming sequences, and a gap triggers a revert and a fresh
 * UpdateRoom. Update polls two timestamps, the next auto-spin time and the network deadline after
 * a start request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ClientProto;
using DG.Tweening;
using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// Game19根节点挂载，处理整个游戏机的逻辑
    /// </summary>
    internal sealed partial class UIGame19Root : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so Instance returns null before this object
        /// awakes and after it is destroyed; a second instance's Awake replaces the first.
        /// </summary>
        private static UIGame19Root _instance = null;
        /// <summary>
        /// Orientation source: MyStart subscribes HandleWirlChangeEvent to its onWhirlChange and
        /// OnDestroy removes it; when unassigned, orientation changes are not observed here.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhrilScp;
        #region Element in Game Scene

        /// <summary>
        /// Each horizontal component below has a vertical twin whose name ends in V; methods in
        /// this class mirror each call to the V twin when it is assigned, so both layouts show the
        /// same state.
        /// </summary>
        [Space(10f), SerializeField]
        private UIGame19PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame19Button m_GameButtonScp;
        /// <summary>
        /// Reel driver: its status, win, animation, sound and big-win events are handled by this
        /// class once MyStart wires them, and its CurWhirlStatus decides whether clicks start
        /// spins, hold reels, change bets or refresh the balance.
        /// </summary>
        [SerializeField]
        private UIGame19ScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField]
        private UIGame19Text m_GameTextScp;

        [SerializeField]
        private UIGame19SpinButton m_SpinButton;

        //vertical
        [Space(5f), SerializeField]
        private UIGame19Button m_GameButtonScpV;
        [SerializeField]
        private UIGame19SpinButton m_SpinButtonV;


        /// <summary>
        /// SetGameStatus hides both main roots and their parents, then shows them again only for
        /// the Init and common-game states.
        /// </summary>
        [Space(10f), Header("Main Game"), SerializeField]
        private GameObject m_MainGameRoot;
        [SerializeField]
        private GameObject m_MainGameRootV;

        /// <summary>
        /// These roots show only while the local account owns the seat; SetCurPlayerInMe toggles
        /// them against the m_ViewRootGo pair, which shows only for spectators.
        /// </summary>
        [Space(10f), Header("Audience not have"), SerializeField]
        private GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRoot;
        [SerializeField]
        private GameObject m_ViewRootGo;

        [Space(5f), SerializeField]
        private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField]
        private GameObject m_ViewRootGoV;

        /// <summary>
        /// Frame animations for reel effects, coins and fireworks; PlayScrollAni_ANI returns the
        /// horizontal result only, and the vertical one just mirrors it.
        /// </summary>
        [Space(10f), Header("Animation"), SerializeField]
        private UIGame19FrameAnimation m_FrameAniScp;

        //vertical
        [SerializeField]
        private UIGame19FrameAnimation m_FrameAniScpV;

        #endregion

        #region Control Game
        /// <summary>
        /// 当前是否是我在玩这个游戏
        /// </summary>
        private bool _bIsMyPlayNow = false;

        /// <summary>
        /// 当前数值
        /// </summary>
        private float _roomType = 1f; // 房间类型 1： 1块  100: 1万  10000:1亿

        /// <summary>
        /// 每条线下注子弹数量
        /// </summary>
        private float _iBetCount;

        /// <summary>
        /// 线数量
        /// </summary>
        private int _iLineCount = 1;
        /// <summary>
        /// 服务器上次通知当前时间
        /// </summary>
        private long _lLastServerTimestamp = 0;

        /// <summary>
        /// 自动进行时需要的次数
        /// </summary>
        private int _iAutoTimes = 0;
        /// <summary>
        /// 剩余免费次数
        /// </summary>
        private int _iFreeTimes = 0;

        /// <summary>
        /// 是否自动
        /// </summary>
        private bool _bIsAuto = false;
        /// <summary>
        /// 当前数值
        /// </summary>
        private long _lCurTotalWin = 0;
        /// <summary>
        /// 下注数组
        /// </summary>
        private int[] _iBetAray;
        /// <summary>
        /// 下一次Auto开始时间
        /// </summary>
        [Header("Auto time")]
        private float _fAutoNextTime;
        /// <summary>
        /// Auto暂停，手动控制，Auto依然为true
        /// </summary>
        private bool _bIsAutoPasume = false;

        /// <summary>
        /// 免费游戏新增标识
        /// </summary>
        [Header("free game")]
        private bool _bIsFreeGameAdd = false;
        /// <summary>
        /// 免费游戏触发动画
        /// </summary>
        private Coroutine _freeGameTriggerCor = null;
        /// <summary>
        /// 免费游戏中奖协程
        /// </summary>
        private Coroutine _freeGameWinCor = null;
        /// <summary>
        /// 免费游戏中奖情况
        /// </summary>
        private long _lFreeGameTotalWin = 0;

        /// <summary>
        /// 免费游戏剩余可用量
        /// </summary>
        private int _iFreeGameAllowTimes = 0;

        /// <summary>
        /// 显示免费游戏连花协程
        /// </summary>
        private Coroutine _freeGameShowLianhuaCor = null;

        /// <summary>
        /// Rule page pushed by OpenRulePage; a non-null value means the page exists and is
        /// reactivated instead of rebuilt, until CloseRulePage pops it and sets this back to null.
        /// </summary>
        [Header("Rule")]
        private GameObject m_RuleRoot = null;
        /// <summary>
        /// Odds list from the table snapshot; ProcessGameStart reads entry winType - 1, so win type
        /// 1 maps to index 0, and OpenRulePage hands the whole array to the rule page.
        /// </summary>
        private GameOddsUnit[] _oddsCache = null;


        /// <summary>
        /// 该次心跳之前的一个LogicSeq
        /// </summary>
        internal int LogicSeq { get; private set; }

        /// <summary>
        /// 游戏Id
        /// </summary>
        internal string GameId { get; private set; }

        /// <summary>
        /// 当前是否是我在玩
        /// </summary>
        internal bool IsMyPlayNow
        {
            get { return _bIsMyPlayNow; }
        }

        /// <summary>
        /// Exit confirmation box currently pushed, or null; ShowTuichuBox uses it to toggle, and
        /// ProcessLeave clears it after popping the box for this account's leave.
        /// </summary>
        private GameObject _gTuichuBox = null;
        #endregion

        #region Get GameStatue

        /// <summary>
        /// 当前游戏的状态
        /// </summary>
        private enGameState _curGameStatus = enGameState.enGameState_Init;
        /// <summary>
        /// 我当前具体状态
        /// </summary>
        private enPlayerState _curPlayerStatus = enPlayerState.enPlayerState_Init;

        internal enGameState CurGameStatus
        {
            get { return this._curGameStatus; }
        }

        internal enPlayerState CurPlayerStatus
        {
            get { return _curPlayerStatus; }
        }

        /// <summary>
        /// 当前是否正在滚动
        /// </summary>
        internal bool IsWhirlingNow { get; set; }

        #region
        /// <summary>
        /// 游戏中断，可能是断网等原因需要提前停止
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll = false;
        /// <summary>
        /// Server reason from the last successful leave for this account; LeaveThisGame turns it
        /// into the lobby message through GameManager.GetLocalTextByReason.
        /// </summary>
        private string _sKnickReason;

        #endregion

        #region Attribute

        /// <summary>
        /// 上次服务器时间
        /// </summary>
        internal long LastServerTimestamp
        {
            // Updated from live start messages and the snapshot, but not from replayed start
            // messages.
            get { return _lLastServerTimestamp; }
        }
        /// <summary>
        /// 线(不可修改)
        /// </summary>
        internal int LineCount
        {
            // Set to 1 by both UpdateRoom and ProcessGameStart, so every bet total below is bet ×
            // 1.
            get { return _iLineCount; }
        }
        /// <summary>
        /// 数值类型
        /// </summary>
        internal double RoomType
        {
            // Widens the float field to double; bets are multiplied by it to get chip amounts and
            // wins are divided by it for display.
            get { return _roomType; }
        }

        /// <summary>
        /// 每条线下注的金额（包括顺子等比例）
        /// </summary>
        internal float BetCount
        {
            // Holds the server value divided by 10; SendGameStart and SendBetAdd multiply by 10
            // again to get back the wire value.
            get { return _iBetCount; }
        }
        #endregion
        /// <summary>
        /// 本地发送时间
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;
        #endregion

        #region unity fun
        /// <summary>
        /// 实例化数值
        /// </summary>
        internal static UIGame19Root Instance
        {
            get { return _instance; }
        }

        /// <summary>
        ///  游戏开启接口
        /// </summary>
        internal void MyStart()
        {
            // 开启背景音乐
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_BGINGAME), true);

            //开始时为false
            _bKnickFromServerForGetoutAfterScroll = false;
            //调用子部开启
            m_GameButtonScp.MyStart();
            // MyStart is called after Awake to start a session: child components start first, then
            // reel events are wired, the global game-message and room-enter events subscribed, the
            // rule page closed and the room snapshot applied through UpdateRoom.
            if (m_GameButtonScpV != null) { m_GameButtonScpV.MyStart(); }
            if (m_ScrollWhirlScp != null) { m_ScrollWhirlScp.MyStart(); }
            if (m_SpinButton != null) { m_SpinButton.Init(this); }
            if (m_SpinButtonV != null) { m_SpinButtonV.Init(this); }
            if (m_ScrollWhirlScp != null)
            {
                // Each handler added here is removed in OnDestroy; since these are C# events,
                // calling MyStart twice without OnDestroy adds every handler twice and each reel
                // event then runs it twice.
                m_ScrollWhirlScp.onScrollStatusChangeEvent += this.HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += DoThingsEndOfWhirlAndWin;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayScrollAni_ANI;
                m_ScrollWhirlScp.onPlaySound += PlayWhirlSound;
                m_ScrollWhirlScp.onStopSound += StopWhirlSound;
                m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAni;
                m_ScrollWhirlScp.onBigWinAniPlay += OnBigWinAniPlay;
                m_ScrollWhirlScp.onBigWinAniStop += OnBigWinAniStop;
            }

            // GameId routes every outgoing game message and is compared with the stored message in
            // ReverseThePreviousProtocol, so it has to be set before UpdateRoom runs below.
            GameId = "19";
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            // Popping any old rule page before loading the room means the next OpenRulePage builds
            // a page from the new odds cache.
            CloseRulePage();
            UpdateRoom();
            // Empties the win summary text that ProcessGameStart writes after a winning spin.
            this.m_GameTextScp.SetSpecialText(string.Empty);

            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange += HandleWirlChangeEvent;
            }
        }
        /// <summary>
        /// On an orientation switch only the layout that becomes active gets its music button
        /// resynced, with the inverse of GetBGSoundStatus, so a true sound status passes false.
        /// </summary>
        private void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            switch (tp)
            {
                case UIWhirlScp.enForwardType.Horizontal:
                    if (m_GameButtonScp != null)
                    {
                        m_GameButtonScp.SetMusicButtonShow(!UIGame19Config.GetBGSoundStatus());
                    }
                    break;
                case UIWhirlScp.enForwardType.Vertical:
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetMusicButtonShow(!UIGame19Config.GetBGSoundStatus());
                    }
                    break;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Awake()
        {
            // Registers the singleton before any Start or MyStart runs, so other components can
            // reach Instance from then on.
            _instance = this;
        }

        /// <summary>
        /// 释放cs
        /// </summary>
		private void OnDestroy()
        {
            // Teardown mirrors MyStart: removes the orientation handler, unsubscribes the two
            // global events only when the notifier instance is returned, drops the exit box and
            // singleton, then detaches every reel handler.
            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange -= HandleWirlChangeEvent;
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            }
            this._gTuichuBox = null;
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= this.HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent -= DoThingsEndOfWhirlAndWin;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayScrollAni_ANI;
                m_ScrollWhirlScp.onPlaySound -= PlayWhirlSound;
                m_ScrollWhirlScp.onStopSound -= StopWhirlSound;
                m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAni;
                m_ScrollWhirlScp.onBigWinAniPlay -= OnBigWinAniPlay;
                m_ScrollWhirlScp.onBigWinAniStop -= OnBigWinAniStop;
            }
            _sKnickReason = null;
        }

        private void OnEnable()
        {
        }
        /// <summary>
        /// 根据最边界所在位置位置获取应该将特效的位置调整到什么位置，反正变换之后对象大小不变
        /// </summary>
        /// <param name="startCoinRooot"></param>
        /// <param name="startCointYToSceneBot"></param>
        /// <param name="canvasScale"></param>
        /// <returns></returns>
        private Vector3 CalcAdaptPst(float startCoinRooot, float startCointYToSceneBot, float canvasScale)
        {
            // Example: startCoinRooot 300, startCointYToSceneBot 200 and canvasScale 0.5 give z =
            // ceil(300 / 0.5) = 600 and y = -ceil((200 / 0.5) × 0.5) = -200; with canvasScale 1
            // the y offset is 0.
            Vector3 transPst = Vector3.zero;
            transPst.z = Mathf.CeilToInt(startCoinRooot / canvasScale);
            transPst.y = -Mathf.CeilToInt((startCointYToSceneBot / canvasScale) * (1 - canvasScale));
            return transPst;
        }

        /// <summary>
        /// 处理滚动开始
        /// </summary>
        private void Update()
        {
            //auto处理下一次启动
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !IsWhirlingNow && _fLocalResendOrRecetStartTime == -1f)
            {
                // An automatic spin fires only when a time is scheduled and has passed, the reels
                // are not moving and no start request is waiting on its network deadline.
                // _fAutoNextTime starts at 0, not -1, so until something sets it the timing test
                // passes and the auto flag or a long press decides. The time goes back to -1
                // before sending, so one schedule gives at most one request.
                if (_curGameStatus == enGameState.enGameState_In_CommonGame || _curGameStatus == enGameState.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        _fAutoNextTime = -1f;
                        // Refreshes the flag from the remaining count before sending, because
                        // SendGameStart reports bIsAuto from it.
                        SetForAutoStatus(_iAutoTimes);
                        SendGameStart();
                    }
                    else if (this.m_SpinButton != null && this.m_SpinButton.CurClickStatus == UIGame19SpinButton.EnClickStatus.LongStatus)
                    {
                        // A held spin button keeps spinning without an auto count: each spin end
                        // calls AutoStart, which schedules the next time while the long status
                        // lasts.
                        _fAutoNextTime = -1f;
                        SendGameStart();
                    }
                }
            }
            // Once the deadline set by SendGameStart passes without a ProcessGameStart clearing
            // it, any pending auto time is dropped. _fLocalResendOrRecetStartTime itself stays
            // set, so the first block keeps auto blocked until a start message or UpdateRoom
            // resets it to -1.
            if (_fLocalResendOrRecetStartTime != -1f && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == enGameState.enGameState_In_CommonGame || _curGameStatus == enGameState.enGameState_Init)
                {
                    _fAutoNextTime = -1f;
                }
            }
            //esc 对应代码
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape toggles the exit box, so a second press while it is open pops it.
                ShowTuichuBox();
            }
        }

        /// <summary>
        /// 在手机里边测试程序
        /// </summary>
        private void TestAtUpdateOnlyInEditor()
        {
        }
        #endregion


        #region Room

        /// <summary>
        /// 更新Room
        /// </summary>
        private void UpdateRoom()
        {
            // Rebuilds all state from the lobby's room-enter snapshot and changes nothing when
            // there is no snapshot. It runs both from MyStart and after a revert, so it resets
            // every field a running game can leave behind: bet, line count, whirl flag, pause,
            // network deadline, auto state and UI menus.
            var roomEnterInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterInfo == null)
                return;

            StopAniAtRoot();
            var roomInfo = roomEnterInfo.roomInfo;
            if (roomInfo == null)
                Debug.LogError("RoomInfo is null !!");

            var privateInfo = roomInfo.fixRoomPrivate;
            if (privateInfo == null)
                Debug.LogError("fixRoomPrivate is null!!");

            // fixRoomPrivate is a JSON string that JsonUtility parses into the TableInfo for this
            // game.
            var tableInfo = JsonUtility.FromJson<TableInfo>(privateInfo);


            // Ownership is assumed first, then the member check below turns this client into a
            // spectator when seat 0 belongs to another account; with an empty member list the
            // client stays owner.
            _bIsMyPlayNow = true;

            LogicSeq = tableInfo.logicSeq;
            // A room type of 0 falls back to 1, so products with RoomType never become zero chip
            // amounts and win display never divides by zero.
            _roomType = tableInfo.roomType == 0 ? 1f : tableInfo.roomType;

            _iLineCount = 1;
            // Server bets are in tenths: betCnt 50 becomes 5.0 here, and SendGameStart multiplies
            // by 10 to send 50 again.
            _iBetCount = tableInfo.betCnt / 10f;

            IsWhirlingNow = false;
            _bIsAutoPasume = false;

            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1f;

            // Kept in server units, the same tenths as betCnt, which is why SendBetAdd compares
            // entries with _iBetCount × 10.
            _iBetAray = tableInfo.betArry;
            //最后一次信息
            _lLastServerTimestamp = tableInfo.curTimestamp;
            //替换名字等
            if (roomEnterInfo.memberlist.Length > 0)
            {
                this.m_PlayerInfoScp.SetPlayerInfo(roomEnterInfo.memberlist[0].icon, roomEnterInfo.memberlist[0].jetton, roomEnterInfo.memberlist[0].name);
                // Any id that differs from the logged-in account's id makes this client a
                // spectator of that player's game.
                if (roomEnterInfo.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                {
                    _bIsMyPlayNow = false;
                }
            }
            // Applies the owner or spectator layout before anything below reads _bIsMyPlayNow.
            SetCurPlayerInMe(_bIsMyPlayNow);

            m_GameTextScp.SetRoomUniqueIDForGame(tableInfo.gameUniqueId.ToString());
            m_GameTextScp.SetRoomIDForGame(roomInfo.roomId);
            // Convert.ToInt64 rounds to the nearest whole number, so a bet of 5.0 on one line
            // shows a total bet of 5.
            long totalBet = Convert.ToInt64(_iBetCount * _iLineCount);
            m_GameTextScp.SetTotalBetForGame(totalBet);
            m_GameTextScp.SetTotalWInForGame(0);
            _oddsCache = tableInfo.gameOddsList;
            m_GameTextScp.SetOddsShow(tableInfo.gameOddsList);
            //自动按钮状态机

            m_GameButtonScp.SerAutoMenuStatus(true);
            // Auto display starts off with a zero count; SetForAutoStatus(0) below clears the flag
            // and count, and ViewHandleMainGameScene can restore them from the scene string.
            m_GameButtonScp.SetAutoStatus(false, 0, false);
            m_GameButtonScp.HideBetMenu();
            m_GameButtonScp.SetBetMenuShow(tableInfo.betArry);
            m_GameButtonScp.SetHoldButtonClick(tableInfo.haveHoldReelList);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(true);
                m_GameButtonScpV.SetAutoStatus(false, 0, false);
                m_GameButtonScpV.HideBetMenu();
                m_GameButtonScpV.SetBetMenuShow(tableInfo.betArry);
                m_GameButtonScpV.SetHoldButtonClick(tableInfo.haveHoldReelList);
            }

            SetForAutoStatus(0);
            this.m_GameTextScp.SetLineCount(1);
            this.m_GameTextScp.SetOneBet(_iBetCount, _iLineCount);

            // Seat and scene state are restored before the replay below, so a replayed start runs
            // on top of them; _iBetCount must already hold the snapshot bet because the replay
            // credits the bet back with it.
            SetPlayerStatusAndSceneStatus((enPlayerState)tableInfo.playerState, tableInfo.sceneInfo);

            ReverseThePreviousProtocol(tableInfo.lastSubMessage);
            // Shows a two-second tip built from the localized format with 1 and the room type as
            // arguments.
            var gTips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (gTips != null)
            {
                var t = gTips.GetComponent<UITipsPage>();
                if (t != null)
                {
                    var info = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS), 1, RoomType);
                    t.OpenTipsPage(info, 2f);
                }
            }

        }
        /// <summary>
        /// Leaves only while the state machine reports CStateGame, so repeated calls after the
        /// switch do nothing; the lobby message comes from the stored kick reason.
        /// </summary>
        private void LeaveThisGame()
        {
            //添加返回大厅信息
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(_sKnickReason);
            }
        }

        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // Only arguments of exactly this type are handled; other payloads, including
            // subclasses, are ignored.
            if (args.GetType() != typeof(Game19_EventArgs_GameMsg))
                return;
            var gameMsg = (Game19_EventArgs_GameMsg)args;
            // A sequence gap drops the message, because the revert request that
            // ProcessNeedRevertGame just sent reloads the full state instead.
            if (CheckNeedRevertGame(gameMsg))
                return;

            ProcessGameMessage(gameMsg, false);
        }

        /// <summary>
        /// 处理游戏内协议
        /// </summary>
        /// <param name="gameMsg"></param>
        /// <param name="isRevert"></param>
        private void ProcessGameMessage(Game19_EventArgs_GameMsg gameMsg, bool isRevert)
        {
            // isRevert is true only when ReverseThePreviousProtocol replays the message stored in
            // the snapshot; live messages pass false. Unknown sub-commands fall through and do
            // nothing.
            switch (gameMsg.iCmd)
            {
                case (int)SuperDragonProto.command.SUBS_GAME_START:
                    {
                        ProcessGameStart(gameMsg.mStart, isRevert);
                        break;
                    }
                case (int)SuperDragonProto.command.SUBS_LEAVE:
                    ProcessLeave(gameMsg.mLeave);
                    break;
                case (int)SuperDragonProto.command.SUBS_BROAD_CHANGE_BET:
                    ProcessChangeBet(gameMsg.mChangeBet);
                    break;
                case (int)SuperDragonProto.command.SUBS_SET_AUTO_TIMES:
                    ProcessSetAutoTimes(gameMsg.mAutoTimes);
                    break;
                case (int)SuperDragonProto.command.SUBS_REFRESH_BALANCE:
                    ProcessRefreshBalance(gameMsg.mRefreshBalance);
                    break;
                case (int)SuperDragonProto.command.SUBS_HOLD_REEL:
                    ProgressWhrilSkip(gameMsg.mHoldReel);
                    break;
            }
        }

        private bool CheckNeedRevertGame(Game19_EventArgs_GameMsg gameMsg)
        {
            var needRevert = false;
            // Only start, bet-change and hold-reel messages carry a sequence to check; leave,
            // auto-times and balance-refresh messages always pass through.
            switch (gameMsg.iCmd)
            {
                case (int)SuperDragonProto.command.SUBS_GAME_START:
                    needRevert = ProcessNeedRevertGame(gameMsg.mStart.logicSeq);
                    break;
                case (int)SuperDragonProto.command.SUBS_BROAD_CHANGE_BET:
                    needRevert = ProcessNeedRevertGame(gameMsg.mChangeBet.logicSeq);
                    break;
                case (int)SuperDragonProto.command.SUBS_REFRESH_BALANCE:
                    break;
                case (int)SuperDragonProto.command.SUBS_HOLD_REEL:
                    needRevert = ProcessNeedRevertGame(gameMsg.mHoldReel.logicSeq);
                    break;
            }
            return needRevert;
        }

        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            // Accepts the incoming sequence when it equals LogicSeq or is one or two ahead.
            // Example: with LogicSeq 10, values 10, 11 and 12 are accepted and stored, while 9 or
            // 13 trigger a revert. Each logic request the client sends also bumps LogicSeq, so the
            // window is measured from that bumped value.
            if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                //断线请求房间数据
                LogicSeq = -1;
                // Pushes the next heartbeat two seconds out, then asks the network layer for the
                // revert.
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                NetworkManager.SendRevertGame();
                return true;
            }
            LogicSeq = iLogicSeq;
            return false;
        }

        /// <summary>
        /// On a reconnect whose snapshot carries a non-zero sequence equal to LogicSeq, the client
        /// is already in step and the rebuild is skipped; a sequence of 0, a mismatch or a
        /// non-reconnect room entry rebuilds through UpdateRoom.
        /// </summary>
        private void HandleRoomRevertEvent(int iEventId, object args)
        {
            var roomEnterInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterInfo == null) return;
            if (roomEnterInfo.isReconnect)
            {
                var roomInfo = roomEnterInfo.roomInfo;
                var tableInfo = UnityEngine.JsonUtility.FromJson<TableInfo>(roomInfo.fixRoomPrivate);
                if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == LogicSeq) return;
            }
            UpdateRoom();
        }

        #endregion

        #region ProcessGameProgress
        /// <summary>
        /// 游戏开始行为
        /// </summary>
        /// <param name="start"></param>
        private void ProcessGameStart(SC_SUBS_GAME_START start, bool isRevert)
        {
            //当前玩家领取坤币数量
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);
            //恢复之前的游戏状态
            _lFreeGameTotalWin = 0;
            // The start reply ends the network wait set by SendGameStart, which lets Update
            // schedule automatic spins again.
            _fLocalResendOrRecetStartTime = -1f;

            //刷新角色状态
            if (isRevert == false)
            {
                // A replayed start keeps the snapshot timestamp instead of the stored message's
                // timestamp.
                _lLastServerTimestamp = start.timestamp;
            }

            // Stops every animation left from the previous spin before the new reels start.
            StopAniAtRoot();

            // The bet comes from the message, in tenths as elsewhere: iBet 50 becomes 5.0.
            _iBetCount = start.iBet / 10f;
            _iLineCount = 1;
            // The win score is divided by 100 here and by RoomType when shown; e.g. 25000 becomes
            // 250, which in a room of type 100 is passed on as 2.5.
            _lCurTotalWin = start.iTotalWinScore / 100;

            // Win text is zeroed while the reels spin; DoThingsEndOfWhirlAndWin writes the real
            // total when they stop.
            m_GameTextScp.SetTotalWInForGame(0);

            //游戏状态切换为普通游戏
            SetGameStatus(enGameState.enGameState_In_CommonGame);
            long totalBet = Convert.ToInt64(_iBetCount * _iLineCount);
            m_GameTextScp.SetTotalBetForGame(totalBet);

            //坤币减少
            m_PlayerInfoScp.ReduceChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
            //启动滚动机滚动

            var serverLineBlock = TransformServerLineToLocalLine(start.iLineBolck);

            // The converted grid, pay line and total win are loaded before StartWhirl, so the spin
            // begins with its outcome already set.
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(serverLineBlock);
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, start.winType);

            m_ScrollWhirlScp.StartWhirl(start.timestamp);

            // Hold buttons are cleared at each spin start; ProgressWhrilSkip fills them again from
            // the server's held-reel list.
            if (m_GameButtonScp != null)
            { m_GameButtonScp.SetHoldButtonClick(null); }
            if (m_GameButtonScpV != null)
            { m_GameButtonScpV.SetHoldButtonClick(null); }

            // The server's remaining auto count overrides the local one, and a count of 0 ends
            // auto here. Buttons show auto as active only when it is on and not paused.
            SetForAutoStatus(start.autoTimes);
            m_GameButtonScp.SetAutoStatus(_bIsAuto && !_bIsAutoPasume, start.autoTimes, true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto && !_bIsAutoPasume, start.autoTimes, true);
            }
            m_GameTextScp.SetRoomUniqueIDForGame(start.periode.ToString());

            // A null pay line, as in a replay, leaves the previous text untouched; a non-null line
            // with winType 0 writes an empty string, and a positive winType writes period,
            // symbols, bet, odds and win.
            if (start.winPayLineInfo != null)
            {
                StringBuilder sb = new StringBuilder();
                if (start.winType > 0)
                {
                    sb.AppendFormat("Periode : {0} \n", start.periode);
                    sb.Append(GetStringByWinPatLineAndWinType(start.winPayLineInfo, start.winType) + "\n");
                    sb.AppendFormat("Bet amount: {0} \n", _iBetCount);
                    // winType is 1-based into the odds cache, so winType 1 reads _oddsCache[0].
                    sb.AppendFormat("Odds : {0} \n", _oddsCache[start.winType - 1].odds);
                    // The same RoomType division as the win display: 250 in a room of type 100 is
                    // passed to FloatToLong as 2.5.
                    sb.AppendFormat("Win total {0} \n", UIGame19Config.FloatToLong(_lCurTotalWin / RoomType));
                    sb.Append("......................................\n");
                }
                m_GameTextScp.SetSpecialText(sb.ToString());
            }
        }

        /// <summary>
        /// Lists the symbol name of each pay-line entry, then a line with "WinType:" and the win
        /// type's name; a null line gives only the WinType part.
        /// </summary>
        private string GetStringByWinPatLineAndWinType(int[] winPayLineInfo, int winType)
        {
            StringBuilder result = new StringBuilder();
            if (winPayLineInfo != null)
            {
                for (int i = 0; i < winPayLineInfo.Length; i++)
                {
                    result.Append(GetDragonByType(winPayLineInfo[i]));
                }
            }
            result.Append("\nWinType: ");
            result.Append(GetDragonWinByType(winType));

            return result.ToString();
        }
        /// <summary>
        /// Each name ends in a space so appended names stay separated; unknown values add an empty
        /// string.
        /// </summary>
        private string GetDragonByType(int dragonType)
        {
            string dragonStr = string.Empty;
            switch ((enDragon)dragonType)
            {
                case enDragon.enDragon_EMPTY:
                    dragonStr = "None ";
                    break;
                case enDragon.enDragon_BLUE:
                    dragonStr = "Blue ";
                    break;
                case enDragon.enDragon_BLACK:
                    dragonStr = "Black ";
                    break;
                case enDragon.enDragon_RED:
                    dragonStr = "Red ";
                    break;
                default:
                    break;
            }
            return dragonStr;
        }
        /// <summary>
        /// Same pattern for win types; values outside the listed members give an empty string.
        /// </summary>
        private string GetDragonWinByType(int dragonType)
        {
            string dragonStr = string.Empty;
            switch ((enWinSuperDragonType)dragonType)
            {
                case enWinSuperDragonType.enWinSuperDragonType_NONE:
                    dragonStr = "None ";
                    break;
                case enWinSuperDragonType.enWinSuperDragonType_BLUE:
                    dragonStr = "Blue ";
                    break;
                case enWinSuperDragonType.enWinSuperDragonType_BLACK:
                    dragonStr = "Black ";
                    break;
                case enWinSuperDragonType.enWinSuperDragonType_RED:
                    dragonStr = "Red ";
                    break;
                case enWinSuperDragonType.enWinSuperDragonType_ANY:
                    dragonStr = "Any ";
                    break;
                default:
                    break;
            }
            return dragonStr;
        }

        /// <summary>
        /// 处理玩家退出广播
        /// </summary>
        /// <param name="leave"></param>
        private void ProcessLeave(SC_SUBS_LEAVE leave)
        {
            // The broadcast names who left: if it is another account, the seat resets to empty,
            // totals go to zero and this client becomes the current player; if it is this account,
            // the leave reply is handled in the else branch.
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                SetPlayerStatusAndSceneStatus(enPlayerState.enPlayerState_Init, string.Empty);

                m_GameTextScp.SetTotalWInForGame(0);
                m_GameTextScp.SetTotalBetForGame(0);
                SetCurPlayerInMe(true);
            }
            else
            {

                // Pops the exit box and the network page that SendLeaveGame pushes before acting
                // on the result.
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                this._gTuichuBox = null;
                UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                if (leave.result)
                {
                    if (leave.jetton > -999999999L)
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                    _sKnickReason = leave.reason;

                    // A spectator leaves at once. The seat owner leaves at once only when bMustOut
                    // is set and the reels are idle or the game is not in the common state; in
                    // every other case the flag defers the exit to DoThingsEndOfWhirlAndWin at the
                    // end of the current or next spin.
                    if (!IsMyPlayNow)
                    {
                        LeaveThisGame();
                    }
                    else
                    {
                        if (m_ScrollWhirlScp.CurWhirlStatus != UIGame19ScrollWhirlScp.EnWhirlStatus.Idle
                            && CurGameStatus == enGameState.enGameState_In_CommonGame)
                            _bKnickFromServerForGetoutAfterScroll = true;
                        else
                        {
                            if (leave.bMustOut)
                                LeaveThisGame();
                            else
                                //主动退出的代码
                                _bKnickFromServerForGetoutAfterScroll = true;
                        }
                    }
                }
                else
                {
                    // A failed leave only shows the reason as a tip and the player stays in the
                    // game.
                    GameManager.ShowReasonType(leave.reason, GameManager.enMessageType.enType_Tip, string.Empty);
                }
            }
        }

        /// <summary>
        /// 广播改变下注额
        /// </summary>
        /// <param name="bet"></param>
        private void ProcessChangeBet(SC_SUBS_BROAD_CHANGE_BET bet)
        {
            // Applies the server-confirmed bet, in tenths as elsewhere (bet 20 becomes 2.0), to
            // both bet texts and closes the bet menus; the local bet changes only here, not when
            // the request is sent.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_BETCHANGE));
            _iBetCount = bet.bet / 10f;
            this.m_GameTextScp.SetOneBet(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameButtonScp.HideBetMenu();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.HideBetMenu();
            }
        }

        /// <summary>
        /// 广播自动开始
        /// </summary>
        /// <param name="auto"></param>
        private void ProcessSetAutoTimes(SC_SUBS_SET_AUTO_TIMES auto)
        {
            // The confirmed count sets the auto flag, reopens the auto menu and unpauses with an
            // immediate schedule, so Update can start a spin on the next frame if the reels are
            // idle. A count of 0 clears the flag, so nothing starts unless the spin button is
            // long-pressed.
            SetForAutoStatus(auto.autoTimes);
            m_GameButtonScp.SetAutoStatus(_bIsAuto, auto.autoTimes, false);
            m_GameButtonScp.SerAutoMenuStatus(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto, auto.autoTimes, false);
                m_GameButtonScpV.SerAutoMenuStatus(true);
            }
            RestartAuto(true);
        }

        /// <summary>
        /// 处理返回坤币
        /// </summary>
        /// <param name="rb"></param>
        private void ProcessRefreshBalance(SC_SUBS_REFRESH_BALANCE rb)
        {
            // Stores the server balance first, then refreshes the shown chips from it;
            // DoThingsEndOfWhirlAndWin makes the same refresh call with true after a win.
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(rb.allPacketJetton);
            m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
        }

        /// <summary>
        /// 处理停轮
        /// </summary>
        /// <param name="hr"></param>
        private void ProgressWhrilSkip(SC_SUBS_HOLD_REEL hr)
        {
            // Hold replies that arrive after the spin has ended are ignored; otherwise the reels
            // listed in haveHoldReel stop early and the hold buttons show the same list.
            if (!IsWhirlingNow) return;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.SkipScrollingToEnd(hr.haveHoldReel);
            }
            if (m_GameButtonScp != null)
            { m_GameButtonScp.SetHoldButtonClick(hr.haveHoldReel); }
            if (m_GameButtonScpV != null)
            { m_GameButtonScpV.SetHoldButtonClick(hr.haveHoldReel); }
        }

        /// <summary>
        /// 直接通过概览处理到当前款子正在进行中
        /// </summary>
        /// <param name="sceneInfo"></param>
        private void ViewHandleMainGameScene(string sceneInfo)
        {
            // Restores auto mode from a snapshot taken mid-game: the remaining count sets the
            // flag, RestartAuto(false) unpauses and schedules the next spin one clip interval
            // later, and both button sets show the restored count.
            var viewShow = JsonUtility.FromJson<CommonGame_Show_Scene>(sceneInfo);
            SetForAutoStatus(viewShow.remaindAutoTimes);
            RestartAuto(false);
            m_GameButtonScp.SetAutoStatus(_bIsAuto, viewShow.remaindAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto, viewShow.remaindAutoTimes, false);
            }
        }

        private void ViewHandleFreeGameScene(string sceneInfo)
        {
        }

        private void ViewHandleFreeGameWin()
        {
        }

        /// <summary>
        /// 免费游戏出现动画
        /// </summary>
        private void ViewFreeGameTriggerNow(bool isChangeStatus)
        {
            // Stops a running trigger coroutine first, so at most one runs at a time.
            if (_freeGameTriggerCor != null)
                StopCoroutine(_freeGameTriggerCor);
            _freeGameTriggerCor = StartCoroutine(IEFreeGameTrigger(isChangeStatus));
        }



        /// <summary>
        /// 游戏状态切换
        /// </summary>
        /// <param name="gameStatus"></param>
        private void SetGameStatus(enGameState gameStatus)
        {

            // Hides both main roots and their parents first, then shows them again only for the
            // Init and common-game states; any other state leaves both layouts hidden.
            if (m_MainGameRoot != null)
            {
                m_MainGameRoot.SetActive(false);
                m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            }
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }
            _curGameStatus = gameStatus;
            switch (gameStatus)
            {
                case enGameState.enGameState_Init:
                case enGameState.enGameState_In_CommonGame:
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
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
                    // Spin buttons are reset to accept clicks each time the common game is
                    // entered, which includes every spin start through ProcessGameStart.
                    m_SpinButton.ResetButtonStatusForCLick();
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ResetButtonStatusForCLick();
                    }
                    if (m_RuleRoot == null)
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置剩余的
        /// </summary>
        /// <param name="playerStatus"></param>
        /// <param name="sceneInfo"></param>
        private void SetPlayerStatusAndSceneStatus(enPlayerState playerStatus, string sceneInfo)
        {

            // Without a player info component nothing is recorded, not even the player state.
            if (!m_PlayerInfoScp)
            {
                return;
            }

            _curPlayerStatus = playerStatus;

            switch (playerStatus)
            {
                // Case 0 shares the Init branch: info is cleared and the common game shown.
                case 0:
                case enPlayerState.enPlayerState_Init:
                    m_PlayerInfoScp.ClearInfo();
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                // Only the show state parses sceneInfo; the other states ignore it, which is why
                // ProcessLeave can pass an empty string.
                case enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    ViewHandleMainGameScene(sceneInfo);
                    break;
                // Offline clears the player info but leaves the game status and layout as they
                // were.
                case enPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearInfo();
                    break;
            }
        }

        /// <summary>
        /// 执行上次未执行协议
        /// </summary>
        /// <param name="msg"></param>
        private void ReverseThePreviousProtocol(string msg)
        {
            // Replays the last sub-message stored in the snapshot, only when it belongs to this
            // GameId; null or empty input does nothing.
            if (string.IsNullOrEmpty(msg)) return;
            SC_CMD_GAME_MESSAGE sgm = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(msg);
            if (sgm.gameid.CompareTo(GameId) != 0)
            {
                return;
            }

            try
            {
                var gameMsg = new Game19_EventArgs_GameMsg();
                gameMsg.iCmd = sgm.subcmd;
                // Only start, leave, bet-change and auto-times messages build a payload;
                // hold-reel, balance-refresh and any other sub-command fall to default and are not
                // replayed.
                var needReprocess = true;
                switch ((SuperDragonProto.command)sgm.subcmd)
                {
                    case SuperDragonProto.command.SUBS_GAME_START:
                        // For a replayed start, clearing winPayLineInfo keeps ProcessGameStart
                        // from writing the win summary. AddChips adds back bet × lines × RoomType
                        // with the snapshot bet, ProcessGameStart then deducts the same product
                        // with the message's bet, the round's win score is subtracted, and the
                        // server's current amount is stored.
                        gameMsg.mStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(sgm.body.privatedata);
                        //逆转先不看到结果
                        gameMsg.mStart.winPayLineInfo = null;
                        //逆转时需要的数值
                        m_PlayerInfoScp.AddChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
                        m_PlayerInfoScp.ReduceChips(gameMsg.mStart.iTotalWinScore);
                        //更新拥有数量数值
                        m_PlayerInfoScp.SetPlayerRealChipsFromServer(gameMsg.mStart.curJetton);
                        break;
                    case SuperDragonProto.command.SUBS_LEAVE:
                        gameMsg.mLeave = JsonUtility.FromJson<SC_SUBS_LEAVE>(sgm.body.privatedata);
                        break;
                    case SuperDragonProto.command.SUBS_BROAD_CHANGE_BET:
                        gameMsg.mChangeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(sgm.body.privatedata);
                        break;
                    case SuperDragonProto.command.SUBS_SET_AUTO_TIMES:
                        gameMsg.mAutoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(sgm.body.privatedata);
                        break;

                    default:
                        needReprocess = false;
                        break;
                }
                if (needReprocess)
                {
                    ProcessGameMessage(gameMsg, true);
                }
            }
            catch (Exception e)
            {
                // A malformed stored message is logged with its sub-command and otherwise skipped,
                // so room entry still completes.
                Debug.LogError("reverce last command error! " + e.Message + " " + sgm.subcmd);
            }
        }

        /// <summary>
        /// 线路的处理放在这里
        /// </summary>
        /// <param name="lineBolck"></param>
        /// <returns></returns>
        private int[][] TransformServerLineToLocalLine(SymbolList[] lineBolck)
        {
            // A null block list gives null, which ProcessGameStart passes on to
            // SetWinSpriteBySymbolDefault unchanged.
            if (lineBolck == null)
            {
                return null;
            }
            // The grid is 3×3 and indexed [row][column]: block i fills column i and its symbol j
            // fills row j, so the server's per-column lists are turned into rows.
            int[][] result = new[]
            {
                new int[3],
                new int[3],
                new int[3]
            };

            for (int i = 0; i < lineBolck.Length; i++)
            {
                for (int j = 0; j < lineBolck[i].Symbol.Length; j++)
                {
                    // Zero symbols outside the middle column get a random value; integer
                    // UnityEngine.Random.Range excludes its upper bound, so the value is 1, 2 or
                    // 3. Example: block 0 {0, 2, 3} gives column 0 as {r, 2, 3} with r random,
                    // while block 1 {0, 2, 3} keeps its 0.
                    if (i != 1 && lineBolck[i].Symbol[j] == 0)
                    {
                        result[j][i] = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        result[j][i] = lineBolck[i].Symbol[j];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 设置自动相关逻辑控制
        /// </summary>
        /// <param name="autoTime"></param>
        private void SetForAutoStatus(int autoTime)
        {
            //AUTO结束
            if (autoTime <= 0)
            {
                // Any count of 0 or below, including negatives, ends auto and stores 0; a positive
                // count turns auto on and stores that many remaining spins.
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = autoTime;
                Debug.Log(GameConfig.GetColorContent(4, "change auto bool to true" + _iAutoTimes.ToString()));
            }
        }

        /// <summary>
        /// 自动开启
        /// </summary>
        /// <param name="isNow"></param>
        private void AutoStart(bool isNow)
        {
            // Schedules the next automatic spin when auto is not paused or the spin button is
            // long-pressed; isNow fires on the next Update, otherwise after
            // _AUTO_SCROLL_CLIP_TIME_ seconds, and with neither the schedule is cleared to -1.
            // Update still needs the auto flag or the long press to act on it.
            bool needAuto = false;
            if (_bIsAutoPasume)
            {
                needAuto = false;
            }
            else
            {
                needAuto = true;
            }
            // A long press overrides a pause.
            if (this.m_SpinButton != null && this.m_SpinButton.CurClickStatus == UIGame19SpinButton.EnClickStatus.LongStatus)
            {
                needAuto = true;
            }
            if (needAuto)
            {
                if (isNow)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + UIGame19Config._AUTO_SCROLL_CLIP_TIME_;
                }
            }
            else
            {
                _fAutoNextTime = -1f;
            }

        }

        /// <summary>
        /// 暂停自动
        /// </summary>
        private void PasumeAuto()
        {
            // Pausing keeps _bIsAuto and the count, so RestartAuto can resume with the same
            // remaining spins.
            _bIsAutoPasume = true;
            _fAutoNextTime = -1f;
        }

        /// <summary>
        /// 恢复自动
        /// </summary>
        private void RestartAuto(bool isNow)
        {
            // Unpausing always precedes AutoStart, so the pause branch there no longer blocks
            // scheduling.
            _bIsAutoPasume = false;
            AutoStart(isNow);
        }


        /// <summary>
        /// 免费游戏触发协程
        /// </summary>
        /// <param name="isChangeStatus"></param>
        /// <returns></returns>
        private IEnumerator IEFreeGameTrigger(bool isChangeStatus)
        {

            // Locks both spin buttons, then waits 1.5 seconds; the buttons unlock on the next
            // status change, such as the Idle event in HandleScrollWhrilStatusChange or
            // SetGameStatus.
            m_SpinButton.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.CanNotClick);
            m_SpinButtonV.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.CanNotClick);

            yield return new WaitForSeconds(1.5f);
        }

        /// <summary>
        /// 免费游戏动画
        /// </summary>
        /// <returns></returns>
        private IEnumerator IEFreeGameWin()
        {
            yield return new WaitForSeconds(UIGame19Config._FREE_GAME_ANI_SHOW_CATCH_TIME_);
        }

        /// <summary>
        /// 停止动画
        /// </summary>
        internal void StopFrameAni()
        {
            //停止动画
            if (m_FrameAniScp != null)
            {
                // The reel driver calls this through onStopFrameAniEvent as wired in MyStart, and
                // it stops the frame animations on both layouts.
                m_FrameAniScp.StopBothAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopBothAni();
            }
        }

        /// <summary>
        /// 恢复几个动画
        /// </summary>
        private void StopAniAtRoot()
        {
            // Stops and forgets every tracked coroutine, so later null checks see none running;
            // then stops text tweens, resets reel animations and scene status, and stops frame
            // animations. Runs on room rebuild, at each spin start and from BackToMainGame.
            if (_freeGameTriggerCor != null) StopCoroutine(_freeGameTriggerCor);
            _freeGameTriggerCor = null;
            if (_freeGameShowLianhuaCor != null) StopCoroutine(_freeGameShowLianhuaCor);
            _freeGameShowLianhuaCor = null;
            if (_freeGameWinCor != null) StopCoroutine(_freeGameWinCor);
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
        }
        #endregion

        #region our Game fun

        /// <summary>
        /// 分开控制，使得每一个滚动情况，滚动都可以停止
        /// </summary>
        /// <param name="enWhirlStatus"></param>
        private void HandleScrollWhrilStatusChange(UIGame19ScrollWhirlScp.EnWhirlStatus enWhirlStatus)
        {
            // IsWhirlingNow follows the reel status: Idle clears it and re-enables spins, while
            // Scrolling and Settlement set it and turn the spin button into a stop control for
            // that phase. ScrollEnd and other statuses change nothing here, so IsWhirlingNow keeps
            // its previous value.
            switch (enWhirlStatus)
            {
                case UIGame19ScrollWhirlScp.EnWhirlStatus.Idle:
                    IsWhirlingNow = false;
                    if (this.m_SpinButton != null)
                    {
                        this.m_SpinButton.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.Defalut);
                    }
                    if (m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.Defalut);
                    }
                    break;
                case UIGame19ScrollWhirlScp.EnWhirlStatus.Scrolling:
                    IsWhirlingNow = true;
                    if (this.m_SpinButton != null)
                    {
                        this.m_SpinButton.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.StopScroll);
                    }
                    if (m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.StopScroll);
                    }
                    break;
                case UIGame19ScrollWhirlScp.EnWhirlStatus.Settlement:
                    IsWhirlingNow = true;
                    if (this.m_SpinButton != null)
                    {
                        this.m_SpinButton.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.StopSettlement);
                    }
                    if (m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.StopSettlement);
                    }
                    break;
            }
        }

        /// <summary>
        /// Plays the coin-fly sound, waits half a second, then starts coin particles on both
        /// layouts; StopFullSceneCoinFly stops that sound and those particles.
        /// </summary>
        private IEnumerator PlayFullSceneCoinFly()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_COINFLY));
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

        private void StopFullSceneCoinFly()
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_COINFLY));
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopJinbiPS();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopJinbiPS();
            }
        }

        /// <summary>
        /// Start, bet-change and auto-times requests bump the local sequence, so
        /// ProcessNeedRevertGame measures its window from the bumped value; holds, balance
        /// refreshes and leave requests do not bump it.
        /// </summary>
        private void AddHeartIfHaveLogicInMessage()
        {
            LogicSeq++;
        }

        /// <summary>
        /// 发送开始协议
        /// </summary>
        /// <returns></returns>
        internal bool SendGameStart()
        {
            // Returns false without sending when this client is a spectator or the reels are
            // moving; callers lock spin buttons only on true.
            if (!_bIsMyPlayNow)
                return false;
            Debug.Log("send game start + " + IsWhirlingNow);
            if (IsWhirlingNow)
                return false;

            //检查坤币
            if (!m_PlayerInfoScp.CheckReduiceChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomType)))
            {
                //自动直接切换到普通游戏
                if (_bIsAuto)
                {
                    // Too few chips under auto stops auto and tells the server a count of 0, while
                    // a manual spin shows the shortage tip. Example: bet 5.0, one line and room
                    // type 100 need 500 chips.
                    StopAutoTime();
                }
                else
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                }
                return false;
            }

            //发送服务器确认
            var startReq = new CS_SUBS_GAME_START()
            {
                iBet = Convert.ToInt32(_iBetCount * 10),
                bIsAuto = _bIsAuto
            };
            // iBet goes back to tenths: 5.0 becomes 50, and Convert.ToInt32 rounds any float
            // residue to the nearest integer.
            var csBody = JsonUtility.ToJson(startReq);
            int sendCmd = (int)SuperDragonProto.command.SUBS_GAME_START;

            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, sendCmd, csBody);
            AddHeartIfHaveLogicInMessage();

            // Manual spins grey the spin button until the reply, while auto spins leave it as is.
            // The deadline set next blocks further auto starts in Update until ProcessGameStart
            // clears it.
            if (!_bIsAuto)
            {
                m_GameButtonScp.SetSpinButtonGray();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetSpinButtonGray();
                }
            }

            //防止网络异常
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame19Config._TIME_NETWORK_BUFFER_;
            return true;
        }


        /// <summary>
        /// 发送开始协议
        /// </summary>
        /// <returns></returns>
        internal void SendFreeGameStart()
        {
            if (!_bIsMyPlayNow)
                return;
            Debug.Log("send free game + " + IsWhirlingNow + " " + _iFreeTimes);
            if (IsWhirlingNow)
                return;
            if (_iFreeTimes <= 0)
                return;
        }

        /// <summary>
        /// Asks the server to return to the lobby: sets the current function, shows the network
        /// page, and sends the room-level back-lobby command through NetworkManager instead of as a
        /// game sub-message, so LogicSeq is not bumped; ProcessLeave pops the network page when a
        /// leave for this account arrives.
        /// </summary>
        internal void SendLeaveGame()
        {
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_SuperDragon;
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            var req = new CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = (int)(ClientProto.command.CMD_ROOM_BACKLOBBY)
            };
            var csBody = JsonUtility.ToJson(req);
            NetworkManager.Send(csBody, false);
        }

        /// <summary>
        /// 发送下注额改变
        /// </summary>
        internal bool SendBetAdd(int addCount)
        {
            // Steps to a neighbouring bet in _iBetAray, wrapping at both ends, only when
            // CheckForChangeBet passes; the local bet changes later, when ProcessChangeBet handles
            // the server's message.
            bool checkNeedSend = false;
            if (!_bIsMyPlayNow)
                return checkNeedSend;
            if (!CheckForChangeBet())
                return checkNeedSend;

            int changeIndex = 0;
            // Finds the current bet by comparing tenths, so 5.0 matches an entry of 50; if no
            // entry matches, changeIndex stays 0 and the first bet is sent.
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                if (Convert.ToInt64(_iBetCount * 10f) == _iBetAray[i])
                {
                    changeIndex = i + addCount;
                    break;
                }
            }
            // Wrap example with four bets: from index 0 with addCount -1 the result -1 becomes 3;
            // from index 3 with +1 the result 4 becomes 0. A larger step goes to one end the same
            // way, not by modulo.
            if (changeIndex < 0)
            {
                changeIndex = _iBetAray.Length - 1;
            }
            if (changeIndex >= _iBetAray.Length)
            {
                changeIndex = 0;
            }
            var betReq = new CS_SUBS_BROAD_CHANGE_BET()
            {
                bet = _iBetAray[changeIndex]
            };
            var csBody = JsonUtility.ToJson(betReq);
            int sendCmd = (int)SuperDragonProto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, sendCmd, csBody);
            AddHeartIfHaveLogicInMessage();
            checkNeedSend = true;
            return checkNeedSend;
        }

        /// <summary>
        /// Sends the bet at a menu index directly, without the CheckForChangeBet test that
        /// SendBetAdd makes; a null bet list sends nothing.
        /// </summary>
        internal void SendBetChange(int index)
        {
            if (!_bIsMyPlayNow)
                return;
            if (_iBetAray == null)
                return;
            var betReq = new CS_SUBS_BROAD_CHANGE_BET()
            {
                bet = _iBetAray[index]
            };
            var csBody = JsonUtility.ToJson(betReq);
            int sendCmd = (int)(SuperDragonProto.command.SUBS_BROAD_CHANGE_BET);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, sendCmd, csBody);
            AddHeartIfHaveLogicInMessage();
        }


        /// <summary>
        /// 发送固定自动开始
        /// </summary>
        /// <param name="times"></param>
        internal void SendAutoTimes(int times)
        {
            // Only the seat owner sends; a count of 0 is how StopAutoTime ends auto on the server,
            // and otherwise the local auto state changes when ProcessSetAutoTimes handles the
            // reply.
            if (!_bIsMyPlayNow)
                return;
            var autotimeReq = new CS_SUBS_SET_AUTO_TIMES()
            {
                autoTimes = times
            };
            var csBody = JsonUtility.ToJson(autotimeReq);
            int sendCmd = (int)(SuperDragonProto.command.SUBS_SET_AUTO_TIMES);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, sendCmd, csBody);
            AddHeartIfHaveLogicInMessage();
        }

        internal void SendRefreshBalanceReq()
        {
            // Requested only while the reels are idle; unlike the other sends it has no owner
            // check and does not bump LogicSeq, and CheckNeedRevertGame lets the reply through
            // without a sequence check.
            if (m_ScrollWhirlScp.CurWhirlStatus != UIGame19ScrollWhirlScp.EnWhirlStatus.Idle)
                return;
            var refreshBanlance = new SC_SUBS_REFRESH_BALANCE();
            var csBody = JsonUtility.ToJson(refreshBanlance);
            int sendCmd = (int)(SuperDragonProto.command.SUBS_REFRESH_BALANCE);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, sendCmd, csBody);
        }

        /// <summary>
        /// 处理游戏滚动奖开始
        /// </summary>
        internal bool SendScrollHold(int scrollIndex, bool mustSend = false)
        {
            bool result = false;
            // Sends only for the seat owner and, unless mustSend is set, only while the reels
            // spin; mustSend lets DoThingsEndOfWhirlAndWin send holds for all reels whatever
            // IsWhirlingNow says. Holds do not bump LogicSeq.
            if ((!IsWhirlingNow && !mustSend) || !IsMyPlayNow) return result;
            var holdReq = new CS_SUBS_HOLD_REEL()
            {
                reel = scrollIndex
            };
            var csBody = JsonUtility.ToJson(holdReq);
            int sendCmd = (int)(SuperDragonProto.command.SUBS_HOLD_REEL);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, sendCmd, csBody);
            result = true;
            return result;
        }


        /// <summary>
        /// 处理屏幕点击
        /// </summary>
        /// <param name="scrollIndex"></param>
        internal bool HandleScreenClick(int scrollIndex)
        {
            bool sendSucc = false;
            // A tap on idle reels starts a spin and locks both spin buttons when the send
            // succeeds; a tap in any other status asks the server to hold the tapped reel.
            if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Idle)
            {
                if (SendGameStart())
                {
                    sendSucc = true;
                    if (this.m_SpinButton != null)
                    {
                        this.m_SpinButton.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.CanNotClick);
                    }
                    if (m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.CanNotClick);
                    }
                }
            }
            else
            {
                sendSucc = SendScrollHold(scrollIndex, false);
            }

            return sendSucc;
        }

        /// <summary>
        /// 自动按钮状态按钮状态记录
        /// </summary>
        internal void AutoTimeButtonClick()
        {
            // Passes false to SerAutoMenuStatus on both layouts; RestartAutoTimeWithSetButton and
            // StopAutoTime pass true.
            m_GameButtonScp.SerAutoMenuStatus(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(false);
            }
        }

        /// <summary>
        /// 点击次数设置类
        /// </summary>
        internal void RestartAutoTimeWithSetButton()
        {
            // Restores the menu state and shown auto count, then resumes: a remaining count
            // unpauses and schedules the next spin after the clip interval, and a long-pressed
            // spin button schedules one even without a count.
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
            if (this.m_SpinButton != null && this.m_SpinButton.CurClickStatus == UIGame19SpinButton.EnClickStatus.LongStatus)
            {
                AutoStart(false);
            }
        }

        /// <summary>
        /// 直接停止自动
        /// </summary>
        internal void StopAutoTime()
        {
            // Clears auto locally before telling the server 0, so Update stops launching spins
            // before the server confirms.
            SetForAutoStatus(0);
            m_GameButtonScp.SerAutoMenuStatus(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(true);
            }
            SendAutoTimes(0);
        }

        /// <summary>
        /// 暂停继续按钮状态
        /// </summary>
        internal void PasumeAutoTimeForButton()
        {
            // Works as a toggle: with unpaused auto and a non-zero count it pauses and shows auto
            // as off while keeping the count; when already paused or with no count it passes false
            // to SerAutoMenuStatus, as AutoTimeButtonClick does.
            if ((!_bIsAutoPasume) && _iAutoTimes != 0)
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

        internal void BackToMainGame()
        {
            //清空游戏内容
            StopAniAtRoot();
            // Clears all running animations, then shows the common-game layout and resets the spin
            // buttons through SetGameStatus.
            SetGameStatus(enGameState.enGameState_In_CommonGame);
        }

        internal void ShowTuichuBox()
        {
            // An open box is popped; otherwise one is pushed with OK and Cancel. OK sends the
            // leave request and keeps the box open until ProcessLeave pops it, and Cancel pops it
            // and clears the reference so the next call opens a new one.
            if (this._gTuichuBox != null)
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                this._gTuichuBox = null;
            }
            else
            {
                this._gTuichuBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                //弹出返回游戏框
                var t = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (t != null)
                {
                    t.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), (x) =>
                    {
                        if (x == enBoxType.OK)
                        {
                            SendLeaveGame();
                        }
                        else
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                            this._gTuichuBox = null;
                        }
                    });
                }
            }
        }

        internal void ShowTips(string showStr)
        {
            // Shows the text for one second; when the tips page or its component is missing
            // nothing is shown.
            var gTips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (gTips != null)
            {
                var t = gTips.GetComponent<UITipsPage>();
                if (t != null)
                {
                    t.OpenTipsPage(showStr, 1f);
                }
            }
        }

        /// <summary>
        /// 滚动结束之后处理需要显示的数据
        /// </summary>
        /// <param name="totalWin"></param>
        /// <param name="curWin"></param>
        internal void DoThingsEndOfWhirlAndWin(long totalWin, long curWin)
        {
            // Runs when the reel driver raises onScrollWinEvent at the end of a spin: stops text
            // tweens, sends holds for reels 0 to 2 with mustSend, clears hold buttons, then shows
            // the win and decides what follows.
            m_GameTextScp.StopTween();
            //恢复游戏结束代码
            SendScrollHold(0, true);
            SendScrollHold(1, true);
            SendScrollHold(2, true);
            var lastTotalWin = totalWin;
            var lastCurWin = curWin;

            if (m_GameButtonScp != null)
            { m_GameButtonScp.SetHoldButtonClick(null); }
            if (m_GameButtonScpV != null)
            { m_GameButtonScpV.SetHoldButtonClick(null); }

            if (totalWin > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_WINCHANGE));
            }
            // The total is shown divided by RoomType; e.g. 250 in a room of type 100 reaches
            // FloatToLong as 2.5.
            m_GameTextScp.SetTotalWinForGameWithAni(UIGame19Config.FloatToLong(lastTotalWin / RoomType), 0f, false);
            // Clearing IsWhirlingNow here, together with the Idle status event, lets Update and
            // SendGameStart accept the next spin.
            IsWhirlingNow = false;

            if (_curGameStatus == enGameState.enGameState_In_CommonGame)
            {
                // In the common game the next spin is scheduled one clip interval later; with auto
                // off and no long press AutoStart still sets a time, but Update acts on it only
                // once the flag or long press is present.
                AutoStart(false);
                m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                }
                // Shown chips are refreshed only after a winning spin.
                if (m_PlayerInfoScp != null && lastTotalWin > 0)
                {
                    m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                }
                // A kick deferred by ProcessLeave takes effect here, after the spin's result is
                // shown, in either game state.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }
            }
            else if (_bKnickFromServerForGetoutAfterScroll)
            {
                LeaveThisGame();
            }
        }

        /// <summary>
        /// 不是玩家就为观众
        /// </summary>
        /// <param name="isMe"></param>
        internal void SetCurPlayerInMe(bool isMe)
        {
            // Switches the screen between owner and spectator: betting and free-game roots show
            // only for the owner, view roots only for spectators, and bet changing plus the bank
            // and refresh controls follow isMe.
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

            if (m_GameButtonScp != null)
            {
                if (isMe)
                {
                    m_GameButtonScp.SetBetCanChange();
                    if (m_GameButtonScpV != null)
                    { m_GameButtonScpV.SetBetCanChange(); }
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

        internal void HandleSpinSortClick()
        {
            // A short press does what the current reel status allows: start a spin when idle in
            // the common game with an unlocked button, ask the server to hold all three reels
            // while scrolling, nothing at ScrollEnd, and skip the settlement animation during
            // Settlement.
            if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Idle &&
                CurGameStatus == enGameState.enGameState_In_CommonGame &&
                this.m_SpinButton.CurButtonStatus != UIGame19SpinButton.EnButtonStatus.CanNotClick)
            {
                if (SendGameStart())
                {
                    m_SpinButton.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame19SpinButton.EnButtonStatus.CanNotClick);
                    }
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                // mustSend is false, so these holds go out only while IsWhirlingNow is set.
                SendScrollHold(0);
                SendScrollHold(1);
                SendScrollHold(2);
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {

            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Settlement)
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
                    m_ScrollWhirlScp.SkipSettlement();
                }
            }
        }


        internal void HandleSpinLongClick(UIGame19SpinButton.EnClickStatus clickStatus)
        {
            // Only in the common game: both spin buttons take the click status, and entering the
            // long status sends a start at once; later spins come from Update and AutoStart, which
            // both check for the long status.
            if (_curGameStatus == enGameState.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetClickStatus(clickStatus);
                }

                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetClickStatus(clickStatus);
                }

                if (clickStatus == UIGame19SpinButton.EnClickStatus.LongStatus)
                {
                    this.SendGameStart();
                }
            }
            else
            {

            }
        }

        internal void HandleFreeGameButtonClick()
        {
            // Skips locally without a server message: stops all three reels while scrolling,
            // advances the end phase at ScrollEnd, or skips settlement; when Idle it does nothing.
            if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollingToEnd(new int[] { 0, 1, 2 });
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollStatus();
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                { m_FrameAniScp.StopBothAni(); }
                if (m_FrameAniScpV != null)
                { m_FrameAniScpV.StopBothAni(); }

                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipSettlement();
                }
            }
        }

        internal bool CheckForChangeBet()
        {
            var result = false;
            // Bets can change only for the seat owner, in the Init or common-game state, with the
            // reels idle; any other case returns false.
            if (!IsMyPlayNow) return result;
            if (CurGameStatus == enGameState.enGameState_Init || CurGameStatus == enGameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.CurWhirlStatus == UIGame19ScrollWhirlScp.EnWhirlStatus.Idle)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 打开规则页面
        /// </summary>
        internal void OpenRulePage()
        {
            // An existing rule page is only reactivated and keeps the odds it was built with; a
            // new page is pushed and given the current odds cache.
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
            }
            else
            {
                m_RuleRoot = UGUITools.Push(UGUITools.S_GAME19_RULEPAGE, GameConfig.enGameName.SuperDragon.ToString());
                if (m_RuleRoot != null)
                {
                    var tt = m_RuleRoot.GetComponent<UIGame19RulePage>();
                    if (tt != null)
                    {
                        tt.OpenRulePage(_oddsCache);
                    }
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        internal void CloseRulePage()
        {
            // Popping and clearing the reference makes the next OpenRulePage build a fresh page.
            if (m_RuleRoot != null)
            {
                UGUITools.Pop(UGUITools.S_GAME19_RULEPAGE);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// 播放音乐
        /// </summary>
        internal void PlayOtherWinPlaySound(string jpType)
        {
            int jackpotType = -1;
            // Plays the big-win sound only for a numeric string from 0 to 4 inclusive; e.g. "3"
            // plays, while "5", "-1" or "abc" are ignored.
            if (int.TryParse(jpType, out jackpotType) && 0 <= jackpotType && jackpotType <= 4)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SuperDragon.SUPERDRAGON_WINBIG));
            }

        }

        /// <summary>
        /// 显示滚动停止是需要执行的动作
        /// </summary>
        internal bool PlayScrollAni_ANI(int index, UIGame19FrameAnimation.enFrameAni frameAni)
        {
            var result = false;
            // Fire frames go to PlayFire and all others to PlayScrollAni; the return value comes
            // from the horizontal layout only, so without m_FrameAniScp the method returns false
            // and neither layout plays.
            if (m_FrameAniScp != null)
            {
                if (frameAni != UIGame19FrameAnimation.enFrameAni.Fire)
                {
                    result = m_FrameAniScp.PlayScrollAni(index, frameAni);
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.PlayScrollAni(index, frameAni);
                    }
                }
                else
                {
                    result = m_FrameAniScp.PlayFire(index);
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.PlayFire(index);
                    }
                }
            }
            return result;
        }

        internal void PlayWhirlSound(enSound_SuperDragon soundName, bool needLoop)
        {
            // Looping sounds go through PlaySoundLoop so they keep playing until StopWhirlSound is
            // called with the same name.
            if (needLoop)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
            }
        }

        internal void StopWhirlSound(enSound_SuperDragon soundName, bool needLoop)
        {
            // The same stop call serves looping and one-shot sounds; needLoop does not change it.
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
        }

        internal void PlayJinbi()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayJinbiPS();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayJinbiPS();
            }
        }

        internal void StopJinbi()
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

        internal void OnBigWinAniPlay()
        {
            // MyStart wires this and OnBigWinAniStop to the reel driver's big-win events; both act
            // on both layouts.
            if (m_FrameAniScp != null)
            { m_FrameAniScp.PlayYanhuaPS(); }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayYanhuaPS();
            }

        }

        internal void OnBigWinAniStop()
        {
            if (m_FrameAniScp != null)
            { m_FrameAniScp.StopYanhuaPS(); }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopYanhuaPS();
            }
        }
        #endregion
        private float tempScrollVal;
        private int tempIndex;
        private int colIndex;
        private int tempWinType = 1;
        private int lineNume = 1;
    }
}
