/*
 * Runs the client side of a betting table where each round draws three values and players stake
 * chips on 38 table cells. The room-enter snapshot builds the starting state, and requests for
 * betting, confirming, undoing, clearing, repeating, doubling and history queries go to the server
 * as JSON game messages. Server replies arrive through HandleGameMessageEvent, which first checks
 * the logic sequence and then routes each command to a Process method. Those methods keep the chip
 * totals and three per-cell dictionaries in step with the chip table, buttons, texts and result
 * panel. MyStart must run after Awake has set Instance, and OnDestroy drops the event
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game12 {
/// <summary>
/// Scene root that other table scripts reach through Instance; bet state lives here, and the
/// serialized child scripts only draw it.
/// </summary>
public class UIGame12Root : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so Instance is null before the component wakes
    /// and after it is destroyed.
    /// </summary>
    static UIGame12Root _instance = null;
    public static UIGame12Root Instance { get { return _instance; } }

    [SerializeField] private UIGame12TextInfo mTextInfoScp;
    [SerializeField] private UIGame12DataHistory m_DataHishtoryScp;
    [SerializeField] private UIGame12DataRule m_DataRuleScp;
    [SerializeField] private UIGame12DataTableHistory m_DataTableHistoryScp;
    [SerializeField] private UIGame12WhirlManager mWhirlMgScp;
    [SerializeField] private UIGame12TableChips mTableChipsScp;
    [SerializeField] private UIGame12TableButtons mTableButtonsScp;
    [SerializeField] private UIGame12Prompt mTableTipsScp;
    [SerializeField] private UIGame12Box mBoxInfoScp;
    [SerializeField] private UIGame12Resulet mResultScp;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private bool IsPaymentPageShow = false;
    [SerializeField] private Game7.UIGame7FloatingBox m_FloatingBox;
    [SerializeField] private UIGame12DataHistroyItem mHistoryDetail;
    [SerializeField] private UIGame7LiveStream m_LiveStreamScp;

    [SerializeField] private Sprite mArtFontBetConfirmSpt;
    [SerializeField] private Sprite mArtFontChipsBugouSpt;
    [SerializeField] private Sprite mArtFontPlaceBetsSpt;
    [SerializeField] private Sprite mArtFontStartdealingSpt;
    [SerializeField] private Sprite[] m_CardTypeSpt;

    /// <summary>
    /// Player snapshot from the room data; its jetton is the server-side balance that
    /// ClearUnConfirmBet restores CurTotalJotten to.
    /// </summary>
    private OGLOKProto.ChairStatus CurPlayerInfo;
    
    //基础基础筹码值   最小盲注  1元   1000筹码
    long BaseOneChip = 1000;

    /// <summary>
    /// Makes UpdateRoom run title, screen-orientation and chip-table setup once; MyStart sets it
    /// back to true before its own UpdateRoom call.
    /// </summary>
    private bool IsFirst = true;        //第1次进入房间
    /// <summary>
    /// Lowered by unconfirmed stakes in UpdateRoom and by confirmed stakes in ProcessConfirmBet,
    /// and reset from CurPlayerInfo.jetton whenever unconfirmed bets are dropped.
    /// </summary>
    internal long CurTotalJotten { get; private set; }    //玩家身上没有投注的筹码 （页面上直接展示）
    internal long CurTotalChips { get; private set; }     //当前桌面上总的筹码（算赔率）
    /// <summary>
    /// Chip size used for each cell click; SetOneChips ignores zero and negative values, so it
    /// keeps its last positive value.
    /// </summary>
    internal long CurOneChips { get; private set; }
    internal long CurConfirmBetChips { get; private set; }    //玩家当前已经确认的筹码
    internal long CurUnConfirmChips { get; private set; }     //玩家投注未确认的筹码
    internal long CurMinBlind { get; private set; }
    /// <summary>
    /// Set to -1 in UpdateRoom and not read anywhere in this class.
    /// </summary>
    internal long CurMinBlindForChips { get; private set; }
    /// <summary>
    /// Per-bet-type limits are indexed by the int value of enOddsType, the same index used for
    /// CurODDS.
    /// </summary>
    internal long[] CurAllBlind { get; private set; }
    internal long[] CurAllMaxBlind { get; private set; }
    internal long[] CurAllMinBlind { get; private set; }
    internal float[] CurODDS { get; private set; }
    /// <summary>
    /// Int value of the enOddsType whose cell total went out of its min/max range during the last
    /// SaveBetDicFormOneBet, or -1 when none is pending; SendConfirmBet refuses to confirm while it
    /// is not -1.
    /// </summary>
    internal int CurErrorOddsIndex { get; private set; }

    internal long CurMaxBlind { get; private set; }
    internal long CurWinLose { get; private set; }
    internal string CurGameId { get; private set; }
    internal string CurRoomId { get; private set; }
    /// <summary>
    /// Last accepted server logic sequence; ProcessNeedRevertGame compares each incoming sequence
    /// with it and sets it to -1 when it asks for a resync.
    /// </summary>
    internal int LogicSeq { get; private set; }
    /// <summary>
    /// Round id taken from start, stop-bet and dealing notifications and shown as the period text.
    /// </summary>
    internal string CurUniqueId { get; private set; }

    /// <summary>
    /// Bet types whose room odds are 10 or more; ProcessGameRes plays the luck sound when a winning
    /// bet has one of these types. Entries are appended on every UpdateRoom.
    /// </summary>
    private List<OGLOKProto.enOddsType> CurTenWinType = new List<OGLOKProto.enOddsType>();

    /// <summary>
    /// Keys in all three dictionaries are table cell indices 0–37 as produced by
    /// TransformBetTypeIndex, and values are chip counts.
    /// </summary>
    private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();  //玩家未确认的投注  按投注区域分
    private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();  //玩家确认的投注  按投注区域分
    /// <summary>
    /// Holds confirmed stakes from every player, including this one, and is filled from
    /// allConfirmBetLists, from other players' confirm messages and through SaveBetDicFormOneBet
    /// for this player's confirmed bets.
    /// </summary>
    private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();  //界面上确认的投注   按投注区域分          

    //记录赢的投注格  用于30秒前一直闪烁播放
    private List<int> mWinGameBetLst = new List<int>();
    /// <summary>
    /// Handle of the running SetHightLight coroutine; it is stopped before a new one starts and in
    /// ClearAllBetEvent, and the coroutine sets it to null when it finishes.
    /// </summary>
    private Coroutine ShanshuoCor = null;

    /// <summary>
    /// TotalCount and CurCount are not read anywhere in this class.
    /// </summary>
    private int TotalCount = 80000;
    private int CurCount = 80000;

    /// <summary>
    /// Sets the static instance early so that other scripts' Start or MyStart calls can reach it.
    /// </summary>
    private void Awake() {
        _instance = this;
    }

    /// <summary>
    /// Entry point called from outside. Subscriptions come before UpdateRoom so game messages reach
    /// the handlers. IsFirst and CurErrorOddsIndex are reset first because UpdateRoom reads both.
    /// </summary>
    internal void MyStart() {
        mTableButtonsScp.MyStart();
        m_LiveStreamScp.MyStart();
        // Background music loops (second argument true).
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_BG), true);
        if (LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal) {
            // In horizontal layout the history table opens at once, the same as after a rotation
            // to horizontal in Update.
            HandleSpecialOpen();
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);

        this.CurErrorOddsIndex = -1;
        IsFirst = true;
        UpdateRoom();

        // Asks for the row history right after the room is built; UpdateRoom has already set
        // CurGameId, which this request needs.
        OGLOKProto.SC_SUBS_QUERY_ROW_HISTORY paymentHistory = new OGLOKProto.SC_SUBS_QUERY_ROW_HISTORY();
        string content = JsonUtility.ToJson(paymentHistory);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)RouletteProto.command.SUBS_QUERY_ROW_HISTORY,
            content);
        // Drops lobby messages queued before the game scene took over.
        LMMonoSingleton<LobbyManager>.GetInstance().msgQueue.Clear();
    }

    /// <summary>
    /// Escape toggles the leave confirmation box. On platforms other than Windows, tilt chooses the
    /// layout: an x acceleration with magnitude 0.8 or more asks for vertical, and a y acceleration
    /// of that size asks for horizontal.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (mBoxInfoScp.IsOpen) {
                mBoxInfoScp.CloseBox();
            }
            else {
                mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_BOX_TITLE_LEAVE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_BOX_CONTENT_LEAVE),
                    HandleLeaveRequest, UIGame12Box.enBoxType.Button_Ok_Close);
            }
        }
        // The tilt check is skipped in the Windows player and editor, where there is no
        // accelerometer input to read.
        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor) {
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f) {
                // The layout changes only when ChangeWhirl returns true, so a device held tilted
                // does not close the pages again on every frame.
                if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen)) {
                    if (m_FloatingBox) {
                        m_FloatingBox.Close();
                    }
                    // The vertical layout closes both data pages and clears the button highlight,
                    // since HandleDataPageShow keeps history pages open only in the horizontal
                    // layout.
                    LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = false;
                    m_DataTableHistoryScp.Close();
                    m_DataHishtoryScp.Close();
                    mTableButtonsScp.ShowDataClickImg(enButtonType.CloseAll);
                }
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f) {
                if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen)) {
                    if (m_FloatingBox) {
                        m_FloatingBox.Close();
                    }
                    LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = true;
                    HandleSpecialOpen();
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes only when GlobalEventNotify still exists, so no notifier is created during
    /// scene teardown, then nulls the cached references and collections.
    /// </summary>
    void OnDestroy() {
        if (GlobalEventNotify.GetInstanceWithoutCreate()) {
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        }
        _instance = null;
        mTextInfoScp = null;
        m_DataHishtoryScp = null;
        m_DataTableHistoryScp = null;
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
        m_LiveStreamScp = null;
    }

    /// <summary>
    /// Rebuilds the whole table from the lobby's room-enter snapshot; it runs from MyStart and on
    /// room-enter events. It returns without changes when there is no snapshot. In order: it sets
    /// the limits and balance, clears old bets, replays confirmed, table-wide and (only during
    /// betting) unconfirmed bets, and then shows the current game state.
    /// </summary>
    private void UpdateRoom() {
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null) {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        if (roomInfo == null) {
            Debug.LogError("RoomInfo is null !!");
        }
        string fixRoomPrivate = roomInfo.fixRoomPrivate;
        if (fixRoomPrivate == null) {
            Debug.LogError("fixRoomPrivate is null!!");
        }
        // The room's private data is a JSON string decoded into the room info type.
        var roomData = UnityEngine.JsonUtility.FromJson<OGLOKProto.PveRoomOGLOKInfo>(fixRoomPrivate);
        if (this.IsFirst) {
            this.IsFirst = false;
            this.mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_TITLE));
            this.mWhirlMgScp.InitWhirl((LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal
                ? enSceneStatus.HorizontalScreen
                : enSceneStatus.VerticalScreen));
            this.mTableChipsScp.Init();
        }
        if (roomData.gameStatus.gameStatus == OGLOKProto.enGameState.enGameState_noStart) {
            Debug.Log(
                "<color=#00FF41FF>---------------------------- waite game -----------------</color>");
        }
        // The room minimum also becomes BaseOneChip here, replacing its initial value of 1000.
        this.CurMinBlind = roomData.blindMin;
        this.CurMaxBlind = roomData.blindMax;
        BaseOneChip = roomData.blindMin;
        this.CurAllBlind = roomData.blindShow;
        this.LogicSeq = roomData.gameStatus.logicSeq;
        this.CurPlayerInfo = roomData.gameStatus.nowPlayer;
        this.CurTotalJotten = roomData.gameStatus.nowPlayer.jetton;
        this.CurGameId = roomEnterBody.gameid;
        this.CurRoomId = roomEnterBody.roomid;
        this.CurConfirmBetChips = 0;
        this.CurUnConfirmChips = 0;
        this.CurWinLose = 0;
        // Empty arrays replace missing bet lists so the foreach loops below can run over them.
        if (this.CurPlayerInfo.notSureBetList == null) {
            this.CurPlayerInfo.notSureBetList = new OGLOKProto.oneBet[] { };
        }
        if (this.CurPlayerInfo.confirmBetLists == null) {
            this.CurPlayerInfo.confirmBetLists = new OGLOKProto.oneBet[] { };
        }
        this.CurMinBlindForChips = -1;
        // Old cell values are cleared before the snapshot's bets are written back, so a reconnect
        // does not add them on top of stale totals.
        this.ClearAllBetEvent();
        this.mTableChipsScp.RemoveAllBlueImg();
        this.mTableButtonsScp.Init(roomData.blindShow);
        this.mTextInfoScp.SetPeriodeText(roomData.gameStatus.gameUniqueId);

        // Odds are indexed by bet type; any type paying 10 or more is recorded for the luck sound
        // at result time.
        for (int i = 0; i < roomData.odds.Length; i++) {
            if (roomData.odds[i] >= 10.0f) {
                this.CurTenWinType.Add((OGLOKProto.enOddsType)i);
            }
        }

        this.CurAllMaxBlind = roomData.blindMaxLists;
        this.CurAllMinBlind = roomData.blindMinLists;
        // A zero first entry means the room sends no per-type limits; every type then gets the
        // room-wide min and max. For example, with blindMin 1000 and blindMax 50000 each type
        // allows 1000–50000.
        if (this.CurAllMaxBlind[0] == 0) {
            for (int i = 0; i < this.CurAllMaxBlind.Length; i++) {
                this.CurAllMaxBlind[i] = this.CurMaxBlind;
                this.CurAllMinBlind[i] = this.CurMinBlind;
            }
        }
        this.m_DataTableHistoryScp.SetMinMax(this.CurMinBlind, this.CurMaxBlind, CurMinBlind, CurMaxBlind);

        //刷新已经投注的未确认投注和已经确认的投注
        foreach (var confirmBet in this.CurPlayerInfo.confirmBetLists) {
            CurConfirmBetChips += confirmBet.betCount;
            this.SaveBetDicFormOneBet(false, confirmBet);
        }

        // Table-wide confirmed totals are rebuilt from allConfirmBetLists. SaveBetDicFormOneBet
        // above also writes this player's confirmed bets into this dictionary, so the clear
        // removes that pass.
        mTotalCofmNumberDIc.Clear();
        foreach (var confirmBet in roomData.gameStatus.allConfirmBetLists) {
            this.SaveTotalConfmFromOneBet(confirmBet);
        }

        // Unconfirmed bets are restored only while betting is open; in other states they no longer
        // count.
        if (roomData.gameStatus.gameStatus == OGLOKProto.enGameState.enGameState_bet) {
            foreach (var notSureBet in this.CurPlayerInfo.notSureBetList) {
                this.CurUnConfirmChips += notSureBet.betCount;
                this.SaveBetDicFormOneBet(true, notSureBet);
            }
        }
        
        //设置下注和投注情况
        this.CurTotalChips = CurUnConfirmChips;     //CurConfirmBetChips   已经确认的不必加上了
        // The shown balance leaves out chips placed but not confirmed: jetton 10000 with 3000
        // unconfirmed shows 7000.
        this.CurTotalJotten -= this.CurUnConfirmChips;
        this.ResetPlayerInfoText(false);

        //初始显示   游戏状态（正中央显示），投注相关框（桌面左右高亮显示）  (重连隐藏投注框)
        OGLOKProto.enGameState gameStatus = roomData.gameStatus.gameStatus;
        // In the result state, a snapshot without a last result (or without its player) is shown
        // as dealing instead; otherwise ProcessGameRes draws the result and SetGameStatus is
        // skipped, because ProcessGameRes sets the result state itself.
        bool isResultShown = false;
        if (roomData.gameStatus.gameStatus == OGLOKProto.enGameState.enGameState_result) {
            if (roomData.gameStatus.lastResult == null || roomData.gameStatus.lastResult.nowPlayer == null) {
                gameStatus = OGLOKProto.enGameState.enGameState_dealing;
            }
            else {
                this.ProcessGameRes(roomData.gameStatus.lastResult);
                isResultShown = true;
            }
        }
        if (!isResultShown) {
            this.SetGameStatus(gameStatus, roomData.gameStatus.curOpAllSce, roomData.gameStatus.curOpRemainSec, false);
        }
        //默认发送  历史列表和支付一览
        this.SendDataRequest(enButtonType.History, this.GetCurScenceStatus() == enSceneStatus.HorizontalScreen);
        this.SendDataRequest(enButtonType.Payment, false);
        this.CurODDS = roomData.odds;
        // Vertical layout starts with both data pages closed and no button highlighted.
        if (!LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal) {
            this.m_DataTableHistoryScp.Close();
            this.m_DataHishtoryScp.Close();
            this.mTableButtonsScp.ShowDataClickImg(enButtonType.CloseAll);
        }
        // The live stream starts only when the snapshot has a video address.
        if (!string.IsNullOrEmpty(roomData.gameStatus.vedioAddress)) {
            this.m_LiveStreamScp.OnPathPrepared(roomData.gameStatus.vedioAddress, true);
        }
    }
    /// <summary>
    /// 设置游戏状态相关
    /// </summary>
    /// <param name="gameStatus"></param>
    private void SetGameStatus(OGLOKProto.enGameState gameStatus, int curOpAllSce = 0, int curOpRemainSec = 0, bool isTween = true) {
        // Each state sets the table tilt, button visibility, countdown and betting permission.
        // Times are divided by 1000 with integer division, so 15500 becomes 15. The result state
        // leaves the result panel alone, because ProcessGameRes shows it right after this call.
        // Dealing always switches without tweening and shows the start-dealing art for 2 seconds.
        switch (gameStatus) {
            //等待下一局
            case OGLOKProto.enGameState.enGameState_noStart:
                this.mTableChipsScp.TableTo3D(false, isTween);
                this.mTableButtonsScp.ShowButtons(false);
                this.mTextInfoScp.CountForWaite(curOpAllSce / 1000, curOpRemainSec / 1000);
                this.SetTableBetStatus(false);
                this.mResultScp.Hide();
                break;
            //下注中
            case OGLOKProto.enGameState.enGameState_bet:
                this.mTableChipsScp.TableTo3D(false, isTween);
                this.mTableButtonsScp.ShowButtons(isTween);
                this.mTextInfoScp.CountForStart(curOpAllSce / 1000, curOpRemainSec / 1000);
                this.SetTableBetStatus(true);
                this.mResultScp.Hide();
                break;
            //停止下注
            case OGLOKProto.enGameState.enGameState_waitDealing:
                this.mTableChipsScp.TableTo3D(true, isTween);
                this.mTableButtonsScp.HideButtons(isTween);
                this.mTextInfoScp.StopCount();
                this.SetTableBetStatus(false);
                this.mResultScp.Hide();
                break;
            //开牌中
            case OGLOKProto.enGameState.enGameState_dealing:
                // Dealing forces isTween to false for both the table and the buttons, whatever the
                // caller passed.
                this.mTableChipsScp.TableTo3D(true, false);
                this.mTableButtonsScp.HideButtons(false);
                this.mTextInfoScp.StartDealing();
                this.SetTableBetStatus(false);
                this.mResultScp.Hide();
                this.ShowTips(mArtFontStartdealingSpt,2);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_STARTDEALING));
                break;
            // 结算中
            case OGLOKProto.enGameState.enGameState_result:
                this.mTableChipsScp.TableTo3D(true, isTween);
                this.mTableButtonsScp.HideButtons(isTween);
                this.mTextInfoScp.HideForResult();
                this.SetTableBetStatus(false);
                break;
            default:
                Debug.LogError("Error game status.");
                break;
        }
    }
    /// <summary>
    /// 重置玩家的投注信息表
    /// </summary>
    private void ResetPlayerInfoText(bool isTween = true, float delayTime = 0) {
        print("<color=#FF0D0DFF>开始动画</color>");
        this.mTextInfoScp.StopTween();
        this.mTextInfoScp.SetPlayerInfoText(this.CurPlayerInfo.playerNickName, this.CurTotalJotten, isTween, delayTime);
        this.mTextInfoScp.SetConfirmBetText(this.CurConfirmBetChips, isTween, delayTime);
        this.mTextInfoScp.SetLimitText(this.CurMinBlind, this.CurMaxBlind);
        this.mTextInfoScp.SetWinLose(this.CurWinLose);
    }
    /// <summary>
    /// 游戏是否可以下注  （筹码框修改）
    /// </summary>
    private void SetTableBetStatus(bool isCanBet) {
        // When betting is open the button set follows the bet state: unconfirmed chips show the
        // middle set, only confirmed chips show the end set, and no chips show the start set. When
        // betting is closed the end set always shows.
        if (isCanBet) {
            if (this.CurUnConfirmChips != 0) {
                this.mTableButtonsScp.SetMidBetButtonShow();
            }
            else if (this.CurConfirmBetChips != 0) {
                this.mTableButtonsScp.SetEndBetButtonShow();
            }
            else {
                this.mTableButtonsScp.SetStartBetButtonShow();
            }

            this.mTableChipsScp.StartBet();
        }
        else {
            this.mTableButtonsScp.SetEndBetButtonShow();
            this.mTableChipsScp.StopBet();
        }
    }

    /// <summary>
    /// Highlights each winning cell and records it in mWinGameBetLst. With waitTime at 0 each step
    /// still yields a WaitForSeconds before the next cell. A null win array ends after one frame.
    /// Either way ShanshuoCor is cleared at the end.
    /// </summary>
    private IEnumerator SetHightLight(int[] ball) {
        var winIndex = GetWinArray(ball);
        if (winIndex == null) {
            yield return null;
        }
        else {
            //每个高亮的间隔
            var waitTime = 0f;
            for (int i = 0; i < winIndex.Length; i++) {
                this.mTableChipsScp.SetValueHighLight(winIndex[i]);
                this.mWinGameBetLst.Add(winIndex[i]);
                yield return new WaitForSeconds(waitTime);
            }
        }
        ShanshuoCor = null;
    }

    /// <summary>
    /// 根据开奖结果摇出 赢的投注格
    /// </summary>
    /// <param name="ball"></param>
    internal int[] GetWinArray(int[] ball) {
        // Takes three 0-based values and returns the winning cell indices: the three single cells,
        // the any-triple cell 6 and the specific triple 7+v, the double 13+v, any matching
        // three-different group 19+n, and a pair cell 23+offset for every unequal pair. Fewer or
        // more than three values give an empty array, and a value above GetMaxIndex gives null.
        var resultList = new List<int>();
        if (ball != null && ball.Length == 3) {
            if (ball[0] > UIGame12Config.GetMaxIndex() || ball[1] > UIGame12Config.GetMaxIndex()
                || ball[2] > UIGame12Config.GetMaxIndex()) {
                return null;
            }
            // Sorts the caller's array in place; the pair offsets below need the smaller value
            // first, and callers see their array reordered.
            Array.Sort(ball);
            for (int i = 0; i < ball.Length; i++) {
                resultList.Add(ball[i]);
            }
            //三同号通选   
            if (ball[0] == ball[1] && ball[1] == ball[2]) {
                //三同号通选
                resultList.Add(6);
                //单挑出来的三同号
                resultList.Add(7 + ball[0]);
            }

            //二同号 
            var samePos = this.FindtDoubleSame(ball);
            // The three-different groups are checked only when no two values match.
            if (samePos != -1) {
                resultList.Add(13 + samePos);
            }
            else {
                //不同号判断是不是有三连号
                var index = 0;
                var tempList = new List<int>();
                // Each table entry is read as four decimal digits; the values match the group when
                // all three values are among those digits.
                while (index < UIGame12Config.VALUE_TABLE_THREEDIFF.Length) {
                    tempList.Clear();
                    tempList.Add(UIGame12Config.VALUE_TABLE_THREEDIFF[index] / 1000 % 10);
                    tempList.Add(UIGame12Config.VALUE_TABLE_THREEDIFF[index] / 100 % 10);
                    tempList.Add(UIGame12Config.VALUE_TABLE_THREEDIFF[index] / 10 % 10);
                    tempList.Add(UIGame12Config.VALUE_TABLE_THREEDIFF[index] % 10);
                    if (tempList.Contains(ball[0]) && tempList.Contains(ball[1]) && tempList.Contains(ball[2])) {
                        resultList.Add(19 + index);
                    }
                    index++;
                }
            }
            //判断间隔数哪里有高亮
            if (ball[0] != ball[1]) {
                resultList.Add(23 + this.FindTopOffset(ball[0], ball[1]));
            }
            if (ball[0] != ball[2]) {
                resultList.Add(23 + this.FindTopOffset(ball[0], ball[2]));
            }
            if (ball[1] != ball[2]) {
                resultList.Add(23 + this.FindTopOffset(ball[1], ball[2]));
            }
        }
        return resultList.ToArray();
    }

    /// <summary>
    /// Returns the value that appears at least twice, or -1 when all three differ. A triple returns
    /// ball[0].
    /// </summary>
    private int FindtDoubleSame(int[] ball) {
        if (ball[0] == ball[1]) {
            return ball[0];
        }
        if (ball[0] == ball[2]) {
            return ball[0];
        }
        if (ball[1] == ball[2]) {
            return ball[1];
        }
        return -1;
    }

    /// <summary>
    /// val1 和val2   永远是大值再前
    /// </summary>
    /// <param name="val1"></param>
    /// <param name="val2"></param>
    private int FindTopOffset(int val1, int val2) {
        // Maps a pair val1 < val2 of 0-based values to its position 0–14 among the 15 pairs of six
        // values. It skips the pairs that start below val1 (5, 4, … per starting value) and then
        // counts within the row. For example (0,1)→0, (0,5)→4, (1,2)→5+0=5, and
        // (4,5)→5+4+3+2+0=14.
        var off = 0;
        for (int i = 0; i < val1; i++) {
            off += 5 - i;
        }
        off = val2 - val1 - 1 + off;
        return off;
    }

    /// <summary>
    /// 保存本地投注数据
    /// </summary>
    /// <param name="isUnConfirm">是否未确认</param> 
    /// <param name="oneBet"></param>
    private void SaveBetDicFormOneBet(bool isUnConfirm, OGLOKProto.oneBet oneBet) {
        Dictionary<int, long> savedDic = isUnConfirm ? this.mUnConfirmNumberDic : this.mConfirmBeNumberDic;
        var index = this.TransformBetTypeIndex(oneBet.betType, oneBet.betStart);
        if (index != -1) {
            if (savedDic.ContainsKey(index)) {
                savedDic[index] += oneBet.betCount;
            }
            else {
                savedDic.Add(index, oneBet.betCount);
            }
        }
        if (!isUnConfirm) {
            this.SaveTotalConfmFromOneBet(oneBet);
        }
        // CurErrorOddsIndex is first set to this bet's type. If the cell total is in range, it
        // goes back to the previous value, or to -1 when the previous error was this same type. So
        // one in-range bet clears only an error of its own type. For example, with limits
        // 1000–50000, a cell at 60000 leaves the type set as the error index.
        bool isOutRang = true;
        int prevErrorIndex = this.CurErrorOddsIndex;
        this.CurErrorOddsIndex = (int) oneBet.betType;
        long totalBetCount = 0;
        if (mUnConfirmNumberDic.ContainsKey(index)) {
            totalBetCount += mUnConfirmNumberDic[index];
        }
        if (mConfirmBeNumberDic.ContainsKey(index)) {
            totalBetCount += mConfirmBeNumberDic[index];
        }
        if (this.CurAllMinBlind[(int) oneBet.betType] <= totalBetCount &&
            totalBetCount <= this.CurAllMaxBlind[(int) oneBet.betType]) {
            isOutRang = false;
            CurErrorOddsIndex = prevErrorIndex == (int) oneBet.betType ? -1 : prevErrorIndex;
        }
        if (isUnConfirm) {
            // Unconfirmed bets update the cell's unconfirmed amount and out-of-range mark;
            // confirmed bets update the table-wide total and this player's confirmed amount.
            this.mTableChipsScp.SetOneBet(index, -1, this.mUnConfirmNumberDic[index], -1, isOutRang);
        }
        else {
            this.mTableChipsScp.SetOneBet(index, this.mTotalCofmNumberDIc[index], -1, this.mConfirmBeNumberDic[index], false);
        }
    }
    //总投注中投注确认的 界面保存
    private void SaveTotalConfmFromOneBet(OGLOKProto.oneBet oneBet) {
        var index = this.TransformBetTypeIndex(oneBet.betType, oneBet.betStart);
        if (mTotalCofmNumberDIc.ContainsKey(index)) {
            this.mTotalCofmNumberDIc[index] += oneBet.betCount;
        }
        else {
            this.mTotalCofmNumberDIc.Add(index, oneBet.betCount);
        }
        this.mTableChipsScp.SetOneBet(index, this.mTotalCofmNumberDIc[index], -1, -1, false);
    }

    /// <summary>
    /// 投注不是返回－1，  投注成功返回添加下标
    /// </summary>
    /// <param name="betType"></param>
    /// <param name="betStart"></param>
    /// <returns></returns>
    private int TransformBetTypeIndex(OGLOKProto.enOddsType betType, int betStart) {
        // Maps a server bet (type plus 1-based betStart) to a cell index: singles 0–5, any-triple
        // 6, triples 7–12, doubles 13–18, three-different groups 19–22 from the thousands digit of
        // betStart, and pairs 23–37 from its tens and units digits. An unknown type gives -1. For
        // example, single 4→3, double 2→14, pair 13→FindTopOffset(0,2)+23=24.
        var index = -1;
        switch (betType) {
            case OGLOKProto.enOddsType.enOdds_1In6:
                index = betStart - 1;
                break;
            case OGLOKProto.enOddsType.enOdds_3sameIn1:
                index = 6;
                break;
            case OGLOKProto.enOddsType.enOdds_3sameIn6:
                index = betStart + 7 - 1;
                break;
            case OGLOKProto.enOddsType.enOdds_2sameIn6:
                index = betStart + 13 - 1;
                break;
            case OGLOKProto.enOddsType.enOdds_3In4:
                index = betStart / 1000 + 19 - 1;
                break;
            case OGLOKProto.enOddsType.enOdds_2In15:
                var topOffset = FindTopOffset(betStart / 10 - 1, betStart % 10 - 1);
                index = topOffset + 23;
                break;
        }
        return index;
    }

    /// <summary>
    /// 筹码框点击  下标到类型和具体数值
    /// </summary>
    private int TransformTypeFromIndexType(out OGLOKProto.enOddsType betType, int index) {
        int betStart;
        if (0 <= index && index < 6) {
            //单投注格
            betType = OGLOKProto.enOddsType.enOdds_1In6;
            betStart = index + 1;
        }
        else if (6 <= index && index < 7) {
            //三同号通选
            betType = OGLOKProto.enOddsType.enOdds_3sameIn1;
            betStart = 1;
        }
        else if (7 <= index && index < 13) {
            //三同号单挑
            betType = OGLOKProto.enOddsType.enOdds_3sameIn6;
            betStart = index - 7 + 1;
        }
        else if (13 <= index && index < 19) {
            betType = OGLOKProto.enOddsType.enOdds_2sameIn6;
            betStart = index - 13 + 1;
        }
        else if (19 <= index && index < 23) {
            betType = OGLOKProto.enOddsType.enOdds_3In4;
            var i = index - 19;
            betStart = UIGame12Config.VALUE_TABLE_THREEDIFF_FOR_SERVER[i];
        }
        else if (23 <= index && index < 38) {
            betType = OGLOKProto.enOddsType.enOdds_2In15;
            var i = index - 23;
            betStart = UIGame12Config.VALUE_TABLE_DOUBLEDIFF_FOR_SERVER[i];
        }
        else {
            Debug.LogError("Error table index " + index);
            betStart = 0;
            betType = OGLOKProto.enOddsType.enOdds_1In6;
        }
        return betStart;
    }

    /// <summary>
    /// 用一个方法完成结果界面的所有刷新工作
    /// </summary>
    private void HideResult() {
        this.mResultScp.Hide();
    }

    /// <summary>
    /// 清除游戏界面消息
    /// </summary>
    private void ClearAllBetEvent() {
        if (this.ShanshuoCor != null) {
            StopCoroutine(this.ShanshuoCor);
            ShanshuoCor = null;
        }
        this.mTableChipsScp.RemoveHighLight();
        foreach (var info in this.mUnConfirmNumberDic) {
            this.mTableChipsScp.SetOneBet(info.Key, 0, 0, 0, false);
            // Removing keys from the confirmed dictionary while looping over the unconfirmed one
            // is allowed, because the loop does not change the dictionary it is reading; those
            // cells were already zeroed here.
            this.mConfirmBeNumberDic.Remove(info.Key);
        }
        foreach (var info in this.mConfirmBeNumberDic) {
            this.mTableChipsScp.SetOneBet(info.Key, 0, 0, 0, false);
        }
        foreach (var info in this.mTotalCofmNumberDIc) {
            this.mTableChipsScp.SetOneBet(info.Key, 0, 0, 0, false);
        }
        this.mUnConfirmNumberDic.Clear();
        this.mConfirmBeNumberDic.Clear();
        this.mTotalCofmNumberDIc.Clear();
        this.mWinGameBetLst.Clear();
        this.CurUnConfirmChips = 0;
        this.CurConfirmBetChips = 0;
        this.CurTotalChips = 0;
        this.CurErrorOddsIndex = -1;
    }
    /// <summary>
    /// 用于取消下注相关  (头顶部分若未确认下注信息会显示为0 确认显示为确认下注的值)
    /// </summary>
    private void ClearUnConfirmBet() {
        foreach (var item in this.mUnConfirmNumberDic) {
            //取消本局最后一次下注和本局确认下注  赔率需要取消
            if (this.mConfirmBeNumberDic.ContainsKey(item.Key)) {
                this.mTableChipsScp.SetOneBet(item.Key, -1, 0, this.mConfirmBeNumberDic[item.Key], false);
            }
            else {
                this.mTableChipsScp.SetOneBet(item.Key, 0, 0, 0, false);
            }
        }
        this.CurTotalChips -= this.CurUnConfirmChips;
        // Clamped at 0 so the table total never shows a negative value, for example 2000 minus
        // 3000.
        this.CurTotalChips = this.CurTotalChips < 0 ? 0 : this.CurTotalChips;
        this.mUnConfirmNumberDic.Clear();
        this.CurUnConfirmChips = 0;
        this.CurTotalJotten = this.CurPlayerInfo.jetton;
        this.CurErrorOddsIndex = -1;
    }
    /// <summary>
    /// 用于重置下注状态
    /// </summary>
    private void ResetConfirmBet() {
        this.ClearUnConfirmBet();
    }

    /// <summary>
    /// 处理几个按钮功能的页面部分
    /// </summary>
    /// <param name="type"></param>
    internal bool HandleDataPageShow(enButtonType type) {
        var result = false;

        var isHor = this.mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
        switch (type) {
            case enButtonType.History:
                print("show history");
                result = this.m_DataTableHistoryScp.ShowDataPage(isHor);
                this.m_DataHishtoryScp.Close();
                break;
            case enButtonType.Rule:
                print("send data request about history");
                result = this.m_DataRuleScp.ShowDataPage(isHor);
                break;
            case enButtonType.Payment:
                print("send data request about payout");
                result = this.m_DataHishtoryScp.ShowDataPage(isHor);
                this.m_DataTableHistoryScp.Close();
                break;
            default:
                if (isHor) {
                    this.m_DataHishtoryScp.Close();
                    this.m_DataTableHistoryScp.Close();
                }
                this.m_DataRuleScp.Close();
                break;
        }
        //玩法打开和关闭都正常
        if (type != enButtonType.Rule) {
            this.mTableButtonsScp.ShowDataClickImg(result ? type : enButtonType.CloseAll);
        }

        return result;
    }

    /// <summary>
    /// Opens the history table in non-vertical mode with the payment page closed and the History
    /// button highlighted; used on start and on rotation to horizontal.
    /// </summary>
    private void HandleSpecialOpen() {
        this.m_DataHishtoryScp.Close();
        this.m_DataTableHistoryScp.ShowDataPage(false);
        this.mTableButtonsScp.ShowDataClickImg(enButtonType.History);
    }

    internal enSceneStatus GetCurScenceStatus() {
        return this.mWhirlMgScp.GetCurScenceStatus();
    }

    /// <summary>
    /// 筹码点击相关
    /// </summary>
    /// <param name="count"></param>
    internal void SetOneChips(long count) {
        if (count > 0) {
            Debug.LogError("setOneChipS:" + count);
            this.CurOneChips = count;
        }
    }

    /// <summary>
    /// 第三方传递进来的  按下标计算出按键类型和个数
    /// </summary>
    /// <param name="index"></param>
    internal void OpenFLoatBoxWillChipsPressDown(int index, bool isExternalButton, bool isVerticalButton, Vector3 clickPostionWorldPtn) {
        if (this.m_FloatingBox) {
            long minChips = 0;
            long maxChips = 0;
            float curOdds = -1;
            OGLOKProto.enOddsType type = OGLOKProto.enOddsType.enOdds_1In6;
            var value = TransformTypeFromIndexType(out type, index);
            minChips = this.CurAllMinBlind[(int) type];
            maxChips = this.CurAllMaxBlind[(int) type];
            if (this.CurODDS != null) {
                curOdds = this.CurODDS[(int) type];
            }
            this.m_FloatingBox.Show(clickPostionWorldPtn, minChips, maxChips, curOdds, isVerticalButton);
        }
    }

    internal void CloseFLoatBoxWillChipsPressUp() {
        if (this.m_FloatingBox) {
            this.m_FloatingBox.Close();
        }
    }

    //-----------------------------以下是向服务器发送的几种请求相关（游戏投注／默认发送／前十排行榜／支付一览／ 历史记录／退出	）
    //下注   (根据具体选择的数值一次确认）
    internal void SendNumberClickBet(int index) {
        // Checks the balance before sending: with 5000 shown, 2000 unconfirmed and a 4000 chip,
        // 5000-2000-4000 = -1000, so the not-enough-chips tip shows and nothing is sent.
        if (this.CurTotalJotten - this.CurUnConfirmChips - this.CurOneChips < 0) {
            this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_CHIPS_NOTENOUGT));
            return;
        }
        //选择点击index   index转类型+betstart
        OGLOKProto.enOddsType type;
        var betStart = this.TransformTypeFromIndexType(out type, index);
        long totalBetCount = 0;
        if (mUnConfirmNumberDic.ContainsKey(index)) {
            totalBetCount += mUnConfirmNumberDic[index];
        }
        if (mConfirmBeNumberDic.ContainsKey(index)) {
            totalBetCount += mConfirmBeNumberDic[index];
        }
        // The range check uses the cell's own unconfirmed and confirmed stake plus the new chip.
        // With limits 1000–50000 and 49000 already on the cell, a 2000 chip gives 51000 and shows
        // the out-of-range tip instead of sending.
        totalBetCount = this.CurOneChips + totalBetCount;
        if (this.CurAllMinBlind[(int) type] > totalBetCount ||
            totalBetCount > this.CurAllMaxBlind[(int) type]) {
            this.ShowTipsOutOfRange(index);
            return;
        }
        OGLOKProto.CS_SUBS_SEND_BET bet = new OGLOKProto.CS_SUBS_SEND_BET {
            betType = type,
            betStart = betStart,
            betCount = this.CurOneChips
        };
        string content = UnityEngine.JsonUtility.ToJson(bet);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_SEND_BET, content);
    }

    /// <summary>
    /// 点击按钮两种情况判断是否超范围  把判断交给客户端完成
    /// </summary>
    internal void SendConfirmBet() {
        if (CurErrorOddsIndex == -1) {
            OGLOKProto.SC_SUBS_SEND_BET_CONFIRM bet = new OGLOKProto.SC_SUBS_SEND_BET_CONFIRM {
            };
            var jsonContent = UnityEngine.JsonUtility.ToJson(bet);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int) OGLOKProto.command.SUBS_SEND_BET_CONFIRM,
                jsonContent);
        }
        else {
            var showStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_CONFIRM_ERROR);
            showStr = string.Format(showStr, UIGame12Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame12Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
            ShowTips(showStr);
        }
    }
    //清除投注
    internal void SendClearBet() {
        OGLOKProto.SC_SUBS_SEND_BET_CLEAR bet = new OGLOKProto.SC_SUBS_SEND_BET_CLEAR {
        };
        string content = JsonUtility.ToJson(bet);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_SEND_BET_CLEAR,
            content);
    }

    //取消投注
    internal void SendUndoBet() {
        OGLOKProto.SC_SUBS_SEND_BET_UNDO bet = new OGLOKProto.SC_SUBS_SEND_BET_UNDO {
        };
        string content = JsonUtility.ToJson(bet);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_SEND_BET_UNDO,
            content);
    }

    //重复投注
    internal void SendSameBet() {
        OGLOKProto.SC_SUBS_SEND_SAME_GAME same = new OGLOKProto.SC_SUBS_SEND_SAME_GAME {
        };
        string content = JsonUtility.ToJson(same);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_SEND_SAME_GAME,
            content);
    }
    //2倍投注
    internal void Send2XBet() {
        foreach (var item in this.mUnConfirmNumberDic) {
            //2倍投注之后值在区域内    不区域内随便了
            OGLOKProto.enOddsType type;
            this.TransformTypeFromIndexType(out type, item.Key);
            if (this.CurAllMinBlind[(int) type] > item.Value*2 || item.Value*2 > this.CurAllMaxBlind[(int) type]) {
                this.ShowTipsOutOfRange(item.Key);
                return;
            }
        }
        OGLOKProto.SC_SUBS_SEND_BET_2X bet = new OGLOKProto.SC_SUBS_SEND_BET_2X {
        };
        string content = JsonUtility.ToJson(bet);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_SEND_BET_2X,
            content);
    }

    //请求数据（按钮相关）
    internal void SendDataRequest(enButtonType type, bool isShow = true) {
        //如果没有打开
        if (isShow && !this.HandleDataPageShow(type)) {
            return;
        }
        if (type == enButtonType.Payment) {
            OGLOKProto.SC_SUBS_QUERY_ROW_HISTORY bet = new OGLOKProto.SC_SUBS_QUERY_ROW_HISTORY {
            };

            string content = JsonUtility.ToJson(bet);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_QUERY_ROW_HISTORY,
                content);
        }
        else if (type == enButtonType.Rule) {

        }
        else if (type == enButtonType.History) {
            OGLOKProto.CS_SUBS_QUERY_BALL_LIST bet = new OGLOKProto.CS_SUBS_QUERY_BALL_LIST {
            };
            string content = JsonUtility.ToJson(bet);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_QUERY_BALL_LIST, content);
        }
    }

    /// <summary>
    /// Opens the same leave confirmation as Escape, but with the other game's text keys; choosing
    /// OK calls HandleLeaveRequest.
    /// </summary>
    internal void SendLeaveRequest() {
        this.mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_TITLE_LEAVE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_BOX_CONTENT_LEAVE),
                    HandleLeaveRequest, UIGame12Box.enBoxType.Button_Ok_Close);
    }

    //左边列表点击  右边展示
    internal void SendHistoryDetail(int proide, string type, int roomid) {
        this.mHistoryDetail.OpenHistroyItem(proide, type);
        OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail history = new OGLOKProto.CS_SUBS_QUERY_HISTORY_Detail {
            historyUniqueId = roomid
        };
        var content = JsonUtility.ToJson(history);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, CurGameId, (int)OGLOKProto.command.SUBS_QUERY_HISTORY_Detail, content);
    }

    /// <summary>
    /// 离开房间请求
    /// </summary>
    private void HandleLeaveRequest() {
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_NumbergamePage;
        LMMonoSingleton<GameManager>.GetInstance().gameID = CurGameId;
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        ClientProto.CS_CMD_ROOM_BACKLOBBY cmd = new ClientProto.CS_CMD_ROOM_BACKLOBBY {
            cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY
        };
        string content = JsonUtility.ToJson(cmd);
        NetworkManager.Send(content, false);
    }

    /// <summary>
    /// Handles game messages in two passes. The first pass checks the logic sequence for round and
    /// bet commands. If that check starts a resync, the message is dropped. Otherwise the second
    /// pass routes it to its Process method. Leave and query replies skip the first pass and do not
    /// change LogicSeq. Arguments of any other type are ignored.
    /// </summary>
    private void HandleGameMessageEvent(int iEventID, System.Object args) {
        if (args.GetType() != typeof(Game12_EventArgs_GameMsg)) {
            return;
        }
        var eventArgs = (Game12_EventArgs_GameMsg) args;
        bool retMes = false;
        switch (eventArgs.iCmd) {
            //投注
            case (int)OGLOKProto.command.SUBS_SEND_BET:
                retMes = this.ProcessNeedRevertGame(eventArgs.mBet.logicSeq);
                break;
            //2倍投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_2X:
                retMes = this.ProcessNeedRevertGame(eventArgs.m2xBet.logicSeq);
                break;
            //游戏开始通知
            case (int)OGLOKProto.command.SUBS_GAME_START:
                retMes = this.ProcessNeedRevertGame(eventArgs.mStart.logicSeq);
                break;
            //重复投注
            case (int)OGLOKProto.command.SUBS_SEND_SAME_GAME:
                retMes = this.ProcessNeedRevertGame(eventArgs.mSameBet.logicSeq);
                break;
            //撤销投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_UNDO:
                retMes = this.ProcessNeedRevertGame(eventArgs.mUndoBet.logicSeq);
                break;
            //中奖结果通知
            case (int)OGLOKProto.command.SUBS_GAME_RESULET:
                retMes = this.ProcessNeedRevertGame(eventArgs.mGameRes.logicSeq);
                break;
            //清空投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_CLEAR:
                retMes = this.ProcessNeedRevertGame(eventArgs.mClearBet.logicSeq);
                break;
            //结算中
            case (int)OGLOKProto.command.SUBS_GAME_STOP_BET:
                retMes = this.ProcessNeedRevertGame(eventArgs.mStopBet.logicSeq);
                break;
            //开牌中
            case (int)OGLOKProto.command.SUBS_GAME_DEALING:
                retMes = this.ProcessNeedRevertGame(eventArgs.mDealing.logicSeq);
                break;
            case (int)OGLOKProto.command.SUBS_SEND_BET_CONFIRM:
                retMes = this.ProcessNeedRevertGameForConfirm(eventArgs.mConfirmBet.logicSeq, eventArgs.mConfirmBet.playerid);
                break;
            case (int)OGLOKProto.command.SUBS_BET_ERROR:
                retMes = this.ProcessNeedRevertGame(eventArgs.m_BetError.logicSeq);
                break;
        }
        if (retMes) {
            return;
        }

        switch (eventArgs.iCmd) {
            //投注
            case (int)OGLOKProto.command.SUBS_SEND_BET:
                this.ProcessBet(eventArgs.mBet);
                break;
            //2倍投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_2X:
                this.Process2xBet(eventArgs.m2xBet);
                break;
            //撤销投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_UNDO:
                this.ProcessUndoBet(eventArgs.mUndoBet);
                break;
            //清空投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_CLEAR:
                this.ProcessClearBet(eventArgs.mClearBet);
                break;
            //重复投注
            case (int)OGLOKProto.command.SUBS_SEND_SAME_GAME:
                this.ProcessSameBet(eventArgs.mSameBet);
                break;
            //游戏开始通知
            case (int)OGLOKProto.command.SUBS_GAME_START:
                this.ProcessGameStart(eventArgs.mStart);
                break;
            //停止投注通知
            case (int)OGLOKProto.command.SUBS_GAME_STOP_BET:
                this.ProcessGameStopBet(eventArgs.mStopBet);
                break;
            //开牌中通知
            case (int)OGLOKProto.command.SUBS_GAME_DEALING:
                this.ProcessGameDealing(eventArgs.mDealing);
                break;
            //确认投注
            case (int)OGLOKProto.command.SUBS_SEND_BET_CONFIRM:
                this.ProcessConfirmBet(eventArgs.mConfirmBet);
                break;
            //中奖结果通知
            case (int)OGLOKProto.command.SUBS_GAME_RESULET:
                this.ProcessGameRes(eventArgs.mGameRes);
                break;
            //退出游戏
            case (int)OGLOKProto.command.SUBS_ROOM_BACKLOBBY:
                this.ProcessLeaveGame(eventArgs.mLeaveGame);
                break;
            ///支付一览	
            case (int)OGLOKProto.command.SUBS_QUERY_ROW_HISTORY:
                this.ProcessPaymentHistory(eventArgs.mRowHistoy);
                break;
            //历史详情请求
            case (int)OGLOKProto.command.SUBS_QUERY_HISTORY_Detail:
                this.ProcessHistoryDetail(eventArgs.mHistoyDetail);
                break;
            //游戏中奖历史列表通知
            case (int)OGLOKProto.command.SUBS_QUERY_BALL_LIST:
                this.ProcessGameHistory(eventArgs.mHistory);
                break;
            case (int)OGLOKProto.command.SUBS_BET_ERROR:
                this.ProcessBetError(eventArgs.m_BetError);
                break;
        }
    }

    /// <summary>
    /// On a reconnect whose room data carries a non-zero logicSeq equal to the current one, nothing
    /// has changed and the rebuild is skipped. Every other room-enter event rebuilds the table
    /// through UpdateRoom.
    /// </summary>
    private void HandleRoomRevertEvent(int iEventId, System.Object args) {
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null) {
            return;
        }
        if (roomEnterBody.isReconnect) {
            ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
            var roomData = UnityEngine.JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
            if (roomData.gameStatus.logicSeq != 0 && roomData.gameStatus.logicSeq == this.LogicSeq) {
                return;
            }
        }
        this.UpdateRoom();
    }

    //--------------------------------------收到服务器的几种请求（游戏状态更改，赔率更改，竞猜结果显示改变，房间数据，支付一览，结果，）---------

    //投注
    private void ProcessBet(OGLOKProto.SC_SUBS_SEND_BET bet) {
        // Bet messages for other players are ignored; only this player's bets change the local
        // state.
        if (bet.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        SaveBetDicFormOneBet(true, bet.bet); //加入投注记录
        //记录总共金币
        CurPlayerInfo.jetton = bet.totalJetton;
        CurTotalChips += bet.bet.betCount;
        CurUnConfirmChips += bet.bet.betCount;
        CurTotalJotten = bet.totalJetton;
        this.mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 0f);
        this.mTableButtonsScp.SetMidBetButtonShow();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CHIPS_ADD));
        // SaveBetDicFormOneBet has just updated CurErrorOddsIndex, so an out-of-range cell shows
        // its type's limits right after the bet is accepted.
        if (this.CurErrorOddsIndex != -1) {
            var showStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_CONFIRM_ERROR);
            showStr = string.Format(showStr, UIGame12Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame12Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
            ShowTips(showStr);
        }
    }

    //2倍投注
    private void Process2xBet(OGLOKProto.SC_SUBS_SEND_BET_2X bet2x) {
        if (bet2x.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        if (!string.IsNullOrEmpty(bet2x.errorMsg)) {
            ShowTips(bet2x.errorMsg);
        }
        else {
            if (bet2x.newBetLists == null || bet2x.newBetLists.Length == 0) {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_BET_2XBET));
            }
            else {
                //清除以前数据，用新数据填充
                this.ClearUnConfirmBet();
                foreach (var betItem in bet2x.newBetLists) {
                    //记录投注信息，筹码
                    this.SaveBetDicFormOneBet(true, betItem);
                    this.CurTotalChips += betItem.betCount;
                    this.CurUnConfirmChips += betItem.betCount;
                }
            }
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CHIPS_ADD));
    }

    //撤销投注
    private void ProcessUndoBet(OGLOKProto.SC_SUBS_SEND_BET_UNDO undo) {
        if (undo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        if (mUnConfirmNumberDic.Count == 0) {
            this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_BET_UNDO));
            return;
        }
        this.ClearUnConfirmBet();
        foreach (var betItem in undo.newBetLists) {
            //记录投注信息，筹码
            this.CurTotalChips += betItem.betCount;
            this.CurUnConfirmChips += betItem.betCount;
            this.SaveBetDicFormOneBet(true, betItem);
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CHIPS_ADD));
        if (this.mUnConfirmNumberDic.Count == 0 && this.mConfirmBeNumberDic.Count == 0) {
            this.mTableButtonsScp.SetStartBetButtonShow();
        }
        else if (this.mUnConfirmNumberDic.Count == 0) {
            this.mTableButtonsScp.SetEndBetButtonShow();
        }
        foreach (var item in this.mUnConfirmNumberDic) {
            OGLOKProto.enOddsType type;
            this.TransformTypeFromIndexType(out type, item.Key);
            if (this.CurAllMinBlind[(int) type] > item.Value || item.Value > this.CurAllMaxBlind[(int) type]) {
                this.ShowTipsOutOfRange(item.Key);
                return;
            }
        }
    }

    //清空投注
    private void ProcessClearBet(OGLOKProto.SC_SUBS_SEND_BET_CLEAR clear) {
        if (clear.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        if (mUnConfirmNumberDic.Count == 0) {
            this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_BET_CLEAR));
        }
        else {
            this.ClearUnConfirmBet();
            this.ResetPlayerInfoText(true);
            if (this.mUnConfirmNumberDic.Count == 0 && this.mConfirmBeNumberDic.Count == 0) {
                this.mTableButtonsScp.SetStartBetButtonShow();
            }
            else {
                this.mTableButtonsScp.SetEndBetButtonShow();
            }
        }
    }

    //重复投注
    private void ProcessSameBet(OGLOKProto.SC_SUBS_SEND_SAME_GAME same) {
        if (same.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        if (!string.IsNullOrEmpty(same.errorMsg)) {
            mTableTipsScp.Show(same.errorMsg, 2f);
        }
        else {
            if (same.newBetLists == null || same.newBetLists.Length == 0) {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_BET_SAME));
            }
            else {
                this.ClearUnConfirmBet();
                for (int i = 0; i < same.newBetLists.Length; i++) {
                    this.CurTotalChips += same.newBetLists[i].betCount;
                    this.CurUnConfirmChips += same.newBetLists[i].betCount;
                    this.SaveBetDicFormOneBet(true, same.newBetLists[i]);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_CHIPS_ADD));
                mTableButtonsScp.SetMidBetButtonShow();
            }
        }
    }

    //确认投注   此处可能is自己的，也可能是别人的
    private void ProcessConfirmBet(OGLOKProto.SC_SUBS_SEND_BET_CONFIRM confirm) {
        if (confirm.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            //根据betlist里面数据  知道 总共投注多少＋ 谁投的
            foreach (var betItem in confirm.betConfirm) {
                var index = this.TransformBetTypeIndex(betItem.betType, betItem.betStart);
                this.SaveTotalConfmFromOneBet(betItem);
            }
            return;
        }
        //确认为自己作用
        this.ClearUnConfirmBet();
        foreach (var betItem in confirm.betConfirm) {
            this.CurConfirmBetChips += betItem.betCount;
            this.CurTotalJotten -= betItem.betCount;
            this.SaveBetDicFormOneBet(false, betItem);
        }
        this.mTableButtonsScp.SetEndBetButtonShow();

        // After confirming, nothing is left unconfirmed, so the table total goes to 0.
        this.CurTotalChips = 0;
        this.CurPlayerInfo.jetton = this.CurTotalJotten;
        this.ResetPlayerInfoText();
        this.ShowTips(mArtFontBetConfirmSpt);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_BETCONFIRM));
        this.SendDataRequest(enButtonType.Payment, false);
    }

    //游戏结果通知
    private void ProcessGameRes(OGLOKProto.SC_SUBS_GAME_RESULET res) {
        //动画提前走了，但是数据报警
        if (res.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        Debug.Log("----------> process result");
        if (res.ball[0] == 0) {
            this.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_RESULT_LATER));
            return;
        }

        this.SetGameStatus(OGLOKProto.enGameState.enGameState_result);
        // The conversion changes res.ball in place, so SetResult and SetHightLight below receive
        // the 0-based values.
        this.TransformBallFromServerToLocal(res.ball);

        CurPlayerInfo.playerNickName = res.nowPlayer.nickName;
        CurPlayerInfo.playerid = res.nowPlayer.playerid;
        CurConfirmBetChips = res.nowPlayer.confirmBet;
        CurTotalChips = res.nowPlayer.bet;
        CurTotalJotten = res.nowPlayer.totalJetton;
        CurWinLose = res.nowPlayer.winLose;

        this.mResultScp.SetResult(res.nowPlayer.winLose >= 0, res.ball, res.nowPlayer.winLose,
            res.nowPlayer.confirmBet != 0);
        this.mResultScp.Show(res.nowPlayer.confirmBet != 0 && res.winBet != null && res.winBet.Length > 0);

        if (res.nowPlayer.confirmBet != 0) {
            if (res.winBet != null) {
                for (int i = 0; i < res.winBet.Length; i++) {
                    CurTotalJotten += res.winBet[i].winJetton;
                }
            }
            CurPlayerInfo.jetton = CurTotalJotten;
            this.mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 1f);
            this.mTextInfoScp.SetWinLose(CurWinLose);
            if (res.winBet != null && res.winBet.Length != 0) {
                var tenFlag = false;
                for (int i = 0; i < res.winBet.Length; i++) {
                    // The luck sound plays when any winning bet has a type whose odds are 10 or
                    // more; otherwise the normal win sound plays. Neither plays when nothing was
                    // won.
                    if (this.CurTenWinType.Contains(res.winBet[i].betType)) {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_WIN_LUCK));
                        tenFlag = true;
                        break;
                    }
                }
                if (!tenFlag) {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_OGLOK.OGLOK_WIN));
                } 
            }

        }
        else {
            this.mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, false);
        }
        
        //界面上有赢的投注 闪烁  放最后 效果美  播放完就中杀
        if (this.ShanshuoCor != null) {
            StopCoroutine(ShanshuoCor);
            ShanshuoCor = null;
        }
        // The coroutine's first part runs inside StartCoroutine, so GetWinArray sorts res.ball
        // before this method returns.
        ShanshuoCor = StartCoroutine(this.SetHightLight(res.ball));

        //如果历史纪录要打开
        this.SendDataRequest(enButtonType.History, false);
        this.SendDataRequest(enButtonType.Payment, false);
    }

    //获胜历史记录
    private void ProcessGameHistory(OGLOKProto.SC_SUBS_QUERY_BALL_LIST history) {
        if (history == null || history.his == null) {
            return;
        }
        HistoryData target = new HistoryData {
            balls = new int[history.his.Length, 3],
            count = 0,
            percontage = new int[6]
        };
        for (int i = 0; i < history.his.Length; i++) {
            if (history.his[i].ball != null) {
                //转移
                this.TransformBallFromServerToLocal(history.his[i].ball);
                target.balls[i, 0] = history.his[i].ball[0];
                target.balls[i, 1] = history.his[i].ball[1];
                target.balls[i, 2] = history.his[i].ball[2];
                target.count++;
                target.percontage[history.his[i].ball[0]]++;
                target.percontage[history.his[i].ball[1]]++;
                target.percontage[history.his[i].ball[2]]++;
            }
        }
        for (int i = 0; i < target.percontage.Length; i++) {
            target.percontage[i] = (int)((float)target.percontage[i]/(float) target.balls.Length*100);
        }
        this.m_DataTableHistoryScp.SetData(target);
    }

    //游戏开始通知
    private void ProcessGameStart(OGLOKProto.SC_SUBS_GAME_START start) {
        this.CurWinLose = 0;
        this.ClearAllBetEvent();
        this.ResetPlayerInfoText(false, 0f);
        this.mResultScp.Hide();

        CurUniqueId = start.gameUniqueId;
        this.mTextInfoScp.SetPeriodeText(CurUniqueId);
        //开始投注 并展示相关效果
        print("cur waite time is " + start.waitTime);
        this.SetGameStatus(OGLOKProto.enGameState.enGameState_bet, start.waitTime, start.waitTime);
        ShowTips(mArtFontPlaceBetsSpt);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_PLACEYOURBETS));
        if(!string.IsNullOrEmpty(start.vedioAddress))
            this.m_LiveStreamScp.OnPathPrepared(start.vedioAddress, true);
    }

    //游戏停止下注通知  此时开牌动画已经开始
    private void ProcessGameStopBet(OGLOKProto.SC_SUBS_GAME_STOP_BET status) {
        this.ResetConfirmBet();
        this.ResetPlayerInfoText(false);
        this.SetGameStatus(status.gameStatus);

        CurUniqueId = status.gameUniqueId;
        this.mTextInfoScp.SetPeriodeText(CurUniqueId);
    }

    //开牌中通知
    private void ProcessGameDealing(OGLOKProto.SC_SUBS_GAME_DEALING status) {
        this.ResetConfirmBet();
        this.ResetPlayerInfoText(false);
        this.SetGameStatus(status.gameStatus, 0, 0, false);
        CurUniqueId = status.gameUniqueId;
        this.mTextInfoScp.SetPeriodeText(CurUniqueId);
    } 
    //退出游戏
    private void ProcessLeaveGame(OGLOKProto.SC_SUBS_ROOM_BACKLOBBY leave) {
        if (leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
            return;
        }
        if (leave.result) {
            if (leave.jetton > -999999999) {
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(leave.jetton);
            }
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame") {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);

                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
                if (!string.IsNullOrEmpty(leave.reason) && leave.reason != "0") {
                    int reasonId = 0;
                    if (Int32.TryParse(leave.reason, out reasonId)) {
                        LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)reasonId);

                    }
                    else {
                        LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = leave.reason;
                    }
                }
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");
            }
            
            
        }
        else {
            this.ShowTips(leave.reason);
        }
    }

    //历史投注详情
    private void ProcessHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail detail) {
        if (detail.betLists == null) {
            return;
        }
        this.mHistoryDetail.SetData(detail.betLists, detail.ball, detail.gameId);
    }

    //支付一览
    private void ProcessPaymentHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY history) {
        if (history.his == null) {
            return;
        }
        this.m_DataHishtoryScp.SetData(history.his);
    }

    //游戏断线
    private bool ProcessNeedRevertGame(int iLogicSeq) {
        Debug.LogError("ISEQ:" + iLogicSeq + ":" + this.LogicSeq);
        if (LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2) {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
            LogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
            NetworkManager.SendRevertGame();
            return true;
        }
        LogicSeq = iLogicSeq;
        return false;
    }

    //游戏断线  for 确认下注
    private bool ProcessNeedRevertGameForConfirm(int iLogicSeq,string playerId) {
        Debug.LogError("ISEQ:" + iLogicSeq + ":" + this.LogicSeq);
        if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playerId) == 0 && LogicSeq != iLogicSeq && LogicSeq != iLogicSeq - 1 && LogicSeq != iLogicSeq - 2) {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + LogicSeq);
            LogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
            NetworkManager.SendRevertGame();
            return true;
        }
        LogicSeq = iLogicSeq;
        return false;
    }
    //投注错误
    private void ProcessBetError(OGLOKProto.SC_SUBS_BET_ERROR betError) {
        // Bet errors without a message are ignored.
        if (string.IsNullOrEmpty(betError.errorMsg)) {
            return;
        }
        this.ShowTips(betError.errorMsg);
    }

    internal void ShowTips(string str, float time = 2f) {
        this.mTableTipsScp.Show(str, time);
    }
    internal void ShowTips(Sprite spt, float time = 2f) {
        this.mTableTipsScp.Show(spt, time);
    }

    /// <summary>
    /// Shows the not-enough-chips art for 2 seconds with the no-more-bets sound.
    /// </summary>
    internal void ShowTipsWithTime0() {
        this.mTableTipsScp.Show(this.mArtFontChipsBugouSpt, 2f);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Roulette.ROULETTE_NOMOREBET));
    }

    /// <summary>
    /// Shows the limits of the bet type behind a cell index, formatted through
    /// UIGame12Config.GetKg.
    /// </summary>
    private void ShowTipsOutOfRange(int index)
    {
        OGLOKProto.enOddsType typ;
        this.TransformTypeFromIndexType(out typ, index);
        var showStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_OGLOK.KEY_GAME12_PROMPT_CONFIRM_ERROR);
        showStr = string.Format(showStr, UIGame12Config.GetKg(CurAllMinBlind[(int)typ]), UIGame12Config.GetKg(CurAllMaxBlind[(int)typ]));
        ShowTips(showStr);
    }

    /// <summary>
    /// Lowers the font size one step at a time until the text's preferred width fits its rect
    /// width, then sets the child "image_underline" to that width with a height of 1. Best-fit
    /// resizing is turned off first so the loop controls the size. Any exception, such as a missing
    /// child, is logged and the text is left as it stands.
    /// </summary>
    internal void AddXiahuaxian(Text targetText) {
        try {
            targetText.resizeTextForBestFit = false;
            var txtShowWidth =  targetText.rectTransform.sizeDelta.x;
            var normalWith = targetText.preferredWidth;
            while (txtShowWidth < normalWith) {
                targetText.fontSize--;
                normalWith = targetText.preferredWidth;
            }
            var down = targetText.transform.Find("image_underline") as RectTransform;
            down.sizeDelta = new Vector2(normalWith, 1);
        }
        catch (Exception exception) {
            Debug.LogError("add underline error.\n" + exception.Message);
        }
    }

    internal Sprite GetCardTypeSpt(int index) {
        // Out-of-range indices are clamped: -3 gives the first sprite and a too-large index gives
        // the last.
        index = Mathf.Clamp(index, 0, this.m_CardTypeSpt.Length - 1);
        return this.m_CardTypeSpt[index];
    }

    /// <summary>
    /// Turns server values into 0-based local values in place by subtracting 1 from each, so server
    /// 1 becomes local 0.
    /// </summary>
    private void TransformBallFromServerToLocal(int[] ball) {
        if (ball == null) {
            return;
        }
        for (int i = 0; i < ball.Length; i++) {
            ball[i] = ball[i] - 1;
        }
    }
}
}
