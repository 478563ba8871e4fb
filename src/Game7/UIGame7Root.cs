/*
 * Runs the client view of one roulette table with 24, 36 or 50 numbers. It first rebuilds the
 * whole table from the room snapshot held by the lobby manager, then applies incremental game
 * messages that arrive through the global event hub. Number and outside-bet clicks are checked
 * locally against the balance and the per-bet-type limits, then serialized to JSON and sent as
 * game messages. The server's echo of a bet, not the click, updates three bet dictionaries (own
 * unconfirmed, own confirmed, all players' confirmed) and the chip display. Each betting or round
 * message first passes a logic-sequence check, and a gap requests a resync instead of being
 * processed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RouletteProto;
using ClientProto;

namespace Game7
{
    /// <summary>
    /// Scene singleton. Awake publishes the instance and OnDestroy clears it, so Instance is null
    /// before Awake and after destruction. Other views reach the table state and the Send* entry
    /// points through Instance.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {

        /// <summary>
        /// Backing field for Instance. It is set in Awake and nulled in OnDestroy, so callers must
        /// check for null outside the component's lifetime.
        /// </summary>
        private static UIGame7Root _instance = null;
        public static UIGame7Root Instance { get { return _instance; } }

        /// <summary>
        /// Child view components assigned in the Inspector. The table, texts, prompts, result
        /// panel, data pages, live stream and floating limit box are all driven by calls through
        /// these references.
        /// </summary>
        [SerializeField]
        private UIGame7TextInfo mTextInfoScp;
        [SerializeField]
        private UIGame7DataBase mDataBaseScp;
        [SerializeField]
        private UIGame7WhirlManager mWhirlMgScp;
        [SerializeField]
        private UIGame7TableChips mTableChipsScp;
        [SerializeField]
        private UIGame7TableButtons mTableButtonsScp;
        [SerializeField]
        private UIGame7Prompt mTableTipsScp;
        [SerializeField]
        private UIGame7Box mBoxInfoScp;
        [SerializeField]
        private UIGame7Resulet mResultScp;
        [SerializeField]
        private UIGame7LiveStream m_LiveStream;
        [SerializeField]
        private UIGame7FloatingBox m_FloatingBox;
        [SerializeField]
        private Game12.UIGame12DataHistroyItem mHistoryDetail;

        /// <summary>
        /// Art-font sprites shown through ShowTips. They are used for bet confirmed
        /// (ProcessConfirmBet), not enough chips (ShowTipsWithTime0), place your bets
        /// (ProcessGameStart) and start dealing (SetGameStatus in the dealing state).
        /// </summary>
        [SerializeField]
        private UnityEngine.Sprite mArtFontBetConfirmSpt;
        [SerializeField]
        private UnityEngine.Sprite mArtFontChipsBugouSpt;
        [SerializeField]
        private UnityEngine.Sprite mArtFontPlaceBetsSpt;
        [SerializeField]
        private UnityEngine.Sprite mArtFontStartdealingSpt;

        /// <summary>
        /// When set, Start calls MyStart itself. When clear, MyStart runs only if some other
        /// component calls it, and until then nothing is subscribed and no room is built.
        /// </summary>
        [SerializeField]
        private bool m_NeedLocalStart;

        /// <summary>
        /// Stays T50 until the first UpdateRoom sets it from the room type, and only for the three
        /// known room types. It selects every index conversion: on T50 the straight cell index
        /// equals the ball, with 50 stored as cell 0; on T24 and T36 the cell index is the ball
        /// minus one.
        /// </summary>
        public enTableType CurTableType = enTableType.T50;
        /// <summary>
        /// Overwritten with the room's minimum blind on each rebuild.
        /// </summary>
        private long BaseOneChip = 1000;
        /// <summary>
        /// Balance shown to the player. UpdateRoom sets it to the server jetton minus the restored
        /// unconfirmed bets. ProcessBet replaces it with the server's totalJetton, confirmation
        /// subtracts each confirmed amount, and a result adds each winning amount.
        /// </summary>
        public long CurTotalJotten { get; private set; }
        /// <summary>
        /// Running sum of the current unconfirmed chips. It is raised by each echoed bet, lowered
        /// and clamped at zero by ClearUnConfirmBet, zeroed on confirmation, and overwritten by the
        /// result's bet value.
        /// </summary>
        public long CurTotalChips { get; private set; }
        /// <summary>
        /// Chip value placed by one click. It starts at zero and is changed only by SetOneChips,
        /// which ignores values that are not positive.
        /// </summary>
        public long CurOneChips { get; private set; }
        public long CurConfirmBetChips { get; private set; }
        /// <summary>
        /// 当前未确认筹码数
        /// </summary>
        public long CurUnConfirmChips { get; private set; }
        /// <summary>
        /// Room-wide minimum and maximum blind from the snapshot; they are only displayed through
        /// SetLimitText. The chip minimum is reset to -1 on each rebuild.
        /// </summary>
        public long CurMinBlind { get; private set; }
        public long CurMinBlindForChips { get; private set; }
        /// <summary>
        /// Chip values listed by the room (blindShow). They are handed to the table buttons' Init
        /// on each rebuild.
        /// </summary>
        public long[] CurAllBlind { get; private set; }


        /// <summary>
        /// Per-bet-type limits indexed by the integer value of enOddsType, so index 0 is the
        /// straight-number limit. They are null when the snapshot lacks the lists, and every limit
        /// check indexes into them.
        /// </summary>
        public long[] CurAllMaxBlind { get; private set; }
        public long[] CurAllMinBlind { get; private set; }
        /// <summary>
        /// Odds per bet type, with the same indexing as the limit arrays. It is read by the
        /// floating limit box, which shows -1 when this is null.
        /// </summary>
        public float[] CurODDS { get; private set; }

        /// <summary>
        /// Holds -1 when confirming is allowed. Otherwise it holds the enOddsType index whose
        /// limits fill the error prompt shown by SendConfirmBet and ProcessBet.
        /// </summary>
        public int CurErrorOddsIndex { get; private set; }
        public long CurMaxBlind { get; private set; }
        public long CurWinLose { get; private set; }
        public string CurGameId { get; private set; }
        public string CurRoomId { get; private set; }
        /// <summary>
        /// Last accepted message sequence. It is restored from each snapshot, advanced by
        /// ProcessNeedRevertGame, and set to -1 while a resync is pending.
        /// </summary>
        public int LogicSeq { get; private set; }
        public string CurUniqueId { get; private set; }
        /// <summary>
        /// Big-ball history from the snapshot or the latest result; it is replaced wholesale each
        /// time.
        /// </summary>
        public historyBallLists BigballList { get; private set; }




        /// <summary>
        /// True until the first UpdateRoom after MyStart, which alone sets the title, the wheel and
        /// the table layout. Later rebuilds keep the table type they already have.
        /// </summary>
        private bool IsFirst = true;
        /// <summary>
        /// Handle of the running win-highlight coroutine, or null. It is stopped before a new
        /// highlight starts and in ClearAllBetEvent, and the coroutine nulls it itself when it
        /// finishes.
        /// </summary>
        Coroutine ShanshuoCor;

        /// <summary>
        /// This player's chair record from the latest snapshot. Its jetton field is kept equal to
        /// the local balance after bets, confirmations and results, and ClearUnConfirmBet restores
        /// the balance from it.
        /// </summary>
        private ChairStatus CurPlayerInfo;
        /// <summary>
        /// Bet types whose odds are 10 or more. A result that wins any of them plays the lucky-win
        /// sound instead of the normal win sound.
        /// </summary>
        private List<enOddsType> CurTenWinType = new List<enOddsType>();

        /// <summary>
        /// 当前未确认筹码
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// 当前已确认筹码
        /// </summary>
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// 自己到当前时刻的总筹码
        /// </summary>
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        /// <summary>
        /// Table cell indices lit for the last result, in the order SetHightLight lit them.
        /// ClearAllBetEvent empties it.
        /// </summary>
        private List<int> mWinGameBetDIc = new List<int>();

        private int TotalCount = 80000;
        private int CurCount = 80000;
        private int tempBall = 1;

        /// <summary>
        /// Publishes the singleton in Awake, so it is set before any Start, including this
        /// component's own MyStart call.
        /// </summary>
        private void Awake()
        {
            _instance = this;
        }
        /// <summary>
        /// Starts locally only when the Inspector flag asks for it; otherwise an outside caller
        /// starts the table.
        /// </summary>
        void Start()
        {
            if (m_NeedLocalStart)
            {
                MyStart();
            }
        }
        /// <summary>
        /// Order matters here. The child views start first, because UpdateRoom feeds them data.
        /// CurErrorOddsIndex and IsFirst are reset so the rebuild starts with confirm allowed and
        /// does the one-time layout. The queued lobby messages are cleared only after the snapshot
        /// has been applied.
        /// </summary>
        public void MyStart()
        {
            mDataBaseScp.MyStart();
            mTableButtonsScp.MyStart();
            m_LiveStream.MyStart();

            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_BG),true);
            // In landscape, the payout page is opened at once through the special-open path.
            if (LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal)
            {
                HandleSpecialOpen();
            }
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            CurErrorOddsIndex = -1;
            IsFirst = true;
            UpdateRoom();
            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            mHistoryDetail.CloseHistoryItem();
        }
        /// <summary>
        /// Runs every frame. Escape toggles the leave-confirm box. Orientation is then switched
        /// either from the accelerometer (any non-Windows platform) or from the Q and W keys
        /// (Windows player and editor).
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    // Confirming this box calls HandleLeaveRequest, which sends the back-to-lobby
                    // request.
                    mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_TITLE_LEAVE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest);
                }
            }
            // Off Windows, both axes are tested each frame. If both exceed the threshold, the
            // vertical switch runs first and the horizontal switch last, so horizontal ends up
            // active.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                // An x reading of at least 0.8 in magnitude (for example 0.85 or -0.9) asks for
                // portrait. The follow-up runs only when ChangeWhirl returns true.
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
                        // The floating box is tested for presence because the Inspector field may
                        // be left empty.
                        if(m_FloatingBox)
                            m_FloatingBox.Close();
                        LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = false;
                        // Leaving landscape closes every data page and clears the selected data
                        // button label.
                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }
                // A y reading of at least 0.8 in magnitude asks for landscape, which also reopens
                // the payout page through HandleSpecialOpen.
                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                            m_FloatingBox.Close();
                        LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = true;
                        HandleSpecialOpen();
                    }
                }
            }
            else
            {
                // The desktop keys repeat the same view changes, but unlike the accelerometer path
                // they leave GameManager's horizontal flag as it is.
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
                        if (m_FloatingBox)
                            m_FloatingBox.Close();
                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.W))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                            m_FloatingBox.Close();
                        HandleSpecialOpen();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes only when the notifier instance already exists, then drops the singleton
        /// and the references.
        /// </summary>
        private void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            }

            _instance = null;
            mTextInfoScp = null;
            mDataBaseScp = null;
            mWhirlMgScp = null;
            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;

            CurPlayerInfo = null;

            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            CurTenWinType = null;

            mWinGameBetDIc = null;
            mHistoryDetail = null;

            ShanshuoCor = null;

            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;

            m_LiveStream = null;
        }

        /// <summary>
        /// Rebuilds all table state from the lobby manager's room-enter snapshot. It is called from
        /// MyStart and from every room-enter event that is not a duplicate reconnect. It returns
        /// without changes when there is no snapshot.
        /// </summary>
        private void UpdateRoom()
        {
            SC_CMD_ROOM_ENTER_body bd = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

            if (bd == null) return;
            var roomInfo = bd.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string str = roomInfo.fixRoomPrivate;
            if (str == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }

            // The room's private state is a JSON string that JsonUtility turns into the roulette
            // room record. Everything below reads from it.
            PveRoomRouletteInfo mRoomInfo = JsonUtility.FromJson<PveRoomRouletteInfo>(str);

            if (IsFirst)
            {
                IsFirst = false;
                enSceneStatus sceneStatus = (LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal) ? enSceneStatus.HorizontalScreen : enSceneStatus.VerticalScreen;
                // A room type outside the three listed leaves the title and layout untouched, and
                // CurTableType keeps its current value.
                switch (roomInfo.roomtype)
                {
                    case (int)enRoomType.enRoomType_24ball:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24));
                        mWhirlMgScp.InitWhirl(enTableType.T24, sceneStatus);
                        mTableChipsScp.Init(enTableType.T24);
                        CurTableType = enTableType.T24;
                        break;
                    case (int)enRoomType.enRoomType_36ball:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36));
                        mWhirlMgScp.InitWhirl(enTableType.T36, sceneStatus);
                        mTableChipsScp.Init(enTableType.T36);
                        CurTableType = enTableType.T36;
                        break;
                    case (int)enRoomType.enRoomType_50ball:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50));
                        mWhirlMgScp.InitWhirl(enTableType.T50, sceneStatus);
                        mTableChipsScp.Init(enTableType.T50);
                        CurTableType = enTableType.T50;
                        break;
                }
            }

            if (mRoomInfo.gameStatus.gameStatus == enGameState.enGameState_noStart)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }

            // Limits and the chip list come from the snapshot on every rebuild, not only the first
            // one.
            CurMinBlind = mRoomInfo.blindMin;
            CurMaxBlind = mRoomInfo.blindMax;
            BaseOneChip = mRoomInfo.blindMin;
            CurAllBlind = mRoomInfo.blindShow;

            LogicSeq = mRoomInfo.gameStatus.logicSeq;
            CurPlayerInfo = mRoomInfo.gameStatus.nowPlayer;
            // Taken before the unconfirmed bets are subtracted further down.
            CurTotalJotten = mRoomInfo.gameStatus.nowPlayer.jetton;
            CurGameId = bd.gameid;
            CurRoomId = bd.roomid;

            // Counters are zeroed here because the loops below re-sum them from the snapshot's bet
            // lists.
            CurConfirmBetChips = 0;
            CurUnConfirmChips = 0;
            CurWinLose = 0;
            BigballList = mRoomInfo.gameStatus.bigBallList;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);
            // Null bet lists become empty arrays, so the loops below run zero times instead of
            // failing.
            if (CurPlayerInfo.notSureBetList == null) CurPlayerInfo.notSureBetList = new oneBet[0];
            if (CurPlayerInfo.confirmBetLists == null) CurPlayerInfo.confirmBetLists = new oneBet[0];

            CurMinBlindForChips = -1;//初始化

            // ClearAllBetEvent wipes the dictionaries and every drawn cell from the previous
            // state. It must run before the re-adds below, or the old amounts would be added to
            // the new ones.
            ClearAllBetEvent();
            mTableChipsScp.RemoveAllBlueImg();
            mTableButtonsScp.Init(mRoomInfo.blindShow);
            mTextInfoScp.SetPeriodeText(mRoomInfo.gameStatus.gameUniqueId);

            // Index i of the odds array is cast directly to enOddsType. For example, if odds[6] is
            // 12, the bet type with value 6 is recorded as a ten-times win type.
            for (int index = 0; index < mRoomInfo.odds.Length; index++)
            {
                if (mRoomInfo.odds[index] >= 10f)
                {
                    CurTenWinType.Add((enOddsType)index);
                }
            }

            //数据库赔率转换存储
            PayoutData pd = new PayoutData()
            {
                straight = new float[] { 1, mRoomInfo.odds[0] },
                smallbig = new float[] { 1, mRoomInfo.odds[2] },
                evenodd = new float[] { 1, mRoomInfo.odds[3] },
            };
            // Each payout pair is {1, odds}. T50 has no red/black or dozen, so those pairs get 0,
            // and its head bets use odds[6]. T24 and T36 use odds[1] and odds[4] and get no head.
            // Only T24 takes the big and small odd/even pairs from odds[7] and odds[8].
            if (CurTableType == enTableType.T50)
            {
                pd.redblack = new float[] { 1, 0 };
                pd.dozen = new float[] { 1, 0 };
                pd.head = new float[] { 1, mRoomInfo.odds[6] };
                pd.evenoddbig = new float[] { 1, mRoomInfo.odds[7] };
                pd.evenoddsmall = new float[] { 1, mRoomInfo.odds[8] };
            }
            else
            {
                pd.redblack = new float[] { 1, mRoomInfo.odds[1] };
                pd.dozen = new float[] { 1, mRoomInfo.odds[4] };
                pd.head = new float[] { 1, 0 };
                if (CurTableType == enTableType.T24)
                {
                    pd.evenoddbig = new float[] { 1, mRoomInfo.odds[7] };
                    pd.evenoddsmall = new float[] { 1, mRoomInfo.odds[8] };
                }
                else
                {
                    pd.evenoddbig = new float[] { 1, 0 };
                    pd.evenoddsmall = new float[] { 1, 0 };
                }
            }
            // The odds array is stored after the payout page is filled, so later lookups index it
            // in the same enOddsType order.
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Payout, pd);
            CurODDS = mRoomInfo.odds;
            //数据库限制转换存储
            if (mRoomInfo.blindMinLists != null && mRoomInfo.blindMaxLists != null)
            {
                // Limit pairs are {min, max} from the per-type lists and follow the same per-table
                // layout as the payout pairs. The Limit page is filled only when both lists are
                // present.
                PayoutData limitData = new PayoutData()
                {
                    straight = new float[] { mRoomInfo.blindMinLists[0], mRoomInfo.blindMaxLists[0] },
                    smallbig = new float[] { mRoomInfo.blindMinLists[2], mRoomInfo.blindMaxLists[2] },
                    evenodd = new float[] { mRoomInfo.blindMinLists[3], mRoomInfo.blindMaxLists[3] },
                };
                if (CurTableType == enTableType.T50)
                {
                    limitData.redblack = new float[] { 0, 0 };
                    limitData.dozen = new float[] { 0, 0 };
                    limitData.head = new float[] { mRoomInfo.blindMinLists[6], mRoomInfo.blindMaxLists[6] };
                    limitData.evenoddbig = new float[] { mRoomInfo.blindMinLists[7], mRoomInfo.blindMaxLists[7] };
                    limitData.evenoddsmall = new float[] { mRoomInfo.blindMinLists[8], mRoomInfo.blindMaxLists[8] };
                }
                else
                {
                    limitData.redblack = new float[] { mRoomInfo.blindMinLists[1], mRoomInfo.blindMaxLists[1] };
                    limitData.dozen = new float[] { mRoomInfo.blindMinLists[4], mRoomInfo.blindMaxLists[4] };
                    limitData.head = new float[] { 0, 0 };
                    if (CurTableType == enTableType.T24)
                    {
                        limitData.evenoddbig = new float[] { mRoomInfo.blindMinLists[7], mRoomInfo.blindMaxLists[7] };
                        limitData.evenoddsmall = new float[] { mRoomInfo.blindMinLists[8], mRoomInfo.blindMaxLists[8] };
                    }
                    else
                    {
                        limitData.evenoddbig = new float[] { 0, 0 };
                        limitData.evenoddsmall = new float[] { 0, 0 };
                    }
                }
                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Limit, limitData);
            }
            mDataBaseScp.OpenDefaultPage();

            // Assigned even when the lists are null. In that case the limit checks further down
            // index a null array.
            CurAllMaxBlind = mRoomInfo.blindMaxLists;
            CurAllMinBlind = mRoomInfo.blindMinLists;

            // Own confirmed bets are restored. SaveBetDicFormOneBet also adds them to the
            // all-players totals, but those totals are cleared right after and rebuilt from the
            // all-confirmed list, so the own bets are counted only once.
            foreach (var bet in CurPlayerInfo.confirmBetLists)
            {
                CurConfirmBetChips += bet.betCount;
                SaveBetDicFormOneBet(false, bet);
            }

            //总体已下注额更新
            mTotalCofmNumberDIc.Clear();
            foreach (var bet in mRoomInfo.gameStatus.allConfirmBetLists)
            {
                SaveTotalConfmFromOneBet(bet);
            }

            // Unconfirmed bets are restored only while betting is open; in any other state they
            // are dropped from the view.
            if (mRoomInfo.gameStatus.gameStatus == enGameState.enGameState_bet)
            {
                foreach (var bet in CurPlayerInfo.notSureBetList)
                {
                    CurUnConfirmChips += bet.betCount;
                    SaveBetDicFormOneBet(true, bet);
                }
            }

            // Both values are derived from the restored unconfirmed sum. For example, jetton 5000
            // with 300 unconfirmed shows a balance of 4700 and 300 total chips.
            CurTotalChips = CurUnConfirmChips;
            CurTotalJotten -= CurUnConfirmChips;

            ResetPlayerInfoText(false, 0);

            // A result state without a stored result or player is shown as dealing. With a result,
            // ProcessGameRes sets the result state itself, so the generic status call below is
            // skipped.
            enGameState tGameStatus = mRoomInfo.gameStatus.gameStatus;
            bool tIsResultProcessed = false;
            if (mRoomInfo.gameStatus.gameStatus == enGameState.enGameState_result)
            {
                if (mRoomInfo.gameStatus.lastResult == null || mRoomInfo.gameStatus.lastResult.nowPlayer == null)
                {
                    tGameStatus = enGameState.enGameState_dealing;
                }
                else
                {
                    ProcessGameRes(mRoomInfo.gameStatus.lastResult);
                    tIsResultProcessed = true;
                }
            }
            if (!tIsResultProcessed)
            {
                SetGameStatus(tGameStatus, mRoomInfo.gameStatus.curOpAllSce, mRoomInfo.gameStatus.curOpRemainSec, false);
            }

            // The video path is applied last, after the table reflects the snapshot.
            m_LiveStream.OnPathPrepared(mRoomInfo.gameStatus.vedioAddress, true);
        }

        /// <summary>
        /// 设置游戏状态，隐藏/显示按钮
        /// </summary>
        /// <param name="gameStatus"></param>
        /// <param name="curOpAllSce"></param>
        /// <param name="curOpRemainSec"></param>
        /// <param name="isTween"></param>
        private void SetGameStatus(RouletteProto.enGameState gameStatus, int curOpAllSce = 0, int curOpRemainSec = 0, bool isTween = true)
        {
            // Any open floating limit box is closed first, whatever the new state is.
            CloseFLoatBoxWillChipsPressUp();
            switch (gameStatus)
            {
                case RouletteProto.enGameState.enGameState_noStart:
                    {
                        mTableChipsScp.TableTo3D(false, isTween);
                        mTableButtonsScp.ShowButtons(false);
                        // Server times are in milliseconds and integer division truncates them.
                        // For example, 15999 ms shows as 15 seconds.
                        mTextInfoScp.CountForWaite(curOpAllSce / 1000, curOpRemainSec / 1000);
                        SetTableBetStatus(isCanBet: false);
                        mResultScp.Hide();
                        mTableChipsScp.ShowTableMask();
                        break;
                    }
                case RouletteProto.enGameState.enGameState_bet:
                    {
                        // Betting is the only state that shows the bet buttons and lets the table
                        // accept chips.
                        mTableChipsScp.TableTo3D(false, isTween);
                        mTableButtonsScp.ShowButtons(isTween);
                        mTextInfoScp.CountForStart(curOpAllSce / 1000, curOpRemainSec / 1000);
                        SetTableBetStatus(isCanBet: true);
                        mResultScp.Hide();
                        mTableChipsScp.ShowTableMask();
                        break;
                    }
                case RouletteProto.enGameState.enGameState_waitDealing:
                    {
                        mTableChipsScp.TableTo3D(true, isTween);
                        mTableButtonsScp.HideButtons(isTween);
                        mTextInfoScp.StopCount();
                        SetTableBetStatus(isCanBet: false);
                        mResultScp.Hide();
                        mTableChipsScp.HideTableMask();
                        break;
                    }
                case RouletteProto.enGameState.enGameState_dealing:
                    {
                        // Dealing always switches without tween, whatever isTween says, and plays
                        // the start-dealing prompt and sound.
                        mTableChipsScp.TableTo3D(true, false);
                        mTableButtonsScp.HideButtons(false);
                        mTextInfoScp.StartDealing();
                        SetTableBetStatus(isCanBet: false);
                        mResultScp.Hide();
                        mTableChipsScp.HideTableMask();
                        ShowTips(mArtFontStartdealingSpt, 2.0f);
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_STARTDEALING));
                        break;
                    }
                // The result panel is not hidden here, because ProcessGameRes shows it right after
                // this call.
                case RouletteProto.enGameState.enGameState_result:
                    {
                        mTableChipsScp.TableTo3D(true, isTween);
                        mTableButtonsScp.HideButtons(isTween);
                        mTextInfoScp.HideForResult();
                        SetTableBetStatus(isCanBet: false);
                        mTableChipsScp.HideTableMask();
                        break;
                    }
                default:
                    {
                        Debug.LogError("Error game status.");
                        break;
                    }
            }
        }

        /// <summary>
        /// Pushes the balance, unconfirmed total, confirmed total, limits and win/lose to the text
        /// view. Any running text tween is stopped first, and tweened values can start after
        /// delayTime.
        /// </summary>
        private void ResetPlayerInfoText(bool isTween = true, float delayTime = 0)
        {
            print("<color=#FF0D0DFF>开始动画</color>");
            mTextInfoScp.StopTween();
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, isTween, delayTime);
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, isTween, delayTime);
            mTextInfoScp.SetConfirmBetText(CurConfirmBetChips, isTween, delayTime);
            mTextInfoScp.SetLimitText(CurMinBlind, CurMaxBlind);
            mTextInfoScp.SetWinLose(CurWinLose);

        }

        /// <summary>
        /// While betting, the button set follows what is on the table: mid-bet buttons when
        /// unconfirmed chips exist, end-bet buttons when only confirmed chips exist, and start-bet
        /// buttons when there are none. Outside betting the table always shows end-bet buttons and
        /// stops accepting chips.
        /// </summary>
        private void SetTableBetStatus(bool isCanBet)
        {
            if (isCanBet)
            {
                if (CurUnConfirmChips != 0)
                {
                    mTableButtonsScp.SetMidBetButtonShow();
                }
                else if (CurConfirmBetChips != 0)
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                mTableChipsScp.StartBet();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
                mTableChipsScp.StopBet();
            }
        }

        /// <summary>
        /// Coroutine that lights every cell the winning ball covers, one after another, with short
        /// waits, and records each cell in mWinGameBetDIc. A ball above the table's maximum index
        /// lights nothing and only clears the handle after one frame.
        /// </summary>
        private IEnumerator SetHightLight(int ball)
        {
            if (ball > UIGame7Config.GetMaxIndex(CurTableType))
            {
                yield return null;
                ShanshuoCor = null;
                yield break;
            }
            // On T50 ball 50 becomes 0 here, so the parity check below treats it as even and the
            // small/big check compares 0 against the middle number.
            if (CurTableType == enTableType.T50 && ball == 50) ball = 0;
            // Straight cell: the ball itself on T50, the ball minus one elsewhere. For example,
            // ball 7 on T36 lights cell 6.
            mTableChipsScp.SetValueHighLight(CurTableType == enTableType.T50 ? ball : (ball - 1));//单个点亮
            yield return new WaitForSeconds(0.1f);
            mWinGameBetDIc.Add(CurTableType == enTableType.T50 ? ball : (ball - 1));
            int tempIndex = 0;
            if (CurTableType != enTableType.T50)
            {
                Color col = UIGame7Config.GetNumberColor(CurTableType, ball);
                // A black number lights the BLUE cell; any other colour lights RED.
                tempIndex = col == Color.black ? (int)UIGame7index.BLUE : (int)UIGame7index.RED;
                mTableChipsScp.SetValueHighLight(tempIndex);//红黑
                mWinGameBetDIc.Add(tempIndex);
                yield return new WaitForSeconds(0);
            }


            // Numbers up to and including the table's middle number count as small. For example,
            // if the middle number is 18, ball 18 is small and 19 is big.
            tempIndex = (ball <= UIGame7Config.GetTableMidNum(CurTableType)) ? (int)UIGame7index.SMALL : (int)UIGame7index.BIG;
            mTableChipsScp.SetValueHighLight(tempIndex);//大小
            mWinGameBetDIc.Add(tempIndex);
            yield return new WaitForSeconds(0.1f);

            tempIndex = (ball % 2 == 0) ? (int)UIGame7index.DOUBLE : (int)UIGame7index.SINGLE;
            mTableChipsScp.SetValueHighLight(tempIndex);//单双
            mWinGameBetDIc.Add(tempIndex);
            yield return new WaitForSeconds(0);

            if (CurTableType != enTableType.T50)
            {
                // Column cell for T24 and T36: the config index is added to the first two-to-one
                // cell.
                tempIndex = (int)UIGame7index.TOSONE_2436 + UIGame7Config.Get2To1Index(CurTableType, ball);
                mTableChipsScp.SetValueHighLight(tempIndex);//2to1
                mWinGameBetDIc.Add(tempIndex);
                yield return new WaitForSeconds(0);
            }
            else
            {
                int tBall = ball == 50 ? 0 : ball;
                // On T50 the head cell is chosen by the tens digit. For example, ball 37 lights
                // TOSONE_50 + 3, and 0 (ball 50) lights the first one.
                tempIndex = (int)UIGame7index.TOSONE_50 + tBall / 10;
                mTableChipsScp.SetValueHighLight(tempIndex);//2to1
                mWinGameBetDIc.Add(tempIndex);
                yield return new WaitForSeconds(0);
            }
            // Dozens exist only on T36.
            if (CurTableType == enTableType.T36)
            {
                tempIndex = (int)UIGame7index.DOUZEN36_1 + UIGame7Config.GetDozenOrHeadIndex(CurTableType, ball);
                mTableChipsScp.SetValueHighLight(tempIndex);//dozen(只有36)
                mWinGameBetDIc.Add(tempIndex);
                yield return new WaitForSeconds(0.1f);
            }

            // T24 and T50 also light the combined big or small odd/even cell, using the same
            // middle number and parity as above.
            if (CurTableType != enTableType.T36)
            {
                if (ball > UIGame7Config.GetTableMidNum(CurTableType))
                {
                    tempIndex = (ball % 2 == 0) ? (int)UIGame7index.BIG_DOUBLE : (int)UIGame7index.BIG_SINGLE;
                    mTableChipsScp.SetValueHighLight(tempIndex);//中间大单双
                    mWinGameBetDIc.Add(tempIndex);
                    yield return new WaitForSeconds(0);
                }
                else
                {
                    tempIndex = (ball % 2 == 0) ? (int)UIGame7index.SMALL_DOUBLE : (int)UIGame7index.SMALL_SINGLE;
                    mTableChipsScp.SetValueHighLight(tempIndex);//中间小单双
                    mWinGameBetDIc.Add(tempIndex);
                    yield return new WaitForSeconds(0);
                }
            }
            // Clearing the handle on normal completion means later stop calls do not target a
            // finished coroutine.
            ShanshuoCor = null;
            yield break;
        }

        /// <summary>
        /// 保存转换后的筹码注资
        /// </summary>
        /// <param name="isUnComnfirm">未确认注资</param>
        /// <param name="oneBet"></param>
        private void SaveBetDicFormOneBet(bool isUnComnfirm, RouletteProto.oneBet oneBet)
        {
            // Adds one server bet to the own unconfirmed or own confirmed dictionary. It then
            // re-checks that cell's combined amount against its bet type's limits and redraws the
            // cell. Each bet's betCount is summed under the table cell index.
            var tBetDic = isUnComnfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            // An unknown bet type or start yields -1, and that bet is not stored in the
            // dictionary.
            int tIndex = TransformBetTypeIndex((RouletteProto.enOddsType)oneBet.betType, oneBet.betStart);
            if (tIndex != -1)
            {
                if (tBetDic.ContainsKey(tIndex))
                {
                    tBetDic[tIndex] += oneBet.betCount;
                }
                else
                {
                    tBetDic.Add(tIndex, oneBet.betCount);
                }
            }

            // Confirmed bets also count toward the all-players total for the cell.
            if (!isUnComnfirm)
            {
                SaveTotalConfmFromOneBet(oneBet);
            }

            // Ends true when the cell's combined total falls outside the limits; the value is
            // passed to the unconfirmed redraw.
            bool isEnough = true;
            // CurErrorOddsIndex holds the bet type of the last saved cell that is out of range, or
            // -1; a save within limits clears it only when it held this bet's type. SendConfirmBet
            // blocks while it is not -1.
            int prevErrorIndex = CurErrorOddsIndex;
            CurErrorOddsIndex = oneBet.betType;
            long tOneLallBets = 0;
            // Combined amount for the cell. For example, with limits 100 to 5000, 80 unconfirmed
            // and 0 confirmed is below 100, so the cell is out of range and CurErrorOddsIndex
            // keeps this bet type.
            if (mUnConfirmNumberDic.ContainsKey(tIndex)) tOneLallBets += mUnConfirmNumberDic[tIndex];
            if (mConfirmBeNumberDic.ContainsKey(tIndex)) tOneLallBets += mConfirmBeNumberDic[tIndex];
            if (CurAllMinBlind[oneBet.betType] <= tOneLallBets && tOneLallBets <= CurAllMaxBlind[oneBet.betType])
            {
                isEnough = false;
                CurErrorOddsIndex = prevErrorIndex == oneBet.betType ? -1 : prevErrorIndex;
            }
            // The unconfirmed redraw passes the cell's unconfirmed sum in the third slot. The
            // confirmed redraw passes the all-players total and the own confirmed sum. The
            // remaining slots get -1.
            if (isUnComnfirm)
            {
                mTableChipsScp.SetOneBet(tIndex, -1, mUnConfirmNumberDic[tIndex], -1, isEnough);
            }
            else
            {
                mTableChipsScp.SetOneBet(tIndex, mTotalCofmNumberDIc[tIndex], -1, mConfirmBeNumberDic[tIndex], false);
            }
        }

        /// <summary>
        /// 将一个注资存储进总确认注资
        /// </summary>
        private void SaveTotalConfmFromOneBet(RouletteProto.oneBet oneBet)
        {
            // Adds one bet to the all-players confirmed total for its cell and redraws only that
            // total. It is used for snapshot rebuilds, for own confirmations and for other
            // players' confirmations.
            int tIndex = TransformBetTypeIndex((RouletteProto.enOddsType)oneBet.betType, oneBet.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(tIndex))
            {
                mTotalCofmNumberDIc[tIndex] += oneBet.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(tIndex, oneBet.betCount);
            }
            mTableChipsScp.SetOneBet(tIndex, mTotalCofmNumberDIc[tIndex], -1, -1, false);
        }

        /// <summary>
        /// 转换下注类型到界面
        /// </summary>
        /// <param name="betType"></param>
        /// <param name="betStart"></param>
        /// <returns></returns>
        private int TransformBetTypeIndex(RouletteProto.enOddsType betType, int betStart)
        {
            // Maps a server bet (type and start number) to the table cell index used as a
            // dictionary key. It returns -1 for types not listed, or when a config lookup yields
            // -1.
            int tResult = -1;
            int temp2m36 = -1;
            switch (betType)
            {
                case enOddsType.enOdds_straightSingle:
                    tResult = betStart;
                    // On T50 a start of 50 maps to cell 0 and any other start to itself. On T24
                    // and T36 start 1 maps to cell 0.
                    if (CurTableType == enTableType.T50)
                    {
                        tResult = betStart == 50 ? 0 : betStart;
                    }
                    else
                    {
                        tResult = betStart - 1;
                    }
                    break;
                case enOddsType.enOdds_redBlack:
                    // The cell follows the colour of the start number; a colour that is neither
                    // red nor black leaves -1.
                    var tcol = UIGame7Config.GetNumberColor(CurTableType, betStart);
                    if (tcol == Color.red)
                        tResult = (int)UIGame7index.RED;
                    else if (tcol == Color.black)
                        tResult = (int)UIGame7index.BLUE;
                    break;
                case enOddsType.enOdds_smallBig:
                    int tBet = UIGame7Config.GetTableMidNum(CurTableType);
                    // Start numbers up to the middle number go to SMALL and larger ones to BIG. A
                    // middle number of zero or less leaves -1.
                    if (tBet > 0)
                    {
                        if (betStart <= tBet)
                            tResult = (int)UIGame7index.SMALL;
                        else
                            tResult = (int)UIGame7index.BIG;
                    }
                    break;
                case enOddsType.enOdds_evenOdd:
                    if (betStart % 2 == 0)
                        tResult = (int)UIGame7index.DOUBLE;
                    else
                        tResult = (int)UIGame7index.SINGLE;
                    break;
                case enOddsType.enOdds_dozen:
                    // Dozen and head both use GetDozenOrHeadIndex and differ only in the base
                    // cell: the first dozen cell or the first T50 head cell.
                    temp2m36 = UIGame7Config.GetDozenOrHeadIndex(CurTableType, betStart);
                    if (temp2m36 == -1) break;
                    tResult = (int)UIGame7index.DOUZEN36_1 + temp2m36;
                    break;
                case enOddsType.enOdds_2to1:
                    temp2m36 = UIGame7Config.Get2To1Index(CurTableType, betStart);
                    if (temp2m36 == -1) break;
                    tResult = (int)UIGame7index.TOSONE_2436 + temp2m36;
                    break;
                case enOddsType.enOdds_head:
                    temp2m36 = UIGame7Config.GetDozenOrHeadIndex(CurTableType, betStart);
                    if (temp2m36 == -1) break;
                    tResult = (int)UIGame7index.TOSONE_50 + temp2m36;
                    break;
                // Only parity chooses between the two big cells or the two small cells; the start
                // number's size is not checked.
                case enOddsType.enOdds_bigEvenOdd:
                    if (betStart % 2 == 0)
                        tResult = (int)UIGame7index.BIG_DOUBLE;
                    else
                        tResult = (int)UIGame7index.BIG_SINGLE;
                    break;
                case enOddsType.enOdds_smallEvenOdd:
                    if (betStart % 2 == 0)
                        tResult = (int)UIGame7index.SMALL_DOUBLE;
                    else
                        tResult = (int)UIGame7index.SMALL_SINGLE;
                    break;
                default:
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// 界面外部的按钮反转换为Game7的betType
        /// </summary>
        /// <param name="betType">转换结果</param>
        /// <param name="index">界面赔率按钮位置索引</param>
        /// <returns>转换结果的Game7betStart值</returns>
        private int TransformTypeFromIndexType(out enOddsType betType, int index)
        {
            int resultBetStart = 0;
            betType = RouletteProto.enOddsType.enOdds_straightSingle;
            switch (index)
            {
                case (int)UIGame7index.RED:
                    resultBetStart = UIGame7Config.BET_START_RED;
                    betType = RouletteProto.enOddsType.enOdds_redBlack;
                    break;
                case (int)UIGame7index.BLUE:
                    resultBetStart = UIGame7Config.BET_START_BLACK;
                    betType = RouletteProto.enOddsType.enOdds_redBlack;
                    break;
                case (int)UIGame7index.SMALL:
                    resultBetStart = UIGame7Config.BET_START_SMALL;
                    betType = RouletteProto.enOddsType.enOdds_smallBig;
                    break;
                case (int)UIGame7index.BIG:
                    // The start number sent for big bets, and for the big odd/even bets below,
                    // depends on whether the table is T50 or T24/T36.
                    resultBetStart = (CurTableType == enTableType.T50) ? UIGame7Config.BET_START_BIG_50 : UIGame7Config.BET_START_BIG_2436;
                    betType = RouletteProto.enOddsType.enOdds_smallBig;
                    break;
                case (int)UIGame7index.DOUBLE:
                    resultBetStart = UIGame7Config.BET_START_EVEN;
                    betType = RouletteProto.enOddsType.enOdds_evenOdd;
                    break;
                case (int)UIGame7index.SINGLE:
                    resultBetStart = UIGame7Config.BET_START_ODD;
                    betType = RouletteProto.enOddsType.enOdds_evenOdd;
                    break;
                case (int)UIGame7index.TOSONE_2436:
                    resultBetStart = UIGame7Config.BET_START_TWOTOONE1;
                    betType = RouletteProto.enOddsType.enOdds_2to1;
                    break;
                case (int)(UIGame7index.TOSONE_2436 + 1):
                    resultBetStart = UIGame7Config.BET_START_TWOTOONE2;
                    betType = RouletteProto.enOddsType.enOdds_2to1;
                    break;
                case (int)(UIGame7index.TOSONE_2436 + 2):
                    resultBetStart = UIGame7Config.BET_START_TWOTOONE3;
                    betType = RouletteProto.enOddsType.enOdds_2to1;
                    break;
                case (int)UIGame7index.BIG_DOUBLE:
                    resultBetStart = (CurTableType == enTableType.T50) ? UIGame7Config.BET_START_BIGEVEN_50 : UIGame7Config.BET_START_BIGEVEN_2436;
                    betType = RouletteProto.enOddsType.enOdds_bigEvenOdd;
                    break;
                case (int)UIGame7index.BIG_SINGLE:
                    resultBetStart = (CurTableType == enTableType.T50) ? UIGame7Config.BET_START_BIGODD_50 : UIGame7Config.BET_START_BIGODD_2436;
                    betType = RouletteProto.enOddsType.enOdds_bigEvenOdd;
                    break;
                case (int)UIGame7index.SMALL_DOUBLE:
                    resultBetStart = UIGame7Config.BET_START_SMALLEVEN;
                    betType = RouletteProto.enOddsType.enOdds_smallEvenOdd;
                    break;
                case (int)UIGame7index.SMALL_SINGLE:
                    resultBetStart = UIGame7Config.BET_START_SMALLODD;
                    betType = RouletteProto.enOddsType.enOdds_smallEvenOdd;
                    break;
                case (int)UIGame7index.TOSONE_50:
                    resultBetStart = UIGame7Config.BET_START_HEAD0;
                    betType = RouletteProto.enOddsType.enOdds_head;
                    break;
                case (int)(UIGame7index.TOSONE_50 + 1):
                    resultBetStart = UIGame7Config.BET_START_HEAD1;
                    betType = RouletteProto.enOddsType.enOdds_head;
                    break;
                case (int)(UIGame7index.TOSONE_50 + 2):
                    resultBetStart = UIGame7Config.BET_START_HEAD2;
                    betType = RouletteProto.enOddsType.enOdds_head;
                    break;
                case (int)(UIGame7index.TOSONE_50 + 3):
                    resultBetStart = UIGame7Config.BET_START_HEAD3;
                    betType = RouletteProto.enOddsType.enOdds_head;
                    break;
                case (int)(UIGame7index.TOSONE_50 + 4):
                    resultBetStart = UIGame7Config.BET_START_HEAD4;
                    betType = RouletteProto.enOddsType.enOdds_head;
                    break;
                case (int)UIGame7index.DOUZEN36_1:
                    resultBetStart = UIGame7Config.BET_START_FIRSTTWELVE;
                    betType = RouletteProto.enOddsType.enOdds_dozen;
                    break;
                case (int)(UIGame7index.DOUZEN36_1 + 1):
                    resultBetStart = UIGame7Config.BET_START_SECONDTWELVE;
                    betType = RouletteProto.enOddsType.enOdds_dozen;
                    break;
                case (int)(UIGame7index.DOUZEN36_1 + 2):
                    resultBetStart = UIGame7Config.BET_START_THIRDTWELVE;
                    betType = RouletteProto.enOddsType.enOdds_dozen;
                    break;
            }
            return resultBetStart;
        }

        /// <summary>
        /// 隐藏结果界面
        /// </summary>
        private void HideResult()
        {
            mResultScp.Hide();
        }

        /// <summary>
        /// 清理所有当局下注细节
        /// </summary>
        private void ClearAllBetEvent()
        {
            // Resets every bet of the round. It stops the highlight, zeros every drawn cell,
            // empties the three dictionaries and mWinGameBetDIc, zeroes the chip counters and
            // allows confirm again.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }

            mTableChipsScp.RemoveHighLight();
            foreach (KeyValuePair<int, long> pair in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetOneBet(pair.Key, 0, 0, 0, false);
                // Keys already zeroed here are removed from the confirmed dictionary, so the next
                // loop skips them. The dictionary being enumerated is not the one being modified.
                mConfirmBeNumberDic.Remove(pair.Key);
            }
            foreach (KeyValuePair<int, long> pair in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetOneBet(pair.Key, 0, 0, 0);
            }
            foreach (KeyValuePair<int, long> pair in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetOneBet(pair.Key, 0, 0, 0);

            }
            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();

            mWinGameBetDIc.Clear();

            CurUnConfirmChips = 0;
            CurConfirmBetChips = 0;
            CurTotalChips = 0;

            CurErrorOddsIndex = -1;
        }

        /// <summary>
        /// 清除当前操作的未确认注资（画面）
        /// </summary>
        private void ClearUnConfirmBet()
        {
            // Drops the unconfirmed bets from the view. A cell that also holds own confirmed chips
            // is redrawn with only those chips; any other cell is zeroed.
            foreach (KeyValuePair<int, long> pair in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(pair.Key))
                {
                    mTableChipsScp.SetOneBet(pair.Key, -1, 0, mConfirmBeNumberDic[pair.Key], false);
                }
                else
                {
                    mTableChipsScp.SetOneBet(pair.Key, 0, 0, 0);
                }
            }
            // Subtracted and clamped at zero. For example, with 200 total and 300 unconfirmed the
            // result is 0, not -100.
            CurTotalChips -= CurUnConfirmChips;
            CurTotalChips = CurTotalChips < 0 ? 0 : CurTotalChips;
            mUnConfirmNumberDic.Clear();
            CurUnConfirmChips = 0;
            // The balance returns to the stored player jetton, which ProcessBet and confirmations
            // keep current.
            CurTotalJotten = CurPlayerInfo.jetton;
            CurErrorOddsIndex = -1;
        }

        /// <summary>
        /// 重新确认（UI）
        /// </summary>
        private void ResetConfirmBet()
        {
            // Same effect as ClearUnConfirmBet; it is used when betting stops or dealing starts,
            // so unconfirmed chips leave the table.
            ClearUnConfirmBet();
        }

        /// <summary>
        /// 处理数据页面显示事件
        /// </summary>
        /// <param name="type"></param>
        private void HandleDataPageShow(string type)
        {
            // Opens the data page matching the button label: history, statistic, payout or limit.
            // Any other label closes all pages. The button highlight shows the label only if
            // ShowDataPage reports that the page is now shown.
            bool isShow = false;
            switch (type)
            {
                case "历史":
                    {
                        print("send data request about history");
                        isShow = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.History, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
                        break;
                    }
                case "统计":
                    {
                        print("send data request about statistic");
                        isShow = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
                        break;
                    }
                case "赔率":
                    {
                        print("send data request about payout");
                        isShow = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
                        break;
                    }
                case "限制":
                    {
                        print("send data request about payout");
                        isShow = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
                        break;
                    }
                default:
                    {
                        mDataBaseScp.CloseAllPage();
                        break;
                    }
            }
            mTableButtonsScp.ShowDataClickImg(isShow ? type : string.Empty);
        }

        /// <summary>
        /// Used on entering landscape. It marks the payout label only if the special open
        /// succeeded.
        /// </summary>
        private void HandleSpecialOpen()
        {
            if (mDataBaseScp.SpecialOpen(UIGame7DataBase.enDataPageType.Payout))
            {
                mTableButtonsScp.ShowDataClickImg("赔率");
            }
        }

        /// <summary>
        /// 获取数字颜色（0也能取到）
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public Color GetNumberColor(int num)
        {
            // Same as UIGame7Config.GetNumberColor for the current table. A table type outside the
            // three listed returns blue.
            switch (CurTableType)
            {
                case enTableType.T24:
                    return UIGame7Config.GetNumberColor(enTableType.T24, num);
                case enTableType.T36:
                    return UIGame7Config.GetNumberColor(enTableType.T36, num);
                case enTableType.T50:
                    return UIGame7Config.GetNumberColor(enTableType.T50, num);
                default:
                    return Color.blue;
            }
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }

        /// <summary>
        /// Zero and negative values are ignored, so the previous chip value stays in use.
        /// </summary>
        public void SetOneChips(long count)
        {
            if (count > 0)
            {
                Debug.LogError("setOneChipS:" + count);
                CurOneChips = count;
            }
        }

        #region FloatingBoxShowHide
        /// <summary>
        /// 显示脱离chips界面浮动显示界面
        /// </summary>
        /// <param name="index">此index的等于切换值后</param>
        internal void OpenFLoatBoxWillChipsPressDown(int index, bool isExternalButton, bool isVerticalButton, Vector3 clickPostionWorldPtn)
        {
            // Fills the floating box with the min and max limits and the odds for the pressed
            // cell. Number cells always use the straight-number entries at index 0. The odds stay
            // -1 when no odds array is loaded.
            if (m_FloatingBox)
            {
                long tLimit_Min = 0;
                long tLimit_Max = 0;
                float tSale = -1;
                if (isExternalButton)
                {
                    //赔率区按钮,实际本身使用外部按钮index替代的赔率区index，应该加上60
                    index = index + 60;
                    enOddsType tType = enOddsType.enOdds_straightSingle;
                    TransformTypeFromIndexType(out tType, index);
                    // The type from the reverse mapping indexes the limit and odds arrays. A
                    // shifted index that matches no outside cell falls back to the straight
                    // entries.
                    tLimit_Min = CurAllMinBlind[(int)tType];
                    tLimit_Max = CurAllMaxBlind[(int)tType];
                    if (CurODDS != null) tSale = CurODDS[(int)tType];
                }
                else
                {
                    //每个可选的chips投注区
                    tLimit_Min = CurAllMinBlind[0];
                    tLimit_Max = CurAllMaxBlind[0];
                    if (CurODDS != null) tSale = CurODDS[0];
                }
                m_FloatingBox.Show(clickPostionWorldPtn, tLimit_Min, tLimit_Max, tSale, isVerticalButton);
            }
        }
        /// <summary>
        /// 关闭浮动界面
        /// </summary>
        internal void CloseFLoatBoxWillChipsPressUp()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        #endregion

        #region 发送

        #region BetXXX
        /// <summary>
        /// 发送点击筹码下注事件
        /// </summary>
        /// <param name="index"></param>
        public void SendNumberClickBet(int index)
        {
            // Sends one straight-number bet for the clicked number. Nothing is stored locally;
            // ProcessBet applies the server's echo.
            Debug.LogError("CurOneChipsNow:" + CurOneChips);
            //判断金币是否足够
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                // Balance check. For example, balance 1000, unconfirmed 800 and chip 500 gives
                // -300, so the prompt is shown and nothing is sent.
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2.0f);
                return;
            }
            //获取转换后的选中限红（注意界面选中位置和具体投注类型的index转换）
            if (CurTableType == enTableType.T50)
            {
                // T50 button indices start one higher than the cells. For example, button 1
                // becomes cell 0 and is sent as number 50 below. On T24 and T36 button 7 becomes
                // cell 6 and is sent as 7.
                index--;
            }
            int tTypeIndex = CurTableType == enTableType.T50 ? index : (index - 1);
            long tOneAllBets = 0;
            if (mUnConfirmNumberDic.ContainsKey(tTypeIndex)) tOneAllBets += mUnConfirmNumberDic[tTypeIndex];
            if (mConfirmBeNumberDic.ContainsKey(tTypeIndex)) tOneAllBets += mConfirmBeNumberDic[tTypeIndex];
            tOneAllBets = CurOneChips + tOneAllBets;
            // The cell's existing chips plus this chip must stay within the straight limits. For
            // example, with limits 100 to 5000, 4800 already placed plus a 500 chip is 5300, so
            // the bet is refused.
            if (CurAllMinBlind[0] > tOneAllBets || tOneAllBets > CurAllMaxBlind[0])
            {
                ShowTipsOutOfRange(tTypeIndex);
                return;
            }

            if (index == 0 && CurTableType == enTableType.T50) index = 50;
            CS_SUBS_SEND_BET bet = new CS_SUBS_SEND_BET();
            bet.betType = RouletteProto.enOddsType.enOdds_straightSingle;
            bet.betStart = index;
            bet.betCount = CurOneChips;

            string str = JsonUtility.ToJson(bet);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_BET, str);
        }

        /// <summary>
        /// 点击外部位置的下注(通过index的分离算出具体id)
        /// </summary>
        /// <param name="index"></param>
        public void SendExternClickBet(int index)
        {
            //判断金币是否足够
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2.0f);
                return;
            }
            //获取具体下注类型和开始下注id
            enOddsType tBetType = enOddsType.enOdds_straightSingle;
            int tBetStart = TransformTypeFromIndexType(out tBetType, index);
            //获取转换后的选中限红（注意界面选中位置和具体投注类型的index转换）
            long tOneAllBets = 0;
            if (mUnConfirmNumberDic.ContainsKey(index)) tOneAllBets += mUnConfirmNumberDic[index];
            if (mConfirmBeNumberDic.ContainsKey(index)) tOneAllBets += mConfirmBeNumberDic[index];
            tOneAllBets = CurOneChips + tOneAllBets;
            // Limits come from the mapped bet type. An index that matches no outside cell is
            // checked against the straight limits.
            if (CurAllMinBlind[(int)tBetType] > tOneAllBets || tOneAllBets > CurAllMaxBlind[(int)tBetType])
            {
                ShowTipsOutOfRange(index);
                return;
            }

            //数据结构（发送CMD，接收有update所以不发送）
            CS_SUBS_SEND_BET bet = new CS_SUBS_SEND_BET();
            bet.betType = tBetType;
            bet.betStart = tBetStart;
            bet.betCount = CurOneChips;

            //序列化数据
            string str = JsonUtility.ToJson(bet);
            //发送
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_BET, str);
        }

        /// <summary>
        /// 发送确认注码消息
        /// </summary>
        public void SendConfirmBet()
        {
            // Confirm is sent only while no cell is out of range. Otherwise the prompt shows the
            // min and max for the stored bet type, formatted by GetKg.
            if (CurErrorOddsIndex == -1)
            {
                //数据结构
                SC_SUBS_SEND_BET_CONFIRM confirmData = new SC_SUBS_SEND_BET_CONFIRM();
                //序列化消息
                string str = JsonUtility.ToJson(confirmData);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_BET_CONFIRM, str);
            }
            else
            {
                string temp = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_CONFIRM_ERROR);
                temp = string.Format(temp, UIGame7Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(temp, 2.0f);
            }

        }

        /// <summary>
        /// 发送清理下注消息
        /// </summary>
        public void SendClearBet()
        {
            //数据结构
            SC_SUBS_SEND_BET_CLEAR confirmData = new SC_SUBS_SEND_BET_CLEAR();
            //序列化消息
            string str = JsonUtility.ToJson(confirmData);
            // Only the request is sent here. ProcessClearBet handles the reply and the local
            // state.
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_BET_CLEAR, str);
        }

        /// <summary>
        /// 发送撤销下注消息
        /// </summary>
        public void SendUndoBet()
        {
            //数据结构
            SC_SUBS_SEND_BET_UNDO confirmData = new SC_SUBS_SEND_BET_UNDO();
            //序列化消息
            string str = JsonUtility.ToJson(confirmData);
            // Only the request is sent here. ProcessUndoBet rebuilds the unconfirmed bets from the
            // server's remaining list.
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_BET_UNDO, str);
        }


        /// <summary>
        /// 发送与上局相同下注消息
        /// </summary>
        public void SendSameBet()
        {
            //数据结构
            SC_SUBS_SEND_SAME_GAME confirmData = new SC_SUBS_SEND_SAME_GAME();
            //序列化消息
            string str = JsonUtility.ToJson(confirmData);
            // Only the request is sent here. ProcessSameBet replaces the unconfirmed bets with the
            // list the server returns.
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_SAME_GAME, str);
        }

        /// <summary>
        /// 翻倍下注
        /// </summary>
        public void Send2XBet()
        {
            // Every unconfirmed cell is checked at twice its amount before anything is sent. For
            // example, with a max of 1000, a 600 cell doubles to 1200, so the prompt appears and
            // the request is not sent.
            foreach (var pair in mUnConfirmNumberDic)
            {
                enOddsType tType = enOddsType.enOdds_straightSingle;
                TransformTypeFromIndexType(out tType, pair.Key);
                if (CurAllMinBlind[(int)tType] > pair.Value * 2 || pair.Value * 2 > CurAllMaxBlind[(int)tType])
                {
                    ShowTipsOutOfRange(pair.Key);
                    return;
                }
            }
            //数据结构
            SC_SUBS_SEND_BET_2X confirmData = new SC_SUBS_SEND_BET_2X();
            //序列化消息
            string str = JsonUtility.ToJson(confirmData);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_SEND_BET_2X, str);
        }
        #endregion



        /// <summary>
        /// 发送数据查询页面转发消息
        /// </summary>
        /// <param name="isShow"></param>
        public void SendDataRequest(string type, bool isShow = true)
        {
            // The statistic label sends nothing. The history label asks for the row history, which
            // ProcessRowHistory fills in. Any label then opens its page when isShow is set.
            switch (type)
            {
                case "统计":
                    {
                        break;
                    }
                case "历史":
                    {
                        SC_SUBS_QUERY_ROW_HISTORY mData = new SC_SUBS_QUERY_ROW_HISTORY();
                        string str = JsonUtility.ToJson(mData);
                        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY, str);
                        break;
                    }
            }
            if (isShow)
            {
                HandleDataPageShow(type);
            }
        }

        /// <summary>
        /// 发送赔率表请求数据
        /// </summary>
        public void HandlePayoutClick()
        {
            // Opens the payout page from local data only; no message is sent.
            bool isShow = false;
            print("send data request about payout");
            isShow = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(isShow ? "赔率" : string.Empty);
        }
        /// <summary>
        /// 发送限制表请求数据
        /// </summary>
        public void HandleLimitClick()
        {
            // Opens the limit page from local data only; no message is sent.
            bool isShow = false;
            print("send data request about limit");
            isShow = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(isShow ? "限制" : string.Empty);
        }

        /// <summary>
        /// 发送离开请求
        /// </summary>
        public void SendLeaveRequest()
        {
            // Only opens the confirm box; HandleLeaveRequest runs if the player confirms.
            mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_TITLE_LEAVE),
                LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest);
        }

        /// <summary>
        /// The detail panel opens at once with the period and type. The reply fills it through
        /// ProcessHistoryDetail. The roomid argument is sent as the history unique id.
        /// </summary>
        public void SendHistoryDetail(int proide, string type, int roomid)
        {
            mHistoryDetail.OpenHistroyItem(proide, type);

            CS_SUBS_QUERY_HISTORY_DETAIL data = new CS_SUBS_QUERY_HISTORY_DETAIL();
            data.historyUniqueId = roomid;

            string str = JsonUtility.ToJson(data);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_QUERY_HISTORY_Detail, str);
        }
        #endregion

        #region 接收

        #region 接收按钮号码类型对应的事件
        /// <summary>
        /// Records the game page and game id on GameManager and pushes the network page, then sends
        /// the back-to-lobby command over the socket. The SUBS_ROOM_BACKLOBBY reply is handled in
        /// ProcessLeaveGame.
        /// </summary>
        private void HandleLeaveRequest()
        {
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_NumbergamePage;
            LMMonoSingleton<GameManager>.GetInstance().gameID = CurGameId;

            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            var req = new CS_CMD_ROOM_BACKLOBBY();
            req.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string str = JsonUtility.ToJson(req);
            NetworkManager.Send(str);
        }
        #endregion

        /// <summary>
        /// 正常Game流程事件代理
        /// </summary>
        /// <param name="iEventID"></param>
        /// <param name="args"></param>
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // The check is an exact runtime-type match, so any other argument type, including a
            // subclass, is ignored.
            if (args.GetType() != typeof(Game7_EventArgs_GameMsg))
                return;
            Game7_EventArgs_GameMsg data = (Game7_EventArgs_GameMsg)args;
            bool revertRes = false;
            // First pass: each command in this list is sequence-checked, and LogicSeq advances to
            // its sequence. History queries, back-to-lobby and unknown commands skip the check and
            // leave LogicSeq unchanged.
            switch (data.iCmd)
            {
                case (int)RouletteProto.command.SUBS_SEND_BET:
                    revertRes = ProcessNeedRevertGame(data.mBet.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_SEND_BET_2X:
                    revertRes = ProcessNeedRevertGame(data.m2xBet.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_GAME_START:
                    revertRes = ProcessNeedRevertGame(data.mStart.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_SEND_SAME_GAME:
                    revertRes = ProcessNeedRevertGame(data.mSameBet.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_SEND_BET_UNDO:
                    revertRes = ProcessNeedRevertGame(data.mUndoBet.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_GAME_RESULET:
                    revertRes = ProcessNeedRevertGame(data.mGameRes.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_SEND_BET_CLEAR:
                    revertRes = ProcessNeedRevertGame(data.mClearBet.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_GAME_STOP_BET:
                    revertRes = ProcessNeedRevertGame(data.mStopBet.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_GAME_DEALING:
                    revertRes = ProcessNeedRevertGame(data.mDealing.logicSeq);
                    break;
                case (int)RouletteProto.command.SUBS_SEND_BET_CONFIRM:
                    revertRes = ProcessNeedRevertGameForConfirm(data.mConfirmBet.logicSeq, data.mConfirmBet.playerid);
                    break;
                case (int)RouletteProto.command.SUBS_BET_ERROR:
                    revertRes = ProcessNeedRevertGame(data.m_BetError.logicSeq);
                    break;
                default:
                    break;
            }
            // When a resync was requested, the message is dropped; the next room snapshot replaces
            // the state instead.
            if (revertRes)
                return;

            switch (data.iCmd)
            {
                case (int)RouletteProto.command.SUBS_SEND_BET:
                    {
                        ProcessBet(data.mBet);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_SEND_BET_2X:
                    {
                        Process2xBet(data.m2xBet);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_SEND_BET_UNDO:
                    {
                        ProcessUndoBet(data.mUndoBet);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_SEND_BET_CLEAR:
                    {
                        ProcessClearBet(data.mClearBet);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_SEND_SAME_GAME:
                    {
                        ProcessSameBet(data.mSameBet);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_GAME_START:
                    {
                        ProcessGameStart(data.mStart);
                        break;
                    }

                case (int)RouletteProto.command.SUBS_GAME_STOP_BET:
                    {
                        ProcessGameStopBet(data.mStopBet);
                        break;
                    }

                case (int)RouletteProto.command.SUBS_GAME_DEALING:
                    {
                        ProcessGameDealing(data.mDealing);
                        break;
                    }

                case (int)RouletteProto.command.SUBS_SEND_BET_CONFIRM:
                    {
                        ProcessConfirmBet(data.mConfirmBet);
                        break;
                    }

                case (int)RouletteProto.command.SUBS_GAME_RESULET:
                    {
                        ProcessGameRes(data.mGameRes);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_QUERY_HISTORY:
                    {


                        ProcessHistory(data.mHistory);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_ROOM_BACKLOBBY:
                    {
                        ProcessLeaveGame(data.mLeaveGame);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY:
                    {
                        ProcessRowHistory(data.mRowHistoy);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_QUERY_HISTORY_Detail:
                    {
                        ProcessHistoryDetail(data.mHistoyDetail);
                        break;
                    }
                case (int)RouletteProto.command.SUBS_BET_ERROR:
                    {
                        ProcessBetError(data.m_BetError);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 房间增量消息处理事件
        /// </summary>
        /// <param name="iEventId"></param>
        /// <param name="args"></param>
        private void HandleRoomRevertEvent(int iEventId, object args)
        {
            // Handles a room-enter event by rebuilding from the lobby manager's snapshot. A
            // reconnect whose snapshot carries the same non-zero sequence as the current one is
            // skipped, because the table already matches it.
            SC_CMD_ROOM_ENTER_body bd = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

            if (bd == null) return;
            if (bd.isReconnect)
            {
                var roomInfo = bd.roomInfo;
                Poker7Proto.PveRoomPoker7Info mRoomInfo = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
                if (mRoomInfo.gameStatus.logicSeq != 0 && mRoomInfo.gameStatus.logicSeq == LogicSeq)
                {
                    return;
                }
            }
            UpdateRoom();
        }

        /// <summary>
        /// 处理Bet消息
        /// </summary>
        /// <param name="bet"></param>
        private void ProcessBet(SC_SUBS_SEND_BET bet)
        {
            // Only this player's bets change local state; other players' bets are ignored here.
            if (bet.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;
            // Saving first also sets CurErrorOddsIndex for this bet's cell, which the prompt at
            // the end reads.
            SaveBetDicFormOneBet(true, bet.bet);
            // The server's total jetton becomes both the stored and the shown balance.
            CurPlayerInfo.jetton = bet.totalJetton;
            CurTotalChips += bet.bet.betCount;
            CurUnConfirmChips += bet.bet.betCount;
            CurTotalJotten = bet.totalJetton;
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten);
            mTableButtonsScp.SetMidBetButtonShow();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CHIPADDON));

            if (CurErrorOddsIndex != -1)
            {
                string temp = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_CONFIRM_ERROR);
                temp = string.Format(temp, UIGame7Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(temp, 2.0f);
            }
        }

        /// <summary>
        /// 处理2xBet消息
        /// </summary>
        /// <param name="bet"></param>
        private void Process2xBet(SC_SUBS_SEND_BET_2X bet2x)
        {
            // Shows the server error if there is one, or a prompt if the doubled list is empty.
            // Otherwise all unconfirmed bets are replaced by the server's doubled list. The chip
            // sound plays in every case.
            if (bet2x.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (!string.IsNullOrEmpty(bet2x.errorMsg))
            {
                ShowTips(bet2x.errorMsg, 2.0f);
            }
            else if (bet2x.newBetLists == null || bet2x.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PROMPT_BET_2XBET), 2.0f);
            }
            else
            {
                ClearUnConfirmBet();
                foreach (var bet in bet2x.newBetLists)
                {
                    SaveBetDicFormOneBet(true, bet);
                    CurTotalChips += bet.betCount;
                    CurUnConfirmChips += bet.betCount;
                }
                mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CHIPADDON));
        }

        /// <summary>
        /// 处理UndoBet消息
        /// </summary>
        /// <param name="bet"></param>
        private void ProcessUndoBet(SC_SUBS_SEND_BET_UNDO undo)
        {
            // If the local unconfirmed dictionary is already empty, only a prompt is shown.
            // Otherwise the unconfirmed bets are rebuilt from the server's remaining list, the
            // button set is chosen, and each cell is re-checked against its limits.
            if (undo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PROMPT_BET_UNDO), 2.0f);
                return;
            }
            ClearUnConfirmBet();

            foreach (var bet in undo.newBetLists)
            {
                CurTotalChips += bet.betCount;
                CurUnConfirmChips += bet.betCount;
                SaveBetDicFormOneBet(true, bet);
            }

            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CHIPADDON));

            // With no bets at all the start buttons show. With only confirmed bets the end buttons
            // show. If unconfirmed bets remain, the buttons are left as they are.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else if (mUnConfirmNumberDic.Count == 0)
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }
            // Only the first out-of-range cell is reported.
            foreach (var bet in mUnConfirmNumberDic)
            {
                RouletteProto.enOddsType tType = RouletteProto.enOddsType.enOdds_straightSingle;
                TransformTypeFromIndexType(out tType, bet.Key);
                if (CurAllMinBlind[(int)tType] > bet.Value || bet.Value > CurAllMaxBlind[(int)tType])
                {
                    ShowTipsOutOfRange(bet.Key);
                    return;
                }
            }
        }

        /// <summary>
        /// 处理ClearBet消息
        /// </summary>
        /// <param name="bet"></param>
        private void ProcessClearBet(SC_SUBS_SEND_BET_CLEAR clear)
        {
            // Own clear replies only. An empty unconfirmed dictionary shows a prompt. Otherwise
            // the unconfirmed bets are dropped, the texts are refreshed, and the start or end
            // buttons show depending on whether confirmed bets exist.
            if (clear.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PROMPT_BET_CLEAR), 2.0f);
            }
            else
            {
                ClearUnConfirmBet();
                ResetPlayerInfoText();
                if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
            }
        }
        /// <summary>
        /// 处理SameBet消息
        /// </summary>
        /// <param name="bet"></param>
        private void ProcessSameBet(SC_SUBS_SEND_SAME_GAME same)
        {
            // Own replies only. A server error or an empty list shows a prompt. Otherwise the
            // unconfirmed bets are replaced by the returned list. The total text is refreshed in
            // every case.
            if (same.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (!string.IsNullOrEmpty(same.errorMsg))
            {
                mTableTipsScp.Show(same.errorMsg, 2.0f);
            }
            else if (same.newBetLists == null || same.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PROMPT_BET_SAME), 2.0f);
            }
            else
            {
                ClearUnConfirmBet();
                for (int i = 0; i < same.newBetLists.Length; i++)
                {
                    CurTotalChips += same.newBetLists[i].betCount;
                    CurUnConfirmChips += same.newBetLists[i].betCount;
                    SaveBetDicFormOneBet(true, same.newBetLists[i]);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_CHIPADDON));

                mTableButtonsScp.SetMidBetButtonShow();
            }
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
        }

        /// <summary>
        /// 处理Confirm消息
        /// </summary>
        /// <param name="confirm"></param>
        private void ProcessConfirmBet(SC_SUBS_SEND_BET_CONFIRM confirm)
        {
            // Another player's confirmation only adds to the all-players totals. The sequence
            // check for it never requests a resync.
            if (confirm.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (var bet in confirm.betConfirm)
                {
                    SaveTotalConfmFromOneBet(bet);
                }
                return;
            }
            // Own confirmation. The unconfirmed bets are dropped first (restoring the balance from
            // the stored jetton), then each confirmed bet is saved and subtracted. For example,
            // jetton 5000 with confirmed 300 and 200 ends at 4500, and that value is stored back
            // as the player's jetton.
            ClearUnConfirmBet();

            foreach (var bet in confirm.betConfirm)
            {
                CurConfirmBetChips += bet.betCount;
                CurTotalJotten -= bet.betCount;
                SaveBetDicFormOneBet(false, bet);
            }
            mTableButtonsScp.SetEndBetButtonShow();
            CurTotalChips = 0;
            CurPlayerInfo.jetton = CurTotalJotten;
            ResetPlayerInfoText();
            ShowTips(mArtFontBetConfirmSpt, 2.0f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_BETCONFIRM));
            // An open history page is refreshed, because the confirmation adds a history row.
            if(mDataBaseScp.CurPageIsHistory)//刷新历史
            {
                SendDataRequest("历史",true);
            }
        }

        /// <summary>
        /// 处理Res消息
        /// </summary>
        /// <param name="res"></param>
        private void ProcessGameRes(SC_SUBS_GAME_RESULET res)
        {
            // Applies a round result for this player. It sets the counters from the server, shows
            // the result panel, plays the ball sound, adds the winnings, starts the highlight
            // coroutine and refreshes an open history page.
            if (res.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            Debug.Log("----------> process result");

            // Ball 0 means the result is not ready yet. Only a prompt is shown, and no state
            // changes.
            if (res.ball == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_RESULT_LATER), 2.0f);
                return;
            }
            CurPlayerInfo.playerNickName = res.nowPlayer.nickName;
            CurPlayerInfo.playerid = res.nowPlayer.playerid;

            CurConfirmBetChips = res.nowPlayer.confirmBet;
            CurTotalChips = res.nowPlayer.bet;
            CurTotalJotten = res.nowPlayer.totalJetton;
            CurWinLose = res.nowPlayer.winLose;
            BigballList = res.bigBallList;
            SetGameStatus(enGameState.enGameState_result, 0, 0, false);
            // The panel shows a win when winLose is zero or more. The win effect is requested only
            // when the player had confirmed chips and at least one winning bet.
            mResultScp.SetResult(res.nowPlayer.winLose >= 0, res.ball, res.nowPlayer.winLose, res.nowPlayer.confirmBet != 0);
            mResultScp.Show((res.nowPlayer.confirmBet != 0 && res.winBet != null && res.winBet.Length > 0));
            // Passing null makes the statistic page reload.
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);

            // Ball sound ids are consecutive from RESULET_NUMBERT_01. Example: ball 7 → NUMBERT_01 + 6.
            int tSoundId = (int)enSound_Roulette.ROULETTE_RESULET_NUMBERT_01 + (res.ball == 0 ? 50 : res.ball) - 1;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName((enSound_Roulette)tSoundId));

            // Players with no confirmed chips only get their balance text refreshed without tween.
            if (res.nowPlayer.confirmBet != 0)
            {
                if (res.winBet != null)
                {
                    for (int i = 0; i < res.winBet.Length; i++)
                    {
                        // Each winning bet's amount is added to the server's total. For example, a
                        // total of 4000 with wins of 700 and 300 shows 5000.
                        CurTotalJotten += res.winBet[i].winJetton;
                    }
                }

                CurPlayerInfo.jetton = CurTotalJotten;
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 1f);
                mTextInfoScp.SetWinLose(CurWinLose);

                if (res.winBet != null && res.winBet.Length != 0)
                {
                    bool haveTenWin = false;
                    for (int i = 0; i < res.winBet.Length; i++)
                    {
                        // One ten-times-odds win is enough for the lucky-win sound; otherwise the
                        // normal win sound plays once.
                        if (CurTenWinType.Contains(res.winBet[i].betType))
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_LUCKYWIN));
                            haveTenWin = true;
                            break;
                        }
                    }
                    if (!haveTenWin)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_BETWIN));
                    }

                }
            }
            else
            {
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, false);
            }

            // A highlight still running from an earlier result is stopped before the new one
            // starts.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(SetHightLight(res.ball));

            if(mDataBaseScp.CurIsHistoryPageOpen())//刷新历史
            {
                // The history is re-requested without changing which page is shown.
                SendDataRequest("历史", false);
            }
        }

        private void ProcessHistory(SC_SUBS_QUERY_HISTORY history)
        {
            // Statistic lists missing from the message keep the defaults of a new StatisticData;
            // the ball list is always copied.
            StatisticData data = new StatisticData() { };
            if (history.bigBallList.evenLists != null)
            {
                data.evenLst = history.bigBallList.evenLists;
            }
            if (history.bigBallList.bigLists != null)
            {
                data.bigLst = history.bigBallList.bigLists;
            }
            data.historys = history.bigBallList.balls;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, data);
        }

        private void ProcessRowHistory(SC_SUBS_QUERY_ROW_HISTORY his)
        {
            // The history page is cleared, then rows are added from the last array element back to
            // the first. An empty or missing list leaves the page empty.
            mDataBaseScp.ClearData();
            if (his.his != null && his.his.Length > 0)
            {
                int i = his.his.Length - 1;
                HistoryData data = new HistoryData()
                {
                    periode = his.his[i].periode + string.Empty,
                    type = his.his[i].type,
                    amount = his.his[i].amount,
                    balance = his.his[i].finalJetton,
                    roomId = his.his[i].historyUniqueId,
                    isAdd = true
                };
                // Game id 7 uses the roulette table title for its room type, and ids 12 and 13 use
                // those games' titles. Any other id leaves the game name unset.
                if (his.his[i].gameId.Equals("7"))
                {
                    data.game = TransformRoomType((enRoomType)his.his[i].roomType);
                }
                else if (his.his[i].gameId.Equals("12"))
                {
                    data.game = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE);
                }
                else if (his.his[i].gameId.Equals("13"))
                {
                    data.game = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_TITLE);
                }
                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, data);
                for (i = his.his.Length - 2; i >= 0; i--)
                {
                    data = new HistoryData()
                    {
                        periode = his.his[i].periode + string.Empty,
                        type = his.his[i].type,
                        amount = his.his[i].amount,
                        balance = his.his[i].finalJetton,
                        roomId = his.his[i].historyUniqueId,
                        isAdd = true
                    };
                    if (his.his[i].gameId.Equals("7"))
                    {
                        data.game = TransformRoomType((enRoomType)his.his[i].roomType);
                    }
                    else if (his.his[i].gameId.Equals("12"))
                    {
                        data.game = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE);
                    }
                    else if (his.his[i].gameId.Equals("13"))
                    {
                        data.game = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_TITLE);
                    }
                    mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, data);
                }
            }
        }

        /// <summary>
        /// Gives the localized table title for a room type, or an empty string for any other type.
        /// </summary>
        private string TransformRoomType(enRoomType type)
        {
            string tStr = string.Empty;
            switch (type)
            {
                case enRoomType.enRoomType_24ball: 
                    tStr= LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                    break;
                case enRoomType.enRoomType_36ball: 
                    tStr= LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                    break;
                case enRoomType.enRoomType_50ball: 
                    tStr= LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                    break;
                default:break;
            }
            return tStr;
        }

        /// <summary>
        /// 处理GameStart消息
        /// </summary>
        /// <param name="start"></param>
        private void ProcessGameStart(SC_SUBS_GAME_START start)
        {
            // A new round: win/lose is reset, all bets and highlights are cleared, the result is
            // hidden, and betting opens with the wait time as both total and remaining time. The
            // live stream then takes the new video path.
            CurWinLose = 0;
            ClearAllBetEvent();
            ResetPlayerInfoText(false);
            mResultScp.Hide();

            CurUniqueId = start.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
            print("cur waite time is " + start.waitTime);
            SetGameStatus(enGameState.enGameState_bet, start.waitTime, start.waitTime, true);
            ShowTips(mArtFontPlaceBetsSpt, 2.0f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_PLACEYOURBETS));

            m_LiveStream.OnPathPrepared(start.vedioAddress, true);
        }

        /// <summary>
        /// 处理StopBet消息
        /// </summary>
        /// <param name="status"></param>
        private void ProcessGameStopBet(SC_SUBS_GAME_STOP_BET status)
        {
            // Stop-bet drops the unconfirmed chips locally. The new state comes from the message
            // itself, and the view switches with tween.
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(status.gameStatus, 0, 0, true);

            CurUniqueId = status.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        /// <summary>
        /// 处理Dealing消息
        /// </summary>
        /// <param name="status"></param>
        private void ProcessGameDealing(SC_SUBS_GAME_DEALING status)
        {
            // Same steps as stop-bet, but the view switches without tween.
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(status.gameStatus, 0, 0, false);

            CurUniqueId = status.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }


        /// <summary>
        /// 处理SC_SUBS_ROOM_BACKLOBBY消息
        /// </summary>
        private void ProcessLeaveGame(SC_SUBS_ROOM_BACKLOBBY leave)
        {
            // Only this player's leave reply is handled. A failed reply shows its reason as a
            // prompt.
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (leave.result)
            {
                // The login manager's coin value is updated only when the returned jetton is above
                // this threshold.
                if (leave.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                }
                // The home state is entered only while the game state is current.
                if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
                {
                    com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);

                    LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
                    // An empty reason or "0" leaves no message. A reason that parses as an integer
                    // is looked up as an enLanguage text. Any other reason is shown as it is.
                    if (!string.IsNullOrEmpty(leave.reason) && leave.reason != "0")
                    {
                        int lan = 0;
                        if (int.TryParse(leave.reason, out lan))
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)lan);
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = leave.reason;
                        }
                    }
                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");
                    // In vertical login mode the screen orientation is set from the view's current
                    // orientation, and GameManager's horizontal flag is updated to match.
                    if (LoginManager.IsVerticalMode)
                    {
                        if (mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
                        {
                            LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = true;
                            if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                            {
                                Screen.orientation = ScreenOrientation.Landscape;
                            }
                        }
                        else
                        {
                            LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = false;
                            Screen.orientation = ScreenOrientation.Portrait;
                        }
                    }
                }
            }
            else
            {
                ShowTips(leave.reason, 2.0f);
            }
        }
        /// <summary>
        /// 处理SC_SUBS_QUERY_HISTORY_Detail消息
        /// </summary>
        private void ProcessHistoryDetail(SC_SUBS_QUERY_HISTORY_Detail detail)
        {
            // A detail reply without bet lists is ignored, so the detail panel keeps whatever it
            // showed.
            if (detail.betLists == null)
            {
                return;
            }
            mHistoryDetail.SetData(detail.betLists, detail.ball, detail.gameId);
        }

        /// <summary>
        /// 处理SC_SUBS_BET_ERROR消息
        /// </summary>
        private void ProcessBetError(SC_SUBS_BET_ERROR betError)
        {
            // An error with no message text shows nothing.
            if (string.IsNullOrEmpty(betError.errorMsg))
            {
                return;
            }
            ShowTips(betError.errorMsg, 2.0f);
        }


        #region RunHeartBeat
        /// <summary>
        /// Accepts a message whose sequence is equal to the stored one or one or two above it. For
        /// example, with 10 stored, 10, 11 and 12 pass and are adopted, while 9 or 13 requests a
        /// resync and returns true. Until the next snapshot restores LogicSeq, only sequences -1, 0
        /// and 1 pass.
        /// </summary>
        private bool ProcessNeedRevertGame(int iLogicSeq)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                LogicSeq = -1;//防止多发revert
                // The next heartbeat is pushed two real-time seconds ahead before the resync
                // request is sent.
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2);
                NetworkManager.SendRevertGame();
                return true;
            }
            LogicSeq = iLogicSeq;
            return false;
        }

        /// <summary>
        /// Same window as ProcessNeedRevertGame, but a gap is acted on only for this player's own
        /// confirmation. For other players the sequence is always adopted and false is returned.
        /// </summary>
        private bool ProcessNeedRevertGameForConfirm(int iLogicSeq, string playerId)
        {
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playerId) == 0 && LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                LogicSeq = -1;//防止多发revert
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2);
                NetworkManager.SendRevertGame();
                return true;
            }
            LogicSeq = iLogicSeq;
            return false;
        }
        #endregion
        #endregion
        #region 非消息工具
        /// <summary>
        /// 显示公用提示字符
        /// </summary>
        /// <param name="str"></param>
        /// <param name="time"></param>
        public void ShowTips(string str, float time = 2f)
        {
            mTableTipsScp.Show(str, time);
        }
        /// <summary>
        /// 显示公用提示图片
        /// </summary>
        /// <param name="spt"></param>
        /// <param name="time"></param>
        public void ShowTips(Sprite spt, float time = 2f)
        {
            mTableTipsScp.Show(spt, time);
        }


        /// <summary>
        /// Shows the not-enough-chips art and plays the no-more-bets sound.
        /// </summary>
        public void ShowTipsWithTime0()
        {
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2.0f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_NOMOREBET));
        }
        /// <summary>
        /// 弹出下注超出与额度的有说明性信息
        /// </summary>
        private void ShowTipsOutOfRange(int index)
        {
            // Maps the cell to its bet type and shows that type's min and max in the limit error
            // text. Cells that match no outside bet, such as number cells, show the straight
            // limits.
            RouletteProto.enOddsType tType = RouletteProto.enOddsType.enOdds_straightSingle;
            TransformTypeFromIndexType(out tType, index);
            string temp = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_CONFIRM_ERROR);
            temp = string.Format(temp, UIGame7Config.GetKg(CurAllMinBlind[(int)tType]), UIGame7Config.GetKg(CurAllMaxBlind[(int)tType]));
            ShowTips(temp, 2.0f);
        }

        /// <summary>
        /// 给某个text增加下划线（老方法，可以用新方法）
        /// </summary>
        /// <param name="targetText"></param>
        public void AddXiahuaxian(Text targetText)
        {
            // Turns off best fit, then lowers the font size one step at a time until the text's
            // preferred width fits the rect width. The child named image_underline is then sized
            // to that width and a height of 1. Any exception, such as a missing child, is caught
            // and logged.
            try
            {
                targetText.resizeTextForBestFit = false;
                float textWidth = targetText.rectTransform.sizeDelta.x;
                float textNeedWidth = targetText.preferredWidth;

                while (textWidth < textNeedWidth)
                {
                    targetText.fontSize--;
                    textNeedWidth = targetText.preferredWidth;
                }
                RectTransform objRect = targetText.transform.Find("image_underline") as RectTransform;
                objRect.sizeDelta = new Vector2(textNeedWidth, 1);
            }
            catch (Exception e) 
            {
                Debug.LogError("add underline error.\n" + e.Message);
            }
        }
        #endregion
    }
}
