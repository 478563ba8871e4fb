/*
 * Runs the screen of a five-reel slot game. It rebuilds its state from the lobby's room-enter body
 * and turns each server sub-command, raised through GlobalEventNotify, into changes on the reels,
 * buttons, text, player info, jackpot, gamble and dragon-choice views. Outgoing requests go out as
 * JsonUtility JSON through UGUITools.SendGameMessageReq, and most of them advance LogicSeq; each
 * incoming message's sequence is checked against it, and a gap asks the server to revert. Update
 * polls the timers for auto spins, free spins and the jackpot pool. Every visual step is mirrored
 * on optional V-suffixed objects. MyStart must run before any message is handled, and OnDestroy
 * undoes its subscriptions.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// Acts as a scene singleton. Awake stores the instance and OnDestroy clears it, so Instance is
    /// null before Awake and after destruction.
    /// </summary>
    internal sealed class UIGame17NewRoot : MonoBehaviour
    {
        private static UIGame17NewRoot _instance = null;

        internal static UIGame17NewRoot Instance
        {
            get
            {
                return _instance;
            }
        }

        #region Config
        /// <summary>
        /// True while this client is the seated player rather than a watcher. UpdateRoom and
        /// SetCurPlayerInMe set it. Every Send method except the leave, balance, pool and skip
        /// requests does nothing while it is false.
        /// </summary>
        internal bool IsMyPlayNow
        {
            get
            {
                return _bIsMyPlayNow;
            }
        }

        /// <summary>
        /// Local copy of the server's logic sequence. UpdateRoom loads it from the table info,
        /// AddHeartIfHaveLogicInMessage increments it after each counted request,
        /// ProcessNeedRevertGame adopts each accepted incoming value, and a revert sets it to -1.
        /// NetworkManager reads it through GetRegicseq.
        /// </summary>
        internal int LogicSeq
        {
            get;
            private set;        
        }

        /// <summary>
        /// Set to "17" in MyStart. It is sent as the game id with every game request and filters
        /// the replayed last message. GameManager.gameID is set separately to "1017".
        /// </summary>
        internal string GameId
        {
            get;
            private set;
        }

        /// <summary>
        /// Name of the wild chosen in the dragon selection. It is set by ProcessChoiceDragon and by
        /// free-game scene restore, and cleared when a new common spin starts or a free game fully
        /// ends.
        /// </summary>
        internal string ChoiceDragonName
        {
            get;
            private set;
        }

        /// <summary>
        /// Mirrors _bOpenGamble, which every start, free-start, turnover and choice message
        /// overwrites with the server's flag.
        /// </summary>
        internal bool CanOpenGame
        {
            get
            {
                return _bOpenGamble;
            }
        }

        //是否能触发gamble
        private bool _bOpenGamble = true;
        //玩家这圈打了几条线
        private int _iLineCount = 30;
        /// <summary>
        /// Room multiplier between server amounts and shown amounts. Chips are charged as bet ×
        /// lines × room type, and server win values are divided by it for display. A table value of
        /// 0 becomes 1, so those divisions never divide by zero.
        /// </summary>
        private float _roomType = 1f;

        //curGameStatus
        private Dragons5Proto.enGameState _curGameStatus = Dragons5Proto.enGameState.enGameState_Init;
        /// <summary>
        /// Game phase currently shown. It is written only by SetGameStatus, which also swaps the
        /// visible roots.
        /// </summary>
        internal Dragons5Proto.enGameState CurGameStatus
        {
            get
            {
                return _curGameStatus;
            }
        }

        //curPlayerStatus
        private Dragons5Proto.enPlayerState _curPlayerStatus = Dragons5Proto.enPlayerState.enPlayerState_Init;
        /// <summary>
        /// Last player state restored from the table info. The replay of a jackpot turnover message
        /// checks it.
        /// </summary>
        internal Dragons5Proto.enPlayerState CurPlayerStatus
        {
            get
            {
                return _curPlayerStatus;
            }
        }
        #endregion

        #region join logic

        /// <summary>
        /// Only its onWhirlChange event is hooked, and the handler does nothing.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhrilScp;

        [Space(10)]
        [SerializeField]
        private UIGame17NewPlayerInfo m_PlayerInfoScp;

        [SerializeField]
        private UIGame17NewButton m_GameButtonScp;

        [SerializeField]
        private UIGame17NewScrollWhirlScp m_ScrollWhirlScp;

        [SerializeField]
        private UIGame17NewText m_GameTextScp;

        /// <summary>
        /// Second reel view driven in lockstep with m_ScrollWhirlScp. MyStart calls MyStart on it
        /// directly, so it must be assigned, although later uses check it for null.
        /// </summary>
        [Space(5)]
        [SerializeField]
        private UIGame17NewScrollWhirlScp m_ScrollWhirlScpV;

        internal int LineCount
        {
            get
            {
                return _iLineCount;
            }
        }
        /// <summary>
        /// Widens the float room type to double, so divisions such as a long win / RoomType are
        /// done in double before FloatToLong converts back.
        /// </summary>
        internal double RoomType
        {
            get
            {
                return _roomType;
            }
        }
        /// <summary>
        /// Bet per line in display units. The server sends tenths, so iBet 2 is stored as 0.2.
        /// </summary>
        internal float BetCount
        {
            get
            {
                return _iBetCount;
            }
        }
        /// <summary>
        /// Bet per line × line count, not scaled by room type. For example, 0.2 × 30 lines gives 6.
        /// </summary>
        internal float TotalBet
        {
            get
            {
                return (_iBetCount * _iLineCount);
            }
        }
        /// <summary>
        /// Server timestamp of the last live start or free-start message. Replayed messages leave
        /// it unchanged.
        /// </summary>
        internal long LastServerTimestamp
        {
            get
            {
                return _lLastServerTimestamp;
            }
        }

        /// <summary>
        /// SetGameStatus activates this root together with its parent, so the parent may start
        /// inactive in the scene.
        /// </summary>
        [Space(10)]
        [Header("Main Game")]
        [SerializeField]
        private GameObject m_MainGameRoot;

        [SerializeField]
        private GameObject m_MainGameRootV;

        [Space(10)]
        [Header("Free Game")]
        [SerializeField]
        private GameObject m_FreeGameRoot;

        [SerializeField]
        private GameObject m_FreeWinRoot;

        [SerializeField]
        private GameObject m_FreeMuliteRoot;

        [SerializeField]
        private GameObject m_FreeLianhuaRoot;

        [Space(5)]
        [SerializeField]
        private GameObject m_FreeGameRootV;

        [SerializeField]
        private GameObject m_FreeWinRootV;

        [SerializeField]
        private GameObject m_FreeMuliteRootV;

        [SerializeField]
        private GameObject m_FreeLianhuaRootV;

        /// <summary>
        /// Shown only in the TURNOVER_DRAGON state. m_JackpotScp must be assigned, because
        /// StopAniAtRoot and MyStart use it without a null check.
        /// </summary>
        [Space(10)]
        [Header("jackpot")]
        [SerializeField]
        private GameObject m_JackpotRoot;
        [SerializeField]
        private UIGame17NewJackpot m_JackpotScp;

        

        //不是自己时所需要的界面
        [Space(10)]
        [Header("Audience not have")]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRoot;
        [SerializeField]
        private GameObject m_ViewRootGo;

        [Space(5)]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField]
        private GameObject m_ViewRootGoV;

        [Space(10)]
        [Header("Animation")]
        [SerializeField]
        private UIGame17NewFrameAnimation m_FrameAniScp;

        [SerializeField]
        private UIGame17NewFrameAnimation m_FrameAniScpV;

        //须要联画特殊字符的可能性
        [Space(10)]
        [Header("Specail for Lianhua")]
        [SerializeField]
        private Image m_LianhuaChar;

        [SerializeField]
        private Image m_LianhuaCharV;

        [SerializeField]
        private Sprite m_PlusSpt;

        [SerializeField]
        private Sprite m_MultSpt;

        //常规游戏
        //是否正在转动
        private bool _bIsWhirlingNow = false;
        //是否可以开始下一局
        private bool _bIsMyPlayNow = false;
        //local根据logic起算的时间
        private long _lLastServerTimestamp;
        /// <summary>
        /// Realtime at which an unanswered start request counts as overdue; -1 means no request is
        /// pending. SendGameStart and SendFreeGameStart set it to now + _TIME_NETWORK_BUFFER_.
        /// Start replies and UpdateRoom reset it. While it is not -1, Update sends no auto or free
        /// spin.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;
        //当前投注
        private float _iBetCount;
        /// <summary>
        /// Auto spins still to send. SetForAutoStatus sets it and SendGameStart decrements it.
        /// Pausing keeps the count so it can resume.
        /// </summary>
        private int _iAutoTimes;
        /// <summary>
        /// Free spins left. It is total − used from the server: 10 total with 3 used leaves 7.
        /// Update sends free spins while it is above 0.
        /// </summary>
        private int _iFreeTimes;
        //是否自动
        private bool _bIsAuto;
        private bool _bIsTurbo;
        //如果服务器掉线要踢的话根据哪里踢
        //线索为isBroadcastErr = false
        private bool _bKnickFromServerForGetoutAfterScroll;
        private string _sKnickReason;
        /// <summary>
        /// Running round total reported by the server. ProcessFreeStart subtracts the old value
        /// from the new one to get the current spin's win. The common-game end path resets it to 0.
        /// </summary>
        private long _lCurTotalWin;
        /// <summary>
        /// Allowed bet values in the server's tenths scale, taken from the table info. The bet
        /// buttons pick from it by index.
        /// </summary>
        private int[] _iBetAray;

        //自动时间
        [Header("Auto time")]
        private float _fAutoNextTime;
        /// <summary>
        /// Set by PasumeAuto and cleared by RestartAuto. While it is set, AutoStart schedules no
        /// common spin, but it still schedules free spins.
        /// </summary>
        private bool _bIsAutoPasume;

        //免费游戏
        [Header("free game")]
        private bool _bIsFreeGameWill;
        private bool _bIsFreeGameAdd;
        /// <summary>
        /// Each running sequence keeps its Coroutine handle, so that starting it again stops the
        /// earlier run, and StopAniAtRoot can stop every sequence at once.
        /// </summary>
        private Coroutine _freeGameTriggerCor;
        private Coroutine _freeGameWinCor;

        /// <summary>
        /// Free-game win accumulated in server scale. It is shown divided by RoomType in the
        /// free-win summary and is reset when the free game ends.
        /// </summary>
        private long _lFreeGameTotalWin;
        /// <summary>
        /// Dragon selections remaining. IEFreeGameWin uses it to choose between returning to the
        /// common game (≤ 0) and reopening the selection page. OpenSelectDragonPage passes it to a
        /// newly created page.
        /// </summary>
        private int _iFreeGameAllowTimes;
        private Coroutine _freeGameShowLianhuaCor;

        //jackpot
        [Header("jackpot")]
        private bool _bIsJackpotWIll;
        private Coroutine _jackpotTriggerCor;
        private Coroutine _jackpotWinCor;

        //gamble
        [Header("Gamble")]
        private GameObject m_GambleRoot;
        private UIGame17NewGamble m_GambleScp;
        /// <summary>
        /// Current gamble stake in server scale. It is divided by RoomType for display, and
        /// ProcessGambleLeave passes it on as the amount won.
        /// </summary>
        private long _lGambleAmount;
        private Coroutine _gambleLeaveCor;

        //choice dragon page
        [Header("Choice Dragon page")]
        private UIGame17NewChoiceDragonPage m_SelectDragonPage;
        private GameObject m_SelectDragonRoot;


        //Rule
        [Header("Rule")]
        private GameObject m_RuleRoot;

        /// <summary>
        /// Exit confirmation box. Non-null means the box is open. ShowTuichuBox toggles it, and
        /// ProcessLeave clears it.
        /// </summary>
        private GameObject _gTuichuBox = null;

        /// <summary>
        /// Time.time at which Update next requests the jackpot pool. It starts at 0, so the first
        /// Update requests at once. SetJackpotPoolValue pushes it forward whenever fresh pool
        /// values arrive, so a recent value postpones the next request.
        /// </summary>
        private float _fUpdateJackpotPoolTime;
        #endregion

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Undoes what MyStart registered. The LocManager and GlobalEventNotify singletons are
        /// reached only through HasInstance and GetInstanceWithoutCreate checks. The reel callbacks
        /// are removed so that no events reach this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            NetworkManager.UnRegistLogicSeq(GetRegicseq);

            if (LMMonoSingleton<LocManager>.HasInstance())
            {
                LMMonoSingleton<LocManager>.GetInstance().Release<Game17NewLocManager>();
            }

            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange -= HandleWirlChangeEvent;
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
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

        private void OnEnable()
        {
        }

        /// <summary>
        /// Must be called once before the screen handles traffic. Localisation is initialised
        /// before any GetText, and the sequence callback is registered before messages arrive. The
        /// reels are started before their events are wired, and the lobby queue is cleared before
        /// subscribing. UpdateRoom runs last because it drives the buttons, text and reels set up
        /// above.
        /// </summary>
        internal void MyStart()
        {
            //注册本地化
            //注册MESSAGE
            GameId = 17.ToString();
            LMMonoSingleton<LocManager>.GetInstance().Init<Game17NewLocManager>();
            NetworkManager.RegistLogicSeq(GetRegicseq);
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_FiveDragonNew;
            LMMonoSingleton<GameManager>.GetInstance().gameID = 1017.ToString();

            //注册音效资源
            LMMonoSingleton<SoundManager>.GetInstance().LoadSoundFromAssetBundle(GameConfig.enGameName.FiveDragonNew, typeof(enSound_FiveDragonNew));

            //播放主背景音乐
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG <enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_BG_DRAGON, true);

            //踢人
            _bKnickFromServerForGetoutAfterScroll = false;

            //init 
            m_GameButtonScp.MyStart();
            // The button script asks this to learn whether auto mode is on.
            m_GameButtonScp.onAutoClickCheck = () => {
                return _bIsAuto;
            };
            // Turbo changes only later StartWhirl calls. The spin button is refreshed right away
            // so it shows the new mode.
            m_GameButtonScp.onTurboClick = () =>
            {
                _bIsTurbo = !_bIsTurbo;
                m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
            };
            // Choosing an auto count sets it and schedules the first spin immediately. Update then
            // sends that spin on the next idle frame. A count ≤ 0 turns auto off, and AutoStart
            // clears the timer unless a free game is running.
            m_GameButtonScp.onAutoSelectClick = (int x) => {
                
                SetForAutoStatus(x);
                AutoStart(true);

                m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
            };

            m_ScrollWhirlScp.MyStart();
            m_ScrollWhirlScpV.MyStart();
            m_JackpotScp.MyStart();

            // Main-reel events drive the whole result flow. The status change tracks spinning, the
            // win event ends the round through DoThingsEndOfWhirlAndWin, and the rest route
            // animations and sounds to both frame-animation sets.
            if (m_ScrollWhirlScp != null)
            {
                //OnScrollStatusChange
                m_ScrollWhirlScp.onScrollStatusChangeEvent += HandleScrollWhrilStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += DoThingsEndOfWhirlAndWin;

                //OnRedBagFly
                m_ScrollWhirlScp.onRedBagFlyEvent += PlayRedBagFly_ANI;

                //OnRecharged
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

            //登入，可以接收消息
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            CloseRulePage();
            UpdateRoom();
            m_GameTextScp.SetSpecialText(string.Empty);

            if (m_WhrilScp != null)
            {
                m_WhrilScp.onWhirlChange += HandleWirlChangeEvent;
            }
        }

        private void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
        {
        }

        /// <summary>
        /// Polls three timers each frame. The auto timer sends a common spin when auto is on, or a
        /// free spin when free spins remain, but only once reels are idle and no request is
        /// pending. The jackpot pool is refreshed every _TIME_NETWORK_BUFFER_. An overdue request
        /// cancels auto scheduling. Escape toggles the exit box.
        /// </summary>
        private void Update()
        {
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup)
            {
                // When the due time has passed but this check fails, _fAutoNextTime is left as it
                // is, so the send is retried every frame until the reels stop and the pending
                // request is answered.
                if (!_bIsWhirlingNow && _fLocalResendOrRecetStartTime == -1f)
                {
                    if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame
                        || _curGameStatus == Dragons5Proto.enGameState.enGameState_Init)
                    {
                        if (_bIsAuto)
                        {
                            _fAutoNextTime = -1f;
                            SendGameStart();
                        }
                    }
                    else if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame
                        && _iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1f;
                        SendFreeGameStart();
                    }
                }
            }
            if (_fUpdateJackpotPoolTime < Time.time)
            {
                SendJackpotPoolReq();
                _fUpdateJackpotPoolTime = Time.time + UIGame17NewConfig._TIME_NETWORK_BUFFER_;
            }

            // After the buffer time passes with no start reply, auto scheduling is cancelled.
            // _fLocalResendOrRecetStartTime itself stays set until a start reply or UpdateRoom
            // resets it, so auto and free spins stay halted until then.
            if (_fLocalResendOrRecetStartTime != -1f
                && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame
                    || _curGameStatus == Dragons5Proto.enGameState.enGameState_Init)
                {
                    _fAutoNextTime = -1f;
                }
                else if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame
                    && _iFreeTimes > 0)
                {
                    _fAutoNextTime = -1f;
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowTuichuBox();
            }
        }
        #region test
        private void TestAtUpdateOnlyInEditor()
        {
        }
        #endregion

        /// <summary>
        /// Rebuilds all local state from the room-enter body. It covers the seat owner, sequence,
        /// bet, lines, room type, bet list, jackpot pool and texts, the game and player phase, and
        /// a replay of the last sub-message. It is called at start and after reconnects or reverts.
        /// It returns unchanged when no room-enter body exists.
        /// </summary>
        private void UpdateRoom()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

            if (roomEnter == null)
            {
                return;
            }
            //root
            StopAniAtRoot();
            ClientProto.FixRoomInfo roomInfo = roomEnter.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }

            //游戏信息 tableJson
            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            // The table state arrives as a JSON string inside the room info and is parsed with
            // JsonUtility into TableInfo.
            Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(fixRoomPrivate);

            //isMe
            _bIsMyPlayNow = true;
            //logicSeq
            LogicSeq = tableInfo.logicSeq;
            //用户REOOMtype
            _roomType = tableInfo.roomType == 0 ? 1f : tableInfo.roomType;
            //当前控制线
            _iLineCount = tableInfo.lineCnt;
            //投注
            _iBetCount = (float)(tableInfo.betCnt / 10.0f);
            //是否在转
            _bIsWhirlingNow = false;
            //是否要free
            _bIsFreeGameWill = false;
            _bIsJackpotWIll = false;
            _bIsAutoPasume = false;
            //free game
            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1f;
            _iBetAray = tableInfo.betArry;
            //是否打开gamble
            _bOpenGamble = tableInfo.bOpenGamble;
            //根据时间戳刷新，因为不适屋里lobby才时间
            _lLastServerTimestamp = tableInfo.curTimestamp;

            //Player信息区域
            if (roomEnter.memberlist.Length > 0)
            {
                m_PlayerInfoScp.SetPlayerInfo(roomEnter.memberlist[0].icon, roomEnter.memberlist[0].jetton, roomEnter.memberlist[0].name);

                if (roomEnter.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                {
                    _bIsMyPlayNow = false;
                }
            }
            SetCurPlayerInMe(_bIsMyPlayNow);

            //大奖池
            SetJackpotPoolValue(tableInfo.GrandScore, tableInfo.MajorScore, tableInfo.MinorScore, tableInfo.MiniScore);

            //gameText
            m_GameTextScp.SetRoomUniqueIDForGame(tableInfo.gameUniqueId.ToString());
            m_GameTextScp.SetRoomUniqueIDForJackpot(tableInfo.gameUniqueId.ToString());
            m_GameTextScp.SetRoomIDForGame(roomInfo.roomId);
            // Convert.ToInt64 on a float rounds to the nearest integer, with ties to even. A bet
            // of 0.5 × 25 lines = 12.5 shows as 12, and 0.2 × 30 shows as 6.
            long totalBet = Convert.ToInt64(_iBetCount * _iLineCount);
            m_GameTextScp.SetTotalBetForGame(totalBet);
            m_GameTextScp.SetTotalBetForJackpot(totalBet);
            m_GameTextScp.SetTotalWInForGame(0);
            m_GameTextScp.SetTotalWInForJackpot(0);

            //游戏阶段 GameStatus
            SetGameStatus(tableInfo.gameStatus);

            //----------控制按钮-------------
            //Gamble
            m_GameButtonScp.SetGambleButtonStatus(false);
            //auto
            m_GameButtonScp.SerAutoMenuStatus(true);
            //spin
            m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
            //bet
            m_GameButtonScp.HideBetMenu();
            //oneBet
            int[] tmpBetArry = new int[tableInfo.betArry.Length];
            for (int i = 0; i < tableInfo.betArry.Length; i++)
            {
                tmpBetArry[i] = tableInfo.betArry[i] * _iLineCount;
            }
            m_GameButtonScp.SetBetMenuShow(tmpBetArry);
            m_GameTextScp.SetLineCount(tableInfo.lineCnt);
            m_GameTextScp.SetOneBet(_iBetCount, _iLineCount);
            //----------------------------

            m_JackpotScp.Clear();
            //游戏阶段子数据
            SetPlayerStatusAndSceneStatus((Dragons5Proto.enPlayerState)tableInfo.playerState, tableInfo.sceneInfo);

            //反转上一条message
            ReverseThePreviousProtocol(tableInfo.lastSubMessage);

            //提示
            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (go != null)
            {
                UITipsPage tips = go.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    string show = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_OPEN_ROOM_TIPS), 1, RoomType);
                    tips.OpenTipsPage(show, 2);
                }
            }
        }

        private int GetRegicseq()
        {
            return LogicSeq;
        }

        /// <summary>
        /// Leaves only while the state machine is in "CStateGame", so several end-of-sequence paths
        /// calling it still switch to "CStateHome" just once. The localised kick reason is handed
        /// to the lobby.
        /// </summary>
        private void LeaveThisGame()
        {
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = GameManager.GetLocalTextByReason(_sKnickReason);
            }
        }

        /// <summary>
        /// Accepts only arguments whose exact runtime type is Game17_EventArgs_GameMsg. A message
        /// whose sequence fails the check is dropped, because a revert has been requested instead.
        /// </summary>
        private void HandleGameMessageEvent(int iEventID, System.Object args)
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
        /// Shared dispatcher for live messages (isRevert false) and the replay of the last message
        /// (isRevert true). Commands without a case are ignored.
        /// </summary>
        private void ProcessGameMessage(Game17_EventArgs_GameMsg gameMsg, bool isRevert)
        {
            switch (gameMsg.iCmd)
            {
                case (int)Dragons5Proto.command.SUBS_GAME_START://start
                    ProcessGameStart(gameMsg.mStart, isRevert);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START:
                    ProcessFreeStart(gameMsg.mFreeGame, isRevert);
                    break;
                case (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL:
                    ProcessUpdateJackpotPool(gameMsg.mUpdateJackpotPool);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT:
                    ProcessStartJackpot(gameMsg.mStartJackpot);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    ProcessJackpotTurnover(gameMsg.mJackpotTurnover);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    ProcessChoiceDragon(gameMsg.mChoiceDragon);
                    break;
                case (int)Dragons5Proto.command.SUBS_LEAVE:
                    ProcessLeave(gameMsg.mLeave);
                    break;
                case (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET:
                    ProcessChangeBet(gameMsg.mChangeBet);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START:
                    ProcessGambleStart(gameMsg.mGambleStart);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT:
                    ProcessGambleSelect(gameMsg.mGambleSelect);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                    ProcessGambleLeave();
                    break;
                case (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES:
                    ProcessSetAutoTimes(gameMsg.mAutoTimes);
                    break;
                case (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE:
                    ProcessRefreshBalance(gameMsg.mRefreshBalance);
                    break;
                case (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT:
                    ProgressWhrilSkip();
                    break;
            }
        }
        /// <summary>
        /// Only commands that carry logicSeq are checked. Leave, gamble close, refresh balance and
        /// stop-show-result pass straight through with false.
        /// </summary>
        private bool CheckNeedRevertGame(Game17_EventArgs_GameMsg gameMsg)
        {
            bool ret = false;
            switch (gameMsg.iCmd)
            {
                case (int)Dragons5Proto.command.SUBS_GAME_START://start
                    ret = ProcessNeedRevertGame(gameMsg.mStart.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START:
                    ret = ProcessNeedRevertGame(gameMsg.mFreeGame.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT:
                    ret = ProcessNeedRevertGame(gameMsg.mStartJackpot.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    ret = ProcessNeedRevertGame(gameMsg.mJackpotTurnover.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    ret = ProcessNeedRevertGame(gameMsg.mChoiceDragon.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET:
                    ret = ProcessNeedRevertGame(gameMsg.mChangeBet.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_SET_AUTO_TIMES:
                    ret = ProcessNeedRevertGame(gameMsg.mAutoTimes.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START:
                    ret = ProcessNeedRevertGame(gameMsg.mGambleStart.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT:
                    ret = ProcessNeedRevertGame(gameMsg.mGambleSelect.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL:
                    ret = ProcessNeedRevertGame(gameMsg.mUpdateJackpotPool.logicSeq);
                    break;
                case (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE:
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Accepts an incoming sequence equal to the local one or up to two ahead. With LogicSeq
        /// 10, the values 10, 11 and 12 are adopted, while 9 or 13 sets LogicSeq to -1, delays the
        /// heartbeat by two seconds and requests a revert. While LogicSeq is -1, only -1, 0 and 1
        /// would be accepted. The room-enter event that follows rebuilds everything through
        /// UpdateRoom.
        /// </summary>
        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                LogicSeq = -1;
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
                NetworkManager.SendRevertGame();
                return true;
            }
            LogicSeq = iLogicSeq;
            return false;
        }

        /// <summary>
        /// On a reconnect whose table sequence is non-zero and equals the local one, the state is
        /// already current and no rebuild happens. Any other room-enter, including one after a
        /// revert (LogicSeq -1), calls UpdateRoom.
        /// </summary>
        private void HandleRoomRevertEvent(int iEventId, System.Object args)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterRoom = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (enterRoom == null)
            {
                return;
            }
            if (enterRoom.isReconnect == true)
            {
                ClientProto.FixRoomInfo roomInfo = enterRoom.roomInfo;
                Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo.fixRoomPrivate);
                if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == LogicSeq)
                {
                    return;
                }
            }
            UpdateRoom();
        }

        /// <summary>
        /// Starts a common spin from the server result. Earlier animations are stopped first. The
        /// bet and lines come from the message, in tenths, and the chips are charged bet × lines ×
        /// RoomType, the same amount SendGameStart checked. Both reel sets get the same symbols and
        /// pay lines. A pending free game pauses auto so no spin is sent during the trigger.
        /// </summary>
        private void ProcessGameStart(Dragons5Proto.SC_SUBS_GAME_START start, bool isRevert)
        {
            m_GameButtonScp.HideBetMenu();
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);
            _lFreeGameTotalWin = 0;
            ChoiceDragonName = string.Empty;
            _fLocalResendOrRecetStartTime = -1f;
            if (!isRevert)
            {
                _lLastServerTimestamp = start.timestamp;
            }
            StopAniAtRoot();
            _iBetCount = start.iBet / 10f;
            _iLineCount = start.iLineCnt;
            _lCurTotalWin = start.iTotalWinScore;
            m_GameTextScp.SetTotalWInForGame(0);
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
            SetJackpotPoolValue(start.GrandScore, start.MajorScore, start.MinorScore, start.MiniScore, true);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(_iBetCount * _iLineCount));
            // During a replay, ReverseThePreviousProtocol adds this same amount back just before,
            // so the replayed deduction does not charge the bet twice.
            m_PlayerInfoScp.ReduceChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));

            //转轴结果
            string[,] lineSymbols = TransformServerLineToLocalLine(start.iLineBolck);
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(lineSymbols, false);
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
            m_ScrollWhirlScp.StartWhirl(start.timestamp, _bIsTurbo);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetWinSpriteBySymbolDefault(lineSymbols, false);
                m_ScrollWhirlScpV.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
                m_ScrollWhirlScpV.StartWhirl(start.timestamp, _bIsTurbo);
            }

            // These flags decide which branch DoThingsEndOfWhirlAndWin takes once the reels report
            // the win.
            _bIsJackpotWIll = start.bHaveJackPot;
            _bIsFreeGameWill = start.bHaveSmallGame;
            if (_bIsFreeGameWill)
            {
                PasumeAuto();
            }
            m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
            m_GameTextScp.SetRoomUniqueIDForGame(start.periode.ToString());
            m_GameTextScp.SetRoomUniqueIDForJackpot(start.periode.ToString());
            _bOpenGamble = start.bOpenGamble;

            // Builds one detail block per winning line. Odds = winScore × SelectMultiplier and Win
            // total = Odds × BetCount, so winScore 5, multiplier 2 and bet 0.2 give Odds 10 and
            // Win total 2.
            if (start.winPayLineInfo != null)
            {
                string special = string.Empty;
                for (int i = 0; i < start.winPayLineInfo.Length; i++)
                {
                    special += "Periode : " + start.periode.ToString() + "\n";
                    special += "Line : " + start.winPayLineInfo[i].iLineNum + "\n";
                    special += "combination : " + start.winPayLineInfo[i].WinSymbol + "\n";
                    special += "Bet amount : " + BetCount.ToString() + "\n";
                    special += "Odds : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    special += "Win total : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier * BetCount).ToString() + "\n";
                    special += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(special);
            }
        }
        /// <summary>
        /// Starts one free spin. The remaining count is total − used. The current win is the rise
        /// in the server's round total: 500 before and 650 now gives 150 for this spin. The
        /// free-game total is then set to the server's figure.
        /// </summary>
        private void ProcessFreeStart(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START start, bool isRevert)
        {
            m_GameButtonScp.HideBetMenu();
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(start.curJetton);
            StopAniAtRoot();
            _fLocalResendOrRecetStartTime = -1f;
            if (!isRevert)
            {
                _lLastServerTimestamp = start.timestamp;
            }
            _iFreeTimes = start.curTotalFreeTimes - start.curUseFreeTimes;
            long curWin = start.iTotalWinScore - _lCurTotalWin;
            _lCurTotalWin = start.iTotalWinScore;
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_SmallGame);
            SetJackpotPoolValue(start.GrandScore, start.MajorScore, start.MinorScore, start.MiniScore, true);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameTextScp.SetLineCount(start.PayLineNum);
            m_GameTextScp.SetFreeGameTime(start.curUseFreeTimes, start.curTotalFreeTimes);
            _iFreeGameAllowTimes = start.rmaindSelectDragonTimes;

            //红包倍数
            bool haveRedEnvelope = start.RedEnvelopeTimes > 1;
            if (haveRedEnvelope)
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

            string[,] lineSymbols = TransformServerLineToLocalLine(start.iLineBolck);
            m_ScrollWhirlScp.SetWinSpriteBySymbolDefault(lineSymbols, haveRedEnvelope);
            m_ScrollWhirlScp.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, curWin);
            m_ScrollWhirlScp.StartWhirl(start.timestamp, _bIsTurbo);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetWinSpriteBySymbolDefault(lineSymbols, haveRedEnvelope);
                m_ScrollWhirlScpV.SetPayLineData(start.winPayLineInfo, _lCurTotalWin, curWin);
                m_ScrollWhirlScpV.StartWhirl(start.timestamp, _bIsTurbo);
            }

            _bIsFreeGameAdd = start.bAddSmallGame;
            if (start.bHaveJackPot == 0)
            {
                Debug.Log("do nothing at jackpot ");
            }
            _lFreeGameTotalWin = start.iTotalWinScore;
            _bOpenGamble = start.bOpenGamble;

            if (start.winPayLineInfo != null)
            {
                string special = string.Empty;
                for (int i = 0; i < start.winPayLineInfo.Length; i++)
                {
                    special += "Periode : - \n";
                    special += "Line : " + start.winPayLineInfo[i].iLineNum + "\n";
                    special += "combination : " + start.winPayLineInfo[i].WinSymbol + "\n";
                    special += "Bet amount : " + BetCount.ToString() + "\n";
                    special += "Odds : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    special += "Win total : " + (start.winPayLineInfo[i].winScore * start.winPayLineInfo[i].SelectMultiplier * BetCount).ToString() + "\n";
                    special += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(special);
            }
        }
        /// <summary>
        /// A pool update also pushes the next pool request back through SetJackpotPoolValue.
        /// </summary>
        private void ProcessUpdateJackpotPool(Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL jackPool)
        {
            SetJackpotPoolValue(jackPool.GrandScore, jackPool.MajorScore, jackPool.MinorScore, jackPool.MiniScore, true);
        }
        /// <summary>
        /// A start message without a dragon sequence is ignored. Otherwise the screen switches to
        /// the turnover board with auto paused, and the board is laid out from the sequence.
        /// </summary>
        private void ProcessStartJackpot(Dragons5Proto.SC_SUBS_GAME_START_JACKPOT startJackpot)
        {
            if (startJackpot.showDragonSeq == null)
            {
                return;
            }
            StopAniAtRoot();
            PasumeAuto();
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON);
            m_JackpotScp.SetJackpotView(startJackpot.showDragonSeq);
        }
        /// <summary>
        /// Reveals one turned tile. On an award, the win is shown and DoThingsEndOfWhirlAndWin
        /// runs, which in the TURNOVER_DRAGON state starts the jackpot win sequence.
        /// </summary>
        private void ProcessJackpotTurnover(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnover)
        {
            m_JackpotScp.SetJackpotOneTurn(turnover.posX, turnover.dragonSeqIndex, turnover.dragon);
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(turnover.curJetton);
            if (turnover.bAward)
            {
                m_JackpotScp.SetJackpotWin(turnover.JackPotDragon);
                DoThingsEndOfWhirlAndWin(turnover.totalWin, turnover.jackPotScore);
            }
            else
            {
                m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
            }
            _bOpenGamble = turnover.bOpenGamble;
        }
        /// <summary>
        /// SetGameStatus runs first because it opens the selection page and fills
        /// m_SelectDragonPage. PlayDragon then animates the server's choice and afterwards calls
        /// ViewHandleFreeGameTriggerAfterDragons, which enters the free game.
        /// </summary>
        private void ProcessChoiceDragon(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON choice)
        {
            StopAniAtRoot();
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_Select_Dragons);
            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.PlayDragon(choice.SelectWildName, ViewHandleFreeGameTriggerAfterDragons);
            }
            m_GameTextScp.SetLineCount(choice.PayLineNum);
            m_GameTextScp.SetFreeGameAllowTimes(choice.rmaindSelectDragonTimes);
            m_GameTextScp.SetOneBet(choice.iBet / 10f, _iLineCount);
            SetJackpotPoolValue(choice.GrandScore, choice.MajorScore, choice.MinorScore, choice.MiniScore);
            m_GameTextScp.SetFreeGameTime(choice.curFreeTimes, choice.curTotalFreeTimes);
            // The free total is shown divided by the room multiplier: 1500 with RoomType 10 shows
            // 150.
            m_GameTextScp.SetTotalWInForGame(UIGame17NewConfig.FloatToLong(_lFreeGameTotalWin / RoomType));
            ChoiceDragonName = choice.SelectWildName;
            _iFreeGameAllowTimes = choice.rmaindSelectDragonTimes;
            _bOpenGamble = choice.bOpenGamble;
        }
        /// <summary>
        /// If someone else leaves, the seat is reset and this client becomes the player. If this
        /// client leaves successfully, the coins are stored unless the value is -999999999 or
        /// lower, and the reason is kept. The exit then waits for the end of the running sequence,
        /// unless the reels are idle and bMustOut is set, in which case it happens at once. A
        /// failed leave only shows the reason.
        /// </summary>
        private void ProcessLeave(SuperDragonProto.SC_SUBS_LEAVE leave)
        {
            //其他玩家离开
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                SetPlayerStatusAndSceneStatus(Dragons5Proto.enPlayerState.enPlayerState_Init, string.Empty);
                m_GameTextScp.SetTotalWInForGame(0);
                m_GameTextScp.SetTotalBetForGame(0);
                SetCurPlayerInMe(true);
                return;
            }
            UGUITools.Pop(UGUITools.S_MESSAGEBOX);
            _gTuichuBox = null;
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (leave.result)
            {
                if (leave.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                }
                _sKnickReason = leave.reason;
                if (m_ScrollWhirlScp.CurWhirlStatus != UIGame17NewScrollWhirlScp.EnWhirlStatus.Init
                    && (CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame || CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame))
                {
                    //转完再退出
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
                GameManager.ShowReasonType(leave.reason, GameManager.enMessageType.enType_Tip, string.Empty);
            }
        }
        /// <summary>
        /// Bet changes take effect only through this broadcast. The Send bet methods do not change
        /// _iBetCount themselves.
        /// </summary>
        private void ProcessChangeBet(SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET bet)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_CREDIT_CHANGE);
            _iBetCount = bet.bet / 10f;
            m_GameTextScp.SetOneBet(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBetForGame(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameButtonScp.HideBetMenu();
        }
        /// <summary>
        /// The gamble page is opened by SetGameStatus, so m_GambleScp exists when it is filled. A
        /// stake of 300 with RoomType 10 shows 30, 120 for the suit and 60 for the colour.
        /// </summary>
        private void ProcessGambleStart(Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START start)
        {
            StopAniAtRoot();
            m_PlayerInfoScp.ReduceChips(start.GambleAmount);
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_GAMBLE);
            PasumeAuto();
            if (m_GambleScp != null)
            {
                // Amounts from the server are scaled by room type, so they are divided down for
                // display. The suit and colour choices show 4× and 2× the stake.
                long amount = UIGame17NewConfig.FloatToLong(start.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmountText(amount);
                m_GambleScp.SetGambleSuitToWIn(amount * 4);
                m_GambleScp.SetGambleRedOrBlackToWin(amount * 2);
                m_GambleScp.SetHistory(start.cardHistory);
            }
            _lGambleAmount = start.GambleAmount;
        }
        /// <summary>
        /// Uses the animated text setters. A stake of 0 after a loss makes SendGambleSelect refuse
        /// further picks.
        /// </summary>
        private void ProcessGambleSelect(Dragons5Proto.SC_SUBS_GAMBLE_SELECT select)
        {
            if (m_GambleScp != null)
            {
                m_GambleScp.SetHistory(select.cardHistory);
                m_GambleScp.SetCardShow((Dragons5Proto.enCardSelect)select.selectNextCardSuit, select.cardValue);
                long amount = UIGame17NewConfig.FloatToLong(select.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmountTextWithAni(amount);
                m_GambleScp.SetGambleSuitToWInWithAni(amount * 4);
                m_GambleScp.SetGambleRedOrBlackToWinWithAni(amount * 2);
            }
            _lGambleAmount = select.GambleAmount;
        }
        /// <summary>
        /// Applies the server-confirmed auto count and schedules the next spin immediately.
        /// RestartAuto also clears any pause.
        /// </summary>
        private void ProcessSetAutoTimes(SuperDragonProto.SC_SUBS_SET_AUTO_TIMES auto)
        {
            SetForAutoStatus(auto.autoTimes);
            m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
            m_GameButtonScp.SerAutoMenuStatus(true);
            RestartAuto(true);
        }
        /// <summary>
        /// Passes the final stake as both totals. In the GAMBLE state DoThingsEndOfWhirlAndWin adds
        /// it to the chips when positive and then plays the gamble win.
        /// </summary>
        private void ProcessGambleLeave()
        {
            DoThingsEndOfWhirlAndWin(_lGambleAmount, _lGambleAmount);
        }
        private void ProcessRefreshBalance(SuperDragonProto.SC_SUBS_REFRESH_BALANCE rb)
        {
            m_PlayerInfoScp.SetPlayerRealChipsFromServer(rb.allPacketJetton);
            m_PlayerInfoScp.RefreshPlayerChipsByServer(false);
        }
        /// <summary>
        /// Only a watcher acts on this broadcast. The seated player has already skipped locally in
        /// HandleSpinSortClick before sending SendWhirlSkip.
        /// </summary>
        private void ProgressWhrilSkip()
        {
            if (IsMyPlayNow)
            {
                return;
            }
            HandleSpinSortClick();
        }

        /// <summary>
        /// Restoring into a common-game show only resumes auto scheduling after the usual gap, if
        /// auto spins remain.
        /// </summary>
        private void ViewHandleMainGameScene(string sceneInfo)
        {
            SuperDragonProto.CommonGame_Show_Scene scene = JsonUtility.FromJson<SuperDragonProto.CommonGame_Show_Scene>(sceneInfo);
            RestartAuto(false);
        }
        /// <summary>
        /// Restores an open gamble after SetGameStatus(GAMBLE) has opened the page. It fills the
        /// history and shown card and deducts the stake from the chips.
        /// </summary>
        private void ViewHandleGambleScene(string sceneInfo)
        {
            Dragons5Proto.Gamble_Scene scene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(sceneInfo);
            if (m_GambleScp != null)
            {
                m_GambleScp.SetHistory(scene.cardColorHistory);
                m_GambleScp.ResetCardShow(scene.haveShowCard);
                long amount = UIGame17NewConfig.FloatToLong(scene.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmountText(amount);
                m_GambleScp.SetGambleSuitToWIn(amount * 4);
                m_GambleScp.SetGambleRedOrBlackToWin(amount * 2);
            }
            m_PlayerInfoScp.ReduceChips(scene.GambleAmount);
            _lGambleAmount = scene.GambleAmount;
        }
        /// <summary>
        /// Restores free-game counters and totals. When all free spins are used, for example 10 of
        /// 10, the screen falls back to the common game.
        /// </summary>
        private void ViewHandleFreeGameScene(string sceneInfo)
        {
            Dragons5Proto.FreeGame_Scene scene = JsonUtility.FromJson<Dragons5Proto.FreeGame_Scene>(sceneInfo);
            _lCurTotalWin = scene.totalWin;
            _lFreeGameTotalWin = scene.totalWin;
            m_GameTextScp.SetFreeGameTime(scene.curFreeTimes, scene.TotalFreeTimes);
            m_GameTextScp.SetFreeGameAllowTimes(scene.rmaindSelectDragonTimes);
            _iFreeTimes = scene.TotalFreeTimes - scene.curFreeTimes;
            _iFreeGameAllowTimes = scene.rmaindSelectDragonTimes;
            ChoiceDragonName = scene.selectDragonName;
            if (scene.curFreeTimes - scene.TotalFreeTimes >= 0)
            {
                SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
            }
        }
        /// <summary>
        /// Re-reveals each tile already turned, passing the number of turned tiles with each one.
        /// </summary>
        private void ViewHandleJackpotGameScene(string sceneInfo)
        {
            Dragons5Proto.TurnOverDragon_Scene scene = JsonUtility.FromJson<Dragons5Proto.TurnOverDragon_Scene>(sceneInfo);
            _lCurTotalWin = scene.totalWin;
            m_GameTextScp.SetTotalWInForJackpot(0);
            if (scene.haveTurnOver != null)
            {
                for (int i = 0; i < scene.haveTurnOver.Length; i++)
                {
                    m_JackpotScp.SetJackpotHavenTurn(scene.haveTurnOver[i].posX, scene.haveTurnOver.Length, scene.haveTurnOver[i].Dragon);
                }
            }
        }
        /// <summary>
        /// Each of these starters stops a previous run of the same sequence before starting it
        /// again, so at most one copy of each runs.
        /// </summary>
        private void ViewHandleJackpotWin(long totalwin, long curWin)
        {
            if (_jackpotWinCor != null)
            {
                StopCoroutine(_jackpotWinCor);
            }
            _jackpotWinCor = StartCoroutine(IEJackpotWin(totalwin, curWin));
        }
        private void ViewHandleJackpotTriggerNow(bool isHaveWinTextJump)
        {
            if (_jackpotTriggerCor != null)
            {
                StopCoroutine(_jackpotTriggerCor);
            }
            _jackpotTriggerCor = StartCoroutine(IEJackpotTrigger(isHaveWinTextJump));
        }
        /// <summary>
        /// Called by the dragon page once its animation ends. AutoStart(false) schedules the first
        /// free spin after the usual gap, and Update sends it because _iFreeTimes is above 0.
        /// </summary>
        private void ViewHandleFreeGameTriggerAfterDragons()
        {
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_SmallGame);
            AutoStart(false);
        }
        private void ViewHandleFreeGameWin()
        {
            Debug.Log("Free game win now");
            _bIsFreeGameWill = false;
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = StartCoroutine(IEFreeGameWin());
        }
        private void ViewFreeGameTriggerNow(bool isChangeStatus)
        {
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = StartCoroutine(IEFreeGameTrigger(isChangeStatus));
        }
        private void ViewHandleGambleLeaveWin()
        {
            if (_gambleLeaveCor != null)
            {
                StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = StartCoroutine(IEGambleWin());
        }


        /// <summary>
        /// Closes the pages that do not belong to the new phase, hides the ShowLianhua roots
        /// outside the free game, turns the gamble button off and hides every root. It then stores
        /// the phase and shows the matching root with its parent and background music. Selection
        /// and turnover also initialise their pages. An unlisted phase leaves every root hidden.
        /// </summary>
        private void SetGameStatus(Dragons5Proto.enGameState gameStatus)
        {
            if (gameStatus != Dragons5Proto.enGameState.enGameState_In_Select_Dragons)
            {
                CloseSelectDragonPage();
            }
            if (gameStatus != Dragons5Proto.enGameState.enGameState_In_GAMBLE)
            {
                CloseGamblePage();
            }
            if (gameStatus != Dragons5Proto.enGameState.enGameState_In_SmallGame)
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

            m_MainGameRoot.SetActive(false);
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
            }

            m_JackpotRoot.SetActive(false);
            m_FreeGameRoot.SetActive(false);
            if (m_FreeGameRootV != null)
            {
                m_FreeGameRootV.SetActive(false);
            }
            m_FreeWinRoot.SetActive(false);
            if (m_FreeWinRootV != null)
            {
                m_FreeWinRootV.SetActive(false);
            }
            _curGameStatus = gameStatus;
            switch (gameStatus)
            {
                case Dragons5Proto.enGameState.enGameState_Init:
                case Dragons5Proto.enGameState.enGameState_In_CommonGame:
                    //播放主背景音乐
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_BG_DRAGON);
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    m_GameButtonScp.SetBetMenuButtonShow(true);
                    break;
                case Dragons5Proto.enGameState.enGameState_In_SmallGame:
                    //播放免费背景音乐
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_BG_FREEGAME);
                    m_FreeGameRoot.SetActive(true);
                    m_FreeGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_FreeGameRootV != null)
                    {
                        m_FreeGameRootV.SetActive(true);
                        m_FreeGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    m_GameButtonScp.SetBetMenuButtonShow(false);
                    break;
                case Dragons5Proto.enGameState.enGameState_In_Select_Dragons:
                {
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }

                    // OpenSelectDragonPage reads _iFreeGameAllowTimes when it creates the page, so
                    // callers set that field before switching to this phase.
                    if (OpenSelectDragonPage())
                    {
                        //播放选龙背景音乐
                        LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_BG_CHOOSEDRAGON);
                    }
                }
                break;
                case Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON:
                    //播放累积游戏背景音乐
                    LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_BG_GAMBLE);
                    m_JackpotRoot.SetActive(true);
                    m_JackpotScp.InitView();
                    break;
                case Dragons5Proto.enGameState.enGameState_In_GAMBLE:
                    {
                        //播放主背景音乐
                        LMMonoSingleton<SoundManager>.GetInstance().ChangeTheBgmButNotTheStatus<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_BG_DRAGON);
                        OpenGamblePage();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Maps a restored player state to a game phase and restores its scene from the scene JSON.
        /// Nothing happens if m_PlayerInfoScp is missing. The offline state only clears the player
        /// info and keeps the current phase.
        /// </summary>
        private void SetPlayerStatusAndSceneStatus(Dragons5Proto.enPlayerState playerStatus, string sceneInfo)
        {
            if (!m_PlayerInfoScp)
            {
                return;
            }
            _curPlayerStatus = playerStatus;

            switch (playerStatus)
            {
                case Dragons5Proto.enPlayerState.enPlayerState_Inited:
                case Dragons5Proto.enPlayerState.enPlayerState_Init://用户打开.初始进房间玩家没有列表
                    m_PlayerInfoScp.ClearInfo();
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                    break;
                case Dragons5Proto.enPlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                    break;
                case Dragons5Proto.enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                    ViewHandleMainGameScene(sceneInfo);
                    break;
                case Dragons5Proto.enPlayerState.enPlayerState_Playing_Small_Game_Show:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_SmallGame);
                    ViewHandleFreeGameScene(sceneInfo);
                    break;
                case Dragons5Proto.enPlayerState.enPlayerState_TurnOver_Dragon:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON);
                    ViewHandleJackpotGameScene(sceneInfo);
                    break;
                case Dragons5Proto.enPlayerState.enPlayerState_Gamble:
                    m_PlayerInfoScp.RefreshInfo(false);
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_GAMBLE);
                    ViewHandleGambleScene(sceneInfo);
                    break;
                case Dragons5Proto.enPlayerState.enPlayerState_OffLine://玩家离开桌子（用来广播用户的状态）
                    m_PlayerInfoScp.ClearInfo();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Replays the table's last sub-message through ProcessGameMessage with isRevert true,
        /// bypassing the sequence check. Messages for another game id are ignored. Each command is
        /// adjusted first, and some are not replayed at all. Any exception during the replay is
        /// logged together with the sub-command.
        /// </summary>
        private void ReverseThePreviousProtocol(string msg)
        {
            // {"head":{"cmd":333},"body":{"gameid":"17","subcmd":33302,"privatedata":"{\"bHaveJackPot\":0,\"bHaveSmallGame\":0,\"iLineBolck\":[{\"row\":0,\"Symbol\":[\"3\",\"1\",\"3\",\"2\",\"2\"]},{\"row\":1,\"Symbol\":[\"1\",\"3\",\"3\",\"1\",\"1\"]},{\"row\":2,\"Symbol\":[\"2\",\"5\",\"2\",\"11\",\"10\"]}],\"iLine\":\"\",\"iLineCnt\":26,\"iBet\":2,\"iTotalWinScore\":2280,\"Periode\":352105167,\"GrandScore\":0,\"MajorScore\":0,\"MinorScore\":6,\"MiniScore\":8,\"bOpenGamble\":0}"}}
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            ClientProto.SC_CMD_GAME_MESSAGE gameMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(msg);
            if (gameMsg.gameid.CompareTo(GameId) != 0)
            {
                return;
            }
            try
            {
                Game17_EventArgs_GameMsg dragonMsg = new Game17_EventArgs_GameMsg();
                dragonMsg.iCmd = gameMsg.subcmd;
                bool isNeedDeal = true;
                switch ((Dragons5Proto.command)gameMsg.subcmd)
                {
                    case Dragons5Proto.command.SUBS_GAME_START://start
                        dragonMsg.mStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(gameMsg.body.privatedata);
                        // A plain spin without a jackpot or free game is replayed without pay
                        // lines, so no win lines are shown again. The amounts passed here and the
                        // bet deduction in ProcessGameStart net to a reduction of iTotalWinScore.
                        if (dragonMsg.mStart.bHaveJackPot || dragonMsg.mStart.bHaveSmallGame)
                        {
                        }
                        else
                        {
                            dragonMsg.mStart.winPayLineInfo = null;
                        }
                        m_PlayerInfoScp.AddChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
                        m_PlayerInfoScp.ReduceChips(dragonMsg.mStart.iTotalWinScore);
                        m_PlayerInfoScp.SetPlayerRealChipsFromServer(dragonMsg.mStart.curJetton);
                        break;
                    case Dragons5Proto.command.SUBS_GAME_SMALLGAME_START:
                        dragonMsg.mFreeGame = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(gameMsg.body.privatedata);
                        dragonMsg.mFreeGame.winPayLineInfo = null;
                        m_GameTextScp.SetTotalWInForGame(UIGame17NewConfig.FloatToLong(dragonMsg.mFreeGame.iTotalWinScore / RoomType));
                        // A free game whose spins are all used and with no selections left counts
                        // as finished. It is not replayed and the screen returns to the common
                        // game. Otherwise the chips are reduced by the free total before the
                        // replay.
                        if (dragonMsg.mFreeGame.curUseFreeTimes - dragonMsg.mFreeGame.curTotalFreeTimes == 0 && dragonMsg.mFreeGame.rmaindSelectDragonTimes < 1)
                        {
                            dragonMsg.mFreeGame = null;
                            isNeedDeal = false;
                            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                        }
                        else
                        {
                            m_PlayerInfoScp.ReduceChips(dragonMsg.mFreeGame.iTotalWinScore);
                        }
                        break;
                    case Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL:
                        dragonMsg.mUpdateJackpotPool = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(gameMsg.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_GAME_START_JACKPOT:
                        dragonMsg.mStartJackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(gameMsg.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                        {
                            // A turnover is replayed only when the restored player state is
                            // TurnOver_Dragon. Otherwise the method returns and nothing is
                            // dispatched.
                            if (_curPlayerStatus == Dragons5Proto.enPlayerState.enPlayerState_TurnOver_Dragon)
                            {
                                dragonMsg.mJackpotTurnover = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(gameMsg.body.privatedata);
                            }
                            else
                            {
                                return;
                            }
                        }
                        break;
                    case Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                        dragonMsg.mChoiceDragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(gameMsg.body.privatedata);
                        // A positive remaining count is raised by one before it is shown and
                        // stored, so 2 becomes 3; zero stays zero.
                        if (dragonMsg.mChoiceDragon.rmaindSelectDragonTimes > 0)
                        {
                            dragonMsg.mChoiceDragon.rmaindSelectDragonTimes++;
                        }
                        break;
                    case Dragons5Proto.command.SUBS_LEAVE:
                        dragonMsg.mLeave = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(gameMsg.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_BROAD_CHANGE_BET:
                        dragonMsg.mChangeBet = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(gameMsg.body.privatedata);
                        break;
                    case Dragons5Proto.command.SUBS_BROAD_CHANGE_LINE:
                        isNeedDeal = false;
                        break;
                    case Dragons5Proto.command.SUBS_GAMBLE_SELECT_START:
                    // Gamble start and select are never replayed; the method returns here.
                    case Dragons5Proto.command.SUBS_GAMBLE_SELECT:
                        return;
                    case Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                        isNeedDeal = false;
                        break;
                    case Dragons5Proto.command.SUBS_SET_AUTO_TIMES:
                        dragonMsg.mAutoTimes = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(gameMsg.body.privatedata);
                        break;
                    default:
                        isNeedDeal = false;
                        break;
                }
                //如果是“初始化阶段的回包”
                //检查logic
                if (isNeedDeal)
                {
                    ProcessGameMessage(dragonMsg, true);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("reverce last command error! " + e.Message + " " + gameMsg.subcmd);
            }
        }

        /// <summary>
        /// 将服务器传过来的数组转换成本地的数组
        /// </summary>
        /// <param name="lineBolck"></param>
        /// <returns></returns>
        private string[,] TransformServerLineToLocalLine(Dragons5Proto.SymbolList[] lineBolck)
        {
            if (lineBolck == null)
            {
                return null;
            }
            string[,] ret = new string[5, 3];
            for (int i = 0; i < lineBolck.Length; i++)
            {
                if (lineBolck[i].Symbol != null)
                {
                    for (int j = 0; j < lineBolck[i].Symbol.Length; j++)
                    {
                        int indexj = Mathf.Clamp(lineBolck[i].row, 0, 2);
                        ret[j, indexj] = lineBolck[i].Symbol[j];
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A count of 0 or less turns auto off. Scheduling is left to AutoStart.
        /// </summary>
        private void SetForAutoStatus(int autoTime)
        {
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
        /// <summary>
        /// Free games always schedule the next spin, paused or not. A paused common game clears the
        /// timer. Otherwise a spin is scheduled only while the auto count is non-zero. isNow makes
        /// it due at once; otherwise it is due after _AUTO_SCROLL_CLIP_TIME_. Update still decides
        /// whether it can be sent.
        /// </summary>
        private void AutoStart(bool isNow)
        {
            bool isNeedStart = false;
            if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
            {
                isNeedStart = true;
            }
            else if (_bIsAutoPasume)
            {
                isNeedStart = false;
            }
            else
            {
                if (_iAutoTimes != 0)
                {
                    isNeedStart = true;
                }
                else
                {
                    isNeedStart = false;
                }
            }
            if (isNeedStart)
            {
                if (isNow)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + UIGame17NewConfig._AUTO_SCROLL_CLIP_TIME_;
                }
            }
            else
            {
                _fAutoNextTime = -1f;
            }
        }
        /// <summary>
        /// Keeps _iAutoTimes so that RestartAuto can resume from the same count.
        /// </summary>
        private void PasumeAuto()
        {
            _bIsAutoPasume = true;
            _fAutoNextTime = -1f;
        }
        private void RestartAuto(bool isNow)
        {
            _bIsAutoPasume = false;
            AutoStart(isNow);
        }

        /// <summary>
        /// Free-game trigger. It disables spinning and refreshes the chips, then waits and plays
        /// the coin turn at the main reels' winning coin positions on both animation sets. After
        /// four seconds it opens dragon selection when asked to. _iFreeTimes = 1 there lets Update
        /// send the first free spin once the dragon is chosen.
        /// </summary>
        private IEnumerator IEFreeGameTrigger(bool isChangeStatus)
        {
            m_GameButtonScp.SetSpinStatus(false, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);

            //刷新客户点
            m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
            m_GameTextScp.SetTotalWinForGameWithAni(0, 0, true);

            //等待一点时间确定
            yield return new WaitForSeconds(UIGame17NewConfig._FREE_GAME_ANI_SHOW_CATCH_TIME_);

            //闪光
            int[] coinPs = m_ScrollWhirlScp.GetWinCoinIndex();
            m_FrameAniScp.PlayFreeGameTriggerCoinTurn(coinPs);
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayFreeGameTriggerCoinTurn(coinPs);
            }
            yield return new WaitForSeconds(4f);

            m_GameTextScp.SetFreeGameAllowTimes(_iFreeGameAllowTimes);
            if (isChangeStatus)
            {
                StopAniAtRoot();
                SetGameStatus(Dragons5Proto.enGameState.enGameState_In_Select_Dragons);
                m_GameTextScp.SetFreeGameAllowTimes(1);
                _iFreeTimes = 1;
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_CHOOSE_OVER);
            }
            // The flag is cleared only at the very end. If StopAniAtRoot stops the coroutine
            // earlier, it stays set until ProcessGameStart or UpdateRoom resets it.
            _bIsFreeGameWill = false;
        }

        /// <summary>
        /// Ends a free-game stretch, but only if m_FreeWinRoot is assigned. When no selections
        /// remain and something was won, it shows the summary (4500 with RoomType 10 shows 450) for
        /// the result and root times. It then returns to the common game with gamble and auto
        /// restored, or goes back to dragon selection if selections remain, and finally honours a
        /// deferred leave.
        /// </summary>
        private IEnumerator IEFreeGameWin()
        {
            if (m_FreeWinRoot)
            {
                //UI出现catch
                yield return new WaitForSeconds(UIGame17NewConfig._FREE_GAME_ANI_SHOW_CATCH_TIME_);

                if (_iFreeGameAllowTimes <= 0 && _lFreeGameTotalWin > 0)
                {
                    m_FreeWinRoot.SetActive(true);
                    if (m_FreeWinRootV != null)
                    {
                        m_FreeWinRootV.SetActive(true);
                    }

                    m_GameTextScp.SetFreeGameTotalWin(UIGame17NewConfig.FloatToLong(_lFreeGameTotalWin / RoomType));
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_FREEGAME_OVER);
                    yield return new WaitForSeconds(UIGame17NewConfig._FREE_GAME_SHOW_RESULT_CATHC_TIME_);//free win显示计数显示时间

                    //收尾事情
                    yield return new WaitForSeconds(UIGame17NewConfig._FREE_GAME_SHOW_WIN_ROOT_TIME_);
                }
                m_FreeWinRoot.SetActive(false);
                if (m_FreeWinRootV != null)
                {
                    m_FreeWinRootV.SetActive(false);
                }

                //回到常规
                StopAniAtRoot();
                if (_iFreeGameAllowTimes <= 0)
                {
                    m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    _lFreeGameTotalWin = 0;
                    m_GameTextScp.SetTotalWInForGame(UIGame17NewConfig.FloatToLong(_lCurTotalWin / RoomType));
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                    m_GameButtonScp.SetGambleButtonStatus(_lCurTotalWin > 0);
                    RestartAutoTimeWithSetButton();
                    ChoiceDragonName = string.Empty;
                }
                else
                {
                    SetGameStatus(Dragons5Proto.enGameState.enGameState_In_Select_Dragons);
                    m_GameTextScp.SetFreeGameAllowTimes(_iFreeGameAllowTimes);
                    // Setting one free spin makes Update request the next free spin after the next
                    // dragon choice. ProcessFreeStart then replaces it with the server's count.
                    _iFreeTimes = 1;
                }

                //退出来
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }
            }
        }

        /// <summary>
        /// Jackpot trigger. If the spin won, it first disables spinning, settles the chips and
        /// resets the win text. It then plays the trigger sound and animation at the middle reels'
        /// coin positions, which must hold at least two entries. After the animation it switches to
        /// the turnover board and requests the jackpot start. The server's reply lays out the
        /// board.
        /// </summary>
        private IEnumerator IEJackpotTrigger(bool isHaveWinTextJump)
        {
            if (m_JackpotRoot)
            {
                if (isHaveWinTextJump)
                {
                    m_GameButtonScp.SetSpinStatus(false, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);

                    yield return new WaitForSeconds(1.5f);
                    m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    m_GameTextScp.SetTotalWinForGameWithAni(0, 0, true);

                    yield return new WaitForSeconds(UIGame17NewConfig._JACKPOT_ANI_SHOW_CATCH_TIME_);
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_TRIGGER);

                int[] coinPs = m_ScrollWhirlScp.GetCoinAtMidThreeWhirl();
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

                yield return new WaitForSeconds(UIGame17NewConfig._3D_BIG_BAG_TOTAL_TIME_);

                StopAniAtRoot();

                m_GameTextScp.SetTotalBetForJackpot(Convert.ToInt64(_iBetCount * _iLineCount));
                m_GameTextScp.SetTotalWInForJackpot(0);

                SetGameStatus(Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON);

                SendJackpotStart();
                _bIsJackpotWIll = false;
            }
        }
        /// <summary>
        /// Jackpot win. It stops the selection effect, shows the chosen tile, then plays the win
        /// with fireworks while counting up curWin and totalWin. Afterwards it stops everything,
        /// shows totalWin as the game total, settles the chips and returns to the common game with
        /// gamble and auto restored before honouring a deferred leave.
        /// </summary>
        private IEnumerator IEJackpotWin(long totalWin, long curWin)
        {
            if (m_JackpotScp)
            {
                m_JackpotScp.StopSelectPS();
                yield return new WaitForSeconds(0.8f);
                m_JackpotScp.ShowWinSelect();

                yield return new WaitForSeconds(UIGame17NewConfig._JACKPOT_WIN_SHOW_CATCH_TIME_);//jackpot显示计数显示前catch时间

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_WIN);

                m_JackpotScp.ShowJackpotWin();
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

                yield return new WaitForSeconds(UIGame17NewConfig._JACKPOT_WIN_SHOW_TOTAL_TIME_);//jackpot显示计数显示时间
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopYanhuaPS();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopYanhuaPS();
                }

                m_JackpotScp.StopTween();

                StopAniAtRoot();
                m_GameTextScp.SetTotalWInForGame(totalWin);
                m_PlayerInfoScp.RefreshPlayerChipsByServer(true);

                SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                m_GameButtonScp.SetGambleButtonStatus(_lCurTotalWin > 0);
                RestartAutoTimeWithSetButton();
                //退出来
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }
            }
        }
        /// <summary>
        /// Gamble win. A positive stake is shown divided by RoomType and counted up from 0, with
        /// the coin effect stopped midway. The gamble view then closes and the game returns to the
        /// common phase. The deferred-leave check runs even when no gamble page exists.
        /// </summary>
        private IEnumerator IEGambleWin()
        {
            if (m_GambleScp)
            {
                if (_lGambleAmount > 0)
                {
                    m_GambleScp.ShowGambleWin((long)(_lGambleAmount / RoomType));
                    m_GambleScp.SetGambleWinAmount(0);
                    m_GambleScp.SetGambleWinAmountWithAni(_lGambleAmount / RoomType);
                    yield return new WaitForSeconds(UIGame17NewConfig._GAMBLE_WIN_SHOW_ANI_TIME_);//gamble ani 显示时间
                    StopFullSceneCoinFly();

                    yield return new WaitForSeconds(UIGame17NewConfig._GAMBLE_WIN_SHOW_CATCH_TIME_);//gamble 显示时长
                }
                m_GambleScp.CloseGambleWin();

                StopAniAtRoot();
                SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
                m_GameTextScp.SetTotalWInForGame(UIGame17NewConfig.FloatToLong(_lGambleAmount / RoomType));
                RestartAutoTimeWithSetButton();
            }
            //退出来
            if (_bKnickFromServerForGetoutAfterScroll)
            {
                LeaveThisGame();
            }
        }

        /// <summary>
        /// Shows the ShowLianhua roots and plays their non-immediate animation while the multiplier
        /// roots are hidden. After _FREE_GAME_SHOW_LIAN_HUA_TIME_ it shows the multiplier roots.
        /// m_FreeMuliteRoot is used here without a null check, so it must be assigned.
        /// </summary>
        private IEnumerator IEShowLianhua()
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

            yield return new WaitForSeconds(UIGame17NewConfig._FREE_GAME_SHOW_LIAN_HUA_TIME_);

            m_FreeMuliteRoot.SetActive(true);
            if (m_FreeMuliteRootV != null)
            {
                m_FreeMuliteRootV.SetActive(true);
            }
        }
        /// <summary>
        /// Hooked to the main reels' stop event, so both animation sets stop together.
        /// </summary>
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
        /// Central cancel, called before almost every phase change so animations from the last
        /// phase never overlap the next. It stops every tracked coroutine and tween, resets both
        /// reel sets' animation and scene state, resets the dragon flame and stops both
        /// frame-animation sets. m_JackpotScp must be assigned.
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
            m_JackpotScp.StopTween();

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
        /// Init means the reels are idle; Scrolling, ScrollEnd and Settlement all count as
        /// spinning. Bets can change only while idle and seated.
        /// </summary>
        private void HandleScrollWhrilStatusChange(UIGame17NewScrollWhirlScp.EnWhirlStatus enWhirlStatus)
        {
            if (enWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Init)
            {
                _bIsWhirlingNow = false;
            }
            else if (enWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                _bIsWhirlingNow = true;
            }
            else if (enWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                _bIsWhirlingNow = true;
            }
            else if (enWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Settlement)
            {
                _bIsWhirlingNow = true;
            }
            if (_bIsWhirlingNow || !_bIsMyPlayNow)
            {
                m_GameButtonScp.SetBetCanNotChange();
            }
            else
            {
                m_GameButtonScp.SetBetCanChange();
            }
            m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
        }
        /// <summary>
        /// Shows the four pool values on the game and jackpot texts. It also pushes Update's next
        /// pool request to _TIME_JACKPOT_REQ_INTERVAL_ from now, so pool values that just arrived
        /// are not requested again at once.
        /// </summary>
        private void SetJackpotPoolValue(long grandVal, long majorVal, long minorVal, long miniVal, bool isNeedAni = false)
        {
            //通过时间+UPdate ALL 保证了接近DELAY的结果显示
            _fUpdateJackpotPoolTime = Time.time + UIGame17NewConfig._TIME_JACKPOT_REQ_INTERVAL_;
            m_GameTextScp.SetFourBigGoldJustValueForGame(grandVal, majorVal, minorVal, miniVal);
            m_GameTextScp.SetFourBigGoldJustValueForJackpot(grandVal, majorVal, minorVal, miniVal);
        }

        private IEnumerator PlayFullSceneCoinFly()
        {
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
        /// <summary>
        /// Stops the coin effect on both animation sets. The gamble win calls it between its two
        /// waits.
        /// </summary>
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
        /// <summary>
        /// Advances the local sequence after each request the server answers with a sequence. With
        /// LogicSeq 10, a start request makes it 11, and incoming 11 to 13 are then accepted. The
        /// leave, balance, skip and gamble-close requests do not advance it.
        /// </summary>
        private void AddHeartIfHaveLogicInMessage()
        {
            LogicSeq++;
        }
        /// <summary>
        /// Sends a common spin. It returns false when watching, spinning, or while a free game or
        /// jackpot is pending, and also when the chips cannot cover bet × lines × RoomType; that
        /// last case also stops auto and shows a tip. On success it disables the spin button,
        /// consumes one auto spin, advances the sequence and starts the overdue timer.
        /// </summary>
        internal bool SendGameStart()
        {
            if (!_bIsMyPlayNow)
            {
                return false;
            }
            if (_bIsWhirlingNow)
            {
                return false;
            }
            if (_bIsFreeGameWill)
            {
                return false;
            }
            if (_bIsJackpotWIll)
            {
                return false;
            }
            if (!m_PlayerInfoScp.CheckReduiceChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomType)))
            {
                if (_bIsAuto)
                {
                    StopAutoTime();
                }
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                return false;
            }

            //停止点击
            m_GameButtonScp.SetSpinStatus(false, true, _bIsTurbo, _bIsAuto, _iAutoTimes);

            if (_bIsAuto)
            {
                // Auto count 5 sends with auto on and leaves 4. A count already at 0 turns auto
                // off, and this request goes out as a manual one.
                if (_iAutoTimes <= 0)
                {
                    _iAutoTimes = 0;
                    _bIsAuto = false;
                }
                else
                {
                    _iAutoTimes--;
                }
            }

            Dragons5Proto.CS_SUBS_GAME_START reqStartMDG = new Dragons5Proto.CS_SUBS_GAME_START();
            reqStartMDG.LineCount = _iLineCount;
            // Converts back to the server's tenths with rounding, so 0.2f × 10, which may come out
            // just under 2, is sent as 2.
            reqStartMDG.iBet = Convert.ToInt32(_iBetCount * 10);
            reqStartMDG.bIsAuto = _bIsAuto;
            string message = JsonUtility.ToJson(reqStartMDG);
            int cmd = (int)Dragons5Proto.command.SUBS_GAME_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);

            AddHeartIfHaveLogicInMessage();

            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame17NewConfig._TIME_NETWORK_BUFFER_;
            return true;
        }
        /// <summary>
        /// Sends a free spin with an empty request body. It is skipped while watching, while the
        /// reels turn or when no free spins remain. It disables the spin button and starts the
        /// overdue timer like a common spin.
        /// </summary>
        internal void SendFreeGameStart()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            Debug.Log("send free game + " + _bIsWhirlingNow + " " + _iFreeTimes);
            if (_bIsWhirlingNow)
            {
                return;
            }
            if (_iFreeTimes <= 0)
            {
                return;
            }

            Dragons5Proto.CS_SUBS_GAME_START reqFreeGame = new Dragons5Proto.CS_SUBS_GAME_START();
            string message = JsonUtility.ToJson(reqFreeGame);
            int cmd = (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();

            m_GameButtonScp.SetSpinStatus(false, true, _bIsTurbo, _bIsAuto, _iAutoTimes);


            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UIGame17NewConfig._TIME_NETWORK_BUFFER_;
        }

        /// <summary>
        /// Asks the server to start the turnover board, using the turnover request type with
        /// default fields.
        /// </summary>
        internal void SendJackpotStart()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON reqJackpot = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
            string message = JsonUtility.ToJson(reqJackpot);
            int cmd = (int)Dragons5Proto.command.SUBS_GAME_START_JACKPOT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();
        }
        /// <summary>
        /// Requests turning one tile. It returns true when the request was sent. posY is always 0.
        /// </summary>
        internal bool SendJackpotTurnOver(int willTurnIndex, int btnIndex)
        {
            if (!_bIsMyPlayNow)
            {
                return false;
            }
            Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON reqJackpot = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
            reqJackpot.dragonSeqIndex = willTurnIndex;
            reqJackpot.posX = btnIndex;
            reqJackpot.posY = 0;
            string message = JsonUtility.ToJson(reqJackpot);
            int cmd = (int)Dragons5Proto.command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();

            return true;
        }

        internal void SendChoiceDragon(string dragonName)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }

            Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON reqMDG = new Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON();
            reqMDG.SelectWildName = dragonName;
            string message = JsonUtility.ToJson(reqMDG);
            int cmd = (int)Dragons5Proto.command.SUBS_GAME_SMALLGAME_SELECT_DRAGON;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();

        }

        /// <summary>
        /// Shows the network page until ProcessLeave pops it. The back-to-lobby command goes
        /// through NetworkManager.Send rather than as a game message, so the sequence is not
        /// advanced.
        /// </summary>
        internal void SendLeaveGame()
        {
            UGUITools.Push(UGUITools.S_NETWORKPAGE);
            string back = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY });
            NetworkManager.Send(back, false);
        }
        /// <summary>
        /// Steps the bet through _iBetAray cyclically. The current index is found by matching bet ×
        /// 10, then stepped: with [1, 2, 5, 10] and bet 0.5, +1 picks 10. A negative index wraps to
        /// the last entry and one past the end wraps to 0. If the current bet is not in the list,
        /// the first entry is sent. _iBetAray must already be loaded by UpdateRoom.
        /// </summary>
        internal void SendBetAdd(int addCount)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }

            if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.HideBetMenu();
                return;
            }

            if (!CheckForChangeBet())
            {
                return;
            }
            int idx = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                if (Convert.ToInt64(_iBetCount * 10) == _iBetAray[i])
                {
                    idx = i + addCount;
                    break;
                }
            }

            if (idx < 0)
            {
                idx = _iBetAray.Length - 1;
            }
            if (idx >= _iBetAray.Length)
            {
                idx = 0;
            }
            //发送bet改变
            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET reqChange = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET();
            reqChange.bet = _iBetAray[idx];
            string message = JsonUtility.ToJson(reqChange);
            int cmd = (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Requests the bet at the given index, which must lie inside _iBetAray. A refused change
        /// also closes the bet menu.
        /// </summary>
        internal void SendBetChange(int index)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }

            if (_iBetAray == null)
            {
                return;
            }

            if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.HideBetMenu();
                return;
            }

            if (!CheckForChangeBet())
            {
                m_GameButtonScp.HideBetMenu();
                return;
            }

            //发送bet改变
            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET reqChange = new SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET();
            reqChange.bet = _iBetAray[index];
            string message = JsonUtility.ToJson(reqChange);
            int cmd = (int)Dragons5Proto.command.SUBS_BROAD_CHANGE_BET;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();
        }
        //发送gamble选择的内容 
        internal void SendGambleSelect(Dragons5Proto.enCardSelect select)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }

            if (_lGambleAmount <= 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_TIPS_COIN_SHORTAGE));
                return;
            }
            //发送箭头改变msg给服务器
            Dragons5Proto.CS_SUBS_GAMBLE_SELECT reqGambleChange = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
            reqGambleChange.selectNextCardSuit = (int)select;
            string message = JsonUtility.ToJson(reqGambleChange);
            int cmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Asks to end the gamble without advancing the sequence. The server's close reply leads to
        /// ProcessGambleLeave.
        /// </summary>
        internal void SendGambleClose()
        {
            if (_bIsMyPlayNow)
            {
                Dragons5Proto.CS_SUBS_GAMBLE_SELECT reqGambleLeave = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
                string message = JsonUtility.ToJson(reqGambleLeave);
                int cmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW;
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            }
        }
        /// <summary>
        /// Requests the gamble, with a request body of the auto-times type and default fields.
        /// </summary>
        internal void SendGambleStart()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES reqAS = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string message = JsonUtility.ToJson(reqAS);
            int cmd = (int)Dragons5Proto.command.SUBS_GAMBLE_SELECT_START;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();
        }

        /// <summary>
        /// Called from Update for watchers as well as the player, and it advances the sequence each
        /// time.
        /// </summary>
        internal void SendJackpotPoolReq()
        {
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES reqJackpotPool = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string message = JsonUtility.ToJson(reqJackpotPool);
            int cmd = (int)Dragons5Proto.command.SUBS_UPDATE_JACKPOT_POOL;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
            AddHeartIfHaveLogicInMessage();
        }

        internal void SendRefreshBalanceReq()
        {
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE reqReBalance = new SuperDragonProto.SC_SUBS_REFRESH_BALANCE();
            string message = JsonUtility.ToJson(reqReBalance);
            int cmd = (int)Dragons5Proto.command.SUBS_REFRESH_BALANCE;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
        }

        internal void SendWhirlSkip()
        {
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES reqAS = new SuperDragonProto.CS_SUBS_SET_AUTO_TIMES();
            string message = JsonUtility.ToJson(reqAS);
            int cmd = (int)Dragons5Proto.command.SUBS_STOP_SHOWRESULT;
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, GameId, cmd, message);
        }

        /// <summary>
        /// Re-enables the auto menu and refreshes the spin button. Auto resumes after the usual gap
        /// only if spins remain. With 0 spins left the pause flag stays as it was.
        /// </summary>
        internal void RestartAutoTimeWithSetButton()
        {
            m_GameButtonScp.SerAutoMenuStatus(true);
            m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
            if (_iAutoTimes > 0)
            {
                RestartAuto(false);
            }
        }
        /// <summary>
        /// Turns auto off. The spin button becomes clickable whenever CheckForAuto allows it.
        /// </summary>
        internal void StopAutoTime()
        {
            SetForAutoStatus(0);
            m_GameButtonScp.SerAutoMenuStatus(true);
            bool canclicked = CheckForAuto();
            m_GameButtonScp.SetSpinStatus(canclicked, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
        }
        /// <summary>
        /// The first press pauses a running auto series. A press while already paused, or with no
        /// auto count, sets the auto menu status to false instead.
        /// </summary>
        internal void PasumeAutoTimeForButton()
        {
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                PasumeAuto();
                m_GameButtonScp.SetSpinStatus(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
            }
            else
            {
                m_GameButtonScp.SerAutoMenuStatus(false);
            }
        }

        /// <summary>
        /// Stops all animations and shows the common game again.
        /// </summary>
        internal void BackToMainGame()
        {
            StopAniAtRoot();
            SetGameStatus(Dragons5Proto.enGameState.enGameState_In_CommonGame);
        }

        //退出按钮绑定的功能
        internal void ShowTuichuBox()
        {
            if (IsMyPlayNow && CurGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_FIVEDRAGON.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }
            if (_gTuichuBox != null)
            {
                UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = UGUITools.Push(UGUITools.S_MESSAGEBOX);
                UIMessageBoxPage page = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE), (x) =>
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
        }
        /// <summary>
        /// Pushes the tips page and shows the text for one second.
        /// </summary>
        internal void ShowTips(string showStr)
        {
            GameObject go = UGUITools.Push(UGUITools.S_TIPSPAGE);
            if (go != null)
            {
                UITipsPage tips = go.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    tips.OpenTipsPage(showStr, 1f);
                }
            }
        }
        /// <summary>
        /// Single end point for reel results, jackpot awards and gamble closes, branched by phase.
        /// Common: starts the free or jackpot trigger, or continues or stops auto and settles the
        /// chips. Free: ends the free game at 0 spins left, else schedules the next. Turnover:
        /// forces a pool refresh and plays the jackpot win. Gamble: credits the win and plays it.
        /// The displayed total is divided by RoomType: 2280 with RoomType 10 shows 228.
        /// </summary>
        internal void DoThingsEndOfWhirlAndWin(long totalWin, long curWin)
        {
            m_GameTextScp.StopTween();
            if (m_GambleScp != null)
            {
                m_GambleScp.StopTween();
            }

            long totalshow = totalWin;
            long curshow = curWin;
            m_GameTextScp.SetTotalWinForGameWithAni(UIGame17NewConfig.FloatToLong(totalshow / RoomType), 0, false);
            _bIsWhirlingNow = false;
            if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
            {
                if (_bIsFreeGameWill)
                {
                    // Before a trigger the win is added without a UI refresh. The trigger
                    // coroutines refresh the chips from the server themselves.
                    if (m_PlayerInfoScp != null)
                    {
                        if (totalshow > 0)
                        {
                            m_PlayerInfoScp.AddChipsWithoutRefreshUI(totalshow);
                        }
                    }
                    ViewFreeGameTriggerNow(true);
                }
                else if (_bIsJackpotWIll)
                {
                    if (m_PlayerInfoScp != null)
                    {
                        if (totalshow > 0)
                        {
                            m_PlayerInfoScp.AddChipsWithoutRefreshUI(totalshow);
                        }
                    }
                    ViewHandleJackpotTriggerNow(totalWin > 0);
                }
                else
                {
                    if (_iAutoTimes <= 0)
                    {
                        StopAutoTime();
                    }
                    else
                    {
                        AutoStart(false);
                    }
                    m_GameButtonScp.SetGambleButtonStatus(totalshow > 0);
                    if (m_PlayerInfoScp != null && totalshow > 0)
                    {
                        m_PlayerInfoScp.RefreshPlayerChipsByServer(true);
                    }
                }
                //退出来
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }

                // The round total is reset only after a common spin. Free-game and jackpot
                // sequences still need it.
                _lCurTotalWin = 0;
            }
            else if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_SmallGame)
            {
                m_GameTextScp.SetFreeGameAllowTimes(_iFreeGameAllowTimes);
                if (_iFreeTimes == 0)
                {
                    ViewHandleFreeGameWin();
                }
                else
                {
                    AutoStart(false);

                    //退出来
                    if (_bKnickFromServerForGetoutAfterScroll)
                    {
                        LeaveThisGame();
                    }
                }
            }
            else if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_TURNOVER_DRAGON)
            {
                //主页jackpot池滚动
                _fUpdateJackpotPoolTime = Time.time;
                ViewHandleJackpotWin(totalshow, curshow);
            }
            else if (_curGameStatus == Dragons5Proto.enGameState.enGameState_In_GAMBLE)
            {
                if (m_PlayerInfoScp != null)
                {
                    if (curshow > 0)
                    {
                        m_PlayerInfoScp.AddChips(curshow);
                    }
                }
                ViewHandleGambleLeaveWin();
            }
            else
            {
                //退出来
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    LeaveThisGame();
                }
            }
        }

        /// <summary>
        /// Does nothing when neither ShowLianhua root is assigned, or when every assigned root is
        /// already active, so repeated reel events do not restart it. Immediate mode shows all
        /// roots and plays the immediate animation; otherwise the timed coroutine runs.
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
        /// '+' selects the plus sprite and 'x' or 'X' the multiply sprite. Any other character
        /// hides the sign images. The value, such as 3 for a three-envelope bonus, is always passed
        /// to the text.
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
                    m_LianhuaChar.gameObject.SetActive(true);
                    m_LianhuaChar.sprite = spt;
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(true);
                    m_LianhuaCharV.sprite = spt;
                }
            }
            else
            {
                if (m_LianhuaChar != null)
                {
                    m_LianhuaChar.gameObject.SetActive(false);
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(false);
                }
            }
            m_GameTextScp.SetFreeGameEnvelopeTimes(value);
        }

        /// <summary>
        /// Switches between player and watcher layouts on both view sets. It also sets the gamble
        /// page mode and bet editing, and calls SetBankAndRefreshStatue on the button script.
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
                }
                else
                {
                    m_GameButtonScp.SetBetCanNotChange();
                }
                m_GameButtonScp.SetBankAndRefreshStatue(isMe);
            }
        }

        /// <summary>
        /// One button whose action follows the main reels' status. Idle in the common game: send a
        /// spin and disable the button on success. Scrolling: skip both reel sets to the end, and a
        /// seated player also tells the server. ScrollEnd: skip that stage. Settlement: stop the
        /// frame animations and skip the settlement.
        /// </summary>
        internal void HandleSpinSortClick()
        {
            if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Init
                && CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
            {
                if (SendGameStart())
                {
                    m_GameButtonScp.SetSpinStatus(false, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes);
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollingToEnd();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollingToEnd();
                }
                if (IsMyPlayNow)
                {
                    SendWhirlSkip();
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollStatus();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollStatus();
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Settlement)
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
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipSettlement();
                }
            }
        }
        /// <summary>
        /// Same skipping as HandleSpinSortClick but never starts a spin or informs the server. Free
        /// spins are started only by Update.
        /// </summary>
        internal void HandleFreeGameButtonClick()
        {
            if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollingToEnd();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollingToEnd();
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollStatus();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollStatus();
                }
            }
            else if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Settlement)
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
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipSettlement();
                }
            }
        }

        /// <summary>
        /// A bet may change only when seated, not in auto, in the Init or common phase, and with
        /// the main reels idle.
        /// </summary>
        internal bool CheckForChangeBet()
        {
            bool canclick = false;
            if (!IsMyPlayNow)
            {
                return false;
            }
            if (_bIsAuto)
            {
                return false;
            }
            if (CurGameStatus == Dragons5Proto.enGameState.enGameState_Init || CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.CurWhirlStatus == UIGame17NewScrollWhirlScp.EnWhirlStatus.Init)
                {
                    canclick = true;
                }
            }
            return canclick;
        }
        /// <summary>
        /// Unlike CheckForChangeBet, this ignores the reel status.
        /// </summary>
        internal bool CheckForAuto()
        {
            bool canclick = false;
            if (!_bIsMyPlayNow)
            {
                return false;
            }
            if (CurGameStatus == Dragons5Proto.enGameState.enGameState_Init || CurGameStatus == Dragons5Proto.enGameState.enGameState_In_CommonGame)
            {
                canclick = true;
            }
            return canclick;
        }

        internal bool CheckForTurbo()
        {
            return true;
        }
        /// <summary>
        /// Creates the rule page on first use. Later calls only reactivate it until CloseRulePage
        /// releases it.
        /// </summary>
        internal void OpenRulePage()
        {
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
            }
            else
            {
                m_RuleRoot = UGUITools.Push(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.RulePage);
            }
        }
        /// <summary>
        /// Pops the page and forgets it, so the next open pushes a new one.
        /// </summary>
        internal void CloseRulePage()
        {
            if (m_RuleRoot != null)
            {
                UGUITools.Pop(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.RulePage);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// Reactivating an existing page returns true without calling OpenSelectDragonPage on it
        /// again. A new page gets the remaining selection count. It returns false when the push
        /// fails or the component is missing, and SetGameStatus then keeps the old background
        /// music.
        /// </summary>
        internal bool OpenSelectDragonPage()
        {
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonRoot.SetActive(true);
                return true;
            }
            else
            {
                m_SelectDragonRoot = UGUITools.Push(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.ExtraPage);
                if (m_SelectDragonRoot != null)
                {
                    m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17NewChoiceDragonPage>();
                    if (m_SelectDragonPage != null)
                    {
                        m_SelectDragonPage.OpenSelectDragonPage(_iFreeGameAllowTimes);
                        return true;
                    }
                }
                return false;
            }
        }
        internal void CloseSelectDragonPage()
        {
            if (m_SelectDragonRoot != null)
            {
                UGUITools.Pop(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.ExtraPage);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
        }
        /// <summary>
        /// The gamble page is pushed into ExtraPage index 1. A new page starts with its win panel
        /// closed and the player or watcher mode applied.
        /// </summary>
        internal void OpenGamblePage()
        {
            if (m_GambleRoot != null)
            {
                m_GambleRoot.SetActive(true);
            }
            else
            {
                m_GambleRoot = UGUITools.Push(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.ExtraPage, 1);
                if (m_GambleRoot != null)
                {
                    m_GambleScp = m_GambleRoot.GetComponent<UIGame17NewGamble>();
                    m_GambleScp.CloseGambleWin();
                    m_GambleScp.SetGambleStatusForPlayer(_bIsMyPlayNow);
                }
            }
        }
        /// <summary>
        /// Clearing both references makes every gamble handler skip its view work until the page
        /// opens again.
        /// </summary>
        internal void CloseGamblePage()
        {
            if (m_GambleRoot != null)
            {
                UGUITools.Pop(GameConfig.enGameName.FiveDragonNew, UGUITools.EnSlotMachinePage.ExtraPage, 1);
                m_GambleRoot = null;
                m_GambleScp = null;
            }
        }

        /// <summary>
        /// Plays the win sound only when the text parses to an integer from 0 to 4. Anything else
        /// stays silent.
        /// </summary>
        internal void PlayOtherWinPlaySound(string jpType)
        {
            int type = -1;
            if (int.TryParse(jpType, out type))
            {
                if (0 <= type && type <= 4)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_GAMBLE_WIN);
                }
            }
        }


        /// <summary>
        /// Stops the given light on both animation sets.
        /// </summary>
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
        /// Callback for the main reels only. It returns the main animation set's result, and the
        /// second reel set calls PlayScrollAni_ANIHV.
        /// </summary>
        internal bool PlayScrollAni_ANIH(int index, UIGame17NewFrameAnimation.enFrameAni frameAni)
        {
            bool ret = false;
            if (m_FrameAniScp != null)
            {
                ret = m_FrameAniScp.PlayScrollAni(index, frameAni);
            }
            return ret;
        }
        internal bool PlayScrollAni_ANIHV(int index, UIGame17NewFrameAnimation.enFrameAni frameAni)
        {
            bool ret = false;
            if (m_FrameAniScpV != null)
            {
                ret = m_FrameAniScpV.PlayScrollAni(index, frameAni);
            }
            return ret;
        }

        /// <summary>
        /// Plays the fly effect on both sets but the sound only once.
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
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(enSound_FiveDragonNew.FIVEDRAGON_WIN_REDBAG_FREEGAME);
        }
        /// <summary>
        /// Forwards the recharge animation with the same two positions to both animation sets.
        /// </summary>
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
        /// Reel callback that plays the requested sound either looped or once.
        /// </summary>
        internal void PlayWhirlSound(enSound_FiveDragonNew soundName, bool needLoop)
        {
            if (needLoop)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop<enSound_FiveDragonNew>(soundName);
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound<enSound_FiveDragonNew>(soundName);
            }
        }
    }
}
