/*
 * Drives the client side of a five-reel slot game in Unity: one MonoBehaviour takes server game
 * messages, checks their logic sequence, and turns each into state changes across a main game, a
 * free game with dragon selection, a card-turning jackpot and a card gamble. Each view action goes
 * to a horizontal set of components and, when assigned, a vertical set; only the horizontal reel
 * script's events drive game logic. MyStart must run first: it wires events and rebuilds the room
 * from the lobby's room-enter data, and ReverseThePreviousProtocol then replays the last stored
 * message. Requests go out through the Send methods, most of which bump LogicSeq so the reply's
 * sequence is accepted. Update schedules spins, polls the jackpot pool and handles Escape.
 */
namespace Game17
{
    using ClientProto;
    using Dragons5Proto;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.UI;
    using command = Dragons5Proto.command;

    /// <summary>
    /// Awake stores the instance and OnDestroy clears it, so Instance is null before Awake and
    /// after destruction. Fields ending in V are the vertical-layout twins of the unsuffixed
    /// horizontal ones, and most uses null-check them, so a scene may leave them unassigned.
    /// </summary>
    internal sealed class UIGame17Root : MonoBehaviour
    {
        internal enum enWildDragonName { DRAGONWHITE, DRAGONRED, DRAGONBLACK, DRAGONBLUE, DRAGONYELLOW }
        /// <summary>
        /// True when the first member of the room list is the local account. False makes this
        /// client a spectator: each Send method that checks it returns without sending, and
        /// SetCurPlayerInMe swaps the player and viewer roots.
        /// </summary>
        private bool _bIsMyPlayNow;
        [SerializeField]
        private UIWhirlScp m_WhrilScp;
        [SerializeField, Space(10f)]
        private UIGame17PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame17Button m_GameButtonScp;
        [SerializeField]
        private UIGame17ScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField]
        private UIGame17Text m_GameTextScp;
        [SerializeField]
        private GameObject m_CoinAndIngost3DRoot;
        [SerializeField]
        private UIGame17SpinButton m_SpinButton;

        [SerializeField, Space(5f)]
        private UIGame17ScrollWhirlScp m_ScrollWhirlScpV;
        [SerializeField]
        private UIGame17Button m_GameButtonScpV;
        [SerializeField]
        private GameObject m_CoinAndIngost3DRootV;
        [SerializeField]
        private UIGame17SpinButton m_SpinButtonV;

        [SerializeField, Space(10f), Header("Main Game")]
        private GameObject m_MainGameRoot;
        [SerializeField]
        private GameObject m_MainGameRootV;

        [SerializeField, Space(10f), Header("Free Game")]
        private GameObject m_FreeGameRoot;
        [SerializeField]
        private GameObject m_BigBagRoot;
        [SerializeField]
        private GameObject m_FreeWinRoot;
        [SerializeField]
        private GameObject m_FreeMuliteRoot;
        [SerializeField]
        private GameObject m_FreeLianhuaRoot;

        [SerializeField, Space(5f)]
        private GameObject m_FreeGameRootV;
        [SerializeField]
        private GameObject m_BigBagRootV;
        [SerializeField]
        private GameObject m_FreeWinRootV;
        [SerializeField]
        private GameObject m_FreeMuliteRootV;
        [SerializeField]
        private GameObject m_FreeLianhuaRootV;

        [SerializeField, Space(10f), Header("jackpot")]
        private GameObject m_JackpotRoot;
        [SerializeField]
        private UIGame17Jackpot m_JackpotScp;

        [SerializeField, Space(5f)]
        private GameObject m_JackpotRootV;
        [SerializeField]
        private UIGame17Jackpot m_JackpotScpV;

        [SerializeField, Space(10f), Header("Adapt 3d position by canvas")]
        private Transform m_AdaptTargetCanvasTf;
        [SerializeField]
        private Transform m_AdaptCoinRootTf;
        [SerializeField]
        private Transform m_AdaptIngotsRootTf;

        [SerializeField, Space(5f)]
        private Transform m_AdaptTargetCanvasTfV;
        [SerializeField]
        private Transform m_AdaptCoinRootTfV;
        [SerializeField]
        private Transform m_AdaptIngotsRootTfV;


        [SerializeField, Space(10f), Header("Audience not have")]
        private GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRoot;
        [SerializeField]
        private GameObject m_ViewRootGo;

        [SerializeField, Space(5f)]
        private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField]
        private GameObject m_ViewRootGoV;

        [SerializeField, Space(10f), Header("Animation")]
        private UIGame17FrameAnimation m_FrameAniScp;
        [SerializeField]
        private UIGame17FrameAnimation m_FrameAniScpV;

        [SerializeField, Space(10f), Header("Specail for Lianhua")]
        private Image m_LianhuaChar;
        [SerializeField]
        private Image m_LianhuaCharV;
        [SerializeField]
        private Sprite m_PlusSpt;
        [SerializeField]
        private Sprite m_MultSpt;
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; read through Instance.
        /// </summary>
        private static UIGame17Root _instance = null;
        /// <summary>
        /// Copied from each server message that carries bOpenGamble and exposed as CanOpenGame.
        /// </summary>
        private bool _bOpenGamble = true;
        private int _iLineCount = 30;
        /// <summary>
        /// Divisor for shown amounts and multiplier for chip deductions. UpdateRoom maps a server
        /// value of 0 to 1, so a room loaded there never divides by zero.
        /// </summary>
        private float _roomType = 1;
        private enGameState _curGameStatus = enGameState.enGameState_Init;
        private enPlayerState _curPlayerStatus = enPlayerState.enPlayerState_Init;
        /// <summary>
        /// Set by ProcessLeave to put off leaving until the current presentation ends.
        /// DoThingsEndOfWhirlAndWin and the free-game, jackpot and gamble win coroutines check it
        /// and then call LeaveThisGame.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll;
        /// <summary>
        /// Server reason kept until LeaveThisGame turns it into the lobby message.
        /// </summary>
        private string _sKnickReason;
        /// <summary>
        /// Time.time at which Update next asks for the jackpot pool. It starts at 0, so the first
        /// Update asks at once, and each incoming pool value pushes it forward.
        /// </summary>
        private float _fUpdateJackpotPoolTime;
        private long _lLastServerTimestamp;
        /// <summary>
        /// Bet per line in display units. Server values are tenths, so a server bet of 25 is stored
        /// as 2.5 and sent back as 25.
        /// </summary>
        private float _iBetCount;
        private int _iAutoTimes;
        /// <summary>
        /// Free spins left, worked out as total minus used. The two free-game coroutines set it to
        /// 1 before a dragon pick so the next free spin passes the count checks.
        /// </summary>
        private int _iFreeTimes;
        private bool _bIsAuto;
        /// <summary>
        /// Round total win in raw server units; read when deciding whether the gamble button is
        /// enabled and for the total-win text.
        /// </summary>
        private long _lCurTotalWin;
        /// <summary>
        /// Allowed bets in raw server units (tenths), in the order that the bet menu shows and
        /// SendBetAdd steps through.
        /// </summary>
        private int[] _iBetAray;
        /// <summary>
        /// Real-time deadline for the reply to a spin request. -1 means nothing is pending; any
        /// other value stops Update from starting a spin.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;

        [Header("Auto time")]
        private float _fAutoNextTime;
        /// <summary>
        /// Set by PasumeAuto. While set and outside the free game, AutoStart schedules nothing,
        /// though _iAutoTimes is kept.
        /// </summary>
        private bool _bIsAutoPasume;

        [Header("free game")]
        private bool _bIsFreeGameWill;
        private bool _bIsFreeGameAdd;
        private Coroutine _freeGameTriggerCor;
        private Coroutine _freeGameWinCor;
        private long _lFreeGameTotalWin;
        /// <summary>
        /// Dragon picks still allowed. Zero or less ends the free game in IEFreeGameWin; a positive
        /// value sends the player back to the dragon page.
        /// </summary>
        private int _iFreeGameAllowTimes;
        private Coroutine _freeGameShowLianhuaCor;

        [Header("jackpot")]
        private bool _bIsJackpotWIll;
        private Coroutine _jackpotTriggerCor;
        private Coroutine _jackpotWinCor;

        [Header("Gamble")]
        private GameObject m_GambleRoot;
        private UIGame17Gamble m_GambleScp;
        /// <summary>
        /// Current gamble stake in raw server units. It is deducted from chips when the gamble
        /// starts and paid back on close through ProcessGambleLeave.
        /// </summary>
        private long _lGambleAmount;
        private Coroutine _gambleLeaveCor;

        [Header("Choice Dragon page")]
        private UIGame17ChoiceDragonPage m_SelectDragonPage;
        private GameObject m_SelectDragonRoot;

        [Header("Rule")]
        private GameObject m_RuleRoot;

        /// <summary>
        /// The message box opened by ShowTuichuBox. Non-null means the next call closes it instead
        /// of opening another.
        /// </summary>
        private GameObject _gTuichuBox;
        /// <summary>
        /// Last accepted server logic sequence. UpdateRoom loads it, each counting Send call adds
        /// one, and ProcessNeedRevertGame either replaces it with the incoming value or sets it to
        /// -1 before asking for a revert.
        /// </summary>
        internal int LogicSeq
        {
            get;
            private set;
        }
        internal string GameId
        {
            get;
            private set;
        }
        internal string ChoiceDragonName
        {
            get;
            private set;
        }
        internal enGameState CurGameStatus
        {
            get { return _curGameStatus; }
        }
        internal enPlayerState CurPlayerStatus
        {
            get { return _curPlayerStatus; }
        }
        /// <summary>
        /// True from the Scrolling status through Settlement. SendGameStart and SendFreeGameStart
        /// refuse to send while it is set.
        /// </summary>
        internal bool IsWhirlingNow
        {
            get;
            set;
        }
        internal bool IsMyPlayNow
        {
            get
            {
                return _bIsMyPlayNow;
            }
        }
        internal long LastServerTimestamp
        {
            get { return _lLastServerTimestamp; }
        }
        internal bool CanOpenGame
        {
            get { return _bOpenGamble; }
        }
        internal int LineCount
        {
            get { return _iLineCount; }
        }
        /// <summary>
        /// Widened from the float field. Divisions by it give a double, which is why the results
        /// pass through UIGame17Config.FloatToLong.
        /// </summary>
        internal double RoomType
        {
            get { return _roomType; }
        }
        internal float BetCount
        {
            get { return _iBetCount; }
        }
        internal static UIGame17Root Instance
        {
            get
            {
                return _instance;
            }
        }
        #region others
        /// <summary>
        /// Unity does not call this itself, so it must be called after Awake. It starts background
        /// music, initialises the child scripts, wires the reel events, subscribes to game and
        /// room-enter events, then rebuilds the room from the lobby data.
        /// </summary>
        internal void MyStart()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_DRAGON), true);
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.MyStart();
            if (m_GameButtonScpV != null) { m_GameButtonScpV.MyStart(); }
            m_ScrollWhirlScp.MyStart();
            if (m_ScrollWhirlScpV != null) { m_ScrollWhirlScpV.MyStart(); }
            m_JackpotScp.MyStart();
            if (m_JackpotScpV != null) { m_JackpotScpV.MyStart(); }
            if (m_SpinButton != null)
                m_SpinButton.Init(this);
            if (m_SpinButtonV != null)
                m_SpinButtonV.Init(this);
            // All game-logic callbacks come from the horizontal reels. Because every callback here
            // drives both views, the vertical reels only need to report their own scroll
            // animations.
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent += HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += DoThingsEndOfWhirlAndWin;
                m_ScrollWhirlScp.onRedBagFlyEvent += PlayRedBagFly_ANI;
                m_ScrollWhirlScp.onPlayRechargedEvent += PlayRechargedAni;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayScrollAni_ANIH;
                m_ScrollWhirlScp.onPlaySound += PlayWhirlSound;
                m_ScrollWhirlScp.onPlayLianhuaEvent += ShowLianhua;
                m_ScrollWhirlScp.onSetLianhuaValueEvent += SetLianhuaValue;
                m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAni;
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent += PlayScrollAni_ANIHV;  
            }

            // GameId is compared with the gameid of the replayed message and sent with every
            // request, so it must be set before UpdateRoom runs.
            GameId = "17";
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, new EventNotify(HandleGameMessageEvent));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, new EventNotify(HandleRoomRevertEvent));
            CloseRulePage();
            // UpdateRoom runs after the subscriptions, so each message handled from now on is
            // checked against the LogicSeq it loads.
            UpdateRoom();
            m_GameTextScp.SetSpecialText(string.Empty);
            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange += HandleWirlChangeEvent;
            }
        }
        /// <summary>
        /// When the orientation changes, resets the jackpot cards of the layout now in use and
        /// shows its music button when background music is not playing. In both cases it then
        /// places the 3D roots again for the new canvas.
        /// </summary>
        private void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
            if (tp == UIWhirlScp.enForwardType.Horizontal)
            {
                if (m_JackpotScp != null)
                {
                    m_JackpotScp.RestTurnCard();
                }
                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.SetMusicButtonShow(!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying());
                }
            }
            else if (tp == UIWhirlScp.enForwardType.Vertical)
            {
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.RestTurnCard();
                }
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetMusicButtonShow(!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying());
                }
            }
            Adapt3DCoinAndIngotsPositionByCanvas();
        }
        private void Awake()
        {
            _instance = this;

        }
        /// <summary>
        /// Undoes each subscription made in MyStart so the notifier and the reel scripts keep no
        /// handler of a destroyed object. It also clears Instance and the message-box reference.
        /// </summary>
        private void OnDestroy()
        {
            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange -= HandleWirlChangeEvent;
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, new EventNotify(HandleGameMessageEvent));
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, new EventNotify(HandleRoomRevertEvent));
            }


            _gTuichuBox = null;
            _instance = null;

            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent -= DoThingsEndOfWhirlAndWin;
                m_ScrollWhirlScp.onRedBagFlyEvent -= PlayRedBagFly_ANI;
                m_ScrollWhirlScp.onPlayRechargedEvent -= PlayRechargedAni;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayScrollAni_ANIH;
                m_ScrollWhirlScp.onPlaySound -= PlayWhirlSound;
                m_ScrollWhirlScp.onPlayLianhuaEvent -= ShowLianhua;
                m_ScrollWhirlScp.onSetLianhuaValueEvent -= SetLianhuaValue;
                m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAni;
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent -= PlayScrollAni_ANIHV;
            }
            _sKnickReason = null;
        }
        /// <summary>
        /// Each time the object is enabled, the 3D roots are placed again to fit the canvas scale.
        /// </summary>
        private void OnEnable()
        {
            Adapt3DCoinAndIngotsPositionByCanvas();
        }
        /// <summary>
        /// Started as a coroutine, so the placement happens after a short delay rather than during
        /// the call.
        /// </summary>
        private void Adapt3DCoinAndIngotsPositionByCanvas()
        {
            StartCoroutine(IEAdapt3DCoinAndIngotsPositionByCanvas());
        }
        /// <summary>
        /// Waits 0.05 s of scaled time, then places only the coin and ingot roots that belong to
        /// the current orientation. Each position comes from fixed canvas distances passed through
        /// CalcAdaptPst together with the canvas's y scale.
        /// </summary>
        private IEnumerator IEAdapt3DCoinAndIngotsPositionByCanvas()
        {
            yield return new WaitForSeconds(0.05f);
            if (m_AdaptTargetCanvasTf != null && m_WhrilScp.GetCurSceenStatus() == UIWhirlScp.enForwardType.Horizontal)
            {
                float canvasScale = m_AdaptTargetCanvasTf.localScale.y;
                float startCoinRooot = 0;
                float startCointYToSceneBot = 0;
                if (m_AdaptCoinRootTf != null)
                {
                    startCoinRooot = 160;
                    startCointYToSceneBot = 32;
                    m_AdaptCoinRootTf.position = CalcAdaptPst(startCoinRooot, startCointYToSceneBot, canvasScale);
                }
                if (m_AdaptIngotsRootTf != null)
                {
                    startCoinRooot = 300;
                    startCointYToSceneBot = 58;
                    m_AdaptIngotsRootTf.position = CalcAdaptPst(startCoinRooot, startCointYToSceneBot, canvasScale);
                }
            }
            if (m_AdaptTargetCanvasTfV != null && m_WhrilScp.GetCurSceenStatus() == UIWhirlScp.enForwardType.Vertical)
            {
                float canvasScale = m_AdaptTargetCanvasTfV.localScale.y;
                float startCoinRooot = 0;
                float startCointYToSceneBot = 0;
                if (m_AdaptCoinRootTfV != null)
                {
                    startCoinRooot = 345;
                    startCointYToSceneBot = 62;
                    // The vertical coin root is moved a further 10 units down after the computed
                    // position.
                    m_AdaptCoinRootTfV.position = CalcAdaptPst(startCoinRooot, startCointYToSceneBot, canvasScale) + new Vector3(0, -10, 0);
                }
                if (m_AdaptIngotsRootTfV != null)
                {
                    startCoinRooot = 587;
                    startCointYToSceneBot = 147;
                    m_AdaptIngotsRootTfV.position = CalcAdaptPst(startCoinRooot, startCointYToSceneBot, canvasScale);
                }
            }

        }

        /// <summary>
        /// Converts canvas distances to a local offset that follows the canvas scale. z is the
        /// start distance divided by the scale and rounded up; y is the bottom distance divided by
        /// the scale, times one minus the scale, rounded up and negated. With scale 0.5 and (160,
        /// 32), z = ceil(320) = 320 and y = -ceil(64 × 0.5) = -32. At scale 1, y is 0 and z equals
        /// the start distance.
        /// </summary>
        private Vector3 CalcAdaptPst(float startCoinRooot, float startCointYToSceneBot, float canvasScale)
        {
            Vector3 pst = Vector3.zero;
            pst.z = Mathf.CeilToInt(startCoinRooot / canvasScale);
            pst.y = -Mathf.CeilToInt((startCointYToSceneBot / canvasScale) * (1 - canvasScale));
            return pst;
        }
        /// <summary>
        /// Runs three timers each frame: the spin scheduler driven by _fAutoNextTime, the jackpot
        /// pool poll, and the reply deadline. It also opens or closes the leave box on Escape.
        /// </summary>
        private void Update()
        {
            // A spin may start only when the timer is set and due, the reels are not moving, and
            // no earlier request is still waiting for its reply.
            if (this._fAutoNextTime != -1f && this._fAutoNextTime < Time.realtimeSinceStartup && (!this.IsWhirlingNow && (this._fLocalResendOrRecetStartTime == -1f)))
            {
                if ((this._curGameStatus == enGameState.enGameState_In_CommonGame) || (this._curGameStatus == enGameState.enGameState_Init))
                {
                    // Auto mode takes priority. Clearing the timer first means one request per
                    // scheduling; AutoStart sets the timer again after the round ends.
                    if (this._bIsAuto)
                    {
                        this._fAutoNextTime = -1f;
                        this.SetForAutoStatus(this._iAutoTimes);
                        this.SendGameStart();
                    }
                    else if (this.m_SpinButton != null && this.m_SpinButton.CurClickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
                    {
                        // Holding the spin button repeats spins even without auto mode.
                        this._fAutoNextTime = -1f;
                        this.SendGameStart();
                    }
                }
                else
                {
                    // During the free game only the number of free spins left matters; the auto
                    // and pause flags are not checked.
                    if ((this._curGameStatus == enGameState.enGameState_In_SmallGame) && (this._iFreeTimes > 0))
                    {
                        this._fAutoNextTime = -1f;
                        this.SendFreeGameStart();
                    }
                }
            }
            // Polls the pool when its time is due, then waits one network-buffer interval.
            // SetJackpotPoolValue pushes the time further whenever pool values arrive by any
            // message, so the poll only fires when no pool data has come in recently.
            if (this._fUpdateJackpotPoolTime < Time.time)
            {
                SendJackpotPoolReq();
                this._fUpdateJackpotPoolTime = Time.time + UIGame17Config._TIME_NETWORK_BUFFER_;
            }
            // When the reply deadline passes, only the spin timer is cleared. The deadline itself
            // stays set, so the first condition keeps blocking automatic spins until
            // ProcessGameStart, ProcessFreeStart or UpdateRoom sets it back to -1.
            if (this._fLocalResendOrRecetStartTime != -1f)
            {
                if (this._fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
                {
                    if ((this._curGameStatus == enGameState.enGameState_In_CommonGame) || (this._curGameStatus == enGameState.enGameState_Init))
                    {
                        this._fAutoNextTime = -1f;
                    }
                    else
                    {
                        if ((this._curGameStatus == enGameState.enGameState_In_SmallGame) && (this._iFreeTimes > 0))
                        {
                            this._fAutoNextTime = -1f;
                        }
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowTuichuBox();
            }
        }
        private void TestAtUpdateOnlyInEditor()
        {

        }
        #endregion

        #region Revert Game
        /// <summary>
        /// Rebuilds the whole view from the lobby's room-enter data. It parses the table JSON,
        /// resets flags and counters, decides whether the local account is the seated player, fills
        /// the texts and buttons, restores the scene for the player state, and then replays the
        /// last message. With no room-enter data it changes nothing.
        /// </summary>
        private void UpdateRoom()
        {
            SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterBody == null)
            {
                return;
            }
            // Stops every running presentation first, so a coroutine from the earlier state cannot
            // change the view after it is rebuilt.
            StopAniAtRoot();
            FixRoomInfo roomInfo = roomEnterBody.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            // The table state comes as a JSON string inside the room info. Its fields feed each
            // value set below.
            TableInfo desObj = JsonUtility.FromJson<TableInfo>(fixRoomPrivate);
            this._bIsMyPlayNow = true;
            this.LogicSeq = desObj.logicSeq;
            // A room type of 0 is treated as 1. Chip deductions multiply by it and shown amounts
            // divide by it.
            this._roomType = ((desObj.roomType == 0f) ? 1f : desObj.roomType);

            this._iLineCount = desObj.lineCnt;
            // Server bets are tenths: betCnt 25 becomes a per-line bet of 2.5.
            this._iBetCount = desObj.betCnt / 10f;
            this.IsWhirlingNow = false;
            this._bIsFreeGameWill = false;
            this._bIsJackpotWIll = false;
            this._bIsAutoPasume = false;
            this._lFreeGameTotalWin = 0L;
            this._fLocalResendOrRecetStartTime = -1f;
            this._iBetAray = desObj.betArry;
            this._bOpenGamble = desObj.bOpenGamble;
            this._lLastServerTimestamp = desObj.curTimestamp;

            // The first member is the seated player. Their data fills the player panel, and when
            // their id differs from the local account this client is a spectator.
            if (roomEnterBody.memberlist.Length > 0)
            {
                m_PlayerInfoScp.SetPlayerInfo(roomEnterBody.memberlist[0].icon, roomEnterBody.memberlist[0].jetton, roomEnterBody.memberlist[0].name);
                if (roomEnterBody.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                {
                    this._bIsMyPlayNow = false;
                }
            }
            SetCurPlayerInMe(this._bIsMyPlayNow);

            SetJackpotPoolValue(desObj.GrandScore, desObj.MajorScore, desObj.MinorScore, desObj.MiniScore, false);
            m_GameTextScp.SetRoomUniqueIDForGame(desObj.gameUniqueId.ToString());
            m_GameTextScp.SetRoomUniqueIDForJackpot(desObj.gameUniqueId.ToString());
            m_GameTextScp.SetRoomIDForGame(roomInfo.roomId);
            // Total bet is per-line bet times lines, for example 2.5 × 30 = 75, converted with
            // Convert.ToInt64.
            long totalBet = Convert.ToInt64(this._iBetCount * this._iLineCount);
            m_GameTextScp.SetTotalBetForGame(totalBet);
            m_GameTextScp.SetTotalBetForJackpot(totalBet);
            m_GameTextScp.SetTotalWInForGame(0L);
            m_GameTextScp.SetTotalWInForJackpot(0L);
            // SetPlayerStatusAndSceneStatus below sets the status again from the player state, and
            // that later value is the one that stays.
            SetGameStatus((enGameState)desObj.gameStatus);

            m_GameButtonScp.SetGambleButtonStatus(false);
            m_GameButtonScp.SerAutoMenuStatus(true);
            m_GameButtonScp.SetAutoStatus(false, 0, false);
            m_GameButtonScp.HideBetMenu();
            m_GameButtonScp.SetBetMenuShow(desObj.betArry);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetGambleButtonStatus(false);
                m_GameButtonScpV.SerAutoMenuStatus(true);
                m_GameButtonScpV.SetAutoStatus(false, 0, false);
                m_GameButtonScpV.HideBetMenu();
                m_GameButtonScpV.SetBetMenuShow(desObj.betArry);
            }

            // Turns auto mode off locally. A restored main-game scene may turn it on again from
            // its remaining auto count.
            this.SetForAutoStatus(0);
            m_GameTextScp.SetLineCount(desObj.lineCnt);
            m_GameTextScp.SetOneBet(this._iBetCount, this._iLineCount);
            if (m_JackpotScp != null)
            {
                m_JackpotScp.Clear();
            }
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.Clear();
            }
            // Restores the state for the player state. This must come before the replay, because
            // replaying a jackpot turn depends on _curPlayerStatus.
            SetPlayerStatusAndSceneStatus((enPlayerState)desObj.playerState, desObj.sceneInfo);
            ReverseThePreviousProtocol(desObj.lastSubMessage);
            GameObject originObj = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (originObj != null)
            {
                UITipsPage tipsPage = originObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    // The open-room tip is filled with 1 and the room type.
                    string tipss = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS), 1, RoomType);
                    tipsPage.OpenTipsPage(tipss, 2f);
                }
            }
        }

        /// <summary>
        /// Leaves only while the state machine is in the game state, so calling it again after the
        /// switch does nothing. The lobby message is taken from the stored server reason.
        /// </summary>
        private void LeaveThisGame()
        {
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome");
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(_sKnickReason);
            }
        }

        /// <summary>
        /// Entry for every game message. It accepts only the exact Game17_EventArgs_GameMsg type,
        /// and drops a message whose sequence check has just started a revert.
        /// </summary>
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            if (args.GetType() != typeof(Game17_EventArgs_GameMsg))
            {
                return;
            }
            Game17_EventArgs_GameMsg gameMsg = (Game17_EventArgs_GameMsg)args;

            if (CheckNeedRevertGame(gameMsg))
            {
                return;
            }
            ProcessGameMessage(gameMsg, false);
        }

        /// <summary>
        /// Sends each sub-command to its handler. isRevert is true only for the message replayed
        /// after a room load, and it only stops the start handlers from overwriting the server
        /// timestamp.
        /// </summary>
        private void ProcessGameMessage(Game17_EventArgs_GameMsg gameMsg, bool isRevert)
        {
            switch (gameMsg.iCmd)
            {
                case (int)Dragons5Proto.command.SUBS_GAME_START:
                    this.ProcessGameStart(gameMsg.mStart, isRevert);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START:
                    this.ProcessFreeStart(gameMsg.mFreeGame, isRevert);
                    break;
                case (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL:
                    this.ProcessUpdateJackpotPool(gameMsg.mUpdateJackpotPool);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT:
                    this.ProcessStartJackpot(gameMsg.mStartJackpot);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    this.ProcessJackpotTurnover(gameMsg.mJackpotTurnover);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    this.ProcessChoiceDragon(gameMsg.mChoiceDragon);
                    break;
                case (int)Dragons5Proto.command.SUBS_LEAVE:
                    this.ProcessLeave(gameMsg.mLeave);
                    break;
                case (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET:
                    this.ProcessChangeBet(gameMsg.mChangeBet);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START:
                    this.ProcessGambleStart(gameMsg.mGambleStart);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT:
                    this.ProcessGambleSelect(gameMsg.mGambleSelect);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                    this.ProcessGambleLeave();
                    break;
                case (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES:
                    this.ProcessSetAutoTimes(gameMsg.mAutoTimes);
                    break;
                case (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE:
                    this.ProcessRefreshBalance(gameMsg.mRefreshBalance);
                    break;
                // Another client's skip, mirrored locally; see ProgressWhrilSkip.
                case (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT: ProgressWhrilSkip(); break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks sequence-carrying messages only. Leave, gamble window close, balance refresh and
        /// stop-show-result messages, plus any unknown command, skip the check and are always
        /// processed.
        /// </summary>
        private bool CheckNeedRevertGame(Game17_EventArgs_GameMsg gameMsg)
        {
            bool isNeedRevert = false;
            switch (gameMsg.iCmd)
            {
                case (int)Dragons5Proto.command.SUBS_GAME_START:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mStart.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mFreeGame.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mStartJackpot.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mJackpotTurnover.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mChoiceDragon.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mChangeBet.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mAutoTimes.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mGambleStart.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mGambleSelect.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL:
                    isNeedRevert = this.ProcessNeedRevertGame(gameMsg.mUpdateJackpotPool.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE: break;
                default:
                    break;
            }
            return isNeedRevert;
        }

        /// <summary>
        /// Accepts an incoming sequence that equals LogicSeq or is one or two ahead, and stores it.
        /// With LogicSeq 10, values 10, 11 and 12 are accepted, while 9 or 13 set LogicSeq to -1,
        /// move the next heartbeat two seconds out and request a revert. After that only -1, 0 or 1
        /// would pass until UpdateRoom loads a new value.
        /// </summary>
        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            if ((this.LogicSeq != iLogicSeq) && (this.LogicSeq != (iLogicSeq - 1)) && (this.LogicSeq != (iLogicSeq - 2)))
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                this.LogicSeq = -1;
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                NetworkManager.SendRevertGame();
                return true;
            }
            this.LogicSeq = iLogicSeq;
            return false;
        }

        /// <summary>
        /// On a room-enter event, rebuilds the room unless it is a reconnect whose table sequence
        /// is non-zero and equal to the current LogicSeq. In that case the client is already in
        /// step.
        /// </summary>
        private void HandleRoomRevertEvent(int iEventId, object args)
        {
            SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterBody != null)
            {
                if (roomEnterBody.isReconnect)
                {
                    FixRoomInfo roomInfo = roomEnterBody.roomInfo;
                    TableInfo desObj = JsonUtility.FromJson<TableInfo>(roomInfo.fixRoomPrivate);
                    if ((desObj.logicSeq != 0) && (desObj.logicSeq == this.LogicSeq))
                    {
                        return;
                    }
                }
                UpdateRoom();
            }
        }

        /// <summary>
        /// Applies a main-game spin result. It syncs chips, sets bet and lines from the result,
        /// deducts the stake from shown chips, loads the grid and pay lines into both reel views,
        /// starts the spin, and records whether a free game or jackpot follows.
        /// </summary>
        private void ProcessGameStart(SC_SUBS_GAME_START start, bool isRevert)
        {
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);
            this._lFreeGameTotalWin = 0L;
            this.ChoiceDragonName = string.Empty;
            // A reply has arrived, so the pending-request deadline is cleared and Update may
            // schedule again.
            this._fLocalResendOrRecetStartTime = -1f;

            if (!isRevert)
            {
                this._lLastServerTimestamp = start.timestamp;
            }

            // Any leftover presentation from the last round is stopped before the new spin starts.
            StopAniAtRoot();

            this._iBetCount = start.iBet / 10f;
            this._iLineCount = start.iLineCnt;
            this._lCurTotalWin = start.iTotalWinScore;
            m_GameTextScp.SetTotalWInForGame(0L);
            SetGameStatus(enGameState.enGameState_In_CommonGame);
            SetJackpotPoolValue(start.GrandScore, start.MajorScore, start.MinorScore, start.MiniScore, true);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(this._iBetCount * this._iLineCount));
            // Shown chips drop by bet × lines × room type, for example 2.5 × 30 × 2 = 150.
            m_PlayerInfoScp.ReduceChips(Convert.ToInt64((this._iBetCount * this._iLineCount) * RoomType));

            // The server rows become a 5 × 3 grid, shared by both views.
            string[,] localLineData = TransformServerLineToLocalLine(start.iLineBolck);
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(localLineData);
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin);
            m_ScrollWhirlScp.StartWhirl(start.timestamp);

            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetWinSpriteBySymbolDefault(localLineData);
                m_ScrollWhirlScpV.SetPayLineData(start.winPayLineInfo, _lCurTotalWin);
                m_ScrollWhirlScpV.StartWhirl(start.timestamp);
            }
            this._bIsJackpotWIll = start.bHaveJackPot;
            this._bIsFreeGameWill = start.bHaveSmallGame;
            // A coming free game pauses auto mode. It is restarted later through
            // RestartAutoTimeWithSetButton in IEFreeGameWin.
            if (this._bIsFreeGameWill)
            {
                PasumeAuto();
            }
            SetForAutoStatus(start.autoTimes);
            // The auto button shows as active only when auto is on and not paused.
            m_GameButtonScp.SetAutoStatus(_bIsAuto && !_bIsAutoPasume, start.autoTimes, true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto && !_bIsAutoPasume, start.autoTimes, true);
            }
            m_GameTextScp.SetRoomUniqueIDForGame(start.periode.ToString());
            m_GameTextScp.SetRoomUniqueIDForJackpot(start.periode.ToString());
            this._bOpenGamble = start.bOpenGamble;
            //Award text
            if (start.winPayLineInfo != null)
            {
                string _showText = string.Empty;
                for (int i = 0; i < start.winPayLineInfo.Length; i++)
                {
                    _showText += "Periode : " + start.periode.ToString() + "\n";
                    _showText += "Line : " + start.winPayLineInfo[i].iLineNum.ToString() + "\n";
                    _showText += "combination : " + start.winPayLineInfo[i].WinSymbol.ToString() + "\n";
                    _showText += "Bet amount : " + BetCount.ToString() + "\n";
                    _showText += "Odds : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    _showText += "Win total : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier * BetCount).ToString() + "\n";
                    _showText += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(_showText);
            }
        }

        /// <summary>
        /// Applies a free-spin result. It works out free spins left, switches to the free-game
        /// state, hides the lianhua roots until the reels show them again, loads the grid and pay
        /// lines into both views and starts the spin.
        /// </summary>
        private void ProcessFreeStart(SC_SUBS_GAME_SMALLGAME_START start, bool isRevert)
        {
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);
            StopAniAtRoot();

            this._fLocalResendOrRecetStartTime = -1f;
            if (!isRevert)
            {
                this._lLastServerTimestamp = start.timestamp;
            }

            // For example 8 total free spins with 3 used leaves 5. The value 0 makes
            // DoThingsEndOfWhirlAndWin start the free-game win.
            this._iFreeTimes = start.curTotalFreeTimes - start.curUseFreeTimes;
            _lCurTotalWin = start.iTotalWinScore;
            SetGameStatus(enGameState.enGameState_In_SmallGame);
            SetJackpotPoolValue(start.GrandScore, start.MajorScore, start.MinorScore, start.MiniScore, true);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(this._iBetCount * this._iLineCount));
            m_GameTextScp.SetLineCount(start.PayLineNum);
            m_GameTextScp.SetFreeGameTime(start.curUseFreeTimes, start.curTotalFreeTimes);
            this._iFreeGameAllowTimes = start.rmaindSelectDragonTimes;
            // An envelope count above 1 is shown with the plus sprite, and the same condition is
            // passed to the reels with the grid.
            if (start.RedEnvelopeTimes > 1)
            {
                SetLianhuaValue(start.RedEnvelopeTimes, '+');
            }
            if (m_FreeLianhuaRoot != null)
            {
                m_FreeLianhuaRoot.SetActive(false);
            }
            if (m_FreeLianhuaRootV != null)
            {
                m_FreeLianhuaRootV.SetActive(false);
            }
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(TransformServerLineToLocalLine(start.iLineBolck), (start.RedEnvelopeTimes > 1));
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin);
            m_ScrollWhirlScp.StartWhirl(start.timestamp);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetWinSpriteBySymbolDefault(TransformServerLineToLocalLine(start.iLineBolck), (start.RedEnvelopeTimes > 1));
                m_ScrollWhirlScpV.SetPayLineData(start.winPayLineInfo, _lCurTotalWin);
                m_ScrollWhirlScpV.StartWhirl(start.timestamp);
            }
            this._bIsFreeGameAdd = start.bAddSmallGame;
            if (start.bHaveJackPot == 0)
            {
                Debug.Log("do nothing at jackpot ");
            }
            // The running free-game total is replaced by the server's total on every free spin
            // rather than added to.
            _lFreeGameTotalWin = start.iTotalWinScore;
            _bOpenGamble = start.bOpenGamble;

            if (start.winPayLineInfo != null)
            {
                string _showText = string.Empty;
                for (int i = 0; i < start.winPayLineInfo.Length; i++)
                {
                    _showText += "Periode : - \n";
                    _showText += "Line : " + start.winPayLineInfo[i].iLineNum.ToString() + "\n";
                    _showText += "combination : " + start.winPayLineInfo[i].WinSymbol + "\n";
                    _showText += "Bet amount : " + BetCount.ToString() + "\n";
                    _showText += "Odds : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    _showText += "Win total : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier * BetCount).ToString() + "\n";
                    _showText += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(_showText);
            }
        }

        /// <summary>
        /// Pool values from a dedicated update; this also pushes the next poll forward.
        /// </summary>
        private void ProcessUpdateJackpotPool(SC_SUBS_UPDATE_JACKPOT_POOL jackPool)
        {
            SetJackpotPoolValue(jackPool.GrandScore, jackPool.MajorScore, jackPool.MinorScore, jackPool.MiniScore, true);
        }

        /// <summary>
        /// Enters the jackpot card view. A message without a dragon sequence is ignored completely,
        /// so the state and auto mode stay as they were.
        /// </summary>
        private void ProcessStartJackpot(SC_SUBS_GAME_START_JACKPOT startJackpot)
        {
            if (startJackpot.showDragonSeq == null)
            {
                return;
            }
            StopAniAtRoot();
            PasumeAuto();
            SetGameStatus(enGameState.enGameState_In_TURNOVER_DRAGON);
            m_JackpotScp.SetJackpotView(startJackpot.showDragonSeq);
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.SetJackpotView(startJackpot.showDragonSeq);
            }
        }

        /// <summary>
        /// Shows one turned card in both views. A winning turn marks the jackpot and runs the
        /// shared end-of-round path, which in the jackpot state leads to IEJackpotWin; a losing
        /// turn only refreshes chips.
        /// </summary>
        private void ProcessJackpotTurnover(SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnover)
        {
            m_JackpotScp.SetJackpotOneTurn(turnover.posX, turnover.dragonSeqIndex, turnover.dragon);
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.SetJackpotOneTurn(turnover.posX, turnover.dragonSeqIndex, turnover.dragon);
            }

            m_PlayerInfoScp.SetPlayerRealChipsFromServer(turnover.curJetton);
            if (turnover.bAward)
            {
                m_JackpotScp.SetJackpotWin(turnover.JackPotDragon);
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.SetJackpotWin(turnover.JackPotDragon);
                }

                DoThingsEndOfWhirlAndWin(turnover.totalWin, turnover.jackPotScore);
            }
            else
            {
                m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
            }
            _bOpenGamble = turnover.bOpenGamble;
        }

        /// <summary>
        /// Enters the dragon-selection state, which opens the page. The page plays the chosen
        /// dragon and then calls ViewHandleFreeGameTriggerAfterDragons to start the free game.
        /// </summary>
        private void ProcessChoiceDragon(SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON choice)
        {
            StopAniAtRoot();
            SetGameStatus(enGameState.enGameState_In_Select_Dragons);

            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.PlayDragon(choice.SelectWildName, new Action(ViewHandleFreeGameTriggerAfterDragons));
            }

            m_GameTextScp.SetLineCount(choice.PayLineNum);
            m_GameTextScp.SetFreeGameAllowTimes(choice.rmaindSelectDragonTimes);
            m_GameTextScp.SetOneBet(choice.iBet / 10f, this._iLineCount);
            SetJackpotPoolValue(choice.GrandScore, choice.MajorScore, choice.MinorScore, choice.MiniScore);
            m_GameTextScp.SetFreeGameTime(choice.curFreeTimes, choice.curTotalFreeTimes);
            // The free-game total is shown divided by room type, for example 300 / 2 = 150.
            m_GameTextScp.SetTotalWInForGame(UIGame17Config.FloatToLong(_lFreeGameTotalWin / RoomType));
            ChoiceDragonName = choice.SelectWildName;
            this._iFreeGameAllowTimes = choice.rmaindSelectDragonTimes;
            this._bOpenGamble = choice.bOpenGamble;
        }

        /// <summary>
        /// Handles a leave. If another player left, the seat is cleared and this client becomes the
        /// current player. If the local player left, the leave and network pages are closed, and on
        /// success leaving happens now or after the presentation; on failure the reason is shown as
        /// a tip.
        /// </summary>
        void ProcessLeave(SuperDragonProto.SC_SUBS_LEAVE leave)
        {
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                SetPlayerStatusAndSceneStatus(enPlayerState.enPlayerState_Init, string.Empty);
                m_GameTextScp.SetTotalWInForGame(0L);
                m_GameTextScp.SetTotalBetForGame(0L);
                SetCurPlayerInMe(true);
                return;
            }
            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            _gTuichuBox = null;
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);

            if (leave.result)
            {
                // The stored coin is updated only when jetton is above that lower bound.
                if (leave.jetton > -999999999L)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                }
                this._sKnickReason = leave.reason;
                // While the reels are not at rest in the main or free game, leaving is put off by
                // the flag so the round can finish showing.
                if (m_ScrollWhirlScp.CurWhirlStatus != UIGame17ScrollWhirlScp.EnWhirlStatus.ScrollToPosition
                && (this.CurGameStatus == enGameState.enGameState_In_CommonGame || this.CurGameStatus == enGameState.enGameState_In_SmallGame))
                {
                    this._bKnickFromServerForGetoutAfterScroll = true;
                    return;
                }
                // A forced leave at rest happens at once; otherwise it waits for the next end of
                // presentation.
                if (leave.bMustOut)
                {
                    LeaveThisGame();
                    return;
                }
                this._bKnickFromServerForGetoutAfterScroll = true;
            }
            else
            {
                GameManager.ShowReasonType(leave.reason, GameManager.enMessageType.enType_Tip);
            }
        }

        /// <summary>
        /// A bet change is applied to the display and the bet menu closes. Only the per-line bet
        /// changes; the line count stays.
        /// </summary>
        void ProcessChangeBet(SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET bet)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CREDIT_CHANGE));
            this._iBetCount = bet.bet / 10f;
            m_GameTextScp.SetOneBet(this._iBetCount, this._iLineCount);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(this._iBetCount * this._iLineCount));
            m_GameButtonScp.HideBetMenu();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.HideBetMenu();
            }
        }

        /// <summary>
        /// Opens the gamble state and pauses auto. Chips drop by the full raw stake, and
        /// ProcessGambleLeave later adds back whatever stake remains.
        /// </summary>
        void ProcessGambleStart(SC_SUBS_GAMBLE_SELECT_START start)
        {
            StopAniAtRoot();
            m_PlayerInfoScp.ReduceChips(start.GambleAmount);
            SetGameStatus(enGameState.enGameState_In_GAMBLE);
            PasumeAuto();
            if (m_GambleScp != null)
            {
                // Shown amounts are divided by room type. Suit pays are shown at four times the stake
                // and colour pays at twice.
                long amount = UIGame17Config.FloatToLong(start.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmountText(amount);
                m_GambleScp.SetGambleSuitToWIn(amount * 4);
                m_GambleScp.SetGambleRedOrBlackToWin(amount * 2);
                m_GambleScp.SetHistory(start.cardHistory);
            }
            this._lGambleAmount = start.GambleAmount;
        }

        /// <summary>
        /// Shows the turned card and the new stake in the gamble view, with animated amounts. The
        /// raw stake is stored even when the page is closed.
        /// </summary>
        void ProcessGambleSelect(SC_SUBS_GAMBLE_SELECT select)
        {
            if (m_GambleScp != null)
            {
                m_GambleScp.SetHistory(select.cardHistory);
                m_GambleScp.SetCardShow((enCardSelect)select.selectNextCardSuit, select.cardValue);
                long amount = UIGame17Config.FloatToLong(select.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmountTextWithAni(amount);
                m_GambleScp.SetGambleSuitToWInWithAni(amount * 4);
                m_GambleScp.SetGambleRedOrBlackToWinWithAni(amount * 2);
            }
            this._lGambleAmount = select.GambleAmount;
        }

        /// <summary>
        /// Server-confirmed auto count. Auto is restarted at once, so a count above 0 lets Update
        /// spin on the next frame.
        /// </summary>
        void ProcessSetAutoTimes(SuperDragonProto.SC_SUBS_SET_AUTO_TIMES auto)
        {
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
        /// Closing the gamble pays out the current stake as both totals. In the gamble state
        /// DoThingsEndOfWhirlAndWin adds it to chips when positive and plays the leave
        /// presentation.
        /// </summary>
        void ProcessGambleLeave()
        {
            DoThingsEndOfWhirlAndWin(_lGambleAmount, _lGambleAmount);
        }

        void ProcessRefreshBalance(SuperDragonProto.SC_SUBS_REFRESH_BALANCE rb)
        {
            this.m_PlayerInfoScp.SetPlayerRealChipsFromServer(rb.allPacketJetton);
            this.m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
        }
        /// <summary>
        /// Only spectators act on this: they mirror the player's skip through the same click logic,
        /// which sends nothing for a spectator.
        /// </summary>
        void ProgressWhrilSkip()
        {
            if (this.IsMyPlayNow)
            {
                return;
            }
            this.HandleSpinSortClick();
        }

        /// <summary>
        /// Restores a main-game scene from JSON, including the remaining auto count, and schedules
        /// the next spin after the usual pause.
        /// </summary>
        private void ViewHandleMainGameScene(string sceneInfo)
        {
            SuperDragonProto.CommonGame_Show_Scene mainGame = JsonUtility.FromJson<SuperDragonProto.CommonGame_Show_Scene>(sceneInfo);
            SetForAutoStatus(mainGame.remaindAutoTimes);
            RestartAuto(false);
            m_GameButtonScp.SetAutoStatus(_bIsAuto, mainGame.remaindAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoStatus(_bIsAuto, mainGame.remaindAutoTimes, false);
            }
        }

        /// <summary>
        /// Restores an open gamble from JSON, deducting the stake from chips just as
        /// ProcessGambleStart does.
        /// </summary>
        private void ViewHandleGambleScene(string sceneInfo)
        {
            Gamble_Scene gambleScene = JsonUtility.FromJson<Gamble_Scene>(sceneInfo);

            if (m_GambleScp != null)
            {
                m_GambleScp.SetHistory(gambleScene.cardColorHistory);
                m_GambleScp.ResetCardShow(gambleScene.haveShowCard);
                long amount = UIGame17Config.FloatToLong(gambleScene.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmountText(amount);
                m_GambleScp.SetGambleSuitToWIn(amount * 4);
                m_GambleScp.SetGambleRedOrBlackToWin(amount * 2);
            }
            m_PlayerInfoScp.ReduceChips(gambleScene.GambleAmount);
            this._lGambleAmount = gambleScene.GambleAmount;
        }

        /// <summary>
        /// Restores free-game counters from JSON. Both the round total and the free-game total take
        /// the scene's total win.
        /// </summary>
        private void ViewHandleFreeGameScene(string sceneInfo)
        {
            FreeGame_Scene freeGame = JsonUtility.FromJson<FreeGame_Scene>(sceneInfo);

            this._lCurTotalWin = freeGame.totalWin;
            this._lFreeGameTotalWin = freeGame.totalWin;
            m_GameTextScp.SetFreeGameTime(freeGame.curFreeTimes, freeGame.TotalFreeTimes);
            m_GameTextScp.SetFreeGameAllowTimes(freeGame.rmaindSelectDragonTimes);
            // Free spins left are total minus used. When used is not below total, the state is set
            // back to the main game.
            this._iFreeTimes = freeGame.TotalFreeTimes - freeGame.curFreeTimes;
            this._iFreeGameAllowTimes = freeGame.rmaindSelectDragonTimes;
            ChoiceDragonName =  freeGame.selectDragonName;
            if(freeGame.curFreeTimes - freeGame.TotalFreeTimes >= 0)
            {
                this.SetGameStatus(enGameState.enGameState_In_CommonGame);
            }
        }

        /// <summary>
        /// Restores the jackpot card view by showing each card already turned in both layouts,
        /// passing the number of turned cards along with each one.
        /// </summary>
        private void ViewHandleJackpotGameScene(string sceneInfo)
        {
            TurnOverDragon_Scene jackpot = JsonUtility.FromJson<TurnOverDragon_Scene>(sceneInfo);
            this._lCurTotalWin = jackpot.totalWin;
            m_GameTextScp.SetTotalWInForJackpot(0L);
            if (jackpot.haveTurnOver != null)
            {
                for (int i = 0; i < jackpot.haveTurnOver.Length; i++)
                {
                    m_JackpotScp.SetJackpotHavenTurn(jackpot.haveTurnOver[i].posX, jackpot.haveTurnOver.Length, jackpot.haveTurnOver[i].Dragon);
                    if (m_JackpotScpV != null)
                    {
                        m_JackpotScpV.SetJackpotHavenTurn(jackpot.haveTurnOver[i].posX, jackpot.haveTurnOver.Length, jackpot.haveTurnOver[i].Dragon);
                    }
                }

            }
        }

        /// <summary>
        /// Each ViewHandle starter below stops its own earlier coroutine before starting a new one,
        /// so at most one of each runs.
        /// </summary>
        private void ViewHandleJackpotWin(long totalwin, long curWin)
        {
            if (_jackpotWinCor != null)
            {
                this.StopCoroutine(_jackpotWinCor);
            }
            _jackpotWinCor = this.StartCoroutine(this.IEJackpotWin(totalwin, curWin));
        }

        private void ViewHandleJackpotTriggerNow(bool isHaveWinTextJump)
        {
            if (_jackpotTriggerCor != null)
            {
                this.StopCoroutine(_jackpotTriggerCor);
            }
            _jackpotTriggerCor = this.StartCoroutine(this.IEJackpotTrigger(isHaveWinTextJump));
        }

        /// <summary>
        /// Callback from the dragon page once its animation ends. It enters the free game and
        /// schedules the first free spin after the usual pause.
        /// </summary>
        private void ViewHandleFreeGameTriggerAfterDragons()
        {
            SetGameStatus(enGameState.enGameState_In_SmallGame);

            AutoStart(false);
        }

        /// <summary>
        /// Clears the pending free-game flag before starting the free-game win presentation.
        /// </summary>
        private void ViewHandleFreeGameWin()
        {
            Debug.Log("Free game win now");
            this._bIsFreeGameWill = false;
            if (_freeGameWinCor != null)
            {
                this.StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = this.StartCoroutine(this.IEFreeGameWin());
        }

        private void ViewFreeGameTriggerNow(bool isChangeStatus)
        {
            if (_freeGameTriggerCor != null)
            {
                this.StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = this.StartCoroutine(this.IEFreeGameTrigger(isChangeStatus));
        }

        private void ViewHandleGambleLeaveWin()
        {
            if (_gambleLeaveCor != null)
            {
                this.StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = this.StartCoroutine(this.IEGambleWin());
        }
        #endregion

        #region status
        /// <summary>
        /// Switches the visible game mode. It closes the dragon and gamble pages unless they belong
        /// to the new state, hides every mode root in both layouts, records the state, then shows
        /// the roots and plays the music for the new state. The gamble button is always disabled
        /// here, so callers that allow gambling enable it afterwards.
        /// </summary>
        private void SetGameStatus(enGameState gameStatus)
        {
            if (gameStatus != enGameState.enGameState_In_Select_Dragons)
            {
                CloseSelectDragonPage();
            }
            if (gameStatus != enGameState.enGameState_In_GAMBLE)
            {
                CloseGamblePage();
            }
            if (gameStatus != enGameState.enGameState_In_SmallGame)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(false);
                }
                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(false);
                }
            }

            m_GameButtonScp.SetGambleButtonStatus(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetGambleButtonStatus(false);
            }
            // Hiding every root first means each state only needs to switch on its own roots.
            m_MainGameRoot.SetActive(false);
            this.m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                this.m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }

            m_CoinAndIngost3DRoot.SetActive(false);
            if (m_CoinAndIngost3DRootV != null)
            {
                m_CoinAndIngost3DRootV.SetActive(false);
            }
            m_JackpotRoot.SetActive(false);
            if (m_JackpotRootV != null)
            {
                m_JackpotRootV.SetActive(false);
            }
            m_FreeGameRoot.SetActive(false);
            if (m_FreeGameRootV != null)
            {
                m_FreeGameRootV.SetActive(false);
            }
            m_BigBagRoot.SetActive(false);
            if (m_BigBagRootV != null)
            {
                m_BigBagRootV.SetActive(false);
            }
            m_FreeWinRoot.SetActive(false);
            if (m_FreeWinRootV != null)
            {
                m_FreeWinRootV.SetActive(false);
            }
            this._curGameStatus = gameStatus;
            switch (gameStatus)
            {
                case enGameState.enGameState_Init:
                case enGameState.enGameState_In_CommonGame:
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_DRAGON));
                    m_MainGameRoot.SetActive(true);
                    this.m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        this.m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }

                    m_GameButtonScp.SetBetMenuButtonShow(true);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetBetMenuButtonShow(true);
                    }

                    m_SpinButton.ResetButtonStatusForCLick();
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ResetButtonStatusForCLick();
                    }

                    // The 3D coin and ingot roots stay hidden while the rule page is open.
                    if (m_RuleRoot == null)
                    {
                        m_CoinAndIngost3DRoot.SetActive(true);
                        if (m_CoinAndIngost3DRootV != null)
                        {
                            m_CoinAndIngost3DRootV.SetActive(true);
                        }
                    }
                    break;
                case enGameState.enGameState_In_SmallGame:
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_FREEGAME));
                    m_FreeGameRoot.SetActive(true);
                    this.m_FreeGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_FreeGameRootV != null)
                    {
                        m_FreeGameRootV.SetActive(true);
                        this.m_FreeGameRootV.transform.parent.gameObject.SetActive(true);
                    }

                    m_GameButtonScp.SetBetMenuButtonShow(false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetBetMenuButtonShow(false);
                    }
                    if (m_RuleRoot == null)
                    {
                        m_CoinAndIngost3DRoot.SetActive(true);
                        if (m_CoinAndIngost3DRootV != null)
                        {
                            m_CoinAndIngost3DRootV.SetActive(true);
                        }
                    }
                    break;
                case enGameState.enGameState_In_Select_Dragons:
                    m_MainGameRoot.SetActive(true);
                    this.m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        this.m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    // The dragon-select music changes only when the page was opened or reused.
                    if (OpenSelectDragonPage())
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_CHOOSEDRAGON));
                    }
                    break;
                case enGameState.enGameState_In_TURNOVER_DRAGON:
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_GAMBLE));
                    m_JackpotRoot.SetActive(true);
                    if (m_JackpotRootV != null)
                    {
                        m_JackpotRootV.SetActive(true);
                    }
                    if (m_JackpotScp != null)
                    {
                        m_JackpotScp.InitView();
                    }
                    if (m_JackpotScpV != null)
                    {
                        m_JackpotScpV.InitView();
                    }
                    break;
                case enGameState.enGameState_In_GAMBLE:
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_BG_DRAGON));
                    OpenGamblePage();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a player state to a game state and restores the matching scene from JSON. Nothing
        /// happens when the player-info script is missing. The offline state only clears the player
        /// panel and keeps the game state.
        /// </summary>
        private void SetPlayerStatusAndSceneStatus(enPlayerState playerStatus, string sceneInfo)
        {
            if (!m_PlayerInfoScp) return;
            this._curPlayerStatus = playerStatus;
            switch (playerStatus)
            {
                case enPlayerState.enPlayerState_Init:
                case enPlayerState.enPlayerState_None:
                    m_PlayerInfoScp.ClearInfo();
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    this.ViewHandleMainGameScene(sceneInfo);
                    break;
                case enPlayerState.enPlayerState_Playing_Small_Game_Show:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_SmallGame);
                    this.ViewHandleFreeGameScene(sceneInfo);
                    break;
                case enPlayerState.enPlayerState_TurnOver_Dragon:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_TURNOVER_DRAGON);
                    this.ViewHandleJackpotGameScene(sceneInfo);
                    break;
                case enPlayerState.enPlayerState_Gamble:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(enGameState.enGameState_In_GAMBLE);
                    this.ViewHandleGambleScene(sceneInfo);
                    break;
                case enPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearInfo();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Replays the last message stored with the table so a rejoining client ends in the same
        /// view. Messages for another game id are ignored, and some commands are adjusted or
        /// skipped before being processed with isRevert true.
        /// </summary>
        private void ReverseThePreviousProtocol(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            SC_CMD_GAME_MESSAGE subscmd = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(msg);
            if (subscmd.gameid.CompareTo(this.GameId) != 0)
            {
                return;
            }
            try
            {
                Game17_EventArgs_GameMsg msgArgs = new Game17_EventArgs_GameMsg();
                msgArgs.iCmd = subscmd.subcmd;
                bool canPlay = true;
                switch ((command)subscmd.subcmd)
                {

                    // A plain spin with no jackpot or free game loses its pay lines, so no win is
                    // shown again.
                    case Dragons5Proto.command.SUBS_GAME_START:
                        msgArgs.mStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(subscmd.body.privatedata);
                        if (!msgArgs.mStart.bHaveJackPot && !msgArgs.mStart.bHaveSmallGame)
                        {
                            msgArgs.mStart.winPayLineInfo = null;
                        }
                        // Chips get the stake back first, because ProcessGameStart deducts it
                        // again: with bet 2.5, 30 lines and room type 2, +150 here and −150 there.
                        // The total win is then subtracted from the shown chips.
                        m_PlayerInfoScp.AddChips(Convert.ToInt64((this._iBetCount * this._iLineCount) * RoomType));
                        m_PlayerInfoScp.ReduceChips(msgArgs.mStart.iTotalWinScore);
                        m_PlayerInfoScp.SetPlayerRealChipsFromServer(msgArgs.mStart.curJetton);
                        break;
                    case Dragons5Proto.command.SUBS_GAME_SMALLGAME_START:
                        msgArgs.mFreeGame = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(subscmd.body.privatedata);
                        msgArgs.mFreeGame.winPayLineInfo = null;
                        m_GameTextScp.SetTotalWInForGame(UIGame17Config.FloatToLong(msgArgs.mFreeGame.iTotalWinScore / RoomType));
                        // When every free spin is used and no dragon pick is left, the free game
                        // is over. The replay is dropped and the main game is shown.
                        if (((msgArgs.mFreeGame.curUseFreeTimes - msgArgs.mFreeGame.curTotalFreeTimes) == 0) && (msgArgs.mFreeGame.rmaindSelectDragonTimes < 1))
                        {
                            msgArgs.mFreeGame = null;
                            canPlay = false;
                            this.SetGameStatus(enGameState.enGameState_In_CommonGame);
                        }
                        else
                        {
                            m_PlayerInfoScp.ReduceChips(msgArgs.mFreeGame.iTotalWinScore);
                        }
                        break;
                    case Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL:
                        msgArgs.mUpdateJackpotPool = JsonUtility.FromJson<SC_SUBS_UPDATE_JACKPOT_POOL>(subscmd.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_GAME_START_JACKPOT:
                        msgArgs.mStartJackpot = JsonUtility.FromJson<SC_SUBS_GAME_START_JACKPOT>(subscmd.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                        // A jackpot turn is replayed only while the player is still in the turning
                        // state; otherwise nothing more happens.
                        if (this._curPlayerStatus != enPlayerState.enPlayerState_TurnOver_Dragon)
                        {
                            return;
                        }
                        else
                        {
                            msgArgs.mJackpotTurnover = JsonUtility.FromJson<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(subscmd.body.privatedata);
                        }
                        break;
                    case Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                        msgArgs.mChoiceDragon = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(subscmd.body.privatedata);
                        // A positive pick count is raised by one before the replay, for example 2
                        // becomes 3.
                        if (msgArgs.mChoiceDragon.rmaindSelectDragonTimes > 0)
                        {
                            msgArgs.mChoiceDragon.rmaindSelectDragonTimes++;
                        }
                        break;
                    case Dragons5Proto.command.SUBS_LEAVE:
                        msgArgs.mLeave = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(subscmd.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_BROAD_CHANGE_BET:
                        msgArgs.mChangeBet = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(subscmd.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_BROAD_CHANGE_LINE:
                        canPlay = false;
                        break;
                    // Gamble messages are never replayed; the gamble scene restored earlier covers
                    // them.
                    case Dragons5Proto.command.SUBS_GAMBLE_SELECT_START:
                    case Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                    case Dragons5Proto.command.SUBS_GAMBLE_SELECT:
                        return;
                    case Dragons5Proto.command.SUBS_SET_AUTO_TIMES:
                        msgArgs.mAutoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(subscmd.body.privatedata);
                        break;
                    default:
                        canPlay = false;
                        break;
                }
                if (canPlay)
                {
                    this.ProcessGameMessage(msgArgs, true);
                }
            }
            catch (Exception e)
            {
                // A parse or handler failure is logged with the sub-command, and the room stays as
                // rebuilt.
                Debug.LogError("reverce last command error! " + e.Message + " " + subscmd.subcmd);
            }
        }

        /// <summary>
        /// Builds a [column, row] grid of 5 × 3 from server rows. Each entry's row index is clamped
        /// to 0–2 and its symbols fill columns in order, so row 5 lands on row 2 and overwrites it.
        /// Null input gives null, cells with no symbol stay null, and each row is expected to hold
        /// at most five symbols.
        /// </summary>
        private string[,] TransformServerLineToLocalLine(SymbolList[] lineBolck)
        {
            if (lineBolck == null)
            {
                return null;
            }
            string[,] localLine = new string[5, 3];
            for (int i = 0; i < lineBolck.Length; i++)
            {
                if (lineBolck[i].Symbol != null)
                {
                    for (int j = 0; j < lineBolck[i].Symbol.Length; j++)
                    {
                        int row = Mathf.Clamp(lineBolck[i].row, 0, 2);
                        localLine[j, row] = lineBolck[i].Symbol[j];
                    }
                }
            }
            return localLine;
        }

        /// <summary>
        /// Keeps _bIsAuto and _iAutoTimes in step: a count of 0 or less turns auto off and stores
        /// 0.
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
                Debug.Log(GameConfig.GetColorContent(4, "change auto bool to true" + this._iAutoTimes));
            }
        }

        /// <summary>
        /// Sets when the next spin may start. The free game always allows it; the main game is
        /// blocked while auto is paused, unless the spin button is held. isNow makes it due at
        /// once, otherwise after the auto-spin gap; when blocked the timer is cleared.
        /// </summary>
        private void AutoStart(bool isNow)
        {
            bool _canStart = false;
            if (this._curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                _canStart = true;
            }
            else if (this._bIsAutoPasume)
            {
                _canStart = false;
            }
            else
            {
                _canStart = true;
            }
            if (this.m_SpinButton != null && this.m_SpinButton.CurClickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
            {
                _canStart = true;
            }
            if (_canStart)
            {
                if (isNow)
                {
                    this._fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    this._fAutoNextTime = Time.realtimeSinceStartup + UIGame17Config._AUTO_SCROLL_CLIP_TIME_;
                }
            }
            else
            {
                this._fAutoNextTime = -1f;
            }
        }

        /// <summary>
        /// Pauses without losing the auto count, so RestartAuto can carry on from the same number.
        /// </summary>
        private void PasumeAuto()
        {
            this._bIsAutoPasume = true;
            this._fAutoNextTime = -1f;
        }

        private void RestartAuto(bool isNow)
        {
            this._bIsAutoPasume = false;
            this.AutoStart(isNow);
        }

        #endregion

        #region corotine
        /// <summary>
        /// Free-game trigger presentation: it locks the spin buttons, waits, refreshes chips and
        /// resets the win text, plays the trigger animation at the coin positions, then enters
        /// dragon selection when isChangeStatus is set. All of it depends on m_BigBagRoot being
        /// assigned; without it the coroutine ends at once and _bIsFreeGameWill keeps its value.
        /// </summary>
        private IEnumerator IEFreeGameTrigger(bool isChangeStatus)
        {
            if (m_BigBagRoot)
            {
                m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.CanNotClick);
                m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.CanNotClick);
                m_BigBagRoot.SetActive(false);
                if (m_BigBagRootV != null)
                {
                    m_BigBagRootV.SetActive(false);
                }
                yield return new WaitForSeconds(1.5f);
                this.m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                m_GameTextScp.SetTotalWinForGameWithAni(0, 0f, true);
                yield return new WaitForSeconds(UIGame17Config._FREE_GAME_ANI_SHOW_CATCH_TIME_);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CHOOSE_TRIGGER));
                // The first two entries are the coin position passed to both frame animations.
                int[] coinPs = m_ScrollWhirlScp.GetCoinPSForJackpotAgain();
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.PlayFreeGameAni(coinPs[0], coinPs[1]);
                    m_FrameAniScp.PlayYanhuaPS();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.PlayFreeGameAni(coinPs[0], coinPs[1]);
                    m_FrameAniScpV.PlayYanhuaPS();
                }
                yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_TOTAL_TIME_);
                m_BigBagRoot.SetActive(false);
                if (m_BigBagRootV != null)
                {
                    m_BigBagRootV.SetActive(false);
                }
                m_GameTextScp.SetFreeGameAllowTimes(_iFreeGameAllowTimes);
                if (isChangeStatus)
                {
                    StopAniAtRoot();
                    this.SetGameStatus(enGameState.enGameState_In_Select_Dragons);
                    m_GameTextScp.SetFreeGameAllowTimes(1);
                    // One free spin is marked pending so that, once the dragon is chosen, Update's
                    // free-game branch and SendFreeGameStart pass their count checks.
                    this._iFreeTimes = 1;
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_CHOOSE_OVER));
                }
                this._bIsFreeGameWill = false;
            }
        }

        /// <summary>
        /// Ends a free-game round. With no picks left and a positive free total, it shows the win
        /// panel with coin rain; it then either returns to the main game, with gamble and auto
        /// restored, or goes back to dragon selection. A put-off leave runs at the end.
        /// </summary>
        private IEnumerator IEFreeGameWin()
        {
            if (m_FreeWinRoot)
            {
                yield return new WaitForSeconds(UIGame17Config._FREE_GAME_ANI_SHOW_CATCH_TIME_);
                if ((this._iFreeGameAllowTimes <= 0) && (this._lFreeGameTotalWin > 0L))
                {
                    m_FreeWinRoot.SetActive(true);
                    if (m_FreeWinRootV != null)
                    {
                        m_FreeWinRootV.SetActive(true);
                    }
                    m_GameTextScp.SetFreeGameTotalWin(UIGame17Config.FloatToLong(_lFreeGameTotalWin / RoomType));
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_FREEGAME_OVER));
                    yield return new WaitForSeconds(UIGame17Config._FREE_GAME_SHOW_RESULT_CATHC_TIME_);
                    yield return PlayFullSceneCoinFly();
                    yield return new WaitForSeconds(UIGame17Config._FREE_GAME_SHOW_WIN_ROOT_TIME_);
                    StopFullSceneCoinFly();
                }
                m_FreeWinRoot.SetActive(false);
                if (m_FreeWinRootV != null)
                {
                    m_FreeWinRootV.SetActive(false);
                }
                StopAniAtRoot();
                // With no picks left the free-game total is reset and the shown total switches to
                // the round total divided by room type.
                if (this._iFreeGameAllowTimes <= 0)
                {
                    this.m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    this._lFreeGameTotalWin = 0L;
                    m_GameTextScp.SetTotalWInForGame(UIGame17Config.FloatToLong(_lCurTotalWin / RoomType));
                    SetGameStatus(enGameState.enGameState_In_CommonGame);
                    m_GameButtonScp.SetGambleButtonStatus(this._lCurTotalWin > 0L);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetGambleButtonStatus(this._lCurTotalWin > 0L);
                    }
                    RestartAutoTimeWithSetButton();
                    m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                    }
                    this.ChoiceDragonName = string.Empty;
                }
                else
                {
                    SetGameStatus(enGameState.enGameState_In_Select_Dragons);
                    m_GameTextScp.SetFreeGameAllowTimes(_iFreeGameAllowTimes);
                    this._iFreeTimes = 1;
                }
                if (this._bKnickFromServerForGetoutAfterScroll)
                {
                    this.LeaveThisGame();
                }
            }
        }

        /// <summary>
        /// Jackpot trigger presentation. When the round also won something, the spin buttons are
        /// locked and the win text is reset first. It then plays the trigger animations at the
        /// middle-reel coin position, enters the card view and asks the server to start the
        /// jackpot.
        /// </summary>
        private IEnumerator IEJackpotTrigger(bool isHaveWinTextJump)
        {

            if (this.m_JackpotRoot)
            {
                if (isHaveWinTextJump)
                {
                    m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.CanNotClick);
                    m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.CanNotClick);
                    yield return new WaitForSeconds(1.5f);
                    this.m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    m_GameTextScp.SetTotalWinForGameWithAni(0, 0f, true);
                    yield return new WaitForSeconds(UIGame17Config._JACKPOT_ANI_SHOW_CATCH_TIME_);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_GAMBLE_TRIGGER));
                int[] coinPs = m_ScrollWhirlScp.GetCoinAtMidThreeWhirl();
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.PlayRechargedAni(coinPs[0], coinPs[1]);
                    m_FrameAniScp.PlayFreeGameAni(coinPs[0], coinPs[1]);
                    m_FrameAniScp.PlayYanhuaPS();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.PlayRechargedAni(coinPs[0], coinPs[1]);
                    m_FrameAniScpV.PlayFreeGameAni(coinPs[0], coinPs[1]);
                    m_FrameAniScpV.PlayYanhuaPS();
                }
                yield return new WaitForSeconds(UIGame17Config._3D_BIG_BAG_TOTAL_TIME_);
                m_BigBagRoot.SetActive(false);
                if (m_BigBagRootV != null)
                {
                    m_BigBagRootV.SetActive(false);
                }
                yield return new WaitForSeconds(UIGame17Config._FREE_GAME_SHOW_BIG_BAG_TIME_);
                m_BigBagRoot.SetActive(false);
                if (m_BigBagRootV != null)
                {
                    m_BigBagRootV.SetActive(false);
                }
                StopAniAtRoot();
                m_GameTextScp.SetTotalBetForJackpot(Convert.ToInt64(this._iBetCount * this._iLineCount));
                m_GameTextScp.SetTotalWInForJackpot(0L);
                SetGameStatus(enGameState.enGameState_In_TURNOVER_DRAGON);
                // The server reply to this request is the start-jackpot message handled by
                // ProcessStartJackpot.
                SendJackpotStart();
                this._bIsJackpotWIll = false;
            }
        }

        /// <summary>
        /// Shows a jackpot win: it highlights the winning card, animates the jackpot and total
        /// amounts, then stops the effects, returns to the main game, restores the gamble and auto
        /// buttons, and runs a put-off leave.
        /// </summary>
        private IEnumerator IEJackpotWin(long totalWin, long curWin)
        {
            if (this.m_JackpotScp)
            {
                m_JackpotScp.ShowWinSelect();
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.ShowWinSelect();
                }
                yield return new WaitForSeconds(UIGame17Config._JACKPOT_WIN_SHOW_CATCH_TIME_);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_GAMBLE_WIN));
                m_JackpotScp.ShowJackpotWin();
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.ShowJackpotWin();
                }
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.PlayYanhuaPS();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.PlayYanhuaPS();
                }
                m_GameTextScp.SetJackpotWinValueTextWithAni(curWin);
                m_GameTextScp.SetTotalWinForJackpotWithAni(totalWin);
                yield return new WaitForSeconds(UIGame17Config._JACKPOT_WIN_SHOW_TOTAL_TIME_);
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopYanhuaPS();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopYanhuaPS();
                }
                m_JackpotScp.StopTween();
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.StopTween();
                }
                StopAniAtRoot();
                m_GameTextScp.SetTotalWInForGame(totalWin);
                m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                SetGameStatus(enGameState.enGameState_In_CommonGame);
                m_GameButtonScp.SetGambleButtonStatus(this._lCurTotalWin > 0);
                m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetGambleButtonStatus(_lCurTotalWin > 0);
                    m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                }
                RestartAutoTimeWithSetButton();
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }
            }
        }

        /// <summary>
        /// Gamble payout: it shows the win panel and coin rain only for a positive stake, then
        /// returns to the main game with the stake divided by room type as the total. The put-off
        /// leave check runs even when no gamble page exists.
        /// </summary>
        private IEnumerator IEGambleWin()
        {
            if (this.m_GambleScp)
            {
                if (_lGambleAmount > 0L)
                {
                    m_GambleScp.ShowGambleWin();
                    m_GambleScp.SetGambleWinAmount(0L);
                    m_GambleScp.SetGambleWinAmountWithAni(_lGambleAmount / RoomType);
                    yield return PlayFullSceneCoinFly();
                    yield return new WaitForSeconds(UIGame17Config._GAMBLE_WIN_SHOW_ANI_TIME_);
                    StopFullSceneCoinFly();
                    yield return new WaitForSeconds(UIGame17Config._GAMBLE_WIN_SHOW_CATCH_TIME_);
                }
                m_GambleScp.CloseGambleWin();
                StopAniAtRoot();
                SetGameStatus(enGameState.enGameState_In_CommonGame);
                m_GameTextScp.SetTotalWInForGame(UIGame17Config.FloatToLong(_lGambleAmount / RoomType));
                m_GameButtonScp.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetAutoStatus(_bIsAuto, _iAutoTimes, false);
                }
                RestartAutoTimeWithSetButton();
            }
            if (this._bKnickFromServerForGetoutAfterScroll)
            {
                LeaveThisGame();
            }
        }
        /// <summary>
        /// Shows the lianhua roots, plays the lianhua animation, then shows the multiplier roots
        /// again after the lianhua show time.
        /// </summary>
        IEnumerator IEShowLianhua()
        {
            if (m_FreeLianhuaRoot != null)
            {
                m_FreeLianhuaRoot.SetActive(true);
            }
            if (m_FreeLianhuaRootV != null)
            {
                m_FreeLianhuaRootV.SetActive(true);
            }
            if (m_FreeMuliteRoot != null)
            {
                m_FreeMuliteRoot.SetActive(false);
            }
            if (m_FreeMuliteRootV != null)
            {
                m_FreeMuliteRootV.SetActive(false);
            }
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayLianhua(false);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayLianhua(false);
            }

            m_FreeMuliteRoot.SetActive(false);
            if (m_FreeMuliteRootV != null)
            {
                m_FreeMuliteRootV.SetActive(false);
            }
            yield return new WaitForSeconds(UIGame17Config._FREE_GAME_SHOW_LIAN_HUA_TIME_);
            m_FreeMuliteRoot.SetActive(true);
            if (m_FreeMuliteRootV != null)
            {
                m_FreeMuliteRootV.SetActive(true);
            }
        }
        internal void StopFrameAni()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopBothAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopBothAni();
            }
        }

        /// <summary>
        /// Stops each running presentation coroutine, tween and frame animation and resets the reel
        /// animations. Callers use it before any state change so no old coroutine changes the new
        /// view.
        /// </summary>
        private void StopAniAtRoot()
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = null;
            if (_freeGameShowLianhuaCor != null)
            {
                StopCoroutine(_freeGameShowLianhuaCor);
            }
            _freeGameShowLianhuaCor = null;
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = null;
            if (_gambleLeaveCor != null)
            {
                StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = null;
            if (m_GameTextScp != null)
            {
                m_GameTextScp.StopTween();
            }
            if (m_GambleScp != null)
            {
                m_GambleScp.StopTween();
            }
            if (_jackpotTriggerCor != null)
            {
                StopCoroutine(_jackpotTriggerCor);
            }
            if (_jackpotWinCor != null)
            {
                StopCoroutine(_jackpotWinCor);
            }
            if (m_JackpotScp != null)
            {
                m_JackpotScp.StopTween();
            }
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.StopTween();
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.StopBothAniAndRestSceneStatus();
            }
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.StopBothAniAndRestSceneStatus();
            }
            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.ResetDragonFlame();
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

        /// <summary>
        /// Maps reel status to IsWhirlingNow and the spin button face. At rest the button returns
        /// to default; Scrolling and Settlement both count as whirling. Other statuses change
        /// nothing.
        /// </summary>
        private void HandleScrollWhrilStatusChange(UIGame17ScrollWhirlScp.EnWhirlStatus enWhirlStatus)
        {
            if (enWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.ScrollToPosition)
            {
                this.IsWhirlingNow = false;
                if (this.m_SpinButton != null)
                {
                    this.m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.Defalut);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.Defalut);
                }
            }
            else
                if (enWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.Scrolling)
                {
                    this.IsWhirlingNow = true;
                    if (this.m_SpinButton != null)
                    {
                        this.m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.StopScroll);
                    }
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.StopScroll);
                    }
                }
                else
                    if (enWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.Settlement)
                    {
                        this.IsWhirlingNow = true;
                        if (this.m_SpinButton != null)
                        {
                            this.m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.StopSettlement);
                        }
                        if (m_SpinButtonV != null)
                        {
                            m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.StopSettlement);
                        }
                    }
        }
        #endregion

        /// <summary>
        /// Each pool value received pushes the next poll a full request interval away, then the
        /// four values are written to the game and jackpot texts.
        /// </summary>
        private void SetJackpotPoolValue(long grandVal, long majorVal, long minorVal, long miniVal, bool isNeedAni = false)
        {
            _fUpdateJackpotPoolTime = Time.time + UIGame17Config._TIME_JACKPOT_REQ_INTERVAL_;
            m_GameTextScp.SetFourBigGoldJustValueForGame(grandVal, majorVal, minorVal, miniVal, false);
            m_GameTextScp.SetFourBigGoldJustValueForJackpot(grandVal, majorVal, minorVal, miniVal, false);
        }
        /// <summary>
        /// Callers yield on this, so the coin particles start 0.5 s after the rain sound.
        /// </summary>
        private IEnumerator PlayFullSceneCoinFly()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_COINS_RAINING));
            yield return new WaitForSeconds(0.5f);
            if ( m_FrameAniScp != null)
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
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_COINS_RAINING));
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
        /// Called after each counting request, so the server's reply carrying the next sequence
        /// passes ProcessNeedRevertGame.
        /// </summary>
        private void AddHeartIfHaveLogicInMessage()
        {
            this.LogicSeq++;
        }

        #region senddata
        /// <summary>
        /// Requests a main-game spin and returns whether it was sent. It refuses for spectators,
        /// while reels move, while a free game or jackpot is pending, and when chips cannot cover
        /// bet × lines × room type.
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
            if (this._bIsFreeGameWill || this._bIsJackpotWIll)
            {
                return false;
            }

            // For example bet 2.5, 30 lines and room type 2 need 150. Without enough chips, auto
            // mode is stopped on the server; a manual spin shows a shortage tip instead.
            if (!m_PlayerInfoScp.CheckReduiceChips(Convert.ToInt64((this._iBetCount * this._iLineCount) * RoomType)))
            {
                if (_bIsAuto)
                {
                    StopAutoTime();
                }
                else
                {
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                }
                return false;
            }
            // The bet goes back in tenths: 2.5 becomes 25.
            CS_SUBS_GAME_START start = new CS_SUBS_GAME_START { LineCount = this._iLineCount, iBet = Convert.ToInt32(_iBetCount * 10), bIsAuto = this._bIsAuto };
            string str_msgbody = JsonUtility.ToJson(start);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAME_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
            if (!_bIsAuto)
            {
                m_GameButtonScp.SetSpinButtonGray();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetSpinButtonGray();
                }
            }
            // Starts the reply deadline that blocks Update from scheduling again until a start
            // reply clears it.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame17Config._TIME_NETWORK_BUFFER_;
            return true;
        }

        /// <summary>
        /// Requests the next free spin with a default request body, under the same player and reel
        /// checks, and only while at least one free spin is left.
        /// </summary>
        internal void SendFreeGameStart()
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            Debug.Log("send free game + " + this.IsWhirlingNow + " " + this._iFreeTimes);
            if (this.IsWhirlingNow)
            {
                return;
            }
            if (this._iFreeTimes <= 0)
            {
                return;
            }
            CS_SUBS_GAME_START freeStart = new CS_SUBS_GAME_START();
            string str_msgbody = JsonUtility.ToJson(freeStart);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame17Config._TIME_NETWORK_BUFFER_;
        }

        /// <summary>
        /// Sent at the end of IEJackpotTrigger to open the card view.
        /// </summary>
        internal void SendJackpotStart()
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON start = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
            string str_msgbody = JsonUtility.ToJson(start);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Requests turning one jackpot card at the given button position; returns false for
        /// spectators.
        /// </summary>
        internal bool SendJackpotTurnOver(int willTurnIndex, int btnIndex)
        {
            if (!this._bIsMyPlayNow)
            {
                return false;
            }
            CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON start = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { dragonSeqIndex = willTurnIndex, posX = btnIndex, posY = 0 };
            string str_msgbody = JsonUtility.ToJson(start);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
            return true;
        }

        internal void SendChoiceDragon(string dragonName)
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON select = new CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON { SelectWildName = dragonName };
            string str_msgbody = JsonUtility.ToJson(select);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Sends the back-to-lobby command directly rather than as a game message, so LogicSeq is
        /// not raised. The network page pushed here is popped by ProcessLeave.
        /// </summary>
        internal void SendLeaveGame()
        {
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_FiveDragon;
            UGUITools.Push(UGUITools.S_NETWORKPAGE);
            string str_msgbody = JsonUtility.ToJson(new CS_CMD_ROOM_BACKLOBBY
            {
                cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY
            });
            NetworkManager.Send(str_msgbody);
        }

        /// <summary>
        /// Steps the bet through _iBetAray with wrap-around, and only when CheckForChangeBet allows
        /// it. With [10, 20, 50]: at 2.0, +1 gives 50; at 5.0, +1 wraps to 10; at 1.0, −1 wraps to
        /// 50. A bet not in the array leaves the index at 0 and picks the first entry.
        /// </summary>
        internal void SendBetAdd(int addCount)
        {
            if (!IsMyPlayNow)
            {
                return;
            }
            // Bets cannot change during the free game; the menu just closes.
            if (this._curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.HideBetMenu();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.HideBetMenu();
                }
                return;
            }
            if (!CheckForChangeBet())
            {
                return;
            }
            int nextBetIndex = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                if (Convert.ToInt64((this._iBetCount * 10)) == _iBetAray[i])
                {
                    nextBetIndex = i + addCount;
                    break;
                }
            }
            if (nextBetIndex < 0)
            {
                nextBetIndex = _iBetAray.Length - 1;
            }
            if (nextBetIndex >= _iBetAray.Length)
            {
                nextBetIndex = 0;
            }
            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET broadBet = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET() { bet = _iBetAray[nextBetIndex] };
            string str_msgbody = JsonUtility.ToJson(broadBet);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Requests the bet at a menu index. The index must be within _iBetAray.
        /// </summary>
        internal void SendBetChange(int index)
        {
            if (!IsMyPlayNow)
            {
                return;
            }
            if (this._iBetAray == null)
            {
                return;
            }
            if (this._curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.HideBetMenu();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.HideBetMenu();
                }
                return;
            }

            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET broadBet = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET { bet = this._iBetAray[index] };
            string str_msgbody = JsonUtility.ToJson(broadBet);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Rejected with a shortage tip when no stake is left to gamble.
        /// </summary>
        internal void SendGambleSelect(enCardSelect select)
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            if (this._lGambleAmount <= 0L)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                return;
            }
            CS_SUBS_GAMBLE_SELECT gambleRes = new CS_SUBS_GAMBLE_SELECT { selectNextCardSuit = (int)select };
            string str_msgbody = JsonUtility.ToJson(gambleRes);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Closing the gamble does not raise LogicSeq, matching that the close reply is not
        /// sequence-checked.
        /// </summary>
        internal void SendGambleClose()
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_GAMBLE_SELECT broadSelectWindowEnd = new CS_SUBS_GAMBLE_SELECT();
            string str_msgbody = JsonUtility.ToJson(broadSelectWindowEnd);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
        }

        /// <summary>
        /// Sets the auto count on the server; the reply is handled by ProcessSetAutoTimes.
        /// </summary>
        internal void SendAutoTimes(int times)
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES set = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES { autoTimes = times };
            string str_msgbody = JsonUtility.ToJson(set);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        internal void SendGambleStart()
        {
            if (!this._bIsMyPlayNow)
            {
                return;
            }
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES req = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string str_msgbody = JsonUtility.ToJson(req);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Called by Update's poll timer even for spectators. It raises LogicSeq like the other
        /// counting requests.
        /// </summary>
        internal void SendJackpotPoolReq()
        {
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES req = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string str_msgbody = JsonUtility.ToJson(req);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// The balance reply is not sequence-checked, so this request does not raise LogicSeq.
        /// </summary>
        internal void SendRefreshBalanceReq()
        {
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE req = new SuperDragonProto.SC_SUBS_REFRESH_BALANCE();
            string str_msgbody = JsonUtility.ToJson(req);
            int i_gamecmd =(int)Dragons5Proto.command.SUBS_REFRESH_BALANCE;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
        }

        /// <summary>
        /// Tells the server the local player skipped the spin so spectators can mirror it via
        /// ProgressWhrilSkip.
        /// </summary>
        internal void SendWhirlSkip()
        {
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES req = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string str_msgbody = JsonUtility.ToJson(req);
            int i_gamecmd = (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, this.GameId, i_gamecmd, str_msgbody);
        }
        #endregion

        #region background event
        internal void AutoTimeButtonClick()
        {
            m_GameButtonScp.SerAutoMenuStatus(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(false);
            }
        }

        /// <summary>
        /// Restores the auto menu and button in both layouts after a presentation, then schedules
        /// the next spin when auto spins remain or the spin button is held.
        /// </summary>
        internal void RestartAutoTimeWithSetButton()
        {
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
            if (m_SpinButton != null && m_SpinButton.CurClickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
            {
                AutoStart(false);
            }
        }

        /// <summary>
        /// Turns auto off locally first, then tells the server 0; the server's reply confirms it
        /// through ProcessSetAutoTimes.
        /// </summary>
        internal void StopAutoTime()
        {
            SetForAutoStatus(0);
            m_GameButtonScp.SerAutoMenuStatus(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SerAutoMenuStatus(true);
            }
            SendAutoTimes(0);
        }

        /// <summary>
        /// Pauses running auto spins and shows the button as inactive. If auto is already paused or
        /// has no count, the auto menu is switched the same way AutoTimeButtonClick does.
        /// </summary>
        internal void PasumeAutoTimeForButton()
        {
            if (!this._bIsAutoPasume && this._iAutoTimes != 0)
            {
                this.PasumeAuto();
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
            StopAniAtRoot();
            SetGameStatus(enGameState.enGameState_In_CommonGame);
        }

        /// <summary>
        /// Toggles the leave box. The local player cannot leave during the free game; OK sends the
        /// leave request and leaves the box open for ProcessLeave to close, while Cancel closes it.
        /// </summary>
        internal void ShowTuichuBox()
        {

            if (this.IsMyPlayNow && this.CurGameStatus == enGameState.enGameState_In_SmallGame)
            {
                this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }
            if (_gTuichuBox != null)
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                _gTuichuBox = null;
                return;
            }
            _gTuichuBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
            UIMessageBoxPage mesbox = _gTuichuBox.GetComponent<UIMessageBoxPage>();
            if (mesbox != null)
            {
                mesbox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), x =>
                {
                    if (enBoxType.OK == x)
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

        internal void ShowTips(string showStr)
        {
            GameObject originObj = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (originObj != null)
            {
                UITipsPage ui = originObj.GetComponent<UITipsPage>();
                if (ui != null)
                {
                    ui.OpenTipsPage(showStr, 1f);
                }
            }
        }

        /// <summary>
        /// Shared end-of-round step, raised by the horizontal reels and reused by the jackpot and
        /// gamble paths. It animates the total win divided by room type, marks the reels idle, and
        /// branches on the state: main game, free game, jackpot or gamble. Each branch starts the
        /// next presentation or schedules the next spin.
        /// </summary>
        internal void DoThingsEndOfWhirlAndWin(long totalWin, long curWin)
        {

            m_GameTextScp.StopTween();
            if (m_GambleScp != null)
            {
                m_GambleScp.StopTween();
            }

            long totalWinWith = totalWin;
            long currentWinWith = curWin;
            m_GameTextScp.SetTotalWinForGameWithAni(UIGame17Config.FloatToLong(totalWinWith / RoomType), 0f, false);
            this.IsWhirlingNow = false;
            if (this._curGameStatus == enGameState.enGameState_In_CommonGame)
            {
                // A win before a free game or jackpot is added to chips without refreshing the
                // panel; the trigger coroutine refreshes from the server later.
                if (this._bIsFreeGameWill)
                {
                    if (m_PlayerInfoScp != null && totalWinWith > 0)
                    {
                        m_PlayerInfoScp.AddChipsWithoutRefreshUI(totalWinWith);
                    }
                    ViewFreeGameTriggerNow(true);
                }
                else if (this._bIsJackpotWIll)
                {
                    if (m_PlayerInfoScp != null && totalWinWith > 0)
                    {
                        m_PlayerInfoScp.AddChipsWithoutRefreshUI(totalWinWith);
                    }
                    // The win-text reset in IEJackpotTrigger runs only when this round won
                    // something.
                    ViewHandleJackpotTriggerNow(totalWin > 0);
                }
                else
                {
                    // A plain round schedules the next spin, enables gambling only for a positive
                    // win, and refreshes chips only when something was won.
                    AutoStart(false);
                    m_GameButtonScp.SetGambleButtonStatus(totalWinWith > 0f);
                    m_GameButtonScp.SetAutoStatus(this._bIsAuto, this._iAutoTimes, false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetGambleButtonStatus(totalWinWith > 0f);
                        m_GameButtonScpV.SetAutoStatus(this._bIsAuto, this._iAutoTimes, false);
                    }

                    if (m_PlayerInfoScp != null && totalWinWith > 0)
                    {
                        m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    }

                }
                // A put-off leave in the main game runs even when a free game or jackpot
                // presentation has just been started.
                if (this._bKnickFromServerForGetoutAfterScroll)
                {
                    this.LeaveThisGame();
                }
            }  
            else if(this._curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                m_GameTextScp.SetFreeGameAllowTimes(this._iFreeGameAllowTimes);
                // No free spins left starts the free-game win; otherwise the next free spin is
                // scheduled.
                if (this._iFreeTimes == 0)
                {
                    ViewHandleFreeGameWin();
                }
                else
                {
                    AutoStart(false);
                    if (this._bKnickFromServerForGetoutAfterScroll)
                    {
                        this.LeaveThisGame();
                    }
                }
            }
            else
            if (this._curGameStatus == enGameState.enGameState_In_TURNOVER_DRAGON)
            {
                // Setting the poll time to now makes Update request fresh pool values on the next
                // frame, since the check needs it to be below Time.time.
                this._fUpdateJackpotPoolTime = Time.time;
                ViewHandleJackpotWin(totalWinWith, currentWinWith);
            }
            else
            if (this._curGameStatus == enGameState.enGameState_In_GAMBLE)
            {
                // In the gamble state the current win is added to chips when positive, balancing
                // the deduction made when the gamble started.
                if (m_PlayerInfoScp != null && currentWinWith > 0)
                {
                    m_PlayerInfoScp.AddChips(currentWinWith);
                }
                ViewHandleGambleLeaveWin();
            }
            else if (this._bKnickFromServerForGetoutAfterScroll)
            {
                LeaveThisGame();
            }
        }

        /// <summary>
        /// Shows the lianhua roots once. It returns when both are missing or when every assigned
        /// root is already active; otherwise it shows them at once or through IEShowLianhua,
        /// replacing an earlier run.
        /// </summary>
        internal void ShowLianhua(bool isImmediately)
        {
            Debug.Log("---------------SHow lian hua --------------------");
            if (m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
            {
                Debug.Log("App error");
                return;
            }
            if ((m_FreeLianhuaRoot == null || m_FreeLianhuaRoot.activeSelf) && (m_FreeLianhuaRootV == null || m_FreeLianhuaRootV.activeSelf))
            {
                return;
            }
            if (isImmediately)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(true);
                }
                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(true);
                }
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.PlayLianhua(true);
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.PlayLianhua(true);
                }
                if (m_FreeMuliteRoot != null)
                {
                    m_FreeMuliteRoot.SetActive(true);
                }
                if (m_FreeMuliteRootV != null)
                {
                    m_FreeMuliteRootV.SetActive(true);
                }
            }
            else
            {
                if (_freeGameShowLianhuaCor != null)
                {
                    StopCoroutine(_freeGameShowLianhuaCor);
                }
                _freeGameShowLianhuaCor = StartCoroutine(IEShowLianhua());
            }
        }

        /// <summary>
        /// '+' picks the plus sprite, 'x' or 'X' the multiply sprite, and any other character hides
        /// the sign image. The envelope count is set in every case.
        /// </summary>
        internal void SetLianhuaValue(int value, char startChar)
        {
            Sprite spt = null;
            if (startChar == '+')
            {
                spt = m_PlusSpt;
            }
            else if (startChar == 'x' || startChar == 'X')
            {
                spt = m_MultSpt;
            }
            if (spt != null)
            {
                if (m_LianhuaChar != null)
                {
                    this.m_LianhuaChar.gameObject.SetActive(true);
                    m_LianhuaChar.sprite = spt;
                }
                if (m_LianhuaCharV != null)
                {
                    this.m_LianhuaCharV.gameObject.SetActive(true);
                    m_LianhuaCharV.sprite = spt;
                }
            }
            else
            {
                if (m_LianhuaChar != null)
                {
                    this.m_LianhuaChar.gameObject.SetActive(false);
                }
                if (m_LianhuaCharV != null)
                {
                    this.m_LianhuaCharV.gameObject.SetActive(false);
                }
            }
            m_GameTextScp.SetFreeGameEnvelopeTimes(value);
        }

        /// <summary>
        /// Applies player or spectator mode: the bet and free-game roots show only for the player,
        /// the viewer roots only for a spectator, and bet changes and the bank and refresh buttons
        /// follow the same flag.
        /// </summary>
        internal void SetCurPlayerInMe(bool isMe)
        {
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
            if (m_GambleScp != null)
            {
                m_GambleScp.SetGambleStatusForPlayer(_bIsMyPlayNow);
            }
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

        /// <summary>
        /// Spin-button click, chosen by the horizontal reel status. At rest in the main game with a
        /// clickable button, it sends a spin and locks both buttons if the send succeeded. While
        /// scrolling, both views jump to the end and the player's client tells the server. At
        /// scroll end the status is skipped, and during settlement the frame animations stop and
        /// settlement is skipped.
        /// </summary>
        internal void HandleSpinSortClick()
        {
            if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.ScrollToPosition
                && this.CurGameStatus == enGameState.enGameState_In_CommonGame
                && this.m_SpinButton.CurButtonStatus != UIGame17SpinButton.EnButtonStatus.CanNotClick)
            {
                if (this.SendGameStart())
                {
                    this.m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.CanNotClick);
                    }
                }
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                    this.m_ScrollWhirlScp.SkipScrollingToEnd();
                if (m_ScrollWhirlScpV != null)
                    m_ScrollWhirlScpV.SkipScrollingToEnd();
                if (this.IsMyPlayNow)
                {
                    SendWhirlSkip();
                }
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                    this.m_ScrollWhirlScp.SkipScrollStatus();
                if (m_ScrollWhirlScpV != null)
                    m_ScrollWhirlScpV.SkipScrollStatus();
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                StopFrameAni();
                if (m_ScrollWhirlScp != null)
                    this.m_ScrollWhirlScp.SkipSettlement();
                if (m_ScrollWhirlScpV != null)
                    m_ScrollWhirlScpV.SkipSettlement();
            }
        }

        /// <summary>
        /// Long press works only in the main game. Entering the long state spins at once, and
        /// Update and AutoStart keep spinning while the button stays in that state.
        /// </summary>
        internal void HandleSpinLongClick(UIGame17SpinButton.EnClickStatus clickStatus)
        {
            if (this._curGameStatus == enGameState.enGameState_In_CommonGame)
            {
                if (this.m_SpinButton != null)
                {
                    m_SpinButton.SetClickStatus(clickStatus);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetClickStatus(clickStatus);
                }
                if (clickStatus == UIGame17SpinButton.EnClickStatus.LongStatus)
                {
                    this.SendGameStart();
                }
            }
        }

        /// <summary>
        /// Free-game button: the same skip steps as the spin click, but it never starts a spin and
        /// never notifies the server.
        /// </summary>
        internal void HandleFreeGameButtonClick()
        {
            if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                    this.m_ScrollWhirlScp.SkipScrollingToEnd();
                if (m_ScrollWhirlScpV != null)
                    m_ScrollWhirlScpV.SkipScrollingToEnd();
            }
            else if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                    this.m_ScrollWhirlScp.SkipScrollStatus();
                if (m_ScrollWhirlScpV != null)
                    m_ScrollWhirlScpV.SkipScrollStatus();
            }
            else
                if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                StopFrameAni();
                if (m_ScrollWhirlScp != null)
                    this.m_ScrollWhirlScp.SkipSettlement();
                if (m_ScrollWhirlScpV != null)
                    m_ScrollWhirlScpV.SkipSettlement();
            }
        }

        /// <summary>
        /// Bets may change only for the seated player, in the initial or main-game state, with the
        /// horizontal reels at rest.
        /// </summary>
        internal bool CheckForChangeBet()
        {
            bool res = false;
            if (!IsMyPlayNow)
            {
                return false;
            }
            if (this.CurGameStatus == enGameState.enGameState_Init || this.CurGameStatus == enGameState.enGameState_In_CommonGame)
            {
                if (this.m_ScrollWhirlScp.CurWhirlStatus == UIGame17ScrollWhirlScp.EnWhirlStatus.ScrollToPosition)
                {
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Reopens an existing rule page or pushes a new one, and hides the 3D roots while a new
        /// page exists. They come back on the next SetGameStatus into the main or free game after
        /// the page is closed.
        /// </summary>
        internal void OpenRulePage()
        {
            if (this.m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
            }
            else
            {
                m_RuleRoot = UGUITools.Push(UGUITools.S_GAME17_RULEPAGE, GameConfig.GAME_NAME_SLOTMACHINE);
                if (this.m_RuleRoot != null)
                {
                    if (m_CoinAndIngost3DRoot)
                    {
                        m_CoinAndIngost3DRoot.SetActive(false);
                    }
                    if (m_CoinAndIngost3DRootV)
                    {
                        m_CoinAndIngost3DRootV.SetActive(false);
                    }
                }
            }
        }

        internal void CloseRulePage()
        {
            if (this.m_RuleRoot != null)
            {
                UGUITools.Pop(UGUITools.S_GAME17_RULEPAGE);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// Returns true when an existing page is shown again or a new one is pushed with its
        /// script. Only a new page is told the allowed pick count.
        /// </summary>
        internal bool OpenSelectDragonPage()
        {
            if (this.m_SelectDragonRoot != null)
            {
                m_SelectDragonRoot.SetActive(true);
                return true;
            }
            else
            {
                m_SelectDragonRoot = UGUITools.Push(UGUITools.S_GAME17_SELECTDRAGONPAGE, GameConfig.GAME_NAME_SLOTMACHINE);
                if (this.m_SelectDragonRoot != null)
                {
                    m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17ChoiceDragonPage>();
                    if (m_SelectDragonPage != null)
                    {
                        m_SelectDragonPage.OpenSelectDragonPage(_iFreeGameAllowTimes);
                        return true;
                    }
                }
            }
            return false;
        }

        internal void CloseSelectDragonPage()
        {
            if (this.m_SelectDragonRoot != null)
            {
                UGUITools.Pop(UGUITools.S_GAME17_SELECTDRAGONPAGE);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
            // Runs even when no page was open. Because SetGameStatus calls this for every state
            // but dragon selection, each such state change places the 3D roots again.
            Adapt3DCoinAndIngotsPositionByCanvas();
        }

        /// <summary>
        /// Reuses the open gamble page, or pushes a new one, hides its win panel and sets it to
        /// player or spectator mode.
        /// </summary>
        internal void OpenGamblePage()
        {
            if (m_GambleRoot != null)
            {
                m_GambleRoot.SetActive(true);
            }
            else
            {
                m_GambleRoot = UGUITools.Push(UGUITools.S_GAME17_GAMBLEPAGE, GameConfig.GAME_NAME_SLOTMACHINE);
                if (m_GambleRoot != null)
                {
                    m_GambleScp = m_GambleRoot.GetComponent<UIGame17Gamble>();
                    m_GambleScp.CloseGambleWin();
                    m_GambleScp.SetGambleStatusForPlayer(_bIsMyPlayNow);
                }
            }
        }

        internal void CloseGamblePage()
        {
            if (this.m_GambleRoot != null)
            {
                UGUITools.Pop(UGUITools.S_GAME17_GAMBLEPAGE);
                m_GambleRoot = null;
                m_GambleScp = null;
            }
            // Like CloseSelectDragonPage, this places the 3D roots again on every call.
            Adapt3DCoinAndIngotsPositionByCanvas();
        }

        /// <summary>
        /// Plays the win sound for a numeric type from 0 to 4 inclusive: "3" plays it, while "7" or
        /// text that is not a number does nothing.
        /// </summary>
        internal void PlayOtherWinPlaySound(string jpType)
        {
            int type = -1;
            if (int.TryParse(jpType, out type))
            {
                if (0 <= type && type <= 4)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_GAMBLE_WIN));
                }
            }
        }

        internal void StopScrollBigLight_ANI(int lightIndex)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopScrollBigLight(lightIndex);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopScrollBigLight(lightIndex);
            }
        }

        /// <summary>
        /// Returns whether the horizontal frame animation played one; false when that script is not
        /// assigned.
        /// </summary>
        internal bool PlayScrollAni_ANIH(int index, UIGame17FrameAnimation.enFrameAni frameAni)
        {
            bool hasPlayOne = false;
            if (m_FrameAniScp != null)
            {
                hasPlayOne = m_FrameAniScp.PlayScrollAni(index, frameAni);
            }
            return hasPlayOne;
        }
        internal bool PlayScrollAni_ANIHV(int index, UIGame17FrameAnimation.enFrameAni frameAni)
        {
            bool hasPlayOne = false;
            if (m_FrameAniScpV != null)
            {
                hasPlayOne = m_FrameAniScpV.PlayScrollAni(index, frameAni);
            }
            return hasPlayOne;
        }

        /// <summary>
        /// Plays the red-bag flight in both layouts with the same positions, then the red-bag
        /// sound.
        /// </summary>
        internal void PlayRedBagFly_ANI(int[][] pst)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRedBagFly(pst);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayRedBagFly(pst);
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FiveDragon.FIVEDRAGON_WIN_REDBAG_FREEGAME));
        }

        internal void PlayRechargedAni(int x, int y)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRechargedAni(x, y);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayRechargedAni(x, y);
            }
        }

        /// <summary>
        /// Reel sound request; needLoop picks the looping play call.
        /// </summary>
        internal void PlayWhirlSound(enSound_FiveDragon soundName, bool needLoop)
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
        #endregion
    }
}
