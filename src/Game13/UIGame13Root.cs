/*
 * Drives the client side of a three-dice betting table. It turns room state and server game
 * messages into table, button, text and result views, and sends the player's bet actions back as
 * JSON game messages. MyStart subscribes to game and room-enter events and builds the room through
 * UpdateRoom. Incoming messages first pass a logic-sequence check, and a gap asks the server to
 * restore the game instead of being applied. Bets are kept per table cell, in three dictionaries
 * keyed by a 0–51 table index, split into unconfirmed, own confirmed and all players' confirmed
 * amounts. Two translators convert between that index and the server's bet type plus betStart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ClientProto;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using SICBOProto;

namespace Game13
{
    /// <summary>
    /// MonoBehaviour that owns all table-side state; other Game13 scripts reach it through the
    /// static Instances property, which points at the most recently awakened object.
    /// </summary>
    public class UIGame13Root : MonoBehaviour
    {
        [SerializeField] private UIGame13TextInfo mTextInfoScp = null;
        [SerializeField] private UIGame13DataHistory m_DataHishtoryScp = null;
        [SerializeField] private UIGame13DataRecord m_DataRecordScp = null;
        [SerializeField] private UIGame13DataRule m_DataRuleScp = null;
        [SerializeField] private UIGame13WhirlManager mWhirlMgScp = null;
        [SerializeField] private UIGame13TableChips mTableChipsScp = null;
        [SerializeField] private UIGame13TableButtons mTableButtonsScp = null;
        [SerializeField] private UIGame13Prompt mTableTipsScp = null;
        [SerializeField] private UIGame13Box mBoxInfoScp = null;
        [SerializeField] private UIGame13Resulet mResultScp = null;
        [SerializeField] private Game7.UIGame7FloatingBox m_FloatingBox = null;
        [SerializeField] private UIGame13PayHistroyItem mHistoryDetail = null;
        [SerializeField] private UIGame13Payment m_DataHishtorysScp = null;
        [SerializeField] private UIGame7LiveStream m_LiveStreamScp = null;

        [SerializeField] private Sprite mArtFontBetConfirmSpt = null;
        [SerializeField] private Sprite mArtFontChipsBugouSpt = null;
        [SerializeField] private Sprite mArtFontPlaceBetsSpt = null;
        [SerializeField] private Sprite mArtFontStartdealingSpt = null;
        [SerializeField]
        private Sprite[] m_CardTypeSpt = null;

        private SICBOProto.ChairStatus CurPlayerInfo = null;

        #region 数值型变量

        /// <summary>
        /// Fixed odds table indexed by (int)enOddsType. UpdateRoom copies it into CurODDS, and the
        /// floating bet box reads its odds value from there.
        /// </summary>
        private int[] _localOdds = new int[21] { 1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };
        /// <summary>
        /// Fourteen per-total odds values. They are exposed read-only through CurSingleODDS and are
        /// never indexed in this class.
        /// </summary>
        private float[] _singleODDS = new float[14] { 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };
        private long BaseOneChip = 1000;
        private bool IsFirst = true;
        /// <summary>
        /// Bet types whose room odds are 10 or more, filled by UpdateRoom. ProcessGameRes plays the
        /// luck win sound when any winning bet type is in this list.
        /// </summary>
        private List<enOddsType> CurTenWinType = new List<enOddsType>();

        #region 下注记录记录

        /// <summary>
        /// 未确认时下注记录
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// 确认时记录
        /// </summary>
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// 总下注金额
        /// </summary>
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        /// <summary>
        /// 赢得游戏
        /// </summary>
        private List<int> mWinGameBetLst = new List<int>();

        #endregion
        #endregion

        private int TotalCount = 80000;
        private int CurCount = 80000;


        #region  数值类

        /// <summary>
        /// 总筹码
        /// </summary>
        internal long CurTotalJotten { private set; get; }

        internal long CurTotalChips { private set; get; }
        internal long CurOneChips { private set; get; }

        /// <summary>
        /// 确认下注筹码数
        /// </summary>
        internal long CurConfirmBetChips { private set; get; }
        /// <summary>
        /// 未确认下注筹码数
        /// </summary>
        internal long CurUnConfirmChips { private set; get; }

        internal int CurMinBlind { private set; get; }
        internal long CurMinBlindForChips { private set; get; }
        internal int[] CurAllBlind { private set; get; }
        internal int[] CurAllMaxBlind { private set; get; }
        internal int[] CurAllMinBlind { private set; get; }

        internal int[] CurODDS { private set; get; }
        internal float[] CurSingleODDS => _singleODDS;

        internal int CurErrorOddsIndex { private set; get; }
        internal int CurMaxBlind { private set; get; }
        internal long CurWinLose { private set; get; }
        internal string CurGameId { private set; get; }
        internal string CurRoomId { private set; get; }
        internal int LogicSeq { get; private set; }
        internal string CurUniqueId { private set; get; }
        public historyBallLists BigballList { get; private set; }

        #endregion
        #region 协同程序
        /// <summary>
        /// Running win-highlight coroutine. It is stopped and replaced on each result and cleared
        /// by ClearAllBetEvent, so no more than one highlight sequence runs at a time.
        /// </summary>
        private Coroutine ShanshuoCor;


        #endregion
        #region  单例

        /// <summary>
        /// Static reference that Awake sets and OnDestroy clears, so Instances is null once this
        /// object is destroyed.
        /// </summary>
        private static UIGame13Root _instances = null;
        public static UIGame13Root Instances
        {
            get
            {
                return _instances;
            }

        }
        void Awake()
        {
            _instances = this;

        }
        #endregion
        /// <summary>
        /// Leopard dealer rule from the room status. GetWinArray reads it to decide whether
        /// total-number bets still win when all three dice match.
        /// </summary>
        public enLeopardDealerType leoprardType;

        #region public

        /// <summary>
        /// Must run after Awake so the singleton is set. IsFirst is reset before UpdateRoom so the
        /// title, screen orientation and chip table are initialised once on this first build.
        /// </summary>
        internal void MyStart()
        {

            mTableButtonsScp.MyStart();
            m_LiveStreamScp.MyStart();

            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_BG), true);
            HandleSpecialOpen();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            // -1 means no bet type is currently outside its blind range, and SendConfirmBet only
            // sends a confirm while it stays -1.
            CurErrorOddsIndex = -1;

            IsFirst = true;
            UpdateRoom();

            // Asks for the dice history straight away. The reply comes back through
            // HandleGameMessageEvent as SUBS_QUERY_BALL_HISTORY, which bypasses the sequence
            // check.
            SC_SUBS_QUERY_BALL_HISTORY tData = new SC_SUBS_QUERY_BALL_HISTORY();
            string strJson = JsonUtility.ToJson(tData);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_QUERY_BALL_HISTORY, strJson);


            LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
            m_DataRecordScp.Init();



        }

        /// <summary>
        /// Polled each frame for the Escape key and for device tilt.
        /// </summary>
        void Update()
        {
            // Escape toggles the leave box: it closes the box if it is open, and otherwise opens a
            // confirm box whose OK action is HandleLeaveRequest.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                //close popup if any
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_BOX_TITLE_LEAVE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_BOX_CONTENT_LEAVE), HandleLeaveRequest, UIGame13Box.enBoxType.Button_Ok_Close);

                }
            }


            // Tilt switching is skipped on Windows player and editor builds, where acceleration is
            // not read.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                // A sideways tilt of at least 0.8 on the x axis asks for the vertical layout.
                // Floating box, data pages and click images are closed only when ChangeWhirl
                // returns true.
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
                        if (m_FloatingBox)
                            m_FloatingBox.Close();
                        LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = false;
                        m_DataHishtoryScp.Close();
                        m_DataHishtorysScp.Close();
                        mTableButtonsScp.ShowDataClickImg(enButtonType.CloseAll);
                    }
                }
                // A tilt of at least 0.8 on the y axis asks for the horizontal layout, which then
                // reopens the history page through HandleSpecialOpen.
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
        }

        /// <summary>
        /// Unsubscribes both handlers and drops references. The unsubscribe only happens when the
        /// event notifier still exists.
        /// </summary>
        void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            }
            _instances = null;
            mTextInfoScp = null;
            m_DataHishtoryScp = null;
            m_DataRuleScp = null;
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
            mWinGameBetLst = null;
            ShanshuoCor = null;
            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_DataHishtorysScp = null;
            m_LiveStreamScp = null;
        }

        #endregion

        #region 数值刷新函数


        /// <summary>
        /// 刷新房间
        /// </summary>
        private void UpdateRoom()
        {
            // Rebuilds the whole table from the lobby's room-enter body. It is called at start and
            // on each room re-enter event, and returns quietly when no body is cached yet.
            SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (tRoomEnterBody == null)
                return;

            FixRoomInfo tFixRoomInfo = tRoomEnterBody.roomInfo;
            if (tFixRoomInfo == null) UnityEngine.Debug.LogError("RoomInfo is null !!");
            string fixRoomPrivate = tFixRoomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null) UnityEngine.Debug.LogError("fixRoomPrivate is null!!");
            // The room's private JSON string holds blinds, odds, bet lists and the current game
            // status.
            var tPveRoomDragonVsTigerInfo = JsonUtility.FromJson<PveRoomSICBOInfo>(fixRoomPrivate);

            leoprardType = tPveRoomDragonVsTigerInfo.gameStatus.leopardType;

            // One-time view setup, guarded by IsFirst. Later rebuilds only refresh values.
            if (IsFirst)
            {
                IsFirst = false;
                mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_TITLE));
                mWhirlMgScp.InitWhirl(enSceneStatus.HorizontalScreen);
                mTableChipsScp.Init();
            }
            if (tPveRoomDragonVsTigerInfo.gameStatus.gameStatus == enGameState.enGameState_noStart)
            {
                UnityEngine.Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }

            CurMinBlind = tPveRoomDragonVsTigerInfo.blindMin;
            CurMaxBlind = tPveRoomDragonVsTigerInfo.blindMax;
            // The base chip follows the room's minimum blind.
            BaseOneChip = tPveRoomDragonVsTigerInfo.blindMin;
            CurAllBlind = tPveRoomDragonVsTigerInfo.blindShow;
            LogicSeq = tPveRoomDragonVsTigerInfo.gameStatus.logicSeq;
            CurPlayerInfo = tPveRoomDragonVsTigerInfo.gameStatus.nowPlayer;
            CurTotalJotten = tPveRoomDragonVsTigerInfo.gameStatus.nowPlayer.jetton;
            CurGameId = tRoomEnterBody.gameid;
            CurRoomId = tRoomEnterBody.roomid;


            // Counters are zeroed here and then rebuilt from the server's bet lists below, so a
            // reconnect does not double-count earlier bets.
            CurConfirmBetChips = 0;
            CurUnConfirmChips = 0;
            CurWinLose = 0;
            #region 开始
            //阻止崩溃
            if (CurPlayerInfo.notSureBetList == null)
            {
                CurPlayerInfo.notSureBetList = new oneBet[0];
            }

            CurMinBlindForChips = -1;
            // Clears every drawn cell and all three bet dictionaries before the lists are replayed
            // into them.
            ClearAllBetEvent();
            mTableChipsScp.RemoveAllBlueImg();
            mTableButtonsScp.Init(tPveRoomDragonVsTigerInfo.blindShow);

            mTextInfoScp.SetPeriodeText(tPveRoomDragonVsTigerInfo.gameStatus.gameUniqueId);





            // Each odds entry at 10 or above adds its index, cast to a bet type, to CurTenWinType.
            // For example, odds {1, 30, 180} add types 1 and 2.
            for (int i = 0; i < tPveRoomDragonVsTigerInfo.odds.Length; i++)
            {
                if (tPveRoomDragonVsTigerInfo.odds[i] >= 10)
                {
                    CurTenWinType.Add((enOddsType)i);
                }
            }
            CurAllMaxBlind = tPveRoomDragonVsTigerInfo.blindMaxLists;
            CurAllMinBlind = tPveRoomDragonVsTigerInfo.blindMinLists;
            // When the server sends per-type blind lists whose first entry is 0, every type falls
            // back to the room-wide min and max blinds.
            if (CurAllMaxBlind[0] == 0)
            {
                for (int i = 0; i < CurAllMaxBlind.Length; i++)
                {
                    CurAllMaxBlind[i] = CurMaxBlind;
                    CurAllMinBlind[i] = CurMinBlind;
                }
            }
            m_DataHishtoryScp.SetMinMax(CurMinBlind, CurMaxBlind, CurMinBlind, CurMaxBlind);

            // Own confirmed bets go into the confirmed dictionary, and through
            // SaveTotalConfmFromOneBet into the table totals as well.
            foreach (var item in CurPlayerInfo.confirmBetLists)
            {
                CurConfirmBetChips += item.betCount;
                SaveBetDicFormOneBet(false, item);
            }
            // The totals dictionary is cleared again and rebuilt from every player's confirmed
            // bets, replacing the partial totals added just above.
            mTotalCofmNumberDIc.Clear();
            foreach (var item in tPveRoomDragonVsTigerInfo.gameStatus.allConfirmBetLists)
            {
                SaveTotalConfmFromOneBet(item);
            }
            // Unconfirmed bets are restored only while the game is still in the betting phase.
            if (tPveRoomDragonVsTigerInfo.gameStatus.gameStatus == enGameState.enGameState_bet)
            {
                foreach (var item in CurPlayerInfo.notSureBetList)
                {
                    CurUnConfirmChips += item.betCount;
                    SaveBetDicFormOneBet(true, item);
                }
            }

            // The displayed balance excludes pending bets. For example, jetton 5000 with 300
            // unconfirmed shows 4700.
            CurTotalChips = CurUnConfirmChips;
            CurTotalJotten -= CurUnConfirmChips;
            ResetPlayerInfoText(false);

            var gameStatus = tPveRoomDragonVsTigerInfo.gameStatus.gameStatus;
            bool isResultShown = false;
            // In the result phase a stored result is replayed. If the result or its player is
            // missing, the table is shown as dealing instead.
            if (tPveRoomDragonVsTigerInfo.gameStatus.gameStatus == enGameState.enGameState_result)
            {
                if (tPveRoomDragonVsTigerInfo.gameStatus.lastResult == null || tPveRoomDragonVsTigerInfo.gameStatus.lastResult.nowPlayer == null)
                {
                    gameStatus = enGameState.enGameState_dealing;
                }
                else
                {
                    ProcessGameRes(tPveRoomDragonVsTigerInfo.gameStatus.lastResult);
                    isResultShown = true;
                }
            }
            // ProcessGameRes already sets the result status, so SetGameStatus is called only when
            // no result was shown.
            if (!isResultShown)
            {
                SetGameStatus(gameStatus, tPveRoomDragonVsTigerInfo.gameStatus.curOpAllSce, tPveRoomDragonVsTigerInfo.gameStatus.curOpRemainSec, false);
            }

            SendDataRequest(enButtonType.History, false);
            SendDataRequest(enButtonType.Payment, false);


            // Odds always come from the local table, not from the room's odds array read above.
            CurODDS = _localOdds;

            if (!LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal)
            {
                m_DataHishtoryScp.Close();
                mTableButtonsScp.ShowDataClickImg(enButtonType.CloseAll);
            }

            // The live stream is only pointed at a new address when the room supplies a non-empty
            // one.
            if (!string.IsNullOrEmpty(tPveRoomDragonVsTigerInfo.gameStatus.vedioAddress))
            {
                m_LiveStreamScp.OnPathPrepared(tPveRoomDragonVsTigerInfo.gameStatus.vedioAddress, true);
            }
            #endregion
        }
        /// <summary>
        /// Maps a game phase to table tilt, button visibility, countdown and result panel. isTween
        /// controls animation for the tween-aware calls.
        /// </summary>
        private void SetGameStatus(enGameState gameStatus, int curOpAllSce = 0, int curOpRemainSec = 0, bool isTween = true)
        {
            switch (gameStatus)
            {
                case enGameState.enGameState_noStart:
                    mTableChipsScp.TableTo3D(false, isTween);
                    mTableButtonsScp.ShowButtons(false);
                    // Both times are divided by 1000 before being passed to the counters; for
                    // example, 15000 becomes 15.
                    mTextInfoScp.CountForWaite(curOpAllSce / 1000, curOpRemainSec / 1000);
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    break;
                case enGameState.enGameState_bet:
                    mTableChipsScp.TableTo3D(false, isTween);
                    mTableButtonsScp.ShowButtons(isTween);
                    mTextInfoScp.CountForStart(curOpAllSce / 1000, curOpRemainSec / 1000);
                    SetTableBetStatus(true);
                    mResultScp.Hide();
                    break;
                case enGameState.enGameState_waitDealing:
                    mTableChipsScp.TableTo3D(true, isTween);
                    mTableButtonsScp.HideButtons(isTween);
                    mTextInfoScp.StopCount();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    break;
                case enGameState.enGameState_dealing:
                    // Dealing always switches without tweening, regardless of isTween.
                    mTableChipsScp.TableTo3D(true, false);
                    mTableButtonsScp.HideButtons(false);
                    mTextInfoScp.StartDealing();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    ShowTips(mArtFontStartdealingSpt, 2f);
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_STARTDEALING));
                    break;
                case enGameState.enGameState_result:
                    mTableChipsScp.TableTo3D(true, isTween);
                    mTableButtonsScp.HideButtons(isTween);
                    mTextInfoScp.HideForResult();
                    SetTableBetStatus(false);
                    break;
                default:
                    UnityEngine.Debug.LogError("Error game status.");
                    break;
            }
        }

        /// <summary>
        /// Stops any running text tween first, so the new balance, confirmed total, limits and
        /// win/lose do not fight an older animation.
        /// </summary>
        private void ResetPlayerInfoText(bool isTween = true, float delayTime = 0)
        {
            print("<color=#FF0D0DFF>开始动画</color>");
            mTextInfoScp.StopTween();
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, isTween, delayTime);
            mTextInfoScp.SetConfirmBetText(CurConfirmBetChips, isTween, delayTime);
            mTextInfoScp.SetLimitText(CurMinBlind, CurMaxBlind);
            mTextInfoScp.SetWinLose(CurWinLose);
        }

        /// <summary>
        /// While betting, the button set follows the bet state: mid-bet buttons if anything is
        /// unconfirmed, end-bet buttons if only confirmed bets exist, and start buttons otherwise.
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
        /// Coroutine that highlights each winning cell index and records it in mWinGameBetLst. It
        /// clears ShanshuoCor when finished.
        /// </summary>
        private IEnumerator SetHightLight(int[] ball)
        {
            int[] winIndex = this.GetWinArray(ball);
            if (winIndex == null)
            {
                yield return null;
            }
            else
            {
                float waitTime = 0;
                for (int i = 0; i < winIndex.Length; ++i)
                {
                    mTableChipsScp.SetValueHighLight(winIndex[i]);
                    this.mWinGameBetLst.Add(winIndex[i]);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            ShanshuoCor = null;
        }

        /// <summary>
        /// True only for an array of exactly three equal values.
        /// </summary>
        public bool IsLeopard(int[] ball)
        {
            if (ball != null && ball.Length == 3)
            {
                if (ball[0] == ball[1] && ball[0] == ball[2])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 是豹子
        /// </summary>
        /// <param name="leopradType"></param>
        /// <returns></returns>
        internal bool IsLeopard(enLeopardDealerType leopradType)
        {
            bool isLeopard = false;
            if (leoprardType != enLeopardDealerType.EAT_EXCEPT_DICE && leoprardType != enLeopardDealerType.EAT_EXCEPT_NUMBER_DICE)
            {
                isLeopard = true;
            }
            return isLeopard;
        }

        ///<summary>
        ///查找中奖数字
        ///</summary>
        internal int[] GetWinArray(int[] ball)
        {
            // Builds the list of winning table indices for three dice. A null or non-three array
            // gives an empty array, and a die above UIGame13Config.GetMaxIndex() gives null.
            List<int> winIndex = new List<int>();
            int totalValue = 0;

            if (ball != null && ball.Length == 3)
            {
                if (ball[0] > UIGame13Config.GetMaxIndex() || ball[1] > UIGame13Config.GetMaxIndex() || ball[2] > UIGame13Config.GetMaxIndex())
                {
                    return null;
                }
                // Array.Sort sorts the caller's array in place, so the result's ball array is left
                // in ascending order after this call.
                Array.Sort(ball);

                for (int i = 0; i < ball.Length; ++i)
                {
                    totalValue += ball[i];
                }

                bool isCanWinNumber = true;

                if (isCanWinNumber)
                {
                    for (int i = 0; i < ball.Length; i++)
                    {
                        // Single-die cells start at index 46. Each die adds one entry, so a
                        // repeated face adds its index more than once; for example, dice 5 and 5
                        // both add 50.
                        winIndex.Add(ball[i] + 46 - 1);
                    }
                }
                bool isCanWinBigSmall = true;
                bool isCanWinOddEven = true;
                // Three equal dice lose both big/small and odd/even.
                if (IsLeopard(ball))
                {
                    //特殊数值的处理
                    isCanWinBigSmall = false;
                    isCanWinOddEven = false;
                }
                //特殊数值的处理
                bool isCanWinDX = true;
                // On three equal dice the total-number cell wins only when the rule is
                // EAT_EXCEPT_NUMBER_DICE.
                if (leoprardType != enLeopardDealerType.EAT_EXCEPT_NUMBER_DICE && IsLeopard(ball))
                {
                    isCanWinDX = false;
                }
                if (totalValue <= 10 && totalValue >= 4 && isCanWinBigSmall)
                {
                    // Totals 4–10 win index 0, and totals 11–17 win index 1.
                    winIndex.Add(0);
                }
                else if (totalValue > 10 && totalValue < 18 && isCanWinBigSmall)
                {
                    winIndex.Add(1);
                }
                // 单0 双1
                if (totalValue % 2 == 0 && isCanWinOddEven)
                {
                    // 打开双
                    winIndex.Add(3);
                }
                else if (totalValue % 2 != 0 && isCanWinOddEven)
                {
                    // Odd totals win index 2 and even totals win index 3, matching
                    // TransformBetTypeIndex's betStart − 3 for 5 and 6.
                    winIndex.Add(2);
                }

                // 三同号
                if (ball[0] == ball[1] && ball[1] == ball[2])
                {
                    // A triple wins the any-triple cell 16 and its own triple cell; for example,
                    // 3,3,3 wins 16 and 12.
                    winIndex.Add(16);//全骰子3同
                    winIndex.Add(10 + ball[0] - 1);
                }
                // Any pair, including a triple, wins the pair cell 4 + face − 1; for example, a
                // pair of 5s wins 8.
                int doubleSameVaule = FindtDoubleSame(ball);
                if (doubleSameVaule != -1)
                {
                    winIndex.Add(4 + doubleSameVaule - 1);
                }

                Debug.LogError(" winIndex:" + totalValue + ":" + isCanWinDX);
                // NUM_4到Num_17
                if (totalValue >= 4 && totalValue <= 17 && isCanWinDX)
                {
                    // Total-number cells run from 17 for total 4 to 30 for total 17.
                    winIndex.Add(17 + (ball[0] + ball[1] + ball[2]) - 4);
                }

                // The 15 two-dice combinations in table order, each written as lower face × 10 +
                // higher face. The match position i maps to cell 31 + i.
                int[] com = { 12, 13, 14, 15, 16, 23, 24, 25, 26, 34, 35, 36, 45, 46, 56 };

                // All six ordered pairings are tried, so after sorting any two distinct faces
                // match their combination. Trace for 2,5,5: only 25 matches, at i = 7, giving cell
                // 38. The full result is 47, 50, 50, 1, 3, 8, 25, 38.
                int t1 = ball[0] * 10 + ball[1];
                int t2 = ball[0] * 10 + ball[2];
                int t3 = ball[1] * 10 + ball[0];
                int t4 = ball[1] * 10 + ball[2];
                int t5 = ball[2] * 10 + ball[0];
                int t6 = ball[2] * 10 + ball[1];
                for (int i = 0; i < com.Length; i++)
                {
                    if (com[i] == t1 || com[i] == t2 || com[i] == t3 || com[i] == t4 || com[i] == t5 || com[i] == t6)
                    {
                        winIndex.Add(31 + i);
                    }
                }
            }
            return winIndex.ToArray();
        }

        /// <summary>
        /// Returns the face that appears at least twice, or -1 when all three differ.
        /// </summary>
        private int FindtDoubleSame(int[] ball)
        {
            if (ball[0] == ball[1])
            {
                return ball[0];
            }
            else if (ball[0] == ball[2])
            {
                return ball[0];
            }
            else if (ball[1] == ball[2])
            {
                return ball[1];
            }
            return -1;
        }

        /// <summary>
        /// count:6->5->4
        /// val - val - 1
        /// (1,2)(1,3)(1,4)(1,5)(1,6)
        ///      (2,3)(2,4)(2,5)(2,6)
        ///           (3,4)(3,5)(3,6)
        /// </summary>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        private int FindTopOffset(int val1, int val2)
        {
            // Offset formula for a pair of values. For example, (1,3): the loop adds 6, then 3 − 1
            // − 1 adds 1, giving 7.
            int offset = 0;
            for (int i = 0; i < val1; ++i)
            {
                offset += 6 - i;
            }
            offset = val2 - val1 - 1 + offset;
            return offset;
        }

        /// <summary>
        /// 保存下注
        /// </summary>
        private void SaveBetDicFormOneBet(bool isUnConfirm, oneBet oneBet)
        {
            // Adds one server bet to the unconfirmed or own-confirmed dictionary, keyed by table
            // index, then redraws that cell.
            Dictionary<int, long> numDic = isUnConfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;

            // Same-cell bets accumulate; for example, two bets of 100 on total 12 leave cell 25 at
            // 200.
            int type = TransformBetTypeIndex(oneBet.betType, oneBet.betStart);
            if (type != -1)
            {
                if (numDic.ContainsKey(type))
                {
                    numDic[type] += oneBet.betCount;
                }
                else
                {
                    numDic.Add(type, oneBet.betCount);
                }
            }

            // Confirmed bets also count toward the all-players total for the cell.
            if (!isUnConfirm)
            {
                SaveTotalConfmFromOneBet(oneBet);
            }
            bool isErrorShow = true;
            // CurErrorOddsIndex is first set to this bet's type. If the cell's combined
            // unconfirmed plus confirmed amount lies within that type's blinds, it is cleared to
            // -1 when the earlier error was this same type, and otherwise restored to the earlier
            // value. For example, with min 10 and a cell at 5 the type is flagged; adding 10 to
            // reach 15 clears it.
            int prevErrorIndex = CurErrorOddsIndex;
            CurErrorOddsIndex = (int)oneBet.betType;
            long curValue = 0;
            if (mUnConfirmNumberDic.ContainsKey(type))
            {
                curValue += mUnConfirmNumberDic[type];
            }
            if (mConfirmBeNumberDic.ContainsKey(type))
            {
                curValue += mConfirmBeNumberDic[type];
            }

            if (CurAllMinBlind[(int)oneBet.betType] <= curValue && curValue <= CurAllMaxBlind[(int)oneBet.betType])
            {
                isErrorShow = false;
                CurErrorOddsIndex = prevErrorIndex == (int)oneBet.betType ? -1 : prevErrorIndex;
            }
            // Unconfirmed cells are drawn with the error flag. Confirmed cells pass the table
            // total and own confirmed amount, with -1 in the unconfirmed slot.
            if (isUnConfirm)
            {
                mTableChipsScp.SetOneBet(type, -1, mUnConfirmNumberDic[type], -1, isErrorShow);
            }
            else
            {
                mTableChipsScp.SetOneBet(type, mTotalCofmNumberDIc[type], -1, mConfirmBeNumberDic[type], false);
            }

        }


        /// <summary>
        /// Adds a confirmed bet from any player to the table total for its cell and redraws only
        /// that total.
        /// </summary>
        private void SaveTotalConfmFromOneBet(oneBet oneBet)
        {
            int type = TransformBetTypeIndex(oneBet.betType, oneBet.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(type))
            {
                mTotalCofmNumberDIc[type] += oneBet.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(type, oneBet.betCount);
            }
            mTableChipsScp.SetOneBet(type, mTotalCofmNumberDIc[type], -1, -1, false);
        }

        /// <summary>
        /// Converts a server bet type plus betStart into the 0–51 table index, returning -1 for
        /// unrecognised combinations.
        /// </summary>
        private int TransformBetTypeIndex(enOddsType betType, int betStart)
        {
            int type = -1;
            // Total-number types map as betStart + 13, so a total of 12 becomes cell 25.
            if (enOddsType.enOdds_4 <= betType && betType <= enOddsType.enOdds_17)
            {
                type = betStart + 17 - 4;
            }
            switch (betType)
            {
                case enOddsType.enOdds_BigSmall:
                    if (betStart == 4)
                    {
                        type = 0;
                    }
                    else if (betStart == 17)
                    {
                        type = 1;
                    }
                    break;
                // Odd/even use betStart 5 and 6, giving cells 2 and 3. Pairs, triples and single
                // dice add 3, 9 and 45 to the face.
                case enOddsType.enOdds_OddEven:
                    type = betStart - 3;
                    break;
                case enOddsType.enOdds_2sameIn6:
                    type = betStart + 4 - 1;
                    break;
                case enOddsType.enOdds_3sameIn6:
                    type = betStart + 10 - 1;
                    break;
                case enOddsType.enOdds_3sameIn1:
                    type = 16;
                    break;
                // The two-dice combination code lower × 10 + higher maps to cells 31–45 in the
                // same order as GetWinArray's com array.
                case enOddsType.enOdds_2In15:
                    if (betStart == 12)
                    {
                        type = 31;
                    }
                    else if (betStart == 13)
                    {
                        type = 32;
                    }
                    else if (betStart == 14)
                    {
                        type = 33;
                    }
                    else if (betStart == 15)
                    {
                        type = 34;
                    }
                    else if (betStart == 16)
                    {
                        type = 35;
                    }
                    else if (betStart == 23)
                    {
                        type = 36;
                    }
                    else if (betStart == 24)
                    {
                        type = 37;
                    }
                    else if (betStart == 25)
                    {
                        type = 38;
                    }
                    else if (betStart == 26)
                    {
                        type = 39;
                    }
                    else if (betStart == 34)
                    {
                        type = 40;
                    }
                    else if (betStart == 35)
                    {
                        type = 41;
                    }
                    else if (betStart == 36)
                    {
                        type = 42;
                    }
                    else if (betStart == 45)
                    {
                        type = 43;
                    }
                    else if (betStart == 46)
                    {
                        type = 44;
                    }
                    else if (betStart == 56)
                    {
                        type = 45;
                    }
                    break;
                case enOddsType.enOdds_1In6:
                    type = betStart + 46 - 1;
                    break;
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// Reverse of TransformBetTypeIndex: returns betStart and writes the bet type to the out
        /// parameter, so callers can index the per-type blind arrays.
        /// </summary>
        private int TransformTypeFromIndexType(out enOddsType betType, int index)
        {
            int betStart;
            if (0 <= index && index < 2)
            {
                betType = enOddsType.enOdds_BigSmall;
                betStart = index == 0 ? 4 : 17;
            }
            else if (2 <= index && index < 4)
            {
                betType = enOddsType.enOdds_OddEven;
                betStart = index == 3 ? 6 : 5;
            }
            else if (4 <= index && index < 10)
            {
                betType = enOddsType.enOdds_2sameIn6;
                betStart = index - 4 + 1;
            }
            else if (10 <= index && index < 16)
            {
                betType = enOddsType.enOdds_3sameIn6;
                betStart = index - 10 + 1;
            }
            else if (16 <= index && index < 17)
            {
                betType = enOddsType.enOdds_3sameIn1;
                betStart = 0;
            }
            else if (17 <= index && index < 31)
            {
                // Index 17 casts to enum value 7 with betStart 4, and each later index adds one to
                // both; for example, 25 gives value 15 with betStart 12.
                betType = (enOddsType)(7 + index - 17);
                betStart = index - 16 + 3;
            }
            else if (index == 31)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 12;
            }
            else if (index == 32)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 13;
            }
            else if (index == 33)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 14;
            }
            else if (index == 34)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 15;
            }
            else if (index == 35)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 16;
            }
            else if (index == 36)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 23;
            }
            else if (index == 37)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 24;
            }
            else if (index == 38)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 25;
            }
            else if (index == 39)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 26;
            }
            else if (index == 40)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 34;
            }
            else if (index == 41)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 35;
            }
            else if (index == 42)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 36;
            }
            else if (index == 43)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 45;
            }
            else if (index == 44)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 46;
            }
            else if (index == 45)
            {
                betType = enOddsType.enOdds_2In15;
                betStart = 56;
            }
            else if (46 <= index && index < 52)
            {
                betType = enOddsType.enOdds_1In6;
                betStart = index - 46 + 1;
            }
            else
            {
                // Indices outside 0–51 are logged and reported as a single-die bet with betStart
                // 0.
                UnityEngine.Debug.LogError("Error table index " + index);
                betStart = 0;
                betType = enOddsType.enOdds_1In6;
            }
            return betStart;
        }

        /// <summary>
        /// 隐藏结果
        /// </summary>
        private void HideResult()
        {
            mResultScp.Hide();
        }

        /// <summary>
        /// Wipes every bet at the start of a round or room rebuild. It stops the highlight, zeroes
        /// each drawn cell, then clears all dictionaries and counters.
        /// </summary>
        private void ClearAllBetEvent()
        {
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            mTableChipsScp.RemoveHighLight();
            // Each unconfirmed key is also removed from the confirmed dictionary here, so cells
            // with both kinds are zeroed only once in the next loop.
            foreach (var item in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetOneBet(item.Key, 0, 0, 0, false);
                mConfirmBeNumberDic.Remove(item.Key);
            }
            foreach (var item in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetOneBet(item.Key, 0, 0, 0, false);
            }
            foreach (var item in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetOneBet(item.Key, 0, 0, 0, false);
            }

            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetLst.Clear();


            CurUnConfirmChips = 0;
            CurConfirmBetChips = 0;
            CurTotalChips = 0;
            CurErrorOddsIndex = -1;
        }

        /// <summary>
        /// 清除未确认的下注
        /// </summary>
        private void ClearUnConfirmBet()
        {
            // Unconfirmed cells fall back to the player's confirmed amount when one exists, and
            // are blanked otherwise.
            foreach (var item in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(item.Key))
                {
                    mTableChipsScp.SetOneBet(item.Key, -1, 0, mConfirmBeNumberDic[item.Key], false);
                }
                else
                {
                    mTableChipsScp.SetOneBet(item.Key, 0, 0, 0, false);
                }
            }
            // CurTotalChips drops by the unconfirmed amount and is clamped at 0; for example, 300
            // − 500 gives 0.
            CurTotalChips = CurTotalChips - CurUnConfirmChips;
            CurTotalChips = CurTotalChips < 0 ? 0 : CurTotalChips;
            mUnConfirmNumberDic.Clear();
            CurUnConfirmChips = 0;
            // The displayed balance is reset to the player's stored jetton, undoing the pending
            // deductions.
            CurTotalJotten = CurPlayerInfo.jetton;
            CurErrorOddsIndex = -1;
        }

        /// <summary>
        /// 重置确认下注
        /// </summary>
        private void ResetConfirmBet()
        {
            // Used when betting stops or dealing begins, so pending bets are dropped before the
            // phase changes.
            ClearUnConfirmBet();
        }

        /// <summary>
        /// Closes the payment page, shows the history page in horizontal form, and marks the
        /// History button.
        /// </summary>
        private void HandleSpecialOpen()
        {

            m_DataHishtorysScp.Close();
            m_DataHishtoryScp.ShowDataPage(false);
            mTableButtonsScp.ShowDataClickImg(enButtonType.History);
        }

        /// <summary>
        /// 处理数据页面显示
        /// </summary>
        /// <param name="type"></param>
        internal bool HandleDataPageShow(enButtonType type)
        {
            // Opens one data page and closes the other data pages. It returns whether the chosen
            // page reported it could be shown.
            bool canShow = false;
            bool isVertical = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
            // Rule is handled on its own and does not change the button click image. Unknown types
            // close the rule page, and in vertical layout close every data page.
            if (type == enButtonType.Rule)
            {
                canShow = m_DataRuleScp.ShowDataPage(isVertical);
            }
            else
            {
                switch (type)
                {
                    case enButtonType.History:
                        canShow = m_DataHishtoryScp.ShowDataPage(isVertical);
                        m_DataRecordScp.Close();
                        m_DataHishtorysScp.Close();
                        break;
                    case enButtonType.Record:
                        canShow = m_DataRecordScp.ShowDataPage(isVertical);
                        m_DataHishtoryScp.Close();
                        m_DataHishtorysScp.Close();
                        break;
                    case enButtonType.Payment:
                        canShow = m_DataHishtorysScp.ShowDataPage(isVertical);
                        m_DataHishtoryScp.Close();
                        m_DataRecordScp.Close();
                        break;
                    default:
                        if (isVertical)
                        {
                            m_DataHishtoryScp.Close();
                            m_DataRecordScp.Close();
                            m_DataHishtorysScp.Close();
                        }
                        m_DataRuleScp.Close();
                        break;
                }
                mTableButtonsScp.ShowDataClickImg(type);
            }
            return canShow;
        }

        internal enSceneStatus GetCurScenceStatus()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }

        /// <summary>
        /// Stores the selected chip value; zero or negative values are ignored.
        /// </summary>
        internal void SetOneChips(long count)
        {
            if (count > 0)
            {
                UnityEngine.Debug.LogError("setOneChipS:" + count);
                CurOneChips = count;
            }
        }

        /// <summary>
        /// 打开浮动bet值显示框
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isExternalButton"></param>
        /// <param name="isVerticalButton"></param>
        internal void OpenFLoatBoxWillChipsPressDown(int index, bool isExternalButton, bool isVerticalButton, Vector3 clickPostionWorldPtn)
        {
            // Shows the min, max and odds for the pressed cell's bet type. The odds value stays -1
            // when CurODDS has not been set.
            if (m_FloatingBox)
            {
                long minValue = 0;
                long maxValue = 0;
                float oddValue = -1;
                enOddsType type;
                int betTypeStart = TransformTypeFromIndexType(out type, index);
                minValue = CurAllMinBlind[(int)type];
                maxValue = CurAllMaxBlind[(int)type];
                if (CurODDS != null)
                {
                    oddValue = CurODDS[(int)type];
                }

                m_FloatingBox.Show(clickPostionWorldPtn, minValue, maxValue, oddValue, isVerticalButton);
            }
        }

        /// <summary>
        /// 关闭浮动显示的筹码信息
        /// </summary>
        internal void CloseFLoatBoxWillChipsPressUp()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        #endregion

        #region 发送消息
        /// <summary>
        /// 点击筹码位置发送
        /// </summary>
        /// <param name="index"></param>
        internal void SendNumberClickBet(int index)
        {
            // Refuses the bet when balance minus pending minus this chip goes negative; for
            // example, 1000 − 800 − 300 = −100 shows the not-enough tip.
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_CHIPS_NOTENOUGT), 2f);
                return;
            }
            enOddsType betType;
            int betTypeStart = TransformTypeFromIndexType(out betType, index);
            Debug.LogFormat("bet type is : {0}, bet start is {1}.", betType.ToString(), betTypeStart);

            // The range check uses the cell's unconfirmed plus confirmed amount plus the new chip,
            // against the per-type blind limits.
            long curValue = 0;
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                curValue += mUnConfirmNumberDic[index];
            }
            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                curValue += mConfirmBeNumberDic[index];
            }

            curValue = CurOneChips + curValue;
            if (CurAllMinBlind[(int)betType] > curValue || curValue > CurAllMaxBlind[(int)betType])
            {
                ShowTipsOutOfRange(index);
                return;
            }

            CS_SUBS_SEND_BET betBody = new CS_SUBS_SEND_BET()
            {
                betType = betType,
                betStart = betTypeStart,
                betCount = CurOneChips
            };
            string strJson = JsonUtility.ToJson(betBody);

            // Only the request is sent here. Local dictionaries and balance change when the server
            // echoes SUBS_SEND_BET into ProcessBet.
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_SEND_BET, strJson);
        }

        internal void SendConfirmBet()
        {
            // Confirmation is held back while a bet type is out of range, and the tip shows that
            // type's min and max through UIGame13Config.GetKg.
            if (CurErrorOddsIndex == -1)
            {
                SC_SUBS_SEND_BET_CONFIRM confirmBody = new SC_SUBS_SEND_BET_CONFIRM();
                string strJson = JsonUtility.ToJson(confirmBody);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_SEND_BET_CONFIRM, strJson);
            }
            else
            {
                string str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_CONFIRM_ERROR);
                str = string.Format(str, UIGame13Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame13Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(str, 2f);
            }
        }

        /// <summary>
        /// Clear, undo, repeat and double send empty request bodies. The server replies with the
        /// resulting bet lists, which the Process methods apply.
        /// </summary>
        internal void SendClearBet()
        {
            SC_SUBS_SEND_BET_CLEAR clearBody = new SC_SUBS_SEND_BET_CLEAR();
            string strJson = JsonUtility.ToJson(clearBody);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_SEND_BET_CLEAR, strJson);
        }

        internal void SendUndoBet()
        {
            SC_SUBS_SEND_BET_UNDO undoBody = new SC_SUBS_SEND_BET_UNDO();
            string strJson = JsonUtility.ToJson(undoBody);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_SEND_BET_UNDO, strJson);
        }

        internal void SendSameBet()
        {
            SC_SUBS_SEND_SAME_GAME sameBody = new SC_SUBS_SEND_SAME_GAME();
            string strJson = JsonUtility.ToJson(sameBody);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_SEND_SAME_GAME, strJson);
        }

        internal void Send2XBet()
        {
            // Each unconfirmed cell must stay within its type's blinds when doubled. The first
            // cell that fails shows its range tip and nothing is sent.
            foreach (var item in mUnConfirmNumberDic)
            {
                enOddsType betType;
                TransformTypeFromIndexType(out betType, item.Key);
                if (CurAllMinBlind[(int)betType] > item.Value * 2
                    || item.Value * 2 > CurAllMaxBlind[(int)betType])
                {
                    ShowTipsOutOfRange(item.Key);
                    return;
                }
            }

            SC_SUBS_SEND_BET_2X bet2xBody = new SC_SUBS_SEND_BET_2X();
            string strJson = JsonUtility.ToJson(bet2xBody);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_SEND_BET_2X, strJson);
        }
        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="type"></param>
        internal void SendDataRequest(enButtonType type, bool isShow = true)
        {
            //若界面关闭，则不执行
            if (isShow && HandleDataPageShow(type) == false)
            {
                // When a page is requested visibly and HandleDataPageShow reports it cannot open,
                // no query is sent.
                return;
            }
            // History asks for dice history, Record for the bet record, and Payment for payout
            // history. Rule sends nothing.
            if (type == enButtonType.History)//历史
            {
                SC_SUBS_QUERY_BALL_HISTORY req = new SC_SUBS_QUERY_BALL_HISTORY();
                string strJson = JsonUtility.ToJson(req);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_QUERY_BALL_HISTORY, strJson);

            }
            else if (type != enButtonType.Rule)
            {
                if (type == enButtonType.Record)//下注记录
                {
                    SC_SUBS_QUERY_HISTORY req = new SC_SUBS_QUERY_HISTORY();
                    string strJson = JsonUtility.ToJson(req);
                   
                    UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_QUERY_HISTORY, strJson);
                }

            }
            if (type == enButtonType.Payment) //派彩历史
            {
                SC_SUBS_QUERY_ROW_HISTORY req = new SC_SUBS_QUERY_ROW_HISTORY();

                string strJson = JsonUtility.ToJson(req);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_QUERY_ROW_HISTORY, strJson);
            }
        }
        /// <summary>
        /// 询问是否退出游戏
        /// </summary>
        internal void SendLeaveRequest()
        {
            // Opens the same leave confirmation as the Escape key, using the other game's text
            // keys.
            mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_TITLE_LEAVE),
              LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest, UIGame13Box.enBoxType.Button_Ok_Close);
        }


        /// <summary>
        /// Records the target page and game ID in GameManager, pushes the network page, then sends
        /// the back-to-lobby command.
        /// </summary>
        private void HandleLeaveRequest()
        {
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_NumbergamePage;
            LMMonoSingleton<GameManager>.GetInstance().gameID = CurGameId;
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

            CS_CMD_ROOM_BACKLOBBY tCS_CMD_ROOM_BACKLOBBY = new CS_CMD_ROOM_BACKLOBBY();
            tCS_CMD_ROOM_BACKLOBBY.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string msg = JsonUtility.ToJson(tCS_CMD_ROOM_BACKLOBBY);
            NetworkManager.Send(msg, false);

        }


        internal void SendHistoryDetail(int proide, string type, int roomid)
        {
            // Opens the detail view first, then queries the server with roomid as the history
            // unique ID. The reply arrives as SUBS_QUERY_HISTORY_Detail.
            mHistoryDetail.OpenHistroyItem(proide, type);
            OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail history = new OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail();
            history.historyUniqueId = roomid;
            string strJson = JsonUtility.ToJson(history);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)SICBOProto.command.SUBS_QUERY_HISTORY_Detail, strJson);
        }
        #endregion



        #region 接收消息
        ///<summary>
        ///处理游戏内部消息
        ///</summary>
        private void HandleGameMessageEvent(int iEventID, object args)
        {
            // The args object is cast directly to the Game13 message type.
            Game13_EventArgs_GameMsg eventGameMsg = (Game13_EventArgs_GameMsg)args;


            // First pass: checks the logic sequence of each round or bet message. Query replies
            // are not listed, so they skip this check.
            bool bNeedRevertGame = false;
            switch (eventGameMsg.iCmd)
            {
                case (int)SICBOProto.command.SUBS_SEND_BET:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mBet.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_2X:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.m2xBet.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_START:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mStart.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_SAME_GAME:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mSameBet.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_UNDO:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mUndoBet.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_RESULET:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mGameRes.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_CLEAR:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mClearBet.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_STOP_BET:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mStopBet.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_DEALING:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.mDealing.logicSeq);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_CONFIRM:
                    bNeedRevertGame = ProcessNeedRevertGameForConfirm(eventGameMsg.mConfirmBet.logicSeq,eventGameMsg.mConfirmBet.playerid);
                    break;
                case (int)SICBOProto.command.SUBS_BET_ERROR:
                    bNeedRevertGame = ProcessNeedRevertGame(eventGameMsg.m_BetError.logicSeq);
                    break;
                default:
                    break;
            }

            // When a restore has been requested, the message is dropped rather than applied to
            // stale state.
            if (bNeedRevertGame)
                return;

            // Second pass: sends each command to its handler.
            switch (eventGameMsg.iCmd)
            {
                case (int)SICBOProto.command.SUBS_SEND_BET:
                    ProcessBet(eventGameMsg.mBet);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_2X:
                    Process2xBet(eventGameMsg.m2xBet);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_UNDO:
                    ProcessUndoBet(eventGameMsg.mUndoBet);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_CLEAR:
                    ProcessClearBet(eventGameMsg.mClearBet);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_SAME_GAME:
                    ProcessSameBet(eventGameMsg.mSameBet);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_START:
                    ProcessGameStart(eventGameMsg.mStart);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_STOP_BET:
                    ProcessGameStopBet(eventGameMsg.mStopBet);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_DEALING:
                    ProcessGameDealing(eventGameMsg.mDealing);
                    break;
                case (int)SICBOProto.command.SUBS_SEND_BET_CONFIRM:
                    ProcessConfirmBet(eventGameMsg.mConfirmBet);
                    break;
                case (int)SICBOProto.command.SUBS_GAME_RESULET:
                    ProcessGameRes(eventGameMsg.mGameRes);
                    break;
                case (int)SICBOProto.command.SUBS_QUERY_BALL_HISTORY:
                    ProcessHistory(eventGameMsg.mRowHistoy);
                    break;
                case (int)SICBOProto.command.SUBS_QUERY_HISTORY_Detail:
                    ProcessHistoryDetail(eventGameMsg.mHistoyDetail);
                    break;
                case (int)SICBOProto.command.SUBS_ROOM_BACKLOBBY:
                    ProcessLeaveGame(eventGameMsg.mLeaveGame);
                    break;
                case (int)SICBOProto.command.SUBS_QUERY_ROW_HISTORY:
                    ProcessPaymentHistory(eventGameMsg.mRowsHistoy);
                    break;
                case (int)SICBOProto.command.SUBS_QUERY_HISTORY:
                    ProcessRecord(eventGameMsg.mHistory);

                    break;
                case (int)SICBOProto.command.SUBS_BET_ERROR:
                    ProcessBetError(eventGameMsg.m_BetError);

                    break;
                default:
                    break;
            }
        }
        ///<summary>
        ///处理房间返回消息
        ///</summary>
        private void HandleRoomRevertEvent(int iEventId, object args)
        {
            // Rebuilds the table on room enter. On a reconnect whose non-zero sequence equals the
            // current LogicSeq, the state is treated as current and the rebuild is skipped.
            SC_CMD_ROOM_ENTER_body tRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (tRoomEnterBody == null)
                return;
            if (tRoomEnterBody.isReconnect)
            {
                FixRoomInfo tFixRoomInfo = tRoomEnterBody.roomInfo;
                var tPveRoomDragonVsTigerInfo = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(tFixRoomInfo.fixRoomPrivate);

                if (tPveRoomDragonVsTigerInfo.gameStatus.logicSeq != 0)
                {
                    if (tPveRoomDragonVsTigerInfo.gameStatus.logicSeq == LogicSeq)
                        return;
                }
            }

            UpdateRoom();
        }

        private void ProcessBet(SC_SUBS_SEND_BET bet)
        {
            // Bet echoes from other players are ignored here.
            if (bet.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            SaveBetDicFormOneBet(true, bet.bet);
            // The server's totalJetton becomes both the stored and the displayed balance,
            // replacing the local deduction.
            CurPlayerInfo.jetton = bet.totalJetton;
            CurTotalChips += bet.bet.betCount;
            CurUnConfirmChips += bet.bet.betCount;

            CurTotalJotten = bet.totalJetton;
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten);
            mTableButtonsScp.SetMidBetButtonShow();



            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CHIPS_ADD));
            // If any bet type is still out of range after this bet, the range tip for that type is
            // shown.
            if (CurErrorOddsIndex != -1)
            {
                string str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_CONFIRM_ERROR);
                str = string.Format(str, UIGame13Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame13Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(str, 2f);
            }
        }

        private void Process2xBet(SC_SUBS_SEND_BET_2X bet2x)
        {

            // Own replies only. A server error message wins over an empty list, and a non-empty
            // list replaces all unconfirmed bets.
            if (bet2x.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(bet2x.errorMsg))
            {
                ShowTips(bet2x.errorMsg, 2f);
            }
            else if (bet2x.newBetLists == null || bet2x.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_BET_2XBET), 2f);
            }
            else
            {
                // The unconfirmed bets are cleared first, so the new list replaces them instead of
                // adding to them.
                ClearUnConfirmBet();
                foreach (var item in bet2x.newBetLists)
                {
                    SaveBetDicFormOneBet(true, item);
                    CurTotalChips += item.betCount;
                    CurUnConfirmChips += item.betCount;
                }
            }


            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CHIPS_ADD));
        }

        private void ProcessUndoBet(SC_SUBS_SEND_BET_UNDO undo)
        {

            // The server reply carries the bets left after the undo, and the client rebuilds the
            // unconfirmed cells from them.
            if (undo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            //先是清空操作（界面初始化）
            //再重新设置未确认

            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_BET_UNDO), 2f);
            }
            else
            {
                // An empty local unconfirmed set means nothing could be undone, so only the undo
                // tip is shown.
                ClearUnConfirmBet();
                foreach (var item in undo.newBetLists)
                {
                    CurTotalChips += item.betCount;
                    CurUnConfirmChips += item.betCount;

                    SaveBetDicFormOneBet(true, item);
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CHIPS_ADD));
                // Buttons fall back to start when no bets remain at all, or to end when only
                // confirmed bets remain; otherwise they stay as they are.
                if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                else if (mUnConfirmNumberDic.Count == 0)
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }

                // The first remaining cell outside its type's range shows the range tip.
                foreach (var item in mUnConfirmNumberDic)
                {
                    enOddsType betType;
                    TransformTypeFromIndexType(out betType, item.Key);

                    if (CurAllMinBlind[(int)betType] > item.Value
                    || item.Value > CurAllMaxBlind[(int)betType])
                    {
                        ShowTipsOutOfRange(item.Key);
                        return;
                    }
                }
            }
        }

        private void ProcessClearBet(SC_SUBS_SEND_BET_CLEAR clear)
        {
            if (clear.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_BET_CLEAR), 2f);

            }
            else
            {
                // ResetPlayerInfoText runs after the clear so the restored balance is shown.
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

        private void ProcessSameBet(SC_SUBS_SEND_SAME_GAME same)
        {
            if (same.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            // The repeat-last-round reply works like the double reply: an error message, an
            // empty-list tip, or a full replacement of the unconfirmed bets.
            if (!string.IsNullOrEmpty(same.errorMsg))
            {
                mTableTipsScp.Show(same.errorMsg, 2f);
            }
            else if (same.newBetLists == null || same.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_BET_SAME), 2f);
            }
            else
            {

                ClearUnConfirmBet();

                for (int i = 0; i < same.newBetLists.Length; ++i)
                {
                    CurTotalChips += same.newBetLists[i].betCount;
                    CurUnConfirmChips += same.newBetLists[i].betCount;
                    SaveBetDicFormOneBet(true, same.newBetLists[i]);
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_CHIPS_ADD));
                mTableButtonsScp.SetMidBetButtonShow();
            }
        }


        private void ProcessConfirmBet(SC_SUBS_SEND_BET_CONFIRM confirm)
        {
            // Another player's confirmation only raises the table totals for the confirmed cells.
            if (confirm.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (var item in confirm.betConfirm)
                {
                    int index = TransformBetTypeIndex(item.betType, item.betStart);

                    SaveTotalConfmFromOneBet(item);
                }
                return;
            }

            // Payout history is refreshed quietly, without opening the page.
            SendDataRequest(enButtonType.Payment, false);

            // Pending bets are cleared first, which resets the balance to the stored jetton. Each
            // confirmed bet is then deducted again; for example, 5000 with 200 and 100 confirmed
            // ends at 4700 and is stored back to jetton.
            ClearUnConfirmBet();
            foreach (var item in confirm.betConfirm)
            {
                CurConfirmBetChips += item.betCount;
                CurTotalJotten -= item.betCount;
                SaveBetDicFormOneBet(false, item);
            }
            mTableButtonsScp.SetEndBetButtonShow();
            CurTotalChips = 0;
            CurPlayerInfo.jetton = CurTotalJotten;
            ResetPlayerInfoText();

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_BETCONFIRM));

        }

        private void ProcessGameRes(SC_SUBS_GAME_RESULET res)
        {
            // Results for other players are ignored.
            if (res.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            // A first die of 0 is treated as a result that is not ready yet, so only the later tip
            // is shown.
            if (res.ball[0] == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_RESULT_LATER), 2f);
                return;
            }

            //cur player info
            CurPlayerInfo.playerNickName = res.nowPlayer.nickName;
            CurPlayerInfo.playerid = res.nowPlayer.playerid;

            // Confirmed bet, total chips, balance and win/lose are taken from the server's player
            // record.
            CurConfirmBetChips = res.nowPlayer.confirmBet;
            CurTotalChips = res.nowPlayer.bet;
            CurTotalJotten = res.nowPlayer.totalJetton;
            CurWinLose = res.nowPlayer.winLose;

            SetGameStatus(enGameState.enGameState_result, 0, 0, false);

            // The result panel is shown as a win when winLose is zero or more. Its winning details
            // show only when the player had confirmed bets and winBet is non-empty.
            mResultScp.SetResult(res.nowPlayer.winLose >= 0, res.ball, res.nowPlayer.winLose, res.nowPlayer.confirmBet != 0);
            mResultScp.Show(res.nowPlayer.confirmBet != 0 && res.winBet != null && res.winBet.Length > 0);

            if (res.nowPlayer.confirmBet != 0)
            {
                if (res.winBet != null)
                {
                    // Each winning amount is added to the balance; for example, 2000 with wins of
                    // 300 and 150 becomes 2450.
                    for (int i = 0; i < res.winBet.Length; i++)
                    {
                        CurTotalJotten += res.winBet[i].winJetton;
                    }
                }

                CurPlayerInfo.jetton = CurTotalJotten;
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 1f);
                mTextInfoScp.SetWinLose(CurWinLose);

                // winBet may be null here, as the guard above allows.
                if (res.winBet != null && res.winBet.Length != 0)
                {
                    // The luck sound plays once if any winning type is in CurTenWinType, and the
                    // plain win sound plays otherwise.
                    bool isSoundIsLuck = false;
                    for (int i = 0; i < res.winBet.Length; ++i)
                    {
                        if (CurTenWinType.Contains(res.winBet[i].betType))
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_WIN_LUCK));
                            isSoundIsLuck = true;
                            break;
                        }
                    }

                    if (!isSoundIsLuck)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SICBO.SICBO_WIN));
                    }
                }
            }
            else
            {
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, false);
            }

            // Any earlier highlight coroutine is stopped before a new one starts for these dice.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(SetHightLight(res.ball));

            // History and payment are re-queried quietly so the data pages include this round.
            SendDataRequest(enButtonType.History, false);
            SendDataRequest(enButtonType.Payment, false);
        }


        private void ProcessHistory(SC_SUBS_QUERY_BALL_HISTORY history)
        {
            // A missing reply or list is ignored.
            if (history == null || history.his == null)
            {
                return;
            }

            // Builds an n × 3 dice grid with one period per row. Rows whose ball is null keep zero
            // dice and period 0.
            HistoryDatas dt = new HistoryDatas();
            dt.balls = new int[history.his.Length, 3];
            dt.periodes = new int[history.his.Length];
            dt.count = history.his.Length;
            for (int i = 0; i < history.his.Length; ++i)
            {
                if (history.his[i].ball != null)
                {
                    dt.balls[i, 0] = history.his[i].ball[0];
                    dt.balls[i, 1] = history.his[i].ball[1];
                    dt.balls[i, 2] = history.his[i].ball[2];
                    dt.periodes[i] = history.his[i].periode;
                }
            }
            m_DataHishtoryScp.SetData(dt);
        }


        private void ProcessRecord(SC_SUBS_QUERY_HISTORY history)
        {
            if (CurRoomId != CurRoomId)
            {
                return;
            }

            // Copies the even and big lists only when present, while balls is always taken from
            // the reply's big ball list.
            StatisticData dt;
            dt = new StatisticData();

            if (history.bigBallList.evenLists != null)
            {
                dt.evenLst = history.bigBallList.evenLists;
            }

            if (history.bigBallList.bigLists != null)
            {
                dt.bigLst = history.bigBallList.bigLists;
            }

            dt.historys = history.bigBallList.balls;

            m_DataRecordScp.SetData(dt);
        }

        private void ProcessGameStart(SC_SUBS_GAME_START start)
        {



            // A new round zeroes win/lose and every bet, then enters the betting phase using
            // waitTime as both the total and the remaining time.
            CurWinLose = 0;
            ClearAllBetEvent();
            ResetPlayerInfoText(false);
            mResultScp.Hide();

            CurUniqueId = start.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
            print("cur waite time is " + start.waitTime);
            SetGameStatus(enGameState.enGameState_bet, start.waitTime, start.waitTime);
            ShowTips(mArtFontPlaceBetsSpt, 2f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_PLACEYOURBETS));

            if (!string.IsNullOrEmpty(start.vedioAddress))
            {
                m_LiveStreamScp.OnPathPrepared(start.vedioAddress, true);
            }
        }

        private void ProcessGameStopBet(SC_SUBS_GAME_STOP_BET status)
        {

            // Stop-bet drops unconfirmed bets and restores the balance before switching to the
            // status sent by the server.
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(status.gameStatus);
            CurUniqueId = status.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }


        private void ProcessGameDealing(SC_SUBS_GAME_DEALING status)
        {

            // Dealing does the same reset, but switches status without tweening.
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(status.gameStatus, 0, 0, false);


            CurUniqueId = status.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }


        private void ProcessLeaveGame(SC_SUBS_ROOM_BACKLOBBY leave)
        {

            // Only the local player's leave result is handled.
            if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (leave.result)
            {
                // The coin balance is updated only when jetton is above this bound.
                if (leave.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
                }
                // The home state is entered only while the game state is current. The lobby
                // message is cleared and then filled from the reason.
                if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
                {
                    com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
                    if (!string.IsNullOrEmpty(leave.reason) && leave.reason != "0")
                    {
                        int tLangKey = 0;
                        // A numeric reason is used as a localisation key, and any other text is
                        // shown as given. The reason "0" or an empty reason leaves no message.
                        if (int.TryParse(leave.reason, out tLangKey))
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)tLangKey);
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = leave.reason;
                        }
                    }
                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");

                }
            }
            else
            {
                // A failed leave shows the server's reason as a tip.
                ShowTips(leave.reason, 2f);
            }
        }

        private void ProcessHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail detail)
        {

            // The detail view is only filled when the reply has a bet list.
            if (detail.betLists == null) { return; }


            mHistoryDetail.SetData(detail.betLists, detail.ball, detail.gameId);
        }
        private void ProcessPaymentHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY history)
        {
            // The payment page is only filled when the reply has a history list.
            if (history.his == null)
            {
                return;
            }
            m_DataHishtorysScp.SetData(history.his);
        }
        bool ProcessNeedRevertGame(int iLogicSeq)
        {
            // Accepts an incoming sequence equal to the current one or up to two ahead. With
            // LogicSeq 10, values 10–12 are taken and 9 or 13 trigger a restore.
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            // -3 无需恢复
            if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                // After a restore request LogicSeq is -1, so only sequences 0 and 1 pass until
                // UpdateRoom reloads it from the room state.
                LogicSeq = -1;

                // The heartbeat time is set 2 seconds ahead before the restore request is sent.
                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                NetworkManager.SendRevertGame();
                return true;
            }

            // An accepted message becomes the new current sequence.
            LogicSeq = iLogicSeq;
            return false;
        }
        bool ProcessNeedRevertGameForConfirm(int iLogicSeq,string playerId)
        {
            // Same check as ProcessNeedRevertGame, but only the local player's own confirmation
            // can trigger a restore. Other players' confirmations always set LogicSeq to their
            // sequence.
            Debug.LogError("ISEQ:" + iLogicSeq + ":" + LogicSeq);
            // -3 无需恢复
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playerId) == 0
                && LogicSeq != iLogicSeq 
                && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
                LogicSeq = -1;

                NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                NetworkManager.SendRevertGame();
                return true;
            }

            LogicSeq = iLogicSeq;
            return false;
        }
        private void ProcessBetError(SC_SUBS_BET_ERROR betError)
        {
            // An empty error message is ignored, and any other is shown as a 2-second tip.
            if (string.IsNullOrEmpty(betError.errorMsg))
            {
                return;
            }
            else
            {
                ShowTips(betError.errorMsg, 2f);
            }

        }
        #endregion

        #region 辅助函数

        /// <summary>
        /// 显示tips字符串
        /// </summary>
        /// <param name="str"></param>
        internal void ShowTips(string str, float time = 2f)
        {
            // Text and sprite tips both go to the table prompt with a default of 2 seconds.
            mTableTipsScp.Show(str, time);
        }

        /// <summary>
        /// 显示Tips精灵图片
        /// </summary>
        /// <param name="spt"></param>
        internal void ShowTips(Sprite spt, float time = 2f)
        {
            mTableTipsScp.Show(spt, time);
        }

        /// <summary>
        /// 显示chips【bu】时的tips精灵图片并播放音效
        /// </summary>
        internal void ShowTipsWithTime0()
        {
            // Shows the not-enough-chips sprite and plays the no-more-bets sound.
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_NOMOREBET));
        }

        /// <summary>
        /// Shows the min and max blinds of the bet type behind a table index.
        /// </summary>
        private void ShowTipsOutOfRange(int index)
        {
            enOddsType type;
            TransformTypeFromIndexType(out type, index);
            string str = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_SICBO.KEY_GAME13_PROMPT_CONFIRM_ERROR);
            str = string.Format(str, UIGame13Config.GetKg(CurAllMinBlind[(int)type]), UIGame13Config.GetKg(CurAllMaxBlind[(int)type]));
            ShowTips(str, 2f);
        }

        /// <summary>
        /// 添加下划线
        /// </summary>
        /// <param name="targetText"></param>
        internal void AddXiahuaxian(Text targetText)
        {
            // Sizes the child "image_underline" to the text's preferred width and 1 unit high. Any
            // exception, such as a missing child, is logged instead of thrown.
            try
            {
                float width = targetText.preferredWidth;
                RectTransform image_underline = targetText.transform.Find("image_underline") as RectTransform;
                image_underline.sizeDelta = new Vector2(width, 1);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("add underline error.\n" + e.Message);
            }
        }

        internal Sprite GetCardTypeSpt(int index)
        {
            // The index is 1-based, so index 1 returns the first sprite.
            index--;
            return m_CardTypeSpt[index];
        }

        #endregion
    }


}
