/*
 * Runs a three-reel slot table. It loads table state from room-enter data, takes game messages
 * from the global event notifier, and turns each server command into updates of the reels, texts,
 * chips and buttons. Spin, bet, auto-count and hold requests go out as JSON only while the local
 * account is marked as the player. Spin, bet and auto-count sends also raise a logic sequence that
 * incoming start, bet and hold messages are checked against. Buttons, spin buttons and frame
 * animations have a horizontal copy and an optional V copy that get the same calls. Awake sets the
 * instance, MyStart wires events and loads the room, Update drives auto spins, and OnDestroy
 * unhooks.
 */
namespace Game20 {
    using ClientProto;
    using SuperDragonDeluxeProto;
    using System;
    using System.Collections;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Scene references are set in the Inspector. Calls to the V copies follow the horizontal ones
    /// and are mostly guarded by null checks.
    /// </summary>
    internal sealed class UIGame20Root : MonoBehaviour {
        [SerializeField]
        private UIWhirlScp m_WhrilScp;
        [Space(10f), SerializeField]
        private UIGame20PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame20Button m_GameButtonScp;
        [SerializeField]
        private UIGame20ScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField]
        private UIGame20Text m_GameTextScp;
        [SerializeField]
        private UIGame20SpinButton m_SpinButton;
        [Space(5f), SerializeField]
        private UIGame20Button m_GameButtonScpV;
        [SerializeField]
        private UIGame20SpinButton m_SpinButtonV;
        [Space(10f), Header("Main Game"), SerializeField]
        private GameObject m_MainGameRoot;
        [SerializeField]
        private GameObject m_MainGameRootV;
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
        [Space(10f), Header("Animation"), SerializeField]
        private UIGame20FrameAnimation m_FrameAniScp;
        [SerializeField]
        private UIGame20FrameAnimation m_FrameAniScpV;
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so Instance returns null before the first and
        /// after the second.
        /// </summary>
        private static UIGame20Root _instance = null;
        private Coroutine _freeGameTriggerCor = null;
        private Coroutine _freeGameWinCor = null;
        /// <summary>
        /// True when the local account is the active player. UpdateRoom sets it from the first room
        /// member, and ProcessLeave sets it when another player leaves. The send methods test it
        /// before building a request.
        /// </summary>
        private bool _bIsMyPlayNow = false;
        /// <summary>
        /// Server time of the last live start message or room load; replayed starts leave it
        /// unchanged.
        /// </summary>
        private long _lLastServerTimestamp;
        private int _iLineCount = 1;
        /// <summary>
        /// Per-line bet in display units. Server values are divided by 10, so a server bet of 25 is
        /// stored as 2.5 and sent back as 25.
        /// </summary>
        private float _iBetCount = 0f;
        /// <summary>
        /// Remaining auto spins as last given by the server or a scene restore; 0 means auto is off
        /// (see SetForAutoStatus).
        /// </summary>
        private int _iAutoTimes = 0;
        private int _iFreeTimes = 0;
        private long _lFreeGameTotalWin = 0L;
        private int _iFreeGameAllowTimes = 0;
        /// <summary>
        /// Multiplier applied to chip deductions and to the win display. UpdateRoom replaces a
        /// server value of 0 with 1, so after a room load it is not 0.
        /// </summary>
        private float _roomType = 1f;
        private bool _bIsAuto = false;
        private long _lCurTotalWin = 0L;
        /// <summary>
        /// Bet table from the server, in the same ×10 units as the wire bet; SendBetAdd and
        /// SendBetChange take their request values from it.
        /// </summary>
        private int[] _iBetAray;
        [Header("Auto time")]
        private float _fAutoNextTime = 0f;
        /// <summary>
        /// When true, AutoStart schedules nothing unless the spin button is in its long-press
        /// status.
        /// </summary>
        private bool _bIsAutoPasume = false;
        [Header("free game")]
        private bool _bIsFreeGameAdd = false;
        private Coroutine _freeGameShowLianhuaCor = null;
        [Header("Rule")]
        private GameObject m_RuleRoot;
        /// <summary>
        /// Odds list from the table info. ProcessGameStart reads entry winType - 1, and the rule
        /// page receives the whole array.
        /// </summary>
        private SuperDragonDeluxeProto.GameOddsUnit[] _oddsCache;
        /// <summary>
        /// Non-null while the leave confirmation box is shown; ShowTuichuBox uses it to toggle the
        /// box.
        /// </summary>
        private GameObject _gTuichuBox = null;
        private SuperDragonDeluxeProto.enGameState _curGameStatus = SuperDragonDeluxeProto.enGameState.enGameState_Init;
        private SuperDragonDeluxeProto.enPlayerState _curPlayerStatus = SuperDragonDeluxeProto.enPlayerState.enPlayerState_Init;
        /// <summary>
        /// Set by ProcessLeave when the server removes the local player and the exit must wait.
        /// DoThingsEndOfWhirlAndWin then leaves once the reels have settled.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll = false;
        private string _sKnickReason;
        /// <summary>
        /// Real-time deadline for the reply to a sent spin start; -1 when no reply is pending.
        /// While it is set, Update fires no auto spin, and once it has passed Update cancels the
        /// auto timer.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;
        private float tempScrollVal;
        private int tempIndex;
        private int colIndex;
        private int tempWinType = 1;
        private int lineNume = 1;

        internal bool IsMyPlayNow
        {
            get { return this._bIsMyPlayNow; }
        }

        /// <summary>
        /// Sequence of logic-changing requests. Sends raise it by one, and accepted server messages
        /// overwrite it with their logicSeq. UpdateRoom loads it from the table, and
        /// ProcessNeedRevertGame sets it to -1 when it asks for a revert.
        /// </summary>
        internal int LogicSeq { get; private set; }

        internal string GameId { get; private set; }

        internal SuperDragonDeluxeProto.enGameState CurGameStatus
        {
            get { return this._curGameStatus; }
        }

        internal SuperDragonDeluxeProto.enPlayerState CurPlayerStatus
        {
            get { return this._curPlayerStatus; }
        }

        /// <summary>
        /// True from the scroller's Scrolling or Settlement status until Waiting or the
        /// end-of-whirl callback. SendGameStart refuses while it is set, and SendScrollHold needs
        /// it unless mustSend is true.
        /// </summary>
        internal bool IsWhirlingNow { get; set; }

        internal long LastServerTimestamp
        {
            get { return this._lLastServerTimestamp; }
        }

        internal int LineCount
        {
            get { return this._iLineCount; }
        }

        /// <summary>
        /// Exposes the float room multiplier as a double, so products such as _iBetCount *
        /// _iLineCount * RoomType are computed in double.
        /// </summary>
        internal double RoomType
        {
            get { return this._roomType; }
        }

        internal float BetCount
        {
            get { return this._iBetCount; }
        }

        internal static UIGame20Root Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Must run after Awake, once the scene references exist. It starts background music,
        /// initialises the child scripts, wires their events, subscribes to game and room-enter
        /// events, and then loads the room.
        /// </summary>
        internal void MyStart()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_BG_GAME), true);
            this._bKnickFromServerForGetoutAfterScroll = false;
            this.m_GameButtonScp.MyStart();
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.MyStart();
            }
            if (this.m_ScrollWhirlScp != null)
            {
                this.m_ScrollWhirlScp.MyStart();
            }
            if (this.m_SpinButton != null)
            {
                // Each spin button gets a back reference to this root.
                this.m_SpinButton.Init(this);
            }
            if (this.m_SpinButtonV != null)
            {
                this.m_SpinButtonV.Init(this);
            }
            // Scroller events are wired before UpdateRoom runs below. UpdateRoom can replay the
            // last start message, which starts a whirl whose status, sound, animation and win
            // events land in these handlers.
            if (this.m_ScrollWhirlScp != null)
            {
                this.m_ScrollWhirlScp.onScrollStatusChangeEvent += new UIGame20ScrollWhirlScp.OnScrollStatusChange(this.HandleScrollWhrilStatusChange);
                this.m_ScrollWhirlScp.onScrollWinEvent += new UIGame20ScrollWhirlScp.OnScrollWin(this.DoThingsEndOfWhirlAndWin);
                this.m_ScrollWhirlScp.onPlayScrollAniEvent += new UIGame20ScrollWhirlScp.OnPlayScrollAni(this.PlayScrollAni_ANIH);
                this.m_ScrollWhirlScp.onPlaySound += new UIGame20ScrollWhirlScp.OnPlaySound(this.PlayWhirlSound);
                this.m_ScrollWhirlScp.onStopSound += new UIGame20ScrollWhirlScp.OnPlaySound(this.StopWhirlSound);
                this.m_ScrollWhirlScp.onStopFrameAniEvent += new Action(this.StopFrameAni);
                this.m_ScrollWhirlScp.onBigWinAniPlay += new Action(this.OnBigWinAniPlay);
                this.m_ScrollWhirlScp.onBigWinAniStop += new Action(this.OnBigWinAniStop);
            }
            // GameId goes into every SendGameMessageReq and is compared with the game id of a
            // replayed message, so both sides must use the same string.
            this.GameId = "20";
            // Lobby messages already queued are dropped before this root subscribes; from here on,
            // game messages arrive through EVENT_CMD_GAME_MSG.
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, new EventNotify(this.HandleGameMessageEvent));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, new EventNotify(this.HandleRoomRevertEvent));
            // Any rule page left open is popped, then UpdateRoom loads table state and resets the
            // view.
            this.CloseRulePage();
            this.UpdateRoom();
            this.m_GameTextScp.SetSpecialText(string.Empty);
            if (this.m_WhrilScp != null)
            {
                this.m_WhrilScp.onWhirlChange += new UIWhirlScp.OnWhrilChange(this.HandleWirlChangeEvent);
            }
        }

        /// <summary>
        /// Publishing the instance in Awake lets other scripts reach it before MyStart runs.
        /// </summary>
        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Undoes the MyStart subscriptions. Removing with fresh delegates works because C#
        /// delegate equality compares target and method.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_WhrilScp != null)
            {
                this.m_WhrilScp.onWhirlChange -= new UIWhirlScp.OnWhrilChange(this.HandleWirlChangeEvent);
            }
            // GetInstanceWithoutCreate is checked for null, so teardown does nothing to the
            // notifier when none exists.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, new EventNotify(this.HandleGameMessageEvent));
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, new EventNotify(this.HandleRoomRevertEvent));
            }
            this._gTuichuBox = null;
            _instance = null;
            if (this.m_ScrollWhirlScp != null)
            {
                this.m_ScrollWhirlScp.onScrollStatusChangeEvent -= new UIGame20ScrollWhirlScp.OnScrollStatusChange(this.HandleScrollWhrilStatusChange);
                this.m_ScrollWhirlScp.onScrollWinEvent -= new UIGame20ScrollWhirlScp.OnScrollWin(this.DoThingsEndOfWhirlAndWin);
                this.m_ScrollWhirlScp.onPlayScrollAniEvent -= new UIGame20ScrollWhirlScp.OnPlayScrollAni(this.PlayScrollAni_ANIH);
                this.m_ScrollWhirlScp.onPlaySound -= new UIGame20ScrollWhirlScp.OnPlaySound(this.PlayWhirlSound);
                this.m_ScrollWhirlScp.onStopSound -= new UIGame20ScrollWhirlScp.OnPlaySound(this.StopWhirlSound);
                this.m_ScrollWhirlScp.onStopFrameAniEvent -= new Action(this.StopFrameAni);
                this.m_ScrollWhirlScp.onBigWinAniPlay -= new Action(this.OnBigWinAniPlay);
                this.m_ScrollWhirlScp.onBigWinAniStop -= new Action(this.OnBigWinAniStop);
            }
            this._sKnickReason = null;
        }

        /// <summary>
        /// Counts one logic step for each sent spin-start, bet or auto-count request, so a server
        /// reply carrying the same number or up to two above it passes ProcessNeedRevertGame.
        /// </summary>
        private void AddHeartIfHaveLogicInMessage()
        {
            this.LogicSeq++;
        }

        /// <summary>
        /// Schedules the next automatic spin for Update. Scheduling happens when auto is not paused
        /// or while the spin button is long-pressed. isNow uses the current time; otherwise the
        /// delay _AUTO_SCROLL_CLIP_TIME_ is added. In every other case -1 cancels the schedule.
        /// _bIsAuto is not checked here; Update decides whether a due time leads to a spin.
        /// </summary>
        private void AutoStart(bool isNow)
        {
            bool canAutoStart = false;
            if (!this._bIsAutoPasume)
            {
                canAutoStart = true;
            }
            if ((this.m_SpinButton != null) && (this.m_SpinButton.CurClickStatus == UIGame20SpinButton.EnClickStatus.LongStatus))
            {
                canAutoStart = true;
            }
            if (canAutoStart)
            {
                if (isNow)
                {
                    this._fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    this._fAutoNextTime = Time.realtimeSinceStartup + UIGame20Config._AUTO_SCROLL_CLIP_TIME_;
                }
            }
            else
            {
                this._fAutoNextTime = -1f;
            }
        }

        /// <summary>
        /// Returns x = 0, z = ceil(startCoinRooot / canvasScale) and y =
        /// -ceil(startCointYToSceneBot / canvasScale * (1 - canvasScale)). With 100, 400 and scale
        /// 0.5, z = 200 and y = -ceil(800 * 0.5) = -400. At scale 1, y is 0. canvasScale must not
        /// be 0.
        /// </summary>
        private Vector3 CalcAdaptPst(float startCoinRooot, float startCointYToSceneBot, float canvasScale)
        {
            Vector3 adaptPst = Vector3.zero;
            adaptPst.z = Mathf.CeilToInt(startCoinRooot / canvasScale);
            adaptPst.y = -Mathf.CeilToInt((startCointYToSceneBot / canvasScale) * (1f - canvasScale));
            return adaptPst;
        }

        internal void CloseRulePage()
        {
            if (this.m_RuleRoot != null)
            {
                UGUITools.Pop(UGUITools.S_GAME20_RULEPAGE);
                this.m_RuleRoot = null;
            }
        }

        /// <summary>
        /// Reopens an existing page by activating it. Otherwise it pushes the page under the
        /// SuperDragonDeluxe name and hands it _oddsCache, which UpdateRoom fills.
        /// </summary>
        internal void OpenRulePage()
        {
            if (this.m_RuleRoot != null)
            {
                this.m_RuleRoot.SetActive(true);
                return;
            }
            this.m_RuleRoot = UGUITools.Push(UGUITools.S_GAME20_RULEPAGE, GameConfig.enGameName.SuperDragonDeluxe.ToString());
            if (this.m_RuleRoot != null)
            {
                UIGame20RulePage rulePage = this.m_RuleRoot.GetComponent<UIGame20RulePage>();
                if (rulePage != null)
                {
                    rulePage.OpenRulePage(this._oddsCache);
                }
            }
        }

        /// <summary>
        /// In Waiting, a tap asks to start a spin, and the spin buttons are locked only when the
        /// request actually went out. In any other status, the tap asks the server to hold reel
        /// scrollIndex, which SendScrollHold refuses unless a whirl is running.
        /// </summary>
        internal bool HandleScreenClick(int scrollIndex)
        {
            bool isHandled = false;
            if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Waiting)
            {
                if (this.SendGameStart())
                {
                    isHandled = true;
                    if (this.m_SpinButton != null)
                    {
                        this.m_SpinButton.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.CanNotClick);
                    }
                    if (this.m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.CanNotClick);
                    }
                }
                return isHandled;
            }
            isHandled = this.SendScrollHold(scrollIndex, false);
            return isHandled;
        }

        /// <summary>
        /// Only exact Game20_EventArgs_GameMsg arguments are handled. A message whose sequence
        /// triggers a revert is dropped instead of processed.
        /// </summary>
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            if (args.GetType() != typeof(Game20_EventArgs_GameMsg))
            {
                return;
            }
            Game20_EventArgs_GameMsg gameMsg = (Game20_EventArgs_GameMsg) args;
            if (this.CheckNeedRevertGame(gameMsg))
            {
                return;
            }
            this.ProcessGameMessage(gameMsg, false);
        }

        /// <summary>
        /// Only start, bet-change and hold-reel messages carry a sequence that is checked. Every
        /// other command returns false and is processed directly.
        /// </summary>
        private bool CheckNeedRevertGame(Game20_EventArgs_GameMsg gameMsg)
        {
            bool needRevert = false;
            switch (gameMsg.iCmd)
            {
                case (int)SuperDragonDeluxeProto.command.SUBS_GAME_START:
                    needRevert = this.ProcessNeedRevertGame(gameMsg.mStart.logicSeq);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET:
                    needRevert = this.ProcessNeedRevertGame(gameMsg.mChangeBet.logicSeq);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_HOLD_REEL:
                    needRevert = this.ProcessNeedRevertGame(gameMsg.mHoldReel.logicSeq);
                    break;
            }
            return needRevert;
        }

        /// <summary>
        /// On a reconnect whose table still reports the local LogicSeq (and that value is not 0),
        /// the state is already current and the reload is skipped. Any other room enter reloads
        /// through UpdateRoom. After a revert request LogicSeq is -1, so the table sequence differs
        /// unless it is also -1.
        /// </summary>
        private void HandleRoomRevertEvent(int iEventId, object args)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterBody != null)
            {
                if (roomEnterBody.isReconnect)
                {
                    ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
                    SuperDragonDeluxeProto.TableInfo tableInfo = JsonUtility.FromJson<SuperDragonDeluxeProto.TableInfo>(roomInfo.fixRoomPrivate);
                    if ((tableInfo.logicSeq != 0) && (tableInfo.logicSeq == this.LogicSeq))
                    {
                        return;
                    }
                }
                this.UpdateRoom();
            }
        }

        /// <summary>
        /// Maps scroller status to spin-button status on both layouts. Waiting sets Defalut and
        /// clears IsWhirlingNow; Scrolling sets StopScroll and Settlement sets StopSettlement, both
        /// marking a whirl in progress. Other statuses, such as ScrollEnd, leave the buttons and
        /// IsWhirlingNow as they were.
        /// </summary>
        private void HandleScrollWhrilStatusChange(UIGame20ScrollWhirlScp.EnWhirlStatus enWhirlStatus)
        {
            if (enWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Waiting)
            {
                this.IsWhirlingNow = false;
                if (this.m_SpinButton != null)
                {
                    this.m_SpinButton.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.Defalut);
                }
                if (this.m_SpinButtonV != null)
                {
                    this.m_SpinButtonV.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.Defalut);
                }
            }
            else if (enWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                this.IsWhirlingNow = true;
                if (this.m_SpinButton != null)
                {
                    this.m_SpinButton.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.StopScroll);
                }
                if (this.m_SpinButtonV != null)
                {
                    this.m_SpinButtonV.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.StopScroll);
                }
            }
            else if (enWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                this.IsWhirlingNow = true;
                if (this.m_SpinButton != null)
                {
                    this.m_SpinButton.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.StopSettlement);
                }
                if (this.m_SpinButtonV != null)
                {
                    this.m_SpinButtonV.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.StopSettlement);
                }
            }
        }

        /// <summary>
        /// After an orientation switch, only the layout now in use refreshes its music button,
        /// shown as the inverse of the saved background-sound flag.
        /// </summary>
        private void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                if (this.m_GameButtonScp != null)
                {
                    this.m_GameButtonScp.SetMusicButtonShow(!UIGame20Config.GetBGSoundStatus());
                }
            }
            else if ((tp == UIWhirlScp.enForwardType.Vertical) && (this.m_GameButtonScpV != null))
            {
                this.m_GameButtonScpV.SetMusicButtonShow(!UIGame20Config.GetBGSoundStatus());
            }
        }

        /// <summary>
        /// Acts only while the state machine is in CStateGame. It switches to CStateHome and stores
        /// the localised text for _sKnickReason in mBackLobbyInfo.
        /// </summary>
        private void LeaveThisGame()
        {
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(this._sKnickReason);
            }
        }

        /// <summary>
        /// Coroutine: the coin sound starts at once and the PlayJinbiPS effect follows 0.5 s later
        /// on both layouts. StopFullSceneCoinFly stops the sound and both effects.
        /// </summary>
        private IEnumerator PlayFullSceneCoinFly()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_WIN_COIN_FLY));
            yield return new WaitForSeconds(0.5f);
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.PlayJinbiPS();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.PlayJinbiPS();
            }
        }

        private void StopFullSceneCoinFly()
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_WIN_COIN_FLY));
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.StopJinbiPS();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.StopJinbiPS();
            }
        }

        internal void PlayJinbi()
        {
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.PlayJinbiPS();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.PlayJinbiPS();
            }
        }

        internal void StopJinbi()
        {
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.StopJinbiPS();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.StopJinbiPS();
            }
        }

        internal void OnBigWinAniPlay()
        {
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.PlayYanhuaPS();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.PlayYanhuaPS();
            }
        }

        internal void OnBigWinAniStop()
        {
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.StopYanhuaPS();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.StopYanhuaPS();
            }
        }

        /// <summary>
        /// Plays the wild-win sound only when jpType parses as an integer from 0 to 4: "3" plays
        /// it, while "5", "-1" or "x" stay silent.
        /// </summary>
        internal void PlayOtherWinPlaySound(string jpType)
        {
            int jpTypeValue;
            if (int.TryParse(jpType, out jpTypeValue) && ((0 <= jpTypeValue) && (jpTypeValue <= 4)))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_WIN_WILD));
            }
        }

        /// <summary>
        /// Plays the reel animation on the horizontal layout only and reports false when that
        /// layout is missing. MyStart wires this method, not the V variant, to the scroller.
        /// </summary>
        internal bool PlayScrollAni_ANIH(int index, UIGame20FrameAnimation.enFrameAni frameAni)
        {
            bool isPlayed = false;
            if (this.m_FrameAniScp != null)
            {
                isPlayed = this.m_FrameAniScp.PlayScrollAni(index, frameAni);
            }
            return isPlayed;
        }

        internal bool PlayScrollAni_ANIHV(int index, UIGame20FrameAnimation.enFrameAni frameAni)
        {
            bool isPlayed = false;
            if (this.m_FrameAniScpV != null)
            {
                isPlayed = this.m_FrameAniScpV.PlayScrollAni(index, frameAni);
            }
            return isPlayed;
        }

        /// <summary>
        /// needLoop chooses looping playback. StopWhirlSound has the same signature because both
        /// are attached as OnPlaySound handlers, and it ignores needLoop.
        /// </summary>
        internal void PlayWhirlSound(enSound_SDDeluxe soundName, bool needLoop)
        {
            if (needLoop)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
            }
        }

        internal void StopWhirlSound(enSound_SDDeluxe soundName, bool needLoop)
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(soundName));
        }

        internal void StopFrameAni()
        {
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.StopBothAni();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.StopBothAni();
            }
        }

        /// <summary>
        /// Cancels everything left from a previous spin: the three coroutines (handles are nulled
        /// even when already null), the win-text tween, the scroller's animation and scene status,
        /// and both frame animations. ProcessGameStart, UpdateRoom and BackToMainGame call it
        /// before they redraw.
        /// </summary>
        private void StopAniAtRoot()
        {
            if (this._freeGameTriggerCor != null)
            {
                base.StopCoroutine(this._freeGameTriggerCor);
            }
            this._freeGameTriggerCor = null;
            if (this._freeGameShowLianhuaCor != null)
            {
                base.StopCoroutine(this._freeGameShowLianhuaCor);
            }
            this._freeGameShowLianhuaCor = null;
            if (this._freeGameWinCor != null)
            {
                base.StopCoroutine(this._freeGameWinCor);
            }
            this._freeGameWinCor = null;
            if (this.m_GameTextScp != null)
            {
                this.m_GameTextScp.StopTween();
            }
            if (this.m_ScrollWhirlScp != null)
            {
                this.m_ScrollWhirlScp.StopBothAniAndRestSceneStatus();
            }
            if (this.m_FrameAniScp != null)
            {
                this.m_FrameAniScp.StopBothAni();
            }
            if (this.m_FrameAniScpV != null)
            {
                this.m_FrameAniScpV.StopBothAni();
            }
        }

        /// <summary>
        /// Applies a confirmed bet. The server value is divided by 10, and the total shown is bet ×
        /// lines rounded by Convert.ToInt64 (nearest, ties to even). Server 30 gives a bet of 3 and
        /// a total of 3; server 25 gives 2.5 and a total of 2. Both bet menus are closed.
        /// </summary>
        private void ProcessChangeBet(SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET bet)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_BET_CHANGE));
            this._iBetCount = bet.bet / 10f;
            this.m_GameTextScp.SetOneBet(this._iBetCount, this._iLineCount);
            this.m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(this._iBetCount * this._iLineCount));
            this.m_GameButtonScp.HideBetMenu();
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.HideBetMenu();
            }
        }

        /// <summary>
        /// Dispatches one server command; unknown commands are ignored. isRevert is true only for
        /// the replay from ReverseThePreviousProtocol, and only ProcessGameStart reads it.
        /// </summary>
        private void ProcessGameMessage(Game20_EventArgs_GameMsg gameMsg, bool isRevert)
        {
            switch (gameMsg.iCmd)
            {
                case (int)SuperDragonDeluxeProto.command.SUBS_GAME_START:
                    this.ProcessGameStart(gameMsg.mStart, isRevert);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_LEAVE:
                    this.ProcessLeave(gameMsg.mLeave);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET:
                    this.ProcessChangeBet(gameMsg.mChangeBet);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_SET_AUTO_TIMES:
                    this.ProcessSetAutoTimes(gameMsg.mAutoTimes);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_REFRESH_BALANCE:
                    this.ProcessRefreshBalance(gameMsg.mRefreshBalance);
                    break;

                case (int)SuperDragonDeluxeProto.command.SUBS_HOLD_REEL:
                    this.ProgressWhrilSkip(gameMsg.mHoldReel);
                    break;
            }
        }

        /// <summary>
        /// Presents a spin the server has already resolved. Chips are taken from the server, the
        /// pending-start and free-game values are reset, and old animations stop. The bet, total
        /// win and reel symbols are then loaded into the scroller before StartWhirl, whose later
        /// events finish the spin in DoThingsEndOfWhirlAndWin.
        /// </summary>
        private void ProcessGameStart(SuperDragonDeluxeProto.SC_SUBS_GAME_START start, bool isRevert)
        {
            this.m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);
            this._lFreeGameTotalWin = 0L;
            // Clearing the pending-start deadline lets Update schedule auto spins again.
            this._fLocalResendOrRecetStartTime = -1f;
            if (!isRevert)
            {
                // A replayed start carries an old timestamp, so only live starts update it.
                this._lLastServerTimestamp = start.timestamp;
            }
            this.StopAniAtRoot();
            this._iBetCount = start.iBet / 10f;
            this._iLineCount = 1;
            // Integer division by 100: a score of 1550 gives 15.
            this._lCurTotalWin = start.iTotalWinScore / 100L;
            this.m_GameTextScp.SetTotalWInForGame(0L);
            this.SetGameStatus(SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame);
            this.m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(this._iBetCount * this._iLineCount));
            // The shown chips drop by bet × lines × RoomType; a 2.5 bet in a room of type 2
            // removes 5.
            this.m_PlayerInfoScp.ReduceChips(Convert.ToInt64(this._iBetCount * this._iLineCount * this.RoomType));
            // Server columns become a 3×3 grid indexed by row and then column for the scroller.
            int[][] symbols = this.TransformServerLineToLocalLine(start.iLineBolck);
            this.m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(symbols);
            this.m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, this._lCurTotalWin, start.winType);
            this.m_ScrollWhirlScp.StartWhirl(start.timestamp);
            if (this.m_GameButtonScp != null)
            {
                this.m_GameButtonScp.SetHoldButtonClick(null);
            }
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SetHoldButtonClick(null);
            }
            // The auto count in the start message replaces the local one. The buttons show auto as
            // running only if it is also not paused.
            this.SetForAutoStatus(start.autoTimes);
            this.m_GameButtonScp.SetAutoStatus(this._bIsAuto && !this._bIsAutoPasume, start.autoTimes, true);
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SetAutoStatus(this._bIsAuto && !this._bIsAutoPasume, start.autoTimes, true);
            }
            this.m_GameTextScp.SetRoomUniqueIDForGame(start.periode.ToString());
            // Replays set winPayLineInfo to null, so they leave the history text alone. A live
            // start with winType 0 writes an empty text.
            if (start.winPayLineInfo != null)
            {
                StringBuilder builder = new StringBuilder();
                if (start.winType > 0)
                {
                    builder.AppendFormat("Periode : {0} \n", start.periode);
                    builder.Append(this.GetStringByWinPatLineAndWinType(start.winPayLineInfo, start.winType) + "\n");
                    builder.AppendFormat("Bet amount: {0} \n", this._iBetCount);
                    // winType is one-based here: winType 1 reads _oddsCache[0].
                    builder.AppendFormat("Odds : {0} \n", this._oddsCache[start.winType - 1].odds);
                    // The win total is divided by RoomType and 100 in double; 1500 in a type-2
                    // room gives 7.5 before FloatToLong.
                    builder.AppendFormat("Win total {0} \n", UIGame20Config.FloatToLong(start.iTotalWinScore / this.RoomType / 100d));
                    builder.Append("......................................\n");
                }
                this.m_GameTextScp.SetSpecialText(builder.ToString());
            }
        }

        /// <summary>
        /// Joins the name of each payline symbol, each with a trailing space, then adds a newline,
        /// "WinType: " and the win-type name. Blue, Red and Gold symbols give "Blue Red Gold "
        /// before that suffix. A null payline yields only the WinType part.
        /// </summary>
        private string GetStringByWinPatLineAndWinType(int[] winPayLineInfo, int winType)
        {
            StringBuilder builder = new StringBuilder();
            if (winPayLineInfo != null)
            {
                for (int i = 0; i < winPayLineInfo.Length; i++)
                {
                    builder.Append(this.GetDragonByType(winPayLineInfo[i]));
                }
            }
            builder.Append("\nWinType: ");
            builder.Append(this.GetDragonWinByType(winType));
            return builder.ToString();
        }

        /// <summary>
        /// Values outside the listed enum members map to an empty string, so they vanish from the
        /// joined text.
        /// </summary>
        private string GetDragonByType(int dragonType)
        {
            string dragonText = string.Empty;
            switch ((SuperDragonDeluxeProto.enDragon) dragonType)
            {
                case SuperDragonDeluxeProto.enDragon.enDragon_EMPTY:
                    dragonText = "None ";
                    break;

                case SuperDragonDeluxeProto.enDragon.enDragon_BLUE:
                    dragonText = "Blue ";
                    break;

                case SuperDragonDeluxeProto.enDragon.enDragon_BLACK:
                    dragonText = "Black ";
                    break;

                case SuperDragonDeluxeProto.enDragon.enDragon_RED:
                    dragonText = "Red ";
                    break;

                case SuperDragonDeluxeProto.enDragon.enDragon_GOLD:
                    dragonText = "Gold ";
                    break;
            }
            return dragonText;
        }

        /// <summary>
        /// As in GetDragonByType, an unlisted value gives an empty string.
        /// </summary>
        private string GetDragonWinByType(int dragonType)
        {
            string winTypeText = string.Empty;
            switch ((SuperDragonDeluxeProto.enWinSuperDragonDeluxeType) dragonType)
            {
                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_NONE:
                    winTypeText = "None ";
                    break;

                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_BLUE:
                    winTypeText = "Blue ";
                    break;

                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_BLACK:
                    winTypeText = "Black ";
                    break;

                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_RED:
                    winTypeText = "Red ";
                    break;

                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_ANY:
                    winTypeText = "Any ";
                    break;

                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_GOLD:
                    winTypeText = "Gold ";
                    break;

                case SuperDragonDeluxeProto.enWinSuperDragonDeluxeType.enWinSuperDragonDeluxeType_GOLD1_ANY:
                    winTypeText = "Gold+Any ";
                    break;
            }
            return winTypeText;
        }

        /// <summary>
        /// Another player's leave frees the table, so the view resets and the local account becomes
        /// the player. For the local player, open message and network pages are closed. On success
        /// the coin total is updated unless jetton is -999999999 or lower, and the exit happens now
        /// or after the current spin. On failure the reason is shown as a tip.
        /// </summary>
        private void ProcessLeave(SuperDragonDeluxeProto.SC_SUBS_LEAVE leave)
        {
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                this.SetPlayerStatusAndSceneStatus(SuperDragonDeluxeProto.enPlayerState.enPlayerState_Init, string.Empty);
                this.m_GameTextScp.SetTotalWInForGame(0L);
                this.m_GameTextScp.SetTotalBetForGame(0L);
                this.SetCurPlayerInMe(true);
            }
            else
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                this._gTuichuBox = null;
                UGUITools.Pop(UGUITools.S_NETWORKPAGE);
                if (leave.result)
                {
                    if (-999999999L < leave.jetton)
                    {
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                    }
                    this._sKnickReason = leave.reason;
                    // The exit is chosen in this order: an account that is not the player leaves
                    // at once; a running whirl in the common game defers the exit; bMustOut forces
                    // it now; otherwise it waits for the next end of whirl.
                    if (!this.IsMyPlayNow)
                    {
                        this.LeaveThisGame();
                    }
                    else if ((this.m_ScrollWhirlScp.CurWhirlStatus != UIGame20ScrollWhirlScp.EnWhirlStatus.Waiting) && (this.CurGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame))
                    {
                        this._bKnickFromServerForGetoutAfterScroll = true;
                    }
                    else if (leave.bMustOut)
                    {
                        this.LeaveThisGame();
                    }
                    else
                    {
                        this._bKnickFromServerForGetoutAfterScroll = true;
                    }
                }
                else
                {
                    GameManager.ShowReasonType(leave.reason, GameManager.enMessageType.enType_Tip, string.Empty);
                }
            }
        }

        /// <summary>
        /// Accepts a server sequence equal to LogicSeq or up to two above it, and adopts it. With
        /// LogicSeq 5, values 5, 6 and 7 pass and set LogicSeq to that value, while 4 or 8 fail. On
        /// failure LogicSeq becomes -1, the next heartbeat is pushed 2 s out, a revert request is
        /// sent, and the caller drops the message.
        /// </summary>
        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + this.LogicSeq);
            if (((this.LogicSeq != iLogicSeq) && (this.LogicSeq != (iLogicSeq - 1))) && (this.LogicSeq != (iLogicSeq - 2)))
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + this.LogicSeq);
                this.LogicSeq = -1;
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                NetworkManager.SendRevertGame();
                return true;
            }
            this.LogicSeq = iLogicSeq;
            return false;
        }

        /// <summary>
        /// Stores the server's full balance and refreshes the shown chips from it.
        /// </summary>
        private void ProcessRefreshBalance(SuperDragonProto.SC_SUBS_REFRESH_BALANCE rb)
        {
            this.m_PlayerInfoScp.SetPlayerRealChipsFromServer(rb.allPacketJetton);
            this.m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
        }

        /// <summary>
        /// Server confirmation of an auto count. It sets the auto state, resets both auto menus and
        /// schedules the next spin right away. With 0 the schedule is still set, but Update acts on
        /// it only while the spin button is long-pressed.
        /// </summary>
        private void ProcessSetAutoTimes(SuperDragonProto.SC_SUBS_SET_AUTO_TIMES auto)
        {
            this.SetForAutoStatus(auto.autoTimes);
            this.m_GameButtonScp.SetAutoStatus(this._bIsAuto, auto.autoTimes, false);
            this.m_GameButtonScp.SerAutoMenuStatus(true);
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SetAutoStatus(this._bIsAuto, auto.autoTimes, false);
                this.m_GameButtonScpV.SerAutoMenuStatus(true);
            }
            this.RestartAuto(true);
        }

        /// <summary>
        /// Server reply to a hold request. While a whirl runs, the scroller jumps the held reels to
        /// their end and the hold buttons show haveHoldReel; after the whirl, the reply is ignored.
        /// </summary>
        private void ProgressWhrilSkip(SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL hr)
        {
            if (this.IsWhirlingNow)
            {
                if (this.m_ScrollWhirlScp != null)
                {
                    this.m_ScrollWhirlScp.SkipScrollingToEnd(hr.haveHoldReel);
                }
                if (this.m_GameButtonScp != null)
                {
                    this.m_GameButtonScp.SetHoldButtonClick(hr.haveHoldReel);
                }
                if (this.m_GameButtonScpV != null)
                {
                    this.m_GameButtonScpV.SetHoldButtonClick(hr.haveHoldReel);
                }
            }
        }

        /// <summary>
        /// Sends only while the local account plays, and counts one logic step.
        /// </summary>
        internal void SendAutoTimes(int times)
        {
            if (this._bIsMyPlayNow)
            {
                SuperDragonProto.CS_SUBS_SET_AUTO_TIMES cs_subs_set_auto_times = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES {
                    autoTimes = times
                };
                string message = JsonUtility.ToJson(cs_subs_set_auto_times);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, (int)SuperDragonDeluxeProto.command.SUBS_SET_AUTO_TIMES, message);
                this.AddHeartIfHaveLogicInMessage();
            }
        }

        /// <summary>
        /// Steps the bet through _iBetAray by addCount and asks the server for it. The local bet
        /// changes only when the SUBS_BROAD_CHANGE_BET reply reaches ProcessChangeBet. Returns true
        /// when the request went out, and false when CheckForChangeBet refuses.
        /// </summary>
        internal bool SendBetAdd(int addCount)
        {
            if (this._bIsMyPlayNow && this.CheckForChangeBet())
            {
                int betIndex = 0;
                // Finds the current bet in the table by its ×10 value and steps by addCount. If
                // the bet is not found, betIndex stays 0.
                for (int i = 0; i < this._iBetAray.Length; i++)
                {
                    if (Convert.ToInt64(this._iBetCount * 10f) == this._iBetAray[i])
                    {
                        betIndex = i + addCount;
                        break;
                    }
                }
                // Stepping wraps around. With table 10, 20, 50 and bet 5.0, +1 gives index 3,
                // which wraps to 0; with bet 1.0, -1 gives -1, which wraps to the last entry. A
                // larger step past either end also lands on 0 or the last entry.
                if (betIndex < 0)
                {
                    betIndex = this._iBetAray.Length - 1;
                }
                if (betIndex >= this._iBetAray.Length)
                {
                    betIndex = 0;
                }
                SuperDragonDeluxeProto.CS_SUBS_BROAD_CHANGE_BET cs_subs_broad_change_bet = new SuperDragonDeluxeProto.CS_SUBS_BROAD_CHANGE_BET {
                    bet = this._iBetAray[betIndex]
                };
                string message = JsonUtility.ToJson(cs_subs_broad_change_bet);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET, message);
                this.AddHeartIfHaveLogicInMessage();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requests the bet at position index of _iBetAray directly, when the local account plays
        /// and the table is loaded.
        /// </summary>
        internal void SendBetChange(int index)
        {
            if (this._bIsMyPlayNow && (this._iBetAray != null))
            {
                SuperDragonDeluxeProto.CS_SUBS_BROAD_CHANGE_BET cs_subs_broad_change_bet = new SuperDragonDeluxeProto.CS_SUBS_BROAD_CHANGE_BET {
                    bet = this._iBetAray[index]
                };
                string message = JsonUtility.ToJson(cs_subs_broad_change_bet);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, (int)SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET, message);
                this.AddHeartIfHaveLogicInMessage();
            }
        }

        internal void SendFreeGameStart()
        {
            if (this._bIsMyPlayNow)
            {
                Debug.Log("send free game + " + this.IsWhirlingNow + " " + this._iFreeTimes);
            }
        }

        /// <summary>
        /// Gate for every spin start. It refuses when another account plays or a whirl runs. When
        /// chips cannot cover bet × lines × RoomType, it ends auto (telling the server 0) during
        /// auto play, or shows a shortage tip otherwise. On success it sends the bet ×10 with the
        /// auto flag, counts a logic step, grays the spin button for manual spins and arms the
        /// reply deadline.
        /// </summary>
        internal bool SendGameStart()
        {
            if (!this._bIsMyPlayNow)
            {
                return false;
            }
            Debug.Log("send game start + " + this.IsWhirlingNow);
            if (this.IsWhirlingNow)
            {
                return false;
            }
            if (!this.m_PlayerInfoScp.CheckReduiceChips(Convert.ToInt64(this._iBetCount * this._iLineCount * this.RoomType)))
            {
                if (this._bIsAuto)
                {
                    this.StopAutoTime();
                    return false;
                }
                this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                return false;
            }
            // Convert.ToInt32 turns a bet of 2.5 back into 25 for the wire.
            SuperDragonDeluxeProto.CS_SUBS_GAME_START cs_subs_game_start = new SuperDragonDeluxeProto.CS_SUBS_GAME_START {
                iBet = Convert.ToInt32(this._iBetCount * 10f),
                bIsAuto = this._bIsAuto
            };
            string message = JsonUtility.ToJson(cs_subs_game_start);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, (int)SuperDragonDeluxeProto.command.SUBS_GAME_START, message);
            this.AddHeartIfHaveLogicInMessage();
            if (!this._bIsAuto)
            {
                this.m_GameButtonScp.SetSpinButtonGray();
                if (this.m_GameButtonScpV != null)
                {
                    this.m_GameButtonScpV.SetSpinButtonGray();
                }
            }
            // While this deadline is set, Update starts no auto spin, and once it passes the auto
            // timer is cancelled; ProcessGameStart clears it.
            this._fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame20Config._TIME_NETWORK_BUFFER_;
            return true;
        }

        /// <summary>
        /// Asks the server to hold one reel. mustSend skips the whirl check but never the player
        /// check. Hold requests count no logic step, though their replies are sequence-checked.
        /// </summary>
        internal bool SendScrollHold(int scrollIndex, bool mustSend = false)
        {
            if ((!this.IsWhirlingNow && !mustSend) || !this.IsMyPlayNow)
            {
                return false;
            }
            SuperDragonDeluxeProto.CS_SUBS_HOLD_REEL cs_subs_hold_reel = new SuperDragonDeluxeProto.CS_SUBS_HOLD_REEL {
                reel = scrollIndex
            };
            string message = JsonUtility.ToJson(cs_subs_hold_reel);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, (int)SuperDragonDeluxeProto.command.SUBS_HOLD_REEL, message);
            return true;
        }

        /// <summary>
        /// Passes false to SerAutoMenuStatus on both layouts, the opposite of what StopAutoTime and
        /// the restart paths pass.
        /// </summary>
        internal void AutoTimeButtonClick()
        {
            this.m_GameButtonScp.SerAutoMenuStatus(false);
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SerAutoMenuStatus(false);
            }
        }

        /// <summary>
        /// Restores the auto menu and state display, and resumes auto after the usual delay if
        /// spins remain. It also schedules a spin while the spin button is long-pressed.
        /// </summary>
        internal void RestartAutoTimeWithSetButton()
        {
            this.m_GameButtonScp.SerAutoMenuStatus(true);
            this.m_GameButtonScp.SetAutoStatus(this._bIsAuto, this._iAutoTimes, false);
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SerAutoMenuStatus(true);
                this.m_GameButtonScpV.SetAutoStatus(this._bIsAuto, this._iAutoTimes, false);
            }
            if (this._iAutoTimes > 0)
            {
                this.RestartAuto(false);
            }
            if ((this.m_SpinButton != null) && (this.m_SpinButton.CurClickStatus == UIGame20SpinButton.EnClickStatus.LongStatus))
            {
                this.AutoStart(false);
            }
        }

        /// <summary>
        /// Turns auto off locally first, then tells the server 0; SendAutoTimes sends only while
        /// the local account plays.
        /// </summary>
        internal void StopAutoTime()
        {
            this.SetForAutoStatus(0);
            this.m_GameButtonScp.SerAutoMenuStatus(true);
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SerAutoMenuStatus(true);
            }
            this.SendAutoTimes(0);
        }

        internal void BackToMainGame()
        {
            this.StopAniAtRoot();
            this.SetGameStatus(SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame);
        }

        /// <summary>
        /// Runs each frame. It fires a due auto or long-press spin, cancels the auto timer when a
        /// start reply is overdue, and toggles the leave box on Escape.
        /// </summary>
        private void Update()
        {
            // A spin fires only when the timer is set and due, no whirl runs and no start reply is
            // pending.
            if ((this._fAutoNextTime != -1f) && (this._fAutoNextTime < Time.realtimeSinceStartup) && !this.IsWhirlingNow && (this._fLocalResendOrRecetStartTime == -1f))
            {
                if ((this._curGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame) || (this._curGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_Init))
                {
                    if (this._bIsAuto)
                    {
                        // The timer is cleared before sending, so each schedule yields one
                        // request; DoThingsEndOfWhirlAndWin schedules the next one through
                        // AutoStart.
                        this._fAutoNextTime = -1f;
                        this.SetForAutoStatus(this._iAutoTimes);
                        this.SendGameStart();
                    }
                    else if ((this.m_SpinButton != null) && (this.m_SpinButton.CurClickStatus == UIGame20SpinButton.EnClickStatus.LongStatus))
                    {
                        this._fAutoNextTime = -1f;
                        this.SendGameStart();
                    }
                }
            }
            // An overdue start reply cancels the auto timer. The deadline itself stays set, so
            // Update starts nothing until ProcessGameStart or UpdateRoom clears it.
            if ((this._fLocalResendOrRecetStartTime != -1f) && (this._fLocalResendOrRecetStartTime < Time.realtimeSinceStartup))
            {
                if ((this._curGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame) || (this._curGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_Init))
                {
                    this._fAutoNextTime = -1f;
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                this.ShowTuichuBox();
            }
        }

        /// <summary>
        /// Rebuilds local state from the room-enter data: sequence, room type, bet table, player,
        /// texts, odds, menus and auto state. It then applies the player and scene state, replays
        /// the last game message and shows the room tip. It does nothing when there is no
        /// room-enter body.
        /// </summary>
        private void UpdateRoom()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterBody != null)
            {
                this.StopAniAtRoot();
                ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
                if (roomInfo == null)
                {
                    Debug.LogError("RoomInfo is null !!");
                }
                string fixRoomPrivate = roomInfo.fixRoomPrivate;
                if (fixRoomPrivate == null)
                {
                    Debug.LogError("fixRoomPrivate is null!!");
                }
                SuperDragonDeluxeProto.TableInfo data = JsonUtility.FromJson<SuperDragonDeluxeProto.TableInfo>(fixRoomPrivate);
                // The local account is taken as the player unless the first member has another id;
                // an empty member list keeps it true.
                this._bIsMyPlayNow = true;
                this.LogicSeq = data.logicSeq;
                // A room type of 0 is read as 1, so later bet × RoomType products do not become 0.
                this._roomType = (data.roomType == 0f) ? 1f : data.roomType;
                this._iLineCount = 1;
                // Uses the same ÷10 scale as ProcessChangeBet: betCnt 50 gives 5.
                this._iBetCount = data.betCnt / 10f;
                this.IsWhirlingNow = false;
                this._bIsAutoPasume = false;
                this._lFreeGameTotalWin = 0L;
                this._fLocalResendOrRecetStartTime = -1f;
                this._iBetAray = data.betArry;
                this._lLastServerTimestamp = data.curTimestamp;
                if (roomEnterBody.memberlist.Length > 0)
                {
                    this.m_PlayerInfoScp.SetPlayerInfo(roomEnterBody.memberlist[0].icon, roomEnterBody.memberlist[0].jetton, roomEnterBody.memberlist[0].name);
                    if (roomEnterBody.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                    {
                        this._bIsMyPlayNow = false;
                    }
                }
                this.SetCurPlayerInMe(this._bIsMyPlayNow);
                this.m_GameTextScp.SetRoomUniqueIDForGame(data.gameUniqueId.ToString());
                this.m_GameTextScp.SetRoomIDForGame(roomInfo.roomId);
                long totalBet = Convert.ToInt64(this._iBetCount * this._iLineCount);
                this.m_GameTextScp.SetTotalBetForGame(totalBet);
                this.m_GameTextScp.SetTotalWInForGame(0L);
                this._oddsCache = data.gameOddsList;
                this.m_GameTextScp.SetOddsShow(data.gameOddsList);
                this.m_GameButtonScp.SerAutoMenuStatus(true);
                this.m_GameButtonScp.SetAutoStatus(false, 0, false);
                this.m_GameButtonScp.HideBetMenu();
                this.m_GameButtonScp.SetBetMenuShow(data.betArry);
                this.m_GameButtonScp.SetHoldButtonClick(data.haveHoldReelList);
                if (this.m_GameButtonScpV != null)
                {
                    this.m_GameButtonScpV.SerAutoMenuStatus(true);
                    this.m_GameButtonScpV.SetAutoStatus(false, 0, false);
                    this.m_GameButtonScpV.HideBetMenu();
                    this.m_GameButtonScpV.SetBetMenuShow(data.betArry);
                    this.m_GameButtonScpV.SetHoldButtonClick(data.haveHoldReelList);
                }
                this.SetForAutoStatus(0);
                this.m_GameTextScp.SetLineCount(1);
                this.m_GameTextScp.SetOneBet(this._iBetCount, this._iLineCount);
                // Scene state is applied before the last message is replayed, so a replayed
                // start's auto count overrides the one restored from the scene.
                this.SetPlayerStatusAndSceneStatus((SuperDragonDeluxeProto.enPlayerState) data.playerState, data.sceneInfo);
                this.ReverseThePreviousProtocol(data.lastSubMessage);
                GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipsObj != null)
                {
                    UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        string showStr = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS), 1, this.RoomType);
                        tipsPage.OpenTipsPage(showStr, 2f);
                    }
                }
            }
        }

        /// <summary>
        /// Hides both main roots and their parents and records the status. For Init or CommonGame
        /// it shows them again and re-enables the bet menu button and spin-button clicks; any other
        /// status leaves the main game hidden.
        /// </summary>
        private void SetGameStatus(SuperDragonDeluxeProto.enGameState gameStatus)
        {
            if (this.m_MainGameRoot != null)
            {
                this.m_MainGameRoot.SetActive(false);
                this.m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            }
            if (this.m_MainGameRootV != null)
            {
                this.m_MainGameRootV.SetActive(false);
                this.m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }
            this._curGameStatus = gameStatus;
            switch (gameStatus)
            {
                case SuperDragonDeluxeProto.enGameState.enGameState_Init:
                case SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame:
                    this.m_MainGameRoot.SetActive(true);
                    this.m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (this.m_MainGameRootV != null)
                    {
                        this.m_MainGameRootV.SetActive(true);
                        this.m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    this.m_GameButtonScp.SetBetMenuButtonShow(true);
                    if (this.m_GameButtonScpV != null)
                    {
                        this.m_GameButtonScpV.SetBetMenuButtonShow(true);
                    }
                    this.m_SpinButton.ResetButtonStatusForCLick();
                    if (this.m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.ResetButtonStatusForCLick();
                    }
                    break;
            }
        }

        /// <summary>
        /// Records the player state and sets the view for it. State 0 and Init clear the player
        /// panel; Sit refreshes it; Playing_CommonGame_Show also restores auto from sceneInfo;
        /// OffLine clears the panel without touching the game status. Nothing happens when the
        /// player panel is missing.
        /// </summary>
        private void SetPlayerStatusAndSceneStatus(SuperDragonDeluxeProto.enPlayerState playerStatus, string sceneInfo)
        {
            if (this.m_PlayerInfoScp == null)
            {
                return;
            }
            this._curPlayerStatus = playerStatus;
            switch (playerStatus)
            {
                case (SuperDragonDeluxeProto.enPlayerState) 0:
                case SuperDragonDeluxeProto.enPlayerState.enPlayerState_Init:
                    this.m_PlayerInfoScp.ClearInfo();
                    this.SetGameStatus(SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame);
                    break;

                case SuperDragonDeluxeProto.enPlayerState.enPlayerState_Sit:
                    this.m_PlayerInfoScp.RefreshInfo(false);
                    this.SetGameStatus(SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame);
                    break;

                case SuperDragonDeluxeProto.enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    this.m_PlayerInfoScp.RefreshInfo(false);
                    this.SetGameStatus(SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame);
                    this.ViewHandleMainGameScene(sceneInfo);
                    break;

                case SuperDragonDeluxeProto.enPlayerState.enPlayerState_OffLine:
                    this.m_PlayerInfoScp.ClearInfo();
                    break;
            }
        }

        /// <summary>
        /// Transposes server columns into rows: symbols[row][column] takes
        /// lineBolck[column].Symbol[row] in a 3×3 grid, so input may have at most three columns of
        /// at most three symbols. A 0 in column 0 or 2 becomes a random 1, 2 or 3 (Random.Range
        /// excludes 4), while column 1 keeps its zeros. Column 0 = [0, 2, 0] fills rows 0 and 2
        /// randomly and row 1 with 2. Null input returns null.
        /// </summary>
        private int[][] TransformServerLineToLocalLine(SuperDragonDeluxeProto.SymbolList[] lineBolck)
        {
            if (lineBolck == null)
            {
                return null;
            }
            int[][] symbols = new int[][] { new int[3], new int[3], new int[3] };
            for (int column = 0; column < lineBolck.Length; column++)
            {
                for (int row = 0; row < lineBolck[column].Symbol.Length; row++)
                {
                    if ((column != 1) && (lineBolck[column].Symbol[row] == 0))
                    {
                        symbols[row][column] = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        symbols[row][column] = lineBolck[column].Symbol[row];
                    }
                }
            }
            return symbols;
        }

        /// <summary>
        /// Any count of 0 or below turns auto off and stores 0; a positive count turns it on.
        /// </summary>
        private void SetForAutoStatus(int autoTime)
        {
            if (autoTime <= 0)
            {
                this._bIsAuto = false;
                this._iAutoTimes = 0;
            }
            else
            {
                this._bIsAuto = true;
                this._iAutoTimes = autoTime;
                Debug.Log(GameConfig.GetColorContent(4, "change auto bool to true" + this._iAutoTimes.ToString()));
            }
        }

        /// <summary>
        /// Clears the pause, then schedules through AutoStart.
        /// </summary>
        private void RestartAuto(bool isNow)
        {
            this._bIsAutoPasume = false;
            this.AutoStart(isNow);
        }

        /// <summary>
        /// Locks both spin buttons and waits 1.5 s. ViewFreeGameTriggerNow keeps its handle so
        /// StopAniAtRoot can cancel it.
        /// </summary>
        private IEnumerator IEFreeGameTrigger(bool isChangeStatus)
        {
            this.m_SpinButton.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.CanNotClick);
            this.m_SpinButtonV.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.CanNotClick);
            yield return new WaitForSeconds(1.5f);
        }

        private IEnumerator IEFreeGameWin()
        {
            yield return new WaitForSeconds(UIGame20Config._FREE_GAME_ANI_SHOW_CATCH_TIME_);
        }

        /// <summary>
        /// Stops any running trigger coroutine before starting a new one, so at most one runs.
        /// </summary>
        private void ViewFreeGameTriggerNow(bool isChangeStatus)
        {
            if (this._freeGameTriggerCor != null)
            {
                base.StopCoroutine(this._freeGameTriggerCor);
            }
            this._freeGameTriggerCor = base.StartCoroutine(this.IEFreeGameTrigger(isChangeStatus));
        }

        /// <summary>
        /// Reads the remaining auto count from the scene JSON, clears any pause and schedules the
        /// next spin after the usual delay, then shows the auto state on both layouts.
        /// </summary>
        private void ViewHandleMainGameScene(string sceneInfo)
        {
            SuperDragonDeluxeProto.CommonGame_Show_Scene scene = JsonUtility.FromJson<SuperDragonDeluxeProto.CommonGame_Show_Scene>(sceneInfo);
            this.SetForAutoStatus(scene.remaindAutoTimes);
            this.RestartAuto(false);
            this.m_GameButtonScp.SetAutoStatus(this._bIsAuto, scene.remaindAutoTimes, false);
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SetAutoStatus(this._bIsAuto, scene.remaindAutoTimes, false);
            }
        }

        /// <summary>
        /// While auto runs unpaused with spins left, a press pauses it and shows auto as off while
        /// keeping the count. Otherwise the press only sets the auto menus to false.
        /// </summary>
        internal void PasumeAutoTimeForButton()
        {
            if (!this._bIsAutoPasume && (this._iAutoTimes != 0))
            {
                this.PasumeAuto();
                this.m_GameButtonScp.SetAutoStatus(false, this._iAutoTimes, false);
                if (this.m_GameButtonScpV != null)
                {
                    this.m_GameButtonScpV.SetAutoStatus(false, this._iAutoTimes, false);
                }
            }
            else
            {
                this.m_GameButtonScp.SerAutoMenuStatus(false);
                if (this.m_GameButtonScpV != null)
                {
                    this.m_GameButtonScpV.SerAutoMenuStatus(false);
                }
            }
        }

        /// <summary>
        /// Pausing cancels the pending timer. Until RestartAuto clears the pause, AutoStart
        /// schedules only during a long press.
        /// </summary>
        private void PasumeAuto()
        {
            this._bIsAutoPasume = true;
            this._fAutoNextTime = -1f;
        }

        /// <summary>
        /// Replays the last sub-message stored with the table. Only messages for this GameId are
        /// used, and only start, leave, bet-change and auto-count commands are replayed; parsing
        /// errors are logged and skipped. Replays go straight to ProcessGameMessage, past the
        /// sequence check.
        /// </summary>
        private void ReverseThePreviousProtocol(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                ClientProto.SC_CMD_GAME_MESSAGE sc_cmd_game_message = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(msg);
                if (sc_cmd_game_message.gameid.CompareTo(this.GameId) == 0)
                {
                    try
                    {
                        bool isReplayed = true;
                        Game20_EventArgs_GameMsg gameMsg = new Game20_EventArgs_GameMsg {
                            iCmd = sc_cmd_game_message.subcmd
                        };
                        switch ((SuperDragonDeluxeProto.command) sc_cmd_game_message.subcmd)
                        {
                            case SuperDragonDeluxeProto.command.SUBS_GAME_START:
                                gameMsg.mStart = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_GAME_START>(sc_cmd_game_message.body.privatedata);
                                // Nulling the payline keeps the replay from adding a history entry
                                // in ProcessGameStart.
                                gameMsg.mStart.winPayLineInfo = null;
                                // The shown chips get the bet back and lose the score before the
                                // server's balance is stored; ProcessGameStart then takes the bet
                                // off again.
                                this.m_PlayerInfoScp.AddChips(Convert.ToInt64(this._iBetCount * this._iLineCount * this.RoomType));
                                this.m_PlayerInfoScp.ReduceChips(gameMsg.mStart.iTotalWinScore);
                                this.m_PlayerInfoScp.SetPlayerRealChipsFromServer(gameMsg.mStart.curJetton);
                                break;

                            case SuperDragonDeluxeProto.command.SUBS_LEAVE:
                                gameMsg.mLeave = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_LEAVE>(sc_cmd_game_message.body.privatedata);
                                break;

                            case SuperDragonDeluxeProto.command.SUBS_BROAD_CHANGE_BET:
                                gameMsg.mChangeBet = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET>(sc_cmd_game_message.body.privatedata);
                                break;

                            case SuperDragonDeluxeProto.command.SUBS_SET_AUTO_TIMES:
                                gameMsg.mAutoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(sc_cmd_game_message.body.privatedata);
                                break;

                            default:
                                isReplayed = false;
                                break;
                        }
                        if (isReplayed)
                        {
                            this.ProcessGameMessage(gameMsg, true);
                        }
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError("reverce last command error! " + exception.Message + " " + sc_cmd_game_message.subcmd);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the leave confirmation, so a second call closes it. OK sends the leave request
        /// and leaves the box open until ProcessLeave pops it on the local leave reply; Cancel
        /// closes it.
        /// </summary>
        internal void ShowTuichuBox()
        {
            if (this._gTuichuBox != null)
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                this._gTuichuBox = null;
            }
            else
            {
                this._gTuichuBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                UIMessageBoxPage messageBox = this._gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), delegate (enBoxType x) {
                        if (x == enBoxType.OK)
                        {
                            this.SendLeaveGame();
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
            GameObject tipsObj = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (tipsObj != null)
            {
                UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(showStr, 1f);
                }
            }
        }

        /// <summary>
        /// Shows the network page, which ProcessLeave closes, and sends the back-lobby command
        /// directly through NetworkManager rather than as a game message.
        /// </summary>
        internal void SendLeaveGame()
        {
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_SDDeluxe;
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            string message = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY });
            NetworkManager.Send(message, false);
        }

        /// <summary>
        /// Asks only while the reels are waiting; ProcessRefreshBalance applies the reply.
        /// </summary>
        internal void SendRefreshBalanceReq()
        {
            if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Waiting)
            {
                SuperDragonProto.SC_SUBS_REFRESH_BALANCE sc_subs_refresh_balance = new SuperDragonProto.SC_SUBS_REFRESH_BALANCE();
                string message = JsonUtility.ToJson(sc_subs_refresh_balance);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, (int)SuperDragonDeluxeProto.command.SUBS_REFRESH_BALANCE, message);
            }
        }

        /// <summary>
        /// Called by the scroller when a whirl ends. It releases all three holds with mustSend,
        /// clears the hold buttons, plays the win sound and animates the win divided by RoomType,
        /// then ends the whirl. In the common game it schedules the next auto spin after the usual
        /// delay, refreshes chips on a win and carries out a deferred exit; in other states only
        /// the exit is checked.
        /// </summary>
        internal void DoThingsEndOfWhirlAndWin(long totalWin, long curWin)
        {
            this.m_GameTextScp.StopTween();
            this.SendScrollHold(0, true);
            this.SendScrollHold(1, true);
            this.SendScrollHold(2, true);
            if (this.m_GameButtonScp != null)
            {
                this.m_GameButtonScp.SetHoldButtonClick(null);
            }
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SetHoldButtonClick(null);
            }
            if (totalWin > 0L)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SDDeluxe.SDDELUXE_BET_WIN));
            }
            this.m_GameTextScp.SetTotalWinForGameWithAni(UIGame20Config.FloatToLong(totalWin / this.RoomType), 0f, false);
            // IsWhirlingNow is cleared before AutoStart, so Update can fire the next spin when its
            // time comes.
            this.IsWhirlingNow = false;
            if (this._curGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame)
            {
                this.AutoStart(false);
                this.m_GameButtonScp.SetAutoStatus(this._bIsAuto, this._iAutoTimes, false);
                if (this.m_GameButtonScpV != null)
                {
                    this.m_GameButtonScpV.SetAutoStatus(this._bIsAuto, this._iAutoTimes, false);
                }
                if ((this.m_PlayerInfoScp != null) && (totalWin > 0L))
                {
                    this.m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                }
                if (this._bKnickFromServerForGetoutAfterScroll)
                {
                    this.LeaveThisGame();
                }
            }
            else if (this._bKnickFromServerForGetoutAfterScroll)
            {
                this.LeaveThisGame();
            }
        }

        /// <summary>
        /// Marks whether the local account plays and shows the matching layout. Bet and free-game
        /// roots are shown for the player and view roots otherwise; bet change, bank and refresh
        /// buttons are enabled only for the player.
        /// </summary>
        internal void SetCurPlayerInMe(bool isMe)
        {
            this._bIsMyPlayNow = isMe;
            if (this.m_PlayerInfoScp != null)
            {
                this.m_PlayerInfoScp.SetCurPlayerIsMe(this._bIsMyPlayNow);
            }
            if (this.m_PlayerHaveMainGameBetRoot != null)
            {
                this.m_PlayerHaveMainGameBetRoot.SetActive(this._bIsMyPlayNow);
            }
            if (this.m_PlayerHaveMainGameBetRootV != null)
            {
                this.m_PlayerHaveMainGameBetRootV.SetActive(this._bIsMyPlayNow);
            }
            if (this.m_PlayerHaveFreeGameRoot != null)
            {
                this.m_PlayerHaveFreeGameRoot.SetActive(this._bIsMyPlayNow);
            }
            if (this.m_PlayerHaveFreeGameRootV != null)
            {
                this.m_PlayerHaveFreeGameRootV.SetActive(this._bIsMyPlayNow);
            }
            if (this.m_ViewRootGo != null)
            {
                this.m_ViewRootGo.SetActive(!this._bIsMyPlayNow);
            }
            if (this.m_ViewRootGoV != null)
            {
                this.m_ViewRootGoV.SetActive(!this._bIsMyPlayNow);
            }
            if (this.m_GameButtonScp != null)
            {
                if (isMe)
                {
                    this.m_GameButtonScp.SetBetCanChange();
                    if (this.m_GameButtonScpV != null)
                    {
                        this.m_GameButtonScpV.SetBetCanChange();
                    }
                }
                else
                {
                    this.m_GameButtonScp.SetBetCanNotChange();
                    if (this.m_GameButtonScpV != null)
                    {
                        this.m_GameButtonScpV.SetBetCanNotChange();
                    }
                }
                this.m_GameButtonScp.SetBankAndRefreshStatue(isMe);
            }
            if (this.m_GameButtonScpV != null)
            {
                this.m_GameButtonScpV.SetBankAndRefreshStatue(isMe);
            }
        }

        /// <summary>
        /// A short spin press acts by scroller status. Waiting in the common game with an unlocked
        /// button starts a spin and locks the buttons on success. Scrolling asks to hold all three
        /// reels. Settlement stops both frame animations and skips the settlement.
        /// </summary>
        internal void HandleSpinSortClick()
        {
            if ((this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Waiting) && (this.CurGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame) && (this.m_SpinButton.CurButtonStatus != UIGame20SpinButton.EnButtonStatus.CanNotClick))
            {
                if (this.SendGameStart())
                {
                    this.m_SpinButton.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.CanNotClick);
                    if (this.m_SpinButtonV != null)
                    {
                        this.m_SpinButtonV.SetButtonStatus(UIGame20SpinButton.EnButtonStatus.CanNotClick);
                    }
                }
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                this.SendScrollHold(0, false);
                this.SendScrollHold(1, false);
                this.SendScrollHold(2, false);
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                if (this.m_FrameAniScp != null)
                {
                    this.m_FrameAniScp.StopBothAni();
                }
                if (this.m_FrameAniScpV != null)
                {
                    this.m_FrameAniScpV.StopBothAni();
                }
                if (this.m_ScrollWhirlScp != null)
                {
                    this.m_ScrollWhirlScp.SkipSettlement();
                }
            }
        }

        /// <summary>
        /// Acts only in the common game: it stores the click status on both spin buttons, and
        /// entering LongStatus starts a spin at once. AutoStart and Update keep spinning while that
        /// status lasts.
        /// </summary>
        internal void HandleSpinLongClick(UIGame20SpinButton.EnClickStatus clickStatus)
        {
            if (this._curGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame)
            {
                if (this.m_SpinButton != null)
                {
                    this.m_SpinButton.SetClickStatus(clickStatus);
                }
                if (this.m_SpinButtonV != null)
                {
                    this.m_SpinButtonV.SetClickStatus(clickStatus);
                }
                if (clickStatus == UIGame20SpinButton.EnClickStatus.LongStatus)
                {
                    this.SendGameStart();
                }
            }
        }

        /// <summary>
        /// Skips through the current whirl stage locally, with no server message. Scrolling stops
        /// all three reels at their end, ScrollEnd skips that stage, and Settlement stops the
        /// animations and skips it.
        /// </summary>
        internal void HandleFreeGameButtonClick()
        {
            if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (this.m_ScrollWhirlScp != null)
                {
                    this.m_ScrollWhirlScp.SkipScrollingToEnd(new int[] { 0, 1, 2 });
                }
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (this.m_ScrollWhirlScp != null)
                {
                    this.m_ScrollWhirlScp.SkipScrollStatus();
                }
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                if (this.m_FrameAniScp != null)
                {
                    this.m_FrameAniScp.StopBothAni();
                }
                if (this.m_FrameAniScpV != null)
                {
                    this.m_FrameAniScpV.StopBothAni();
                }
                if (this.m_ScrollWhirlScp != null)
                {
                    this.m_ScrollWhirlScp.SkipSettlement();
                }
            }
        }

        /// <summary>
        /// A bet may change only while the local account plays, the game is in Init or CommonGame
        /// and the reels are waiting.
        /// </summary>
        internal bool CheckForChangeBet()
        {
            bool canChange = false;
            if (!this.IsMyPlayNow)
            {
                return false;
            }
            if ((this.CurGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_Init) || (this.CurGameStatus == SuperDragonDeluxeProto.enGameState.enGameState_In_CommonGame))
            {
                if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame20ScrollWhirlScp.EnWhirlStatus.Waiting)
                {
                    canChange = true;
                }
            }
            return canChange;
        }
    }
}
