/*
 * Runs the screen of a grid-drop game round. MyStart wires the child UI components' events and
 * subscribes to global game and room-enter events; OnDestroy removes the same subscriptions. Each
 * server game message passes through HandleGameMessageEvent, where its logicSeq is checked against
 * LogicSeq; when the gap is too large, a revert request is sent and the message is dropped, and
 * otherwise ProcessGameMessage dispatches it. The _will* fields hold the progress carried by a
 * start message and the _cur* fields hold what is on screen. When the drop animation reports its
 * end, DoThingsEndOfDropAndWin chooses a free-game trigger, a level change or a plain next round,
 * and UpdateLevelData copies _will* into _cur*. Update polls _fAutoNextTime each frame to send
 * auto-play requests.
 */
using com.CalriTia.StateMachine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{

    /// <summary>
    /// 21点UI处理
    /// </summary>
    class UIGame21Root : MonoBehaviour
    {
        /// <summary>
        /// Optional reference. Both the subscribe and the unsubscribe are guarded by a null check,
        /// so it can be left unassigned in the inspector.
        /// </summary>
        [SerializeField]
        UIWhirlScp m_WhrilScp;

        #region Serilizefield
        //场景界面
        [HeaderAttribute("Scripts")]
        [SerializeField]
        UIGame21ForUI m_UIScp;

        /// <summary>
        /// Shows the icon, name and chips of the active player, and applies the local chip
        /// deductions and additions made during a round.
        /// </summary>
        [SerializeField]
        UIGame21PlayerInfo m_PlayerInfoScp;

        /// <summary>
        /// The grid of symbols. It reports the drop status, each explosion and the end of the drop
        /// back to this class through its three events.
        /// </summary>
        [SerializeField]
        UIGame21MidSprite m_MidSpriteScp;

        /// <summary>
        /// Primary spin button. Its CurClickStatus and CurButtonStatus are the only button state
        /// that the start and auto-play logic reads.
        /// </summary>
        [SerializeField]
        UIGame21SpinButton m_SpinButtonScp;

        /// <summary>
        /// Second spin button. It gets the same handlers and is always set to the same status as
        /// m_SpinButtonScp, but its own status is never read.
        /// </summary>
        [SerializeField]
        UIGame21SpinButton m_SpinButtonScpV;
        #endregion

        #region coroutine
        /// <summary>
        /// Handle of the running level-change coroutine. ViewForNextLevelChange and StopTween stop
        /// it before replacing or clearing it, so at most one copy runs.
        /// </summary>
        Coroutine _levelChangeCor;
        /// <summary>
        /// Handle shared by the free-game trigger and free-game over coroutines, so starting either
        /// one stops whichever of the two is running.
        /// </summary>
        Coroutine _freeGameCor;
        #endregion

        #region level/sprite/leaves
        /// <summary>
        /// Level progress shown on screen: symbols collected toward the next level, symbols needed
        /// for it, the current level and the level's symbol. UpdateLeaves, SetLevelCount and the
        /// grid size read these values.
        /// </summary>
        private int _curGameSymbolCount;
        private int _curGameSymbolTotal;
        private int _curGameLevel;
        /// <summary>
        /// Stays -1 until room data or a start message supplies a symbol.
        /// </summary>
        private int _curGameSymbol = -1;

        /// <summary>
        /// Progress reported by the latest start message. It is held back until the animations
        /// finish, and then UpdateLevelData copies it into the _cur* fields. A _willGameLevel that
        /// differs from _curGameLevel is what triggers the level-change sequence.
        /// </summary>
        private int _willGameSymbolCount;
        private int _willGameSymbolTotal;
        private int _willGameLevel;
        private int _willGameSymbol = -1;
        #endregion

        #region game
        /// <summary>
        /// Free rounds left, computed as total minus used. When it reaches zero at the end of a
        /// drop and no new small game was added, the free game ends.
        /// </summary>
        private int _freeGameTimes = 0;
        /// <summary>
        /// Value sent by the server with each start message. It is shown through SetFreeGameMulti
        /// and handed to the free-game trigger animation.
        /// </summary>
        private int _freeGameOverride = 0;
        private int[] _curShowData;
        /// <summary>
        /// Allowed bet values taken from the room data. Bet-change requests send the element at a
        /// chosen index, and a null array blocks every bet change.
        /// </summary>
        private int[] _iBetArray;
        BirdsPartyProto.enPlayerState _curPlayerStatus;
        /// <summary>
        /// Begins as Init. At the end of a drop, Init is handled exactly like CommonGame.
        /// </summary>
        BirdsPartyProto.enGameState _curGameStatus = BirdsPartyProto.enGameState.enGameState_Init;

        /// <summary>
        /// Set from each start message. When it is true at the end of a common drop, the free game
        /// starts instead of a level change, and it also blocks bet changes.
        /// </summary>
        bool _bHaveSmallGame = false;
        /// <summary>
        /// Becomes false when the first room member is not the logged-in account. In that case the
        /// spin buttons are hidden and the start, free-start and bet-change sends are refused.
        /// </summary>
        bool _bIsPlayByMyself = true;
        /// <summary>
        /// Set when a successful leave arrives that should wait. DoThingsEndOfDropAndWin reads it
        /// only in the Init and CommonGame branch, where it leaves after the drop finishes.
        /// </summary>
        bool _bKnickFromServerForGetoutAfterScroll = false;
        /// <summary>
        /// Leave reason from the server. LeaveThisGame turns it into lobby text through
        /// GameManager.GetLocalTextByReason.
        /// </summary>
        string _sKnickReason=string.Empty;

        /// <summary>
        /// Win total as sent by the server for the current round, or the running total in free
        /// rounds. Chip changes are scaled by RoomType separately.
        /// </summary>
        long _curTotalWin;
        int _curBetCount;

        /// <summary>
        /// Time.time at which Update fires the next automatic request, with -1 meaning none is
        /// pending. Its initial 0 is already in the past, so the first Update resets it to -1 and
        /// sends only if the state already matches.
        /// </summary>
        float _fAutoNextTime;
        #endregion

        #region ui Obj
        /// <summary>
        /// Message box pushed by ShowTuichuBox. A non-null value means the box is open, so the next
        /// call closes it instead of opening another.
        /// </summary>
        GameObject _gTuichuBox;
        #endregion

        #region attribute
        /// <summary>
        /// Set in Awake. If several instances awaken, the last one wins.
        /// </summary>
        internal static UIGame21Root Instance { get; private set; }
        /// <summary>
        /// Sequence counter shared with the server. Every game message this class sends increments
        /// it, every accepted server message overwrites it, and a revert request sets it to -1.
        /// </summary>
        internal Int32 LogicSeq { get; private set; }
        internal string GameId { get; private set; }
        /// <summary>
        /// Multiplier applied to bets and wins when chips are changed. A server value of 0 is
        /// stored as 1.
        /// </summary>
        internal Int64 RoomType { get; private set; }
        #endregion

        #region Unity logic funcation
        /// <summary>
        /// Only publishes Instance. All event wiring waits until outside code calls MyStart.
        /// </summary>
        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Must be called once after the serialized references are assigned, because a second call
        /// would subscribe every handler twice. Each child's Init runs before its events are
        /// subscribed, and UpdateRoom runs last so that the stored room data can drive the freshly
        /// initialised UI.
        /// </summary>
        internal void MyStart()
        {
            //初始化按钮监控
            m_MidSpriteScp.Init();
            m_MidSpriteScp.onDropOver += DoThingsEndOfDropAndWin;
            m_MidSpriteScp.onSpriteExplosion += DoSpriteExplosion;
            m_MidSpriteScp.onDropStatusChange += DoDropstatusChange;

            m_SpinButtonScp.Init();
            m_SpinButtonScp.onSortClick += HandleSpinSortClick;
            m_SpinButtonScp.onLongClick += HandleSpinLongClick;
            m_SpinButtonScpV.Init();
            m_SpinButtonScpV.onSortClick += HandleSpinSortClick;
            m_SpinButtonScpV.onLongClick += HandleSpinLongClick;

            m_UIScp.Init();
            m_UIScp.onBackEvent += HandleBackEvent;
            m_UIScp.onBetChangeByMenuEvent += HandleBetChangeClick;
            m_UIScp.onBetChangeBySideBtnEvent += HandleBetChangeByIndex;

            GameId = "21";
            // Clears LobbyManager's msgQueue before this class subscribes to game messages.
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(
                GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER,
                HandleRoomRevertEvent);
            // Applies the room-enter body already held by LobbyManager, or does nothing if there
            // is none.
            UpdateRoom();

            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange += HandleWirlChangeEvent;
            }
        }

        void Update()
        {
            // The -1 check plus the reset on the next line makes each scheduled time fire only
            // once.
            if (_fAutoNextTime!= -1&&_fAutoNextTime < Time.time)
            {
                _fAutoNextTime = -1;
                // During a free game the next free round is requested whatever the button state.
                // Otherwise a start is sent only while the primary button is still in long-press
                // mode, so releasing it between rounds ends auto play.
                if(_curGameStatus == BirdsPartyProto.enGameState.enGameState_In_SmallGame)
                {
                    SendFreeGameStart();
                }
                else if (m_SpinButtonScp.CurClickStatus == UIGame21SpinButton.EnClickStatus.LongStatus)
                {
                    SendGameStart();
                }
            }   
        }

        /// <summary>
        /// Undoes every subscription made in MyStart, plus the optional whirl handler.
        /// </summary>
        void OnDestroy()
        {
            //销毁与StandScp的联系
            m_MidSpriteScp.onDropOver -= DoThingsEndOfDropAndWin;
            m_MidSpriteScp.onSpriteExplosion -= DoSpriteExplosion;
            m_MidSpriteScp.onDropStatusChange -= DoDropstatusChange;

            m_SpinButtonScp.onSortClick -= HandleSpinSortClick;
            m_SpinButtonScp.onLongClick -= HandleSpinLongClick;
            m_SpinButtonScpV.onSortClick -= HandleSpinSortClick;
            m_SpinButtonScpV.onLongClick -= HandleSpinLongClick;

            m_UIScp.onBackEvent -= HandleBackEvent;
            m_UIScp.onBetChangeByMenuEvent -= HandleBetChangeClick;
            m_UIScp.onBetChangeBySideBtnEvent -= HandleBetChangeByIndex;

            // GetInstanceWithoutCreate is used so that teardown does not create a new notifier
            // just to unsubscribe from it.
            if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(
                GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(
                    GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            }
            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange -= HandleWirlChangeEvent;
            }
        }
        #endregion

        #region Detect Listen Process
        /// <summary>
        /// 普通重排路径改变处理
        /// </summary>
        /// <param name="tp"></param>
        void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            switch (tp)
            {
                case UIWhirlScp.enForwardType.Horizontal:
                 
                    break;
                case UIWhirlScp.enForwardType.Vertical:
         
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 消息处理部分
        /// </summary>
        /// <param name="iEventID"></param>
        /// <param name="args"></param>
        private void HandleGameMessageEvent(int iEventID, System.Object args)
        {
            // Requires the exact type, so derived argument types are ignored as well as foreign
            // ones.
            if (args.GetType() != typeof(Game21_EventArgs_GameMsg)) { return; }

            Game21_EventArgs_GameMsg gameMsg = (Game21_EventArgs_GameMsg)args;

            // When the sequence check has just sent a revert request, the message is discarded
            // rather than applied to out-of-step state.
            if (CheckNeedRevertGame(gameMsg))
            {
                return;
            }
            ProcessGameMessage(gameMsg);
        }
        /// <summary>
        /// Process gamemessagein detail
        /// </summary>
        /// <param name="gameMsg"></param>
        private void ProcessGameMessage(Game21_EventArgs_GameMsg gameMsg)
        {
            // SUBS_STOP_SHOWRESULT and any unlisted command are ignored here.
            switch ((BirdsPartyProto.command)gameMsg.iCmd)
            {
                case BirdsPartyProto.command.SUBS_GAME_START:
                    ProcessGameStart(gameMsg.mStart);
                    break;
                case BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START:
                    ProcessFreeGameStart(gameMsg.mFreeStart);
                    break;
                case BirdsPartyProto.command.SUBS_LEAVE:
                    ProcessLeave(gameMsg.mLeave);
                    break;
                case BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET:
                    ProcessChangeBet(gameMsg.mChangeBet);
                    break;
                case BirdsPartyProto.command.SUBS_REFRESH_BALANCE:
                    ProcessRefreshBalance(gameMsg.mRefreshBalance);
                    break;
                case BirdsPartyProto.command.SUBS_STOP_SHOWRESULT:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 检测是否需要重开游戏
        /// 只有SC_SUBS_GAME_START、SC_SUBS_GAME_SMALLGAME_START、SC_SUBS_BROAD_CHANGE_BET、SC_SUBS_REFRESH_BALANCE
        /// 需要检测
        /// </summary>
        /// <param name="gameMsg"></param>
        /// <returns></returns>
        private bool CheckNeedRevertGame(Game21_EventArgs_GameMsg gameMsg)
        {
            // Only start, free-start, bet-change and balance-refresh messages carry a logicSeq
            // that is checked. Every other command passes with false.
            bool bRe = false;
            switch ((BirdsPartyProto.command)gameMsg.iCmd)
            {
                case BirdsPartyProto.command.SUBS_GAME_START:
                    bRe = ProcessNeedRevertGame(gameMsg.mStart.logicSeq);
                    break;
                case BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START:
                    bRe = ProcessNeedRevertGame(gameMsg.mFreeStart.logicSeq);
                    break;
                case BirdsPartyProto.command.SUBS_LEAVE:
                    break;
                case BirdsPartyProto.command.SUBS_IS_ONLINE:
                    break;
                case BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET:
                    bRe = ProcessNeedRevertGame(gameMsg.mChangeBet.logicSeq);
                    break;
                case BirdsPartyProto.command.SUBS_SET_AUTO_TIMES:
                    break;
                case BirdsPartyProto.command.SUBS_GM_MESSAGE:
                    break;
                case BirdsPartyProto.command.SUBS_QUERY_ROOM_HISTROY_DETAIL:
                    break;
                case BirdsPartyProto.command.SUBS_REFRESH_BALANCE:
                    bRe = ProcessNeedRevertGame(gameMsg.mRefreshBalance.logicSeq);
                    break;
                case BirdsPartyProto.command.SUBS_STOP_SHOWRESULT:
                    break;

                default:
                    break;
            }
            return bRe;
        }
        /// <summary>
        /// 处理需要重开游戏
        /// </summary>
        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            // Accepts a server sequence equal to LogicSeq or up to two ahead of it. For example,
            // with LogicSeq 10 the values 10, 11 and 12 are accepted, while 9 or 13 start a
            // revert. An accepted value then becomes the new LogicSeq.
            if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                // While LogicSeq is -1, only incoming sequences of -1, 0 or 1 pass the window
                // above, until UpdateRoom loads a fresh value.
                LogicSeq = -1;
                // Moves the next heartbeat to two seconds from now before the revert request is
                // sent.
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
                NetworkManager.SendRevertGame();

                return true;
            }
            this.LogicSeq = iLogicSeq;
            return false;
        }
        /// <summary>
        /// 通用的更新房间数据战术方法
        /// 没有进入过这个房间才需要更新
        /// </summary>
        private void UpdateRoom()
        {
            // Rebuilds the whole client state from the stored room-enter body. The room's
            // fixRoomPrivate JSON is parsed as TableInfo.
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (body == null) { return; }
            StopTween();
            ClientProto.FixRoomInfo room = body.roomInfo;
            if (room == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string roomInfo = room.fixRoomPrivate;
            if (roomInfo == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            // Every value below, including the stage, bet array and logicSeq, comes from this
            // parsed table.
            var roomInner = JsonUtility.FromJson<BirdsPartyProto.TableInfo>(roomInfo);

            _bIsPlayByMyself = true;
            LogicSeq = roomInner.logicSeq;
            // Storing 1 in place of 0 keeps every bet-times-RoomType and win-times-RoomType chip
            // change from collapsing to zero.
            RoomType = roomInner.roomType == 0 ? 1 : roomInner.roomType;
            _curBetCount = roomInner.betCnt;
            _bHaveSmallGame = false;

            _curGameLevel = roomInner.stageInfo.curStage;
            _curGameSymbol = roomInner.stageInfo.curStageSymbol;
            _curGameSymbolCount = roomInner.stageInfo.curStageSymbolCnt;
            _curGameSymbolTotal = roomInner.stageInfo.curStageSymbolTotal;
            _bKnickFromServerForGetoutAfterScroll = false;

            _iBetArray = roomInner.betArry;
            // Outside a free game, progress is normalised. For example, count 45 with total 20
            // advances the level by 2 and leaves count 5.
            if (roomInner.gameStatus != BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                CheckLevelInAvailiableRange(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
            }
            //这里仅仅是设置UI的模式，还要后续协议确认
            SetGameStatus(roomInner.gameStatus);

            // The first member is treated as the active player. If the list is empty, the true
            // value set above is kept.
            if (body.memberlist.Length > 0)
            {
                m_PlayerInfoScp.SetPlayerInfo(body.memberlist[0].icon, body.memberlist[0].jetton, body.memberlist[0].name);
                _bIsPlayByMyself = body.memberlist[0].id.Equals( LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
            }
            // Must run after _bIsPlayByMyself is settled, because both the UI and the spin-button
            // visibility in SetGameStatus depend on it.
            SetPlayerIsMe(_bIsPlayByMyself);
            m_UIScp.SetPeriode(roomInner.gameUniqueId);
            m_UIScp.SetRoomId(room.roomId);
            m_UIScp.SetBetInfo(_curBetCount);
            m_UIScp.SetTotalWin(0);
            m_UIScp.HideBetMenu();
            m_UIScp.SetBetMenuShow(roomInner.betArry);
            m_UIScp.SetLevelCount(_curGameSymbolCount, _curGameSymbolTotal);
            // This can override the game status set a few lines earlier. For example, a small-game
            // show state switches to the free game and reads sceneInfo as FreeGame_Scene JSON.
            SetPlayerStatusAndSceneStatus(
                (BirdsPartyProto.enPlayerState)roomInner.playerState, roomInner.sceneInfo);

            // Buttons are reset before a replay, because the replayed message may lock them again
            // when it starts a drop.
            m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
            m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);

            // Replays the last message only after all room state is in place, so it works on
            // restored values.
            ReverseThePreviousProtocol(roomInner.lastSubMessage);

            // Leaves are drawn from the normalised _cur* values.
            UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);

            // The room-open tip is formatted with 1 and RoomType and shown for two seconds.
            var tipsGo = UGUITools.Push(UGUITools.S_TIPSPAGE,false);
            if (tipsGo != null)
            {
                UITipsPage tipsScp = tipsGo.GetComponent<UITipsPage>();
                if (tipsScp != null)
                {
                    string info = string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS),1,RoomType);
                    tipsScp.OpenTipsPage(info, 2.0f);
                }
            }
        }

        /// <summary>
        /// 房间恢复
        /// </summary>
        /// <param name="iEventId"></param>
        /// <param name="args"></param>
        private void HandleRoomRevertEvent(int iEventId, System.Object args)
        {
            // On a reconnect with a nonzero logicSeq equal to the local one, nothing was missed
            // and the full refresh is skipped. Any other room-enter event rebuilds the state
            // through UpdateRoom.
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (body == null) { return; }
            if (body.isReconnect)
            {
                ClientProto.FixRoomInfo room = body.roomInfo;
                var roomInner = JsonUtility.FromJson<BirdsPartyProto.TableInfo>(room.fixRoomPrivate);
                if (roomInner.logicSeq != 0 && roomInner.logicSeq == LogicSeq) { return; }
            }
            UpdateRoom();
        }
        /// <summary>
        /// 游戏开始
        /// </summary>
        /// <param name="gameStart"></param>
        void ProcessGameStart(BirdsPartyProto.SC_SUBS_GAME_START gameStart)
        {
            // Handles a common-round result. The grid is built at lastStage, while curStage is
            // held in _willGameLevel until the drop animation ends.
            Debug.Log("Game start -----------------");
            _bHaveSmallGame = gameStart.bHaveSmallGame;
            _curTotalWin = gameStart.iTotalWinScore / RoomType;
            // _curTotalWin keeps the server's raw score, and only the chip adjustments are
            // multiplied by RoomType.
            _curTotalWin = gameStart.iTotalWinScore;
            _curBetCount = gameStart.iBet;
            _curGameSymbol = gameStart.curStageSymbol;
            _willGameSymbol = gameStart.curStageSymbol;
            _willGameSymbolCount = gameStart.curStageSymbolCnt;
            _willGameSymbolTotal = gameStart.curStageSymbolTotal;
            _willGameLevel = gameStart.curStage;
            // _curGameLevel must hold lastStage before the grid transform below, which sizes the
            // columns by this level.
            _curGameLevel = gameStart.lastStage;
            _freeGameOverride = gameStart.freeGameOverride;

            // Stops any pending level-change or free-game coroutine so that it cannot act on the
            // new round's data.
            StopTween();
            //数据调整到比较好的状态
            m_UIScp.SetTotalWin(0);
            SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_CommonGame);
            //获取数据
            m_UIScp.SetLevelCount(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetBetInfo(gameStart.iBet);
            m_UIScp.SetPeriode(gameStart.periode);
            m_UIScp.SetFreeGameMulti(gameStart.freeGameOverride);
            // The server's balance is recorded and then the stake is taken off the shown chips.
            // For example, bet 5 with RoomType 100 reduces them by 500.
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(gameStart.curJetton);
            m_PlayerInfoScp.ReduceChips(_curBetCount * RoomType);

            //获取符号表数据

            m_MidSpriteScp.SetSprite(TransformServerDataToLocalAboutTotal(gameStart.allSymbol));
            // Must follow the transform, which rotates columns at level 3. The delete positions
            // are shifted the same way so they match the rotated grid.
            CheckForDelData(gameStart.delInfo);
            // A common round starts its win display from 0, while free rounds start from the
            // accumulated _curTotalWin.
            m_MidSpriteScp.StartSpriteDrop(gameStart.delInfo, gameStart.iTotalWinScore, _curGameSymbol, 0, _curBetCount);
        }

        /// <summary>
        /// 开始小游戏
        /// </summary>
        /// <param name="gameStart"></param>
        void ProcessFreeGameStart(BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START gameStart)
        {      
            // For example, a total of 10 with 3 used leaves 7 free rounds.
            _freeGameTimes = gameStart.curTotalFreeTimes - gameStart.curUseFreeTimes;
            _bHaveSmallGame = gameStart.bAddSmallGame;
            _curGameSymbol = gameStart.curStageSymbol;
            _willGameSymbol = gameStart.curStageSymbol;
            _willGameSymbolCount = gameStart.curStageSymbolCnt;
            _willGameSymbolTotal = gameStart.curStageSymbolTotal;
            _willGameLevel = gameStart.curStage;
            _freeGameOverride = gameStart.freeGameOverride;

            // Cancels any running free-game or level-change coroutine before the new free round's
            // state is applied.
            StopTween();
            //开始免费游戏直接判断免费游戏状态并设置FreeGameData
            SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_SmallGame);
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(gameStart.curJetton);
            m_UIScp.SetBetInfo(_curBetCount);
            m_UIScp.SetLevelCount(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetFreeGameCount(gameStart.curUseFreeTimes, gameStart.curTotalFreeTimes);
            m_UIScp.SetFreeGameMulti(gameStart.freeGameOverride);
            // The grid is sized by _curGameLevel, which this method does not change.
            m_MidSpriteScp.SetSprite(TransformServerDataToLocalAboutTotal(gameStart.allSymbol));
            CheckForDelData(gameStart.delInfo);
            // The drop starts from the previous running total, and only afterwards is _curTotalWin
            // replaced with the server's new total. Swapping these two lines would count this
            // round's win twice.
            m_MidSpriteScp.StartSpriteDrop(gameStart.delInfo, gameStart.iTotalWinScore, _curGameSymbol,_curTotalWin,_curBetCount);
            _curTotalWin = gameStart.iTotalWinScore;
        }


        /// <summary>
        /// 离开
        /// </summary>
        /// <param name="leave"></param>
        void ProcessLeave(SuperDragonProto.SC_SUBS_LEAVE leave)
        {
            //如果这个人不是自己,则认为有人退出，设置未初始化
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)!=0)
            {
                // When someone else leaves, the seat is reset to Init and this client becomes the
                // active player again.
                SetPlayerStatusAndSceneStatus(BirdsPartyProto.enPlayerState.enPlayerState_Init, string.Empty);
                m_UIScp.SetTotalWin(0);
                m_UIScp.SetBetInfo(_curBetCount);
                SetPlayerIsMe(true);
                return;
            }
            // Closes the exit box and the network page that SendLeaveGame opened.
            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            _gTuichuBox = null;
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);

            if (leave.result)
            {
                // Only jetton values above -999999999 are written to the account coin total.
                if(leave.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                }
                _sKnickReason = leave.reason;

                // Observers leave at once. A player in the middle of a common-round animation
                // leaves after it finishes. Otherwise bMustOut forces an immediate leave, and
                // without it the leave waits for the next end of drop.
                if(_bIsPlayByMyself == false)
                {
                    LeaveThisGame();
                }
                else if(m_MidSpriteScp.CurSpriteStatus != UIGame21MidSprite.EnSpriteStatus.Default
                && _curGameStatus == BirdsPartyProto.enGameState.enGameState_In_CommonGame)
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
                else if (leave.bMustOut)
                {
                    LeaveThisGame();
                }
                else
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }   
            }
            else
            {
                // A refused leave only shows the reason as a tip.
                GameManager.ShowReasonType(leave.reason, GameManager.enMessageType.enType_Tip, string.Empty);
            }
        }
        /// <summary>
        /// 更改bet，虽然是bet改变，但是UI还是需要通过上面这几个变量来设定UI，因为小游戏状态下同样的bet，level，对应的UI也是不一样的
        /// </summary>
        /// <param name="bet"></param>
        void ProcessChangeBet(SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET bet)
        {
            // Besides the bet label, a bet change plays a sound and closes the bet menu.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BET));
            _curBetCount = bet.bet;
            m_UIScp.SetBetInfo(_curBetCount);
            m_UIScp.HideBetMenu();
        }
        /// <summary>
        /// Process balance
        /// </summary>
        /// <param name="rb"></param>
        void ProcessRefreshBalance(SuperDragonProto.SC_SUBS_REFRESH_BALANCE rb)
        {
            // Records the server's balance and refreshes the shown chips with false as the
            // argument.
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(rb.allPacketJetton);
            m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
        }

        /// <summary>
        /// send skip and the think back
        /// </summary>
        void ProgressWhrilSkip()
        {
            if (_bIsPlayByMyself) { return; }
            HandleSpinSortClick();
        }
        #endregion

        #region sendMessageToServer
        /// <summary>
        /// 发送开始协议
        /// </summary>
        bool SendGameStart()
        {
            //必须是玩家自身操作才能启动游戏
            if (_bIsPlayByMyself == false) { return false; }
            // Returns false for observers. HandleSpinSortClick uses the result to decide whether
            // to play the sound and lock the buttons.
            Dragons5Proto.CS_SUBS_GAME_START gameStart = new Dragons5Proto.CS_SUBS_GAME_START();
            gameStart.LineCount = 0;
            gameStart.iBet = _curBetCount;
            gameStart.bIsAuto = false;
            int iMessageCmd = (int)BirdsPartyProto.command.SUBS_GAME_START;
            string jsonMsg = JsonUtility.ToJson(gameStart);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, (UInt16)iMessageCmd, jsonMsg);
            // Advances LogicSeq locally so the server's reply sequence falls inside the window
            // that ProcessNeedRevertGame accepts.
            AddHeartIfHaveLogicInMessage();
            // Cancels any pending auto timer so a manual start is not followed by a second
            // automatic one.
            _fAutoNextTime = -1;
            return true;
        }
        /// <summary>
        /// 对应发送小游戏协议
        /// </summary>
        void SendFreeGameStart()
        {
            //必须是玩家自身操作才能启动游戏
            if(_bIsPlayByMyself == false) { return; }
            // Sends an empty start body whose fields are left at their defaults.
            Dragons5Proto.CS_SUBS_GAME_START gameStart = new Dragons5Proto.CS_SUBS_GAME_START();
            int iMessageCmd = (int)BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START;
            string jsonMsg = JsonUtility.ToJson(gameStart);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, (UInt16)iMessageCmd, jsonMsg);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// 对应退出房间协议
        /// </summary>
        internal void SendLeaveGame()
        {
            // Only sends the request and shows the network page. The actual exit happens when the
            // SUBS_LEAVE reply reaches ProcessLeave, which closes that page. This message does not
            // advance LogicSeq.
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_BirdParty;
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false); 
            ClientProto.CS_CMD_ROOM_BACKLOBBY roomBacklobby = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            roomBacklobby.cmd = (UInt16)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string jsonMsg = JsonUtility.ToJson(roomBacklobby);
            NetworkManager.Send(jsonMsg, false);
        }
        /// <summary>
        /// 对应改变bet协议
        /// </summary>
        /// <param name="changeIndex"></param>
        internal void SendBetChange(int changeIndex)
        {
            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET bet = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET();
            // The index is not checked here. HandleBetChangeClick range-checks it and
            // HandleBetChangeByIndex wraps it before calling.
            bet.bet = _iBetArray[changeIndex];
            string jsonMsg = JsonUtility.ToJson(bet);
            int iMessageCmd = (int)BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, (UInt16)iMessageCmd, jsonMsg);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// 发包里有LogicSeq的就+1
        /// </summary>
        void AddHeartIfHaveLogicInMessage()
        {
            // Called after every game message sent: start, free start and bet change.
            this.LogicSeq++;
        }

        #endregion

        #region Do things ExplosionDropWin
        /// <summary>
        /// 处理当前掉落状态的变化改变控制权问题
        /// </summary>
        /// <param name="curstatus"></param>
        void DoDropstatusChange(UIGame21MidSprite.EnSpriteStatus curstatus)
        {
            // Maps the grid's animation phase to button states. Drop and explosion both lock
            // scrolling, settlement uses its own lock, and Default or any unknown state frees the
            // buttons.
            switch (curstatus)
            {
                case UIGame21MidSprite.EnSpriteStatus.Default:
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
                    break;
                case UIGame21MidSprite.EnSpriteStatus.Drop:
                case UIGame21MidSprite.EnSpriteStatus.Explosion:
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.StopScroll);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.StopScroll);
                    break;
                case UIGame21MidSprite.EnSpriteStatus.Settlement:
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.StopSettlement);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.StopSettlement);
                    break;
                default:
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
                    break;
            }
        }
        /// <summary>
        /// 爆炸Do things 
        /// </summary>
        /// <param name="winScore"></param>
        /// <param name="symbol"></param>
        /// <param name="symbolCount"></param>
        void DoSpriteExplosion(long winScore, int symbol, int symbolCount)
        {
            // Each explosion adds to the win display first. Progress changes only for symbols
            // above 5, and only when the pending level or count differs from what is shown.
            m_UIScp.SetTotalWinWithAni(winScore);
            //只有普通符号数才能进行升级处理,权标时直接退出
            if (symbol <= 5) { return; }
            //转场景瞬间处理
            if (_curGameLevel == _willGameLevel
                && _curGameSymbolCount == _willGameSymbolCount) { return; }

            //小于3级时播放叶子
            if (_curGameLevel < UIGame21Config._LEVEL_3_)
            {
                // Picks the leaf to play for the next collected symbol. For example, with the
                // level two below _LEVEL_3_, a total of 20 and a count of 5, index = 2*20-5-1 =
                // 34.
                int index = (UIGame21Config._LEVEL_3_ - _curGameLevel) * _curGameSymbolTotal - _curGameSymbolCount - 1;
                // Walks down one leaf per exploded symbol and stops at index 0 even if more
                // symbols exploded.
                for (int i = 0; i < symbolCount && index >= 0; index--, i++)
                {
                    // During a free game, leaves use level _LEVEL_3_+1, the same convention that
                    // UpdateLeaves follows.
                    m_MidSpriteScp.PlayLeaves(index, _curGameStatus ==
                        BirdsPartyProto.enGameState.enGameState_In_SmallGame ?
                        UIGame21Config._LEVEL_3_ + 1 : _curGameLevel);
           
                }
            }
            
            // The count can pass the total here. It is normalised into a level change later, when
            // UpdateLevelData calls CheckLevelInAvailiableRange.
            _curGameSymbolCount += symbolCount;
            m_UIScp.SetLevelCount(_curGameSymbolCount, _curGameSymbolTotal);
        }


        /// <summary>
        /// 对应FreedropOver,掉落结束仅仅执行各类型共有的方法，其他渔处理均进入各自状态处理
        /// 
        /// 一共5种情况走这里
        /// 1.普通升级 或者 普通结束  
        /// 2.小游戏结束 
        /// 3.小游戏加成  
        /// 4.小游戏加成后小游戏结束 
        /// 5.主界面回顶 
        /// 
        /// 顶部赋值与设置
        /// 普通两种情况判断小游戏，升级，还是修正，然后进入升级流牵
        /// 小游戏两种下标修正与小游戏赋值，然后进入修正流程
        /// </summary>
        void DoThingsEndOfDropAndWin()
        {
            // Stops leftover animations and redraws leaves and the final win before choosing the
            // next step.
            StopTween();
            UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetTotalWinWithAni(_curTotalWin);
            // In a common round, a deferred server exit takes precedence over a free-game trigger
            // or level change.
            if (_curGameStatus == BirdsPartyProto.enGameState.enGameState_Init || _curGameStatus == BirdsPartyProto.enGameState.enGameState_In_CommonGame)
            {
                m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                if (_curTotalWin > 0)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BET_ADD));
                }
                //被服务器踢出时滚动结束后退出
                if (_bKnickFromServerForGetoutAfterScroll) { LeaveThisGame(); return; } 
                //进入小游戏
                if (_bHaveSmallGame)
                {
                    // The free-game check comes before the level check. A level change owed at
                    // that point is handled after the free game by IEFreeGameOver.
                    ViewForFreeGameTrigger();
                }
                //升级
                else if (_willGameLevel != _curGameLevel)
                {
                    // The level-change coroutine copies the pending values itself once its
                    // animations finish.
                    ViewForNextLevelChange();
                }
                //否则更新数据并准备下一局
                else
                {
                    // On the same level, the pending counts are applied, the leaves are redrawn
                    // and the next auto round is scheduled.
                    UpdateLevelData();
                    UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    AutoStart(false);
                }
            }
            else if (_curGameStatus == BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                //小游戏结束另外处理
                if (_freeGameTimes == 0 && (_bHaveSmallGame == false))
                {
                    // The free game ends only when no rounds remain and the latest message added
                    // no new small game.
                    ViewForFreeGameOver();
                }
                else
                {

                    // A further free round: progress is applied and AutoStart schedules
                    // SendFreeGameStart through Update.
                    UpdateLevelData();
                    UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    AutoStart(false);
                }
            }
        }

        /// <summary>
        /// 更新符号表数据
        /// </summary>
        void UpdateLevelData()
        {
            // Copies the pending progress into what is shown and then normalises it.
            _curGameLevel = _willGameLevel;
            _curGameSymbol = _willGameSymbol;
            _curGameSymbolCount = _willGameSymbolCount;
            _curGameSymbolTotal = _willGameSymbolTotal;

            // For example, a count of 25 with a total of 20 outside a free game raises the level
            // by one and leaves 5.
            CheckLevelInAvailiableRange(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
        }
        #endregion


        #region Do SpinButtons Event
        /// <summary>
        /// 执行点击事件，当BUTTON内部状态为START且游戏状态不是小游戏时执行
        /// </summary>
        void HandleSpinSortClick()
        {
            // A tap starts a round only when the grid is idle, no free game is running and the
            // primary button is not locked.
            if (m_MidSpriteScp.CurSpriteStatus == UIGame21MidSprite.EnSpriteStatus.Default
                && (_curGameStatus != BirdsPartyProto.enGameState.enGameState_In_SmallGame)
                && m_SpinButtonScp.CurButtonStatus != UIGame21SpinButton.EnButtonStatus.CanNotClick)
            {
                if (SendGameStart())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BUTTON_SPIN));

                    // Locks both buttons until the drop status callback sets them again.
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.CanNotClick);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.CanNotClick);
                }
            }
        }

        /// <summary>
        /// A long press starts a round without checking the grid status. Only SendGameStart's
        /// observer check applies.
        /// </summary>
        void HandleSpinLongClick(UIGame21SpinButton.EnClickStatus clickStatus)
        {
            if (_curGameStatus != BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                if (clickStatus == UIGame21SpinButton.EnClickStatus.LongStatus)
                {
                    SendGameStart();
                }
            }
        }

        void HandleBackEvent()
        {
            ShowTuichuBox();
        }
        #endregion

        #region Do UIChange on Button Event
        //BetMenu
        void HandleBetChangeClick(int betIndex)
        {
            // Index taps from the bet menu are range-checked against _iBetArray before sending.
            if (!CheckForBetChangeLimit()) {return;}
            if (betIndex < 0 || _iBetArray.Length <= betIndex)
            {
                return;
            }
            SendBetChange(betIndex);
        }
        //Bet加减
        void HandleBetChangeByIndex(int changeIndex)
        {
            if (!CheckForBetChangeLimit()) { return; }
            // Finds the current bet in the array and steps from it with wrap-around. For example,
            // with [1,5,10] and bet 5, +1 gives 10 and +2 wraps to 1. If the bet is not found, the
            // index starts at Length, so -1 selects the last value.
            int TargetBet = _curBetCount;
            int betIndex = 0;
            for (betIndex = 0; betIndex < _iBetArray.Length; betIndex++)
            {
                if (TargetBet == _iBetArray[betIndex]) { break; }
            }
            betIndex += changeIndex;
            while(betIndex<0) { betIndex += _iBetArray.Length; }
            while(betIndex>= _iBetArray.Length) { betIndex -= _iBetArray.Length; }
            SendBetChange(betIndex);
        }
        #endregion

        #region View function
        //UIControl
        void ViewHandleMainGameScene(string sceneInfo)
        {
        }

        void ViewHandleFreeGameScene(string sceneInfo)
        {
            // Restores the free game's total win and its used and total round counts from the
            // scene JSON.
            var freeGameScene = JsonUtility.FromJson<BirdsPartyProto.FreeGame_Scene>(sceneInfo);
            m_UIScp.SetTotalWin(freeGameScene.totalWin);
            m_UIScp.SetFreeGameCount(freeGameScene.curFreeTimes, freeGameScene.TotalFreeTimes);
        }

        void ViewForFreeGameTrigger()
        {
            // Only one free-game coroutine runs at a time.
            if (_freeGameCor != null) { StopCoroutine(_freeGameCor); }
            _freeGameCor = StartCoroutine(IEFreeGameTrigger());
        }

        void ViewForFreeGameOver()
        {
            if (_freeGameCor != null) {StopCoroutine(_freeGameCor); }
            _freeGameCor = StartCoroutine(IEFreeGameOver());
        }

        void ViewForNextLevelChange()
        {
            if(_levelChangeCor != null) { StopCoroutine(_levelChangeCor); }
            _levelChangeCor = StartCoroutine(IELevelChangeToNext());
        }
        #endregion

        #region BasicTool function
        /// <summary>
        /// Keeps the flag, the UI mode and the player panel in step.
        /// </summary>
        void SetPlayerIsMe(bool isMe)
        {
            _bIsPlayByMyself = isMe;
            m_UIScp.SetPlayerIsMe(isMe);
            m_PlayerInfoScp.SetCurPlayerIsMe(isMe);
        }
        /// <summary>
        /// 退出游戏后回到home界面 
        /// </summary>
        void LeaveThisGame()
        {
            // Leaves only from the in-game state, and passes the localised reason to the lobby for
            // display.
            if (CStateMachine.GetCurrentState() == "CStateGame")
            {
                CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(_sKnickReason);
            }
        }
        /// <summary>
        /// 弹出退出确认框
        /// </summary>
        internal void ShowTuichuBox()
        {
            // A player cannot exit during a free game and only sees a tip. Otherwise the exit box
            // is toggled.
            if (_bIsPlayByMyself && _curGameStatus == BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }
            if (_gTuichuBox != null)
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                _gTuichuBox = null;
                return;
            }
            _gTuichuBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            var messageBox = _gTuichuBox.GetComponent<UIMessageBoxPage>();
            if (messageBox != null)
            {
                messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE),
                    (x) =>
                    {
                        // OK sends the leave request and leaves the box open until ProcessLeave
                        // closes it. Cancel closes it at once.
                        if (x == enBoxType.OK) { SendLeaveGame(); }
                        else
                        {
                            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                            _gTuichuBox = null;
                        }
                    });
            }
        }
        /// <summary>
        /// 弹出提示框
        /// </summary>
        /// <param name="showStr"></param>
        internal void ShowTips(string showStr)
        {
            // Shows the text as a one-second tip if the tips page and its component exist.
            var gTips = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (gTips != null)
            {
                var comTips = gTips.GetComponent<UITipsPage>();
                if (comTips != null)
                {
                    comTips.OpenTipsPage(showStr,1.0f);
                }
            }
        }
        /// <summary>
        /// 自动下一轮
        /// </summary>
        /// <param name="isNow"></param>
        void AutoStart(bool isNow)
        {
            // Outside a free game, auto continues only in long-press mode and keeps the buttons
            // locked. Otherwise the buttons are freed and nothing is scheduled.
            if (_curGameStatus != BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                if (m_SpinButtonScp.CurClickStatus == UIGame21SpinButton.EnClickStatus.LongStatus)
                {
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.CanNotClick);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.CanNotClick);
                }
                else
                {
                    m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
                    m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.Defalut);
                    return;
                }
            }
            // Update sends the request on the next frame when isNow is true, or after
            // _AUTO_SCROLL_CLIP_TIME_ seconds when it is false.
            if (isNow)
            {
                _fAutoNextTime = Time.time;
            }
            else
            {
                _fAutoNextTime = Time.time + UIGame21Config._AUTO_SCROLL_CLIP_TIME_;
            }

        }
        /// <summary>
        /// 停止动画,进行连贯动画切换
        /// </summary>
        void StopTween()
        {
            // Stops both components' tweens and both sequence coroutines. The handles are set to
            // null so that later checks see nothing running.
            m_MidSpriteScp.StopTween();
            m_UIScp.StopTween();
            if (_freeGameCor != null)
            {
                StopCoroutine(_freeGameCor);
                _freeGameCor = null;
            }
            if (_levelChangeCor != null)
            {
                StopCoroutine(_levelChangeCor);
                _levelChangeCor = null;
            }
        }
        #endregion

        #region Process Special Protocol
        /// <summary>
        /// 统一处理界面与其他需要进入游戏后马上进行的picture
        /// </summary>
        /// <param name="playerStatus"></param>
        /// <param name="sceneInfo"></param>
        void SetPlayerStatusAndSceneStatus(BirdsPartyProto.enPlayerState playerStatus, string sceneInfo)
        {
            // Called with Init when another player leaves, and with the room's state on entry.
            _curPlayerStatus = playerStatus;
            switch (playerStatus)
            {
                case 0:
                case BirdsPartyProto.enPlayerState.enPlayerState_Init:
                    //界面处理  
                    m_PlayerInfoScp.ClearInfo();
                    SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_CommonGame);
                    break;
                case BirdsPartyProto.enPlayerState.enPlayerState_Sit:
                    SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_CommonGame);
                    break;
                case BirdsPartyProto.enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_CommonGame);
                    break;
                case BirdsPartyProto.enPlayerState.enPlayerState_Playing_Small_Game_Show:
                    //是从免费游戏过来的
                    SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_SmallGame);
                    // A free-game show state also restores the free game's win and round counts.
                    ViewHandleFreeGameScene(sceneInfo);
                    break;
                // Offline clears the player panel and leaves the game status unchanged.
                case BirdsPartyProto.enPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearInfo();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 游戏状态与背景音乐
        /// </summary>
        /// <param name="gameStatus"></param>
        void SetGameStatus(BirdsPartyProto.enGameState gameStatus)
        {
            // _curGameLevel must already be correct, because both the UI mode and the background
            // music chosen below depend on it.
            _curGameStatus = gameStatus;
            m_UIScp.SetShowStatus(gameStatus, _curGameLevel);
            if (gameStatus == BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                // Spin buttons are hidden during a free game, where rounds are started only by the
                // auto timer.
                m_SpinButtonScp.gameObject.SetActive(false);
                m_SpinButtonScpV.gameObject.SetActive(false);
                LMMonoSingleton<SoundManager>.GetInstance().PlayBG(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BG_FREE), true);
            }
            else
            {
                // Outside a free game, the spin buttons are shown only when this client is the
                // active player.
                m_SpinButtonScp.gameObject.SetActive(_bIsPlayByMyself);
                m_SpinButtonScpV.gameObject.SetActive(_bIsPlayByMyself);
                LMMonoSingleton<SoundManager>.GetInstance().PlayBG(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName((enSound_BirdsParty)_curGameLevel), true);
            }
        }

        /// <summary>
        /// 重叠之前未进入的协议，部分协议可能会重叠,需跳出控制，并最终调用进入最后一个协议游戏
        /// </summary>
        /// <param name="msg"></param>
        void ReverseThePreviousProtocol(string msg)
        {
            // Replays the last message the room recorded. It does nothing for an empty string or a
            // message that belongs to another game id.
            if (String.IsNullOrEmpty(msg)) { return; }
            ClientProto.SC_CMD_GAME_MESSAGE messageContent = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(msg);
            if (!messageContent.gameid.Equals(GameId)) { return; }

            // Any parse or processing failure is logged together with the sub-command and does not
            // escape.
            try
            {
                Game21_EventArgs_GameMsg gameMessage = new Game21_EventArgs_GameMsg();
                gameMessage.iCmd = messageContent.subcmd;
                bool isProceed = true;
                switch ((BirdsPartyProto.command)messageContent.subcmd)
                {
                    case BirdsPartyProto.command.SUBS_GAME_START:
                        gameMessage.mStart = JsonUtility.FromJson<
                             BirdsPartyProto.SC_SUBS_GAME_START>(messageContent.body.privatedata);
                        // A start that crossed a level is not replayed. For a same-level start,
                        // bet times RoomType is added back and the win times RoomType is removed
                        // before ProcessGameStart subtracts the bet again.
                        if (gameMessage.mStart.lastStage != gameMessage.mStart.curStage)
                            isProceed = false;
                        else
                        {
                            m_PlayerInfoScp.AddChips(_curBetCount * RoomType);
                            m_PlayerInfoScp.ReduceChips(gameMessage.mStart.iTotalWinScore * RoomType);
                            m_PlayerInfoScp.SetPlayerRealChipsFromServer(gameMessage.mStart.curJetton);
                        }
                        break;
                    case BirdsPartyProto.command.SUBS_GAME_SMALLGAME_START:
                        gameMessage.mFreeStart = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START
                            >(messageContent.body.privatedata);
                        // The free total is shown first, even if the message is then skipped.
                        m_UIScp.SetTotalWin(gameMessage.mFreeStart.iTotalWinScore);
                        //特殊不可见处理
                        if ((gameMessage.mFreeStart.curUseFreeTimes - gameMessage.mFreeStart.curTotalFreeTimes) >= 0)
                        {
                            // Used rounds reaching the total means the free game is already over.
                            // The state is normalised and returned to the common game without a
                            // replay.
                            gameMessage.mFreeStart = null;
                            isProceed = false;
                            CheckLevelInAvailiableRange(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                            SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_CommonGame);
                        }
                        else
                        {
                            // The win from this message's drops is subtracted so the replayed
                            // animation can add it back. For example, a total of 300 with drop
                            // wins of 50 and 30 starts the display at 220.
                            m_PlayerInfoScp.ReduceChips(gameMessage.mFreeStart.iTotalWinScore * RoomType);
                            _curTotalWin = gameMessage.mFreeStart.iTotalWinScore;
                            if (gameMessage.mFreeStart.delInfo != null)
                            {
                                for (int i = 0; i < gameMessage.mFreeStart.delInfo.Length; i++)
                                {
                                    _curTotalWin -= gameMessage.mFreeStart.delInfo[i].winScore;
                                }
                            }
                            m_UIScp.SetTotalWin(_curTotalWin);
                        }
                        break;
                    // Leave and bet-change messages are replayed as they are.
                    case BirdsPartyProto.command.SUBS_LEAVE:
                        gameMessage.mLeave = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE
                            >(messageContent.body.privatedata);
                        break;
                    case BirdsPartyProto.command.SUBS_BROAD_CHANGE_BET:
                        gameMessage.mChangeBet = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET
                            >(messageContent.body.privatedata);
                        break;
                    // Every other command is not replayed.
                    default:
                        isProceed = false;
                        break;
                }
                if (isProceed) { ProcessGameMessage(gameMessage); }
            }
            catch (Exception e)
            {
                Debug.LogError("reverce last command error! " + e.Message + " " + messageContent.subcmd);
            }
        }

        /// <summary>
        /// 服务器数据按列与行排序后，转换为按列存放的2维数据
        /// </summary>
        /// <param name="allSymbolInfo"></param>
        /// <returns></returns>
        int[][] TransformServerDataToLocalAboutTotal(BirdsPartyProto.SymbolInfo[] allSymbolInfo)
        {

            // Builds one array per column. The column count comes from the side length for
            // _curGameLevel, and each column's length is the largest posy in it plus 1.
            int iLineNum = UIGame21Config.GetSpriteSideLengthByLevel(_curGameLevel);
            int[][] localData = new int[iLineNum][];
            if (allSymbolInfo != null)
            {
                // Sorting by posx and then posy puts each column's symbols together in row order.
                Array.Sort(allSymbolInfo, delegate (BirdsPartyProto.SymbolInfo a, BirdsPartyProto.SymbolInfo b)
                {
                    if (a.posx < b.posx) { return -1; }
                    if (a.posx > b.posx) { return 1; }
                    if (a.posy < b.posy) { return -1; }
                    if (a.posy > b.posy) { return 1; }
                    return 0;
                });

                BirdsPartyProto.SymbolInfo informtionTemp;
                List<BirdsPartyProto.SymbolInfo> symbolsThatHasSamePosition
                     = new List<BirdsPartyProto.SymbolInfo>() { allSymbolInfo[0] };
                int beginIndex = allSymbolInfo[0].posx;
                for (int i = 1, j = allSymbolInfo.Length - 1; i <= j; i++)
                {
                    informtionTemp = allSymbolInfo[i];
                    // Symbols are gathered while the column stays the same. When it changes, the
                    // gathered group is written out and the new symbol starts the next group.
                    if (informtionTemp.posx == beginIndex && i < j)
                    {
                        symbolsThatHasSamePosition.Add(informtionTemp);
                    }
                    else
                    {
                        // At the last element, that element is added before the group is written,
                        // so the final column is complete.
                        if (i == j) { symbolsThatHasSamePosition.Add(informtionTemp); }
                        // For example, column 0 holding rows 0, 1 and 2 gets int[3] filled with
                        // those symbols.
                        localData[beginIndex] = new int[symbolsThatHasSamePosition[symbolsThatHasSamePosition.Count - 1].posy + 1];
                        symbolsThatHasSamePosition.ForEach(x => localData[x.posx][x.posy] = x.symbol);
                        symbolsThatHasSamePosition.Clear();
                        symbolsThatHasSamePosition.Add(informtionTemp);
                        beginIndex = informtionTemp.posx;
                    }
                }
                symbolsThatHasSamePosition.Clear();
            }
            // At level 3 the columns are rotated left by one. With six columns, c0..c5 become
            // c1..c5 followed by c0.
            if (_curGameLevel == UIGame21Config._LEVEL_3_)
            {
                //特殊处理：首列移到末尾，其余列前移一位
                int[] cloneArray = localData[0].Clone() as int[];
                int index = 0;
                int i = 1;
                while (i < iLineNum)
                {
                    localData[index++] = localData[i++];
                }
                localData[iLineNum - 1] = cloneArray;
            }
            return localData;

        }
        /// <summary>
        /// 3级时删除数据的列坐标减1，小于0时回到5
        /// </summary>
        /// <param name="delData"></param>
        void CheckForDelData(BirdsPartyProto.DelSymbolList[] delData)
        {
            // Mirrors that rotation for delete positions at level 3: each posx drops by one and
            // column 0 becomes 5. The points are changed in place.
            if (_curGameLevel != UIGame21Config._LEVEL_3_ || delData == null) { return; }
            foreach (var del in delData)
            {
                foreach (var symbolPst in del.allPoint)
                {
                    symbolPst.posx -= 1;
                    symbolPst.posx = symbolPst.posx < 0 ? 5 : symbolPst.posx;
                }
            }
        }
        /// <summary>
        /// 检测数据的关卡数、当前符号数是否满足需求
        /// </summary>
        /// <param name="gameLevel"></param>
        /// <param name="symbolCount"></param>
        /// <param name="symbolTotal"></param>
        void CheckLevelInAvailiableRange(ref int gameLevel, ref int symbolCount, int symbolTotal)
        {
            // The level is clamped to between 1 and _LEVEL_3_. For example, 0 becomes 1.
            gameLevel = Mathf.Clamp(gameLevel, 1, UIGame21Config._LEVEL_3_);
            if (_curGameStatus != BirdsPartyProto.enGameState.enGameState_In_SmallGame
                && symbolCount > symbolTotal)
            {
                // For example, a count of 45 with a total of 20 adds 2 to the level.
                gameLevel = gameLevel + symbolCount / symbolTotal;
                gameLevel = gameLevel > UIGame21Config._LEVEL_3_ ? gameLevel % 4 + 1 : gameLevel;
                symbolCount = symbolCount % symbolTotal;
            }       
        }

        /// <summary>
        /// 检测之后设置changebet的条件
        /// </summary>
        /// <returns></returns>
        bool CheckForBetChangeLimit()
        {
            // Bets change only when the grid is idle, no small game is pending, this client is the
            // player and bet values are known.
            if (m_MidSpriteScp.CurSpriteStatus != UIGame21MidSprite.EnSpriteStatus.Default)
            {
                return false;
            }
            if (_bHaveSmallGame)
            {
                return false;
            }
            if (_bIsPlayByMyself == false)
            {
                return false;
            }
            if (_iBetArray == null)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Coroutine
        /// <summary>
        /// 升级时的场景刷新
        /// </summary>
        /// <returns></returns>
        IEnumerator IELevelChangeToNext()
        {
            // Buttons stay locked for the whole sequence, and the AutoStart at the end decides
            // their next state.
            m_SpinButtonScp.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.CanNotClick);
            m_SpinButtonScpV.SetButtonStatus(UIGame21SpinButton.EnButtonStatus.CanNotClick);
            yield return new WaitForSeconds(UIGame21Config._TEXT_JUMP_TIME_WIN_);
            //音效  
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_LEVEL_CHANGE));
            // The per-sprite explosion time times the grid's side length gives the length of the
            // light animation.
            float waiteTime = m_MidSpriteScp.PlayAllSprieExplosion();
            waiteTime = UIGame21Config.GetSpriteSideLengthByLevel(_curGameLevel) * waiteTime;

            // The light animation and then the background fade run in sequence, both still at the
            // old level.
            yield return m_UIScp.PlayLevelChangeLightWhirl(_curGameLevel, waiteTime);
            yield return m_UIScp.PlayBgAlphaChange(_curGameLevel, _willGameLevel);
            
            // The pending progress is applied only after the fade. SetGameStatus then reruns with
            // the same status to refresh the UI mode and the music for the new level.
            UpdateLevelData();
            SetGameStatus(_curGameStatus);
            UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);//刷新叶子
            m_UIScp.SetLevelCount(_curGameSymbolCount, _curGameSymbolTotal);//刷新分数
            // Entering level 1 also plays the leaves falling from the top before play resumes.
            if (_willGameLevel == 1)
            {
                yield return m_MidSpriteScp.IELeavesDropFromTop();
            }
            
            AutoStart(false);
            // The handle is cleared before StopTween so that StopTween does not stop this
            // coroutine while it is finishing.
            _levelChangeCor = null;
            StopTween();
        }

        /// <summary>
        /// 免费游戏触发时
        /// </summary>
        /// <returns></returns>
        IEnumerator IEFreeGameTrigger()
        {
            // Settles the chips, resets the win display and hides the spin buttons before the
            // free-game animation.
            m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
            m_UIScp.SetTotalWinWithAni(0);
            m_SpinButtonScp.gameObject.SetActive(false);
            m_SpinButtonScpV.gameObject.SetActive(false);
            yield return new WaitForSeconds(UIGame21Config._TEXT_JUMP_TIME_WIN_);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_WIN_FREE));
            // The two world positions returned by the grid are the start and end points handed to
            // the trigger animation.
            System.Tuple<Vector3, Vector3> vTuple = m_MidSpriteScp.GetFreeSpriteWorldPst();
            yield return m_UIScp.PlayFreeGameTrigger(_freeGameOverride, vTuple.Item1, vTuple.Item2);
            m_MidSpriteScp.ClearSprite();
            // Fades the background from the current level to _LEVEL_3_+1, the index this class
            // uses for the free game.
            yield return m_UIScp.PlayBgAlphaChange(_curGameLevel, UIGame21Config._LEVEL_3_+1);
            UpdateLevelData();
            SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_SmallGame);
            UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            // The free counter always starts at 0 of 10.
            m_UIScp.SetFreeGameCount(0, 10);
            // The win is reset so that free rounds accumulate from zero. AutoStart in the free
            // game schedules SendFreeGameStart through Update.
            _curTotalWin = 0;
            AutoStart(false);
        }
        /// <summary>
        /// 小游戏结束 
        /// </summary>
        /// <returns></returns>
        IEnumerator IEFreeGameOver()
        {
            // Waits before the coin-rain sound and the free-game total animation.
            yield return new WaitForSeconds(UIGame21Config._TEXT_JUMP_TIME_WIN_);//used for leaves show

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_COIN_RAINING));
            yield return m_UIScp.PlayFreeGameOver(_curTotalWin);
            // The pending progress is normalised before the background returns from _LEVEL_3_+1 to
            // the current level.
            CheckLevelInAvailiableRange(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);

            yield return  m_UIScp.PlayBgAlphaChange(UIGame21Config._LEVEL_3_+1, _curGameLevel);
            SetGameStatus(BirdsPartyProto.enGameState.enGameState_In_CommonGame);
            UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);

            // Chips are settled after the free game, and the win sound plays only for a positive
            // total.
            m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
            //跳完奖、音乐
            if (_curTotalWin > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BirdsParty.BIRDSPARTY_BET_ADD));
            }

            CheckLevelInAvailiableRange(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            // A pending level change is run inline by yielding the coroutine directly instead of
            // through _levelChangeCor.
            if (_curGameLevel != _willGameLevel)
            {
                yield return IELevelChangeToNext();
            }
            else
            {
                UpdateLevelData();
                UpdateLeaves(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                m_UIScp.SetLevelCount(_willGameSymbolCount, _willGameSymbolTotal);
                AutoStart(false);
            }
        }
        #endregion

        #region Leaves Count And level
        /// <summary>
        /// Converts collected symbols into leaves remaining and then into an index across the
        /// levels below _LEVEL_3_. For example, with the level two below _LEVEL_3_, a total of 20
        /// and a count of 5: remaining 15, index 1*20+15 = 35.
        /// </summary>
        void UpdateLeaves(int level, int curCount, int totalCount)
        {
            curCount = totalCount - curCount;
            int totalIndex = (UIGame21Config._LEVEL_3_ - level - 1) * totalCount + curCount;
            // During a free game the leaves are drawn with level _LEVEL_3_+1, while the index
            // still comes from the real level.
            if (_curGameStatus == BirdsPartyProto.enGameState.enGameState_In_SmallGame)
            {
                level = UIGame21Config._LEVEL_3_ + 1;
            }
            m_MidSpriteScp.SetLeaves(totalIndex, level);
        }
        #endregion

    }
}
