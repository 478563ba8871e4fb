/*
 * Runs the client side of a dice table game that has a banker seat. It rebuilds the table from the
 * lobby's room-enter data, then handles seat, stand-up and game-message events from
 * GlobalEventNotify. Game messages carry a logic sequence number, and ProcessNeedRevertGame checks
 * it before any handler runs; if the number jumps too far, the client asks the server to revert
 * instead of applying the message. A round goes through start and betting, stop-bet, dice dealing,
 * per-chair dice results and a final comparison, and each step updates the UIGame8Player chairs in
 * curTableS. Update runs two countdowns and the dice gestures from per-frame input, sharing the
 * index and time fields with the message handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientProto;
using DaduProto;
using betSure = AduQProto.betSure;
using DG.Tweening;
/// <summary>
/// Scene controller for one table. Fields ending in _v are the vertical-layout copies of the
/// horizontal controls and are written together. The btnDelay sprites are picked by index: 0 goes
/// with a disabled button, 1 with the normal state, and 2 with a request the server has confirmed
/// as pending.
/// </summary>
public class UIGame8Root : MonoBehaviour
{
    /// <summary>
    /// _instance is set in Awake and returned by GetInstance, so other components reach this table
    /// through the last enabled instance.
    /// </summary>
    [SerializeField] private Text tableNum; private static UIGame8Root _instance; [SerializeField]
    private Text minStakes;
    [SerializeField]
    private Text maxStakes;
    [SerializeField]
    private Text pGameNum;
    [SerializeField]
    private Text myStakes;
    [SerializeField]
    private Text tableNum_v;
    [SerializeField]
    private Text minStakes_v;
    [SerializeField]
    private Text maxStakes_v;
    [SerializeField]
    private Button renRoom;
    [SerializeField]
    private Button rules;
    [SerializeField]
    private Button history; [SerializeField]
    private Button history_v;
    [SerializeField]
    private Button standUp;
    [SerializeField]
    private Button sameGame;
    /// <summary>
    /// hisRecord is indexed by RefresHis from the short-history result type; indices 0 to 3 are
    /// used.
    /// </summary>
    [SerializeField]
    private Sprite[] hisRecord;
    /// <summary>
    /// times holds the betting countdown digits; TimeDown reads times[index] with index kept
    /// between 0 and 9.
    /// </summary>
    [SerializeField]
    private Sprite[] times;
    /// <summary>
    /// CD holds the dice-phase countdown digits; CDDown picks tens and units from this array, so it
    /// needs at least ten entries.
    /// </summary>
    [SerializeField]
    private Sprite[] CD;
    [SerializeField]
    private Image TimeCD;
    [SerializeField]
    private Sprite Sieves;
    [SerializeField]
    private GameObject table8;
    /// <summary>
    /// tab8 is the only chair array assigned to curTableS, whatever room size the server reports.
    /// </summary>
    [SerializeField]
    private UIGame8Player[] tab8;
    /// <summary>
    /// Tips is indexed by ShowTipText; indices 0, 1 and 2 are used by ShowTipFont and
    /// ProcessShowOtherBet.
    /// </summary>
    [SerializeField]
    private Sprite[] Tips;
    [SerializeField]
    private GameObject timePg;
    [SerializeField]
    private GameObject timePgMid;
    [SerializeField]
    private Sprite[] btnDelay;
    [SerializeField]
    private GameObject tableSieveAni;
    [SerializeField]
    private GameObject contentHis;
    [SerializeField]
    private GameObject contentHis_v;
    [SerializeField]
    private GameObject ImgWin;
    [SerializeField]
    private GameObject TipsImg; [SerializeField]
    private GameObject TipsTime;
    [SerializeField]
    private UIBandarLiveStream m_LiveStream;
    [SerializeField]
    private Button showDice;
    [SerializeField]
    private Sprite[] See;
    [SerializeField]
    private UIGameWhirlManager mWhirlMgScp;
    [SerializeField]
    public GameObject mHistoryObj;//历史记录按钮


    [SerializeField]
    private Button SHSwitch;
    /// <summary>
    /// Last accepted server logic sequence. It is set from the room snapshot in UpdateRoomInfo,
    /// advanced by ProcessNeedRevertGame, and set to -1 when a revert is requested.
    /// </summary>
    int mLogicSeq;
    /// <summary>
    /// Chair components for the current room, assigned in ProcessPlayerLayout; it stays null until
    /// UpdateRoomInfo has run with a room body.
    /// </summary>
    UIGame8Player[] curTableS;//当前桌子
    /// <summary>
    /// Zero-based chair numbers of occupied seats. Sit-down adds a chair without duplicates,
    /// stand-up removes it, and TableData rebuilds the list from the snapshot.
    /// </summary>
    List<int> tablePeople = new List<int>();
    /// <summary>
    /// Chairs whose bet is already on screen in the current betting phase. ProcessShowOtherBet
    /// reads it to choose the ShowMoneyData flag and then clears it.
    /// </summary>
    List<int> betPeople = new List<int>();
    /// <summary>
    /// True while the betting countdown is running; TimeDown clears it when index drops below zero.
    /// </summary>
    private bool gameStar;
    /// <summary>
    /// Countdown value shared by the betting countdown (TimeDown) and the dice-phase countdown
    /// (CDDown). Whichever handler started the current phase sets it, and both reset it to 9 at the
    /// end.
    /// </summary>
    public int index = 9;
    /// <summary>
    /// Accumulator shared by TimeDown, the shake/swipe wait in Update and DiceStop; each resets it
    /// to 0 when its own threshold fires.
    /// </summary>
    private float time;
    private float timeCD;
    /// <summary>
    /// Chips the local player has on the table, taken from sit-down, reconnect or game-end data.
    /// </summary>
    private long tableMoney;
    /// <summary>
    /// Mirrors the server's same-game (auto-bet) flag for the local chair; when true,
    /// ProcessGameStart does not open the stake page.
    /// </summary>
    private bool sameGameBet = false;
    /// <summary>
    /// -1 means the local player has no seat; otherwise this is the zero-based chair index into
    /// curTableS.
    /// </summary>
    private int myChair = -1; //我的座位号
    public static UIGame8Root GetInstance()
    {
        return _instance;
    }


    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Has to be called from outside before the table works. It starts the live stream and
    /// background music, marks the active game function, subscribes the five room events, greys the
    /// back-to-lobby button and builds the first snapshot through UpdateRoomInfo.
    /// </summary>
    public void MyStart()
    {
        m_LiveStream.MyStart();

        /** 背景音乐 */
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_BG), true);

        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_BanderDaDu;

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        // btnDelay[1] with the grey text colour is the normal look that BoolLobby(false) also
        // applies.
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
        UpdateRoomInfo();
    }
    /// <summary>
    /// diceShow is toggled by the eye button (BigDiceShow); when false, ProcessSieveDealing skips
    /// the large centre dice.
    /// </summary>
    bool diceShow = true;//骰子显示
    bool isSite = false;//是否坐下
    /// <summary>
    /// isPlay is the local player's in-round flag, taken from game start, sit-down or the reconnect
    /// snapshot.
    /// </summary>
    bool isPlay = false;//是否游戏中
    /// <summary>
    /// roomPlya is set once ShowTipFont sees two or more chairs with chips and a banker; BandarEngh
    /// then always returns false.
    /// </summary>
    bool roomPlya = false;//房间已经有玩家了
    /// <summary>
    /// Runs every frame. Both countdowns tick first. While the big dice wait for a roll, one of
    /// three inputs releases SieveShow: a swipe, a strong shake (acceleration squared magnitude
    /// above 8), or 2 seconds passing. DiceStop then watches for the stop gesture. Q and W switch
    /// the screen orientation, and Escape handles leaving.
    /// </summary>
    void Update()
    {
        TimeDown();
        CDDown();
        if (bigSieves)
        {
            // Only the first touch is checked, and only a Moved phase counts as a swipe.
            if (Input.touchCount >= 1)
            {
                if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    Debug.Log("手指 或者鼠标滑动屏幕");
                    bigSievesTrun = true;
                }
            }
            if (Input.acceleration.sqrMagnitude > 8f)
            {
                Debug.Log("当前手机移动的加速度" + Input.acceleration.sqrMagnitude);
                Debug.Log("当前移动的距离为  x" + Input.acceleration.x + " y " + Input.acceleration.y + "z" + Input.acceleration.z);
                bigSievesTrun = true;
                Handheld.Vibrate();

            }
            // Uses the shared time field, so the 2-second fallback counts from the last reset by
            // any of its users.
            time = time + Time.deltaTime;
            if (time > 2)
            {

                Debug.Log("当前时间超过了 2秒了");
                time = 0;
                bigSievesTrun = true;
            }
        }
        DiceStop();
        if (Input.GetKeyDown(KeyCode.Q))
        {
            mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
        }
        // When seated, Escape alternates through btnState: the first press sends a stand-up
        // request and the second a lobby request. An unseated player sends the lobby request at
        // once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isSite)
            {
                if (!btnState)
                {
                    StandUp();
                    btnState = true;

                }
                else
                {
                    HandleBackRoomEvent();
                    btnState = false;

                }
                // Returning here skips nothing else in this frame, because the Escape check is the
                // last step.
                return;
            }
            else
            {
                HandleBackRoomEvent();

            }
        }

    }

    /// <summary>
    /// Betting countdown. It shows times[index] on both countdown images every frame and decrements
    /// index once per accumulated second. From 3 down to 0 it plays a tick each second. Example:
    /// with index 5, ticks sound as it reaches 3, 2, 1 and 0. Once index goes below zero, gameStar
    /// is cleared and index goes back to 9.
    /// </summary>
    private void TimeDown()
    {
        if (gameStar)
        {
            time = time + Time.deltaTime;
            Debug.Log("当前倒计时为" + index);
            // The sprite is set before the decrement, and the reset below runs in the same frame,
            // so times is never read with a negative index.
            timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index];
            timePgMid.transform.Find("Img").GetComponent<Image>().sprite = times[index];
            if (time > 1f)
            {

                time = 0;
                index = index - 1;
                if (index <= 3 && index >= 0)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_TIME));
                }
            }
            if (index < 0)
            {
                gameStar = false;
                index = 9;

            }

        }
    }
    /// <summary>
    /// Shows or hides both countdown panels to match gameStar; nothing in this class calls it, so
    /// outside callers decide when.
    /// </summary>
    public void ShowTimeDown()
    {
        timePgMid.SetActive(gameStar);
        timePg.SetActive(gameStar);
    }
    /// <summary>
    /// Dice-phase countdown shown in TipsTime while tipsCD is set. Values of 10 or more use two
    /// images: index 15 shows CD[1] on TimeCD and CD[5] on ImCD1, with TimeCD moved to x 76. Below
    /// 10 only TimeCD shows CD[index], at x 85.3. When index drops below zero it stops, resets
    /// index to 9 and hides TipsTime.
    /// </summary>
    private void CDDown()
    {
        if (tipsCD)
        {
            timeCD = timeCD + Time.deltaTime;

            if (index >= 10)
            {
                TimeCD.sprite = CD[index / 10];
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
                TimeCD.transform.localPosition = new Vector3(76, 2, 0);

            }
            else
            {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(85.3f, 2, 0);
            }
            if (timeCD >= 1f)
            {
                timeCD = 0;
                index = index - 1;

            }
            if (index < 0)
            {
                tipsCD = false;
                index = 9;
                TipsTime.SetActive(false);

            }

        }
    }
    /// <summary>
    /// Button listeners are added here and removed in OnDisable with the same delegates, so
    /// disabling and re-enabling the object never stacks duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        renRoom.onClick.AddListener(HandleBackRoomEvent);
        rules.onClick.AddListener(OpenRules);
        history.onClick.AddListener(OpenHistory);
        history_v.onClick.AddListener(OpenHistory);
        sameGame.onClick.AddListener(SameGame);
        standUp.onClick.AddListener(StandUp);
        showDice.onClick.AddListener(BigDiceShow);
        SHSwitch.onClick.AddListener(OnClickHS);

    }
    void OnDisable()
    {
        renRoom.onClick.RemoveListener(HandleBackRoomEvent);
        rules.onClick.RemoveListener(OpenRules);
        history.onClick.RemoveListener(OpenHistory);
        history_v.onClick.RemoveListener(OpenHistory);
        sameGame.onClick.RemoveListener(SameGame);
        standUp.onClick.RemoveListener(StandUp);
        showDice.onClick.RemoveListener(BigDiceShow);
        SHSwitch.onClick.RemoveListener(OnClickHS);
    }
    /// <summary>
    /// GetInstanceWithoutCreate is checked first so that teardown at scene unload does not create
    /// the event singleton just to unsubscribe from it.
    /// </summary>
    void OnDestroy()
    {
        renRoom = null;
        rules = null;
        history = null;

        history_v = null;
        m_LiveStream = null;
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        }
    }


    /// 玩家站起
    /// 事件ID
    ///参数
    private void HandleUpdateStandUpEvent(int iEventID, object args)
    {
        Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
        int masterNum = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        EventArgs_StandUp mEventArgs_StandUp = (EventArgs_StandUp)args;

        if (ProcessNeedRevertGame(mEventArgs_StandUp.standUpInfo.logicSeq))
        {
            return;
        }
        int iCHairId = mEventArgs_StandUp.iChairID;
        AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        // The chair's name is read further down, after this point but before InitChair clears it,
        // so InitChair has to stay after the name comparison.
        curTableS[iCHairId].ShowWait(false);
        if (tablePeople.Contains(iCHairId))
        {
            tablePeople.Remove(iCHairId);
        }
        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + iCHairId);
        if (accountBaseInfo.name == curTableS[iCHairId].mName)
        {
            Debug.Log("我站起来了++++++++++++++++++++");
            myChair = -1;
            Debug.Log("当前我的钱为" + accountBaseInfo.coin);
            Debug.Log("当前桌子上的钱为" + tableMoney);
            // While standing, the whole account balance is shown, because no chips are on the
            // table any more.
            myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin);
            UpdateSitBtn(false);
            isSite = false;
        }
        else
        {
            Debug.Log("别人站起来了++++++++++++++++++++");
        }

        Debug.Log("座位号为" + iCHairId);
        curTableS[iCHairId].InitChair(string.Empty, iCHairId);
        // Passing the updated isSite lets UpdateSiteState show the open-seat controls again once
        // the local player stands.
        UpdateSiteState(isSite);
        ShowTipFont();
        if (mEventArgs_StandUp.standUpInfo.reason != null && mEventArgs_StandUp.standUpInfo.reason.Length > 0)
        {

            if (mEventArgs_StandUp.standUpInfo.chair == masterNum)
            {
                if (int.Parse(mEventArgs_StandUp.standUpInfo.reason) > 0)
                {

                    Debug.Log("坐不下去的原因" + mEventArgs_StandUp.standUpInfo.reason);
                    ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)int.Parse(mEventArgs_StandUp.standUpInfo.reason)));


                }
            }
        }
    }

    /// <summary>
    /// Pushes the shared tips page and shows the message for 1 second; if the page or its component
    /// is missing, nothing is shown.
    /// </summary>
    public void ShowTips(string strMsg)
    {
        GameObject tipspage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (tipspage != null)
        {
            UITipsPage page = tipspage.GetComponent<UITipsPage>();
            if (page != null)
            {
                page.OpenTipsPage(strMsg, 1.0f);
            }
        }
    }
    /// 更新房间数据
    /// 事件ID
    ///参数
    private void HandleUpdateRoomDataEvent(int iEventID, object args)
    {
        UpdateRoomInfo();



    }
    /// <summary>
    /// Handles a game message in two passes. The first switch only runs the sequence check on the
    /// message's payload; CMD_START_BET has no sequence and is never checked. If a revert was
    /// requested, the message is dropped. The second switch then dispatches to the matching Process
    /// method, and CMD_START_BET does nothing.
    /// </summary>
    private void HandleGameMessageEvent(int iEventID, object args)
    {
        Debug.Log(args.ToString());
        Game8_EventArgs_GameMsg argg = (Game8_EventArgs_GameMsg)args;
        bool isRevert = false;
        Debug.Log("显示当前的CMD" + argg.iCmd);
        switch (argg.iCmd)
        {

            case GameConfig.CMD_ADDMOREJETTON_POKER_NOT:
                isRevert = ProcessNeedRevertGame(argg.mAddChips.logicSeq);
                break;
            case GameConfig.CMD_GAME_START:
                isRevert = ProcessNeedRevertGame(argg.mGameStart.logicSeq);
                break;
            case GameConfig.CMD_SEND_HAND_POKER_NOT:
                isRevert = ProcessNeedRevertGame(argg.mSendHandCard.logicSeq);
                break;
            case GameConfig.CMD_START_BET:
                break;
            case GameConfig.CMD_GAME_END:
                isRevert = ProcessNeedRevertGame(argg.mCompCardsRes.logicSeq);
                break;
            case GameConfig.CMD_BACK_LOBBY_REQ:
                isRevert = ProcessNeedRevertGame(argg.mBackLobby.logicSeq);
                break;
            case GameConfig.CMD_SAMEGAME_REQ:
                isRevert = ProcessNeedRevertGame(argg.mSameGame.logicSeq);
                break;
            case GameConfig.CMD_STANDUP_REQ:
                isRevert = ProcessNeedRevertGame(argg.mStandUp.logicSeq);
                break;
            case GameConfig.CMD_SEND_BET:
                isRevert = ProcessNeedRevertGame(argg.mSendBet.logicSeq);
                Debug.Log("发送赌注后接收赌注" + isRevert);
                break;

            case GameConfig.CMD_STOP_BET:
                isRevert = ProcessNeedRevertGame(argg.mStopBet.logicSeq);
                break;
            case GameConfig.CMD_DEALING:
                isRevert = ProcessNeedRevertGame(argg.mDealing.logicSeq);
                break;
        }
        if (isRevert)
        {
            return;
        }
        switch (argg.iCmd)
        {
            case GameConfig.CMD_ADDMOREJETTON_POKER_NOT:
                ProcessAddChips(argg.mAddChips);
                break;
            case GameConfig.CMD_GAME_START:
                ProcessGameStart(argg.mGameStart);
                break;
            case GameConfig.CMD_SEND_HAND_POKER_NOT:
                ProcessSendHandCard(argg.mSendHandCard);
                break;
            case GameConfig.CMD_DEALING:
                ProcessSieveDealing(argg.mDealing);
                break;

            case GameConfig.CMD_GAME_END:
                ProcessCompCardsRes(argg.mCompCardsRes);
                break;
            case GameConfig.CMD_START_BET:
                break;
            case GameConfig.CMD_BACK_LOBBY_REQ:
                ProcessLobby(argg.mBackLobby);
                break;
            case GameConfig.CMD_SAMEGAME_REQ:
                ProcessSameGame(argg.mSameGame);
                break;
            case GameConfig.CMD_STANDUP_REQ:
                ProcessStandUp(argg.mStandUp);
                break;
            case GameConfig.CMD_SEND_BET:
                ProcessSendBet(argg.mSendBet);
                break;
            case GameConfig.CMD_STOP_BET:
                ProcessShowOtherBet(argg.mStopBet);
                break;

        }
    }
    /// <summary>
    /// Accepts a message whose sequence is the stored value or up to two ahead, and stores it.
    /// Example: with mLogicSeq 10, sequences 10, 11 and 12 are accepted and stored, while 9 or 13
    /// trigger a revert. A revert sets mLogicSeq to -1, moves the next heartbeat 2 seconds ahead,
    /// sends a revert request and returns true. After -1 only -1, 0 or 1 pass, until UpdateRoomInfo
    /// loads a fresh sequence.
    /// </summary>
    bool ProcessNeedRevertGame(int iLogicSeq)
    {
        UnityEngine.Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
        if (mLogicSeq != iLogicSeq && mLogicSeq != iLogicSeq - 1 && mLogicSeq != iLogicSeq - 2)
        {
            UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;

            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2);

            NetworkManager.SendRevertGame();

            return true;
        }
        else
        {
            mLogicSeq = iLogicSeq;
            return false;
        }
    }
    /// <summary>
    /// gameState is written by ProcessGameStart, sit-down and stop-bet; ShowStakesPage reads it to
    /// decide whether the stake page still applies.
    /// </summary>
    private enGameState gameState;
    private int roomId1;
    /// <summary>
    /// minCoin, maxCoin and banderBuy come from the room's private data in UpdateRoomInfo and set
    /// the stake page limits and the banker buy-in checks.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    private int banderBuy;
    /// <summary>
    /// 游戏开始发牌
    /// </summary>
    /// <param name="gameStart"></param>
    private void ProcessGameStart(SC_SUBS_GAME_START gameStart)
    {
        Debug.Log("游戏开始");
        // StopAllCoroutines also cancels a pending InitPlayer from the last result, which is why
        // HiddenData is called straight away instead.
        StopAllCoroutines();
        HiddenData();
        pGameNum.text = ":" + gameStart.gameUniqueId;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_START));
        AccountBaseInfo playerSelfInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        index = gameStart.waitTime / 1000 > 9 ? 9 : gameStart.waitTime / 1000;
        Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;
        RefresHis(gameStart.shortHistory);
        ShowMask(gameStart.playerIdList);
        bandarId = gameStart.button;
        // A button of -1 means no banker, so no round is played. The local player is marked as not
        // playing this round, and every banker marker is hidden.
        if (gameStart.button == -1)
        {
            Debug.Log("当前没有Bander 无人参加游戏");
            isPlay = false;
            for (int i = 0; i < 8; i++)
            {
                curTableS[i].ShowBander(false);
            }
        }
        else
        {
            gameState = enGameState.enGameState_bet;
            Debug.Log("游戏开始++++++++++++++玩家下注");
            Debug.Log("当前Bander的座位号为" + gameStart.button);
            BanderTween(gameStart.button);
            Debug.Log("当前的座位有" + gameStart.playerIdList.Length);
            // Bets already in the start message are shown at once and recorded in betPeople, so
            // the stop-bet pass treats them as shown.
            for (int i = 0; i < gameStart.playerIdList.Length; i++)
            {
                if (gameStart.playerIdList[i].bet > 0)
                {
                    betPeople.Add(gameStart.playerIdList[i].charId);
                    curTableS[gameStart.playerIdList[i].charId].ShowMoneyData(true, gameStart.playerIdList[i].bet, gameStart.playerIdList[i].jetton, true, false);
                }

            }
            // With auto-bet (same game) on, the stake page is not opened; myChair/isPlay are still
            // updated below.
            if (sameGameBet)
            {
                Debug.Log("我点击了自动下注");

            }
            // Finds the local player's entry to set myChair and isPlay. The stake page opens after
            // a 1-second delay unless auto-bet is on or the local player is the banker.
            for (int i = 0; i < gameStart.playerIdList.Length; i++)
            {
                if (gameStart.playerIdList[i].playerid == playerSelfInfo.id)
                {
                    myChair = gameStart.playerIdList[i].charId;
                    isPlay = true;
                    Debug.Log("自己的座位号为" + myChair);

                    if (!sameGameBet && gameStart.button != gameStart.playerIdList[i].charId)
                    {
                        Debug.Log("当前我拿上桌子的钱为" + gameStart.playerIdList[i].jetton);
                        StartCoroutine(ShowStakesPage(gameStart.playerIdList[i].charId, gameStart.playerIdList[i].jetton));

                    }

                    break;
                }
            }
        }
    }
    /// <summary>
    /// Waits 1 second and opens the stake page only if the game is still in the betting state. A
    /// stop-bet that arrives in that second changes gameState, and the page is then skipped.
    /// </summary>
    IEnumerator ShowStakesPage(int chairId, long jetton)
    {
        yield return new WaitForSeconds(1);
        if (gameState == enGameState.enGameState_bet)
        {
            curTableS[chairId].ShowStakes(minCoin, maxCoin, jetton, index);


        }
    }

    int bandarId = -1;
    /// <summary>
    /// Moves the banker marker. It finds the first chair whose D marker is active, clears the
    /// marker on every chair, then shows it on the new banker's chair. When an old marker existed,
    /// its transform goes to SetDPlayer, which returns a tween, so the move can start from the old
    /// position. Both completion callbacks are empty.
    /// </summary>
    private void BanderTween(int bander)
    {
        int hasBander = -1;
        Transform mDtr = null;
        for (int i = 0; i < curTableS.Length; i++)
        {
            mDtr = curTableS[i].FindActiveDTransform();
            if (mDtr != null)
            {
                hasBander = i;
                break;
            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].SetDPlayer(false, null, false);


        }
        if (hasBander >= 0)//已经有人是当庄了
        {
            curTableS[bander].SetDPlayer(true, mDtr, false).OnComplete(() =>
            {

            });
        }
        else
        {
            curTableS[bander].SetDPlayer(true, null, false).OnComplete(() =>

            {

            });
        }

    }
    /// <summary>
    /// 确定已经放下赌注了
    /// </summary>
    /// <param name="addBet"></param>
    private void ProcessSendBet(SC_SUBS_SEND_BET addBet)
    {
        if (addBet.betCount == 0)
        {
            return;
        }
        if (addBet.iCharId > -1)
        {
            Debug.Log("当前座位ID为" + addBet.iCharId + "赌注为" + addBet.betCount + "我还剩下的钱为" + addBet.allPacketJetton);
            betPeople.Add(addBet.iCharId);
            curTableS[addBet.iCharId].ShowMoneyData(true, addBet.betCount, addBet.totalJetton, true, false);
        }
    }
    /// <summary>
    /// Stop-bet closes betting. The server's game status is taken, and every chair with a positive
    /// bet is shown. Chairs not yet in betPeople get true as the fourth ShowMoneyData argument, and
    /// chairs already shown get false. For the local chair, it checks whether the chips left after
    /// the bet fall below the room minimum. betPeople is cleared at the end for the next round.
    /// </summary>
    private void ProcessShowOtherBet(SC_SUBS_GAME_STOP_BET mStopBet)
    {
        Debug.Log("接收所有人的赌注成功");
        // Tips[2] is shown only when the round has a banker (bandarId not -1).
        if (bandarId != -1)
        {
            ShowTipText(true, 2);
        }
        gameState = mStopBet.gameStatus;
        Debug.Log("此时应该是停止下注状态" + gameState);
        betSure[] mBetSure = mStopBet.chairBetSure;
        for (int i = 0; i < mBetSure.Length; i++)
        {
            if (mBetSure[i].bet <= 0)
            {
                Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");

            }
            else
            {
                Debug.Log("其他人的赌注为" + mBetSure[i].bet);
                Debug.Log("当前下注的人数为" + betPeople.Count);
                if (!betPeople.Contains(mBetSure[i].charId))
                {
                    curTableS[mBetSure[i].charId].ShowMoneyData(true, mBetSure[i].bet, mBetSure[i].totalJetton, true, false);

                }
                else
                {
                    curTableS[mBetSure[i].charId].ShowMoneyData(true, mBetSure[i].bet, mBetSure[i].totalJetton, false, false);

                }

                if (mBetSure[i].charId == myChair)
                {


                    // Example: totalJetton 5000, bet 3000, minCoin 2500. The remaining 2000 is
                    // below 2500, so the take-coin page opens and is offered the wallet off the
                    // table (allPacketJetton minus totalJetton).
                    if (mBetSure[i].totalJetton - mBetSure[i].bet < minCoin)
                    {
                        GameObject banderTip = UGUITools.Push(UGUITools.S_GAME8_UIBDDADUTip, GameConfig.GAME_NAME_BANDARDADU);
                        if (banderTip != null)
                        {
                            UIBandarTip mUITakeCoinPage = banderTip.GetComponent<UIBandarTip>();
                            if (mUITakeCoinPage != null)
                            {
                                mUITakeCoinPage.OpenTakeCoinPage(mBetSure[i].allPacketJetton - mBetSure[i].totalJetton, minCoin, banderBuy, roomId1, myChair);

                            }
                        }
                    }
                    Debug.Log("我的座位是" + myChair + "当前下发的座位是" + mBetSure[i].charId + "我拿上桌子的赌注" + mBetSure[i].totalJetton + "我的押注" + mBetSure[i].bet);
                    Debug.Log("接收自己的赌注成功");
                    // The account coin is updated from the server's full wallet figure, not from a
                    // local calculation.
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(mBetSure[i].allPacketJetton);
                }
            }

        }
        betPeople.Clear();
    }
    /// <summary>
    /// 添加筹码
    /// </summary>
    /// <param name="addChips">Add chips.</param>
    private void ProcessAddChips(DaduProto.SC_SUBS_ADD_CHIPS addChips)
    {
        Debug.Log("接收我新添加的筹码");
        if (myChair == addChips.iCharId)
        {
            curTableS[myChair].AddChips(addChips.addToJetton - addChips.bet);
            Debug.Log("当前我接收的筹码为" + addChips.addToJetton + "添加前我所有的筹码" + addChips.allPacketJetton + "当前我的押注为" + addChips.bet);
            long coin = addChips.allPacketJetton - addChips.addToJetton;
            myStakes.text = MoneyConvert.GetThousandsSeparator(coin);


            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(coin);
        }
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUBUY);

    }
    /// <summary>
    /// bigSieves marks the wait for a roll gesture, bigSievesTrun is the signal that releases
    /// SieveShow, and tipsCD runs the CDDown countdown.
    /// </summary>
    bool bigSievesTrun = false;
    bool bigSieves = false;
    bool tipsCD = false;
    /// <summary>
    /// Enters the dice phase. It stops the betting countdown and starts the dice countdown from the
    /// wait time in whole seconds, with no cap, so CDDown may need two digits. All chairs start
    /// spinning dice. Only a seated, playing local player with diceShow on gets the large centre
    /// dice and the gesture wait.
    /// </summary>
    private void ProcessSieveDealing(SC_SUBS_GAME_DEALING mDeling)
    {
        Debug.Log("进入筛子转动页面");
        gameStar = false;
        index = mDeling.waitTime / 1000;
        tipsCD = true;
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].ShowSieveAni(true, 0, 0);
        }
        Debug.Log("当前我的座位为" + myChair + "当前我在游戏中的状态为" + isPlay);
        if (myChair != -1 && isPlay)
        {
            if (diceShow)
            {
                Debug.Log("显示中间的大筛子");
                bigSieves = true;
                tableSieveAni.transform.Find("Anima").gameObject.SetActive(true);
                tableSieveAni.transform.Find("Anima/70025").GetComponent<SpriteRenderer>().sprite = Sieves;
                tableSieveAni.transform.Find("Anima/70026").GetComponent<SpriteRenderer>().sprite = Sieves;
                TipsTime.SetActive(true);
                ShowTipText(false, 0);
                StartCoroutine(SieveShow());

            }
        }
    }
    /// <summary>
    /// Waits for Update to set bigSievesTrun through a swipe, shake or the 2-second fallback. It
    /// then clears both flags, sets both dice animators' Point parameter to 7 and turns on
    /// bigDiceStop so that DiceStop begins watching for the stop gesture.
    /// </summary>
    IEnumerator SieveShow()
    {
        yield return new WaitUntil(() => { return bigSievesTrun; });
        Debug.Log("进入筛子转动");
        bigSieves = false;
        bigSievesTrun = false;
        tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", 7);
        tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", 7);
        bigDiceStop = true;
    }
    bool bigDiceStop = false;
    /// <summary>
    /// While bigDiceStop is set, StopDice fires on a held mouse button once time passes 1 second,
    /// on a new touch at any moment, or on a shake after 0.6 seconds. Each trigger resets time, and
    /// the flag stays set until ProcessSendHandCard handles the local chair's dice, so further
    /// gestures send further stop requests.
    /// </summary>
    void DiceStop()
    {
        if (bigDiceStop)
        {
            time += Time.deltaTime;
            if (time > 1)
            {
                if (Input.GetMouseButton(0))
                {
                    StopDice();
                    time = 0;
                }

            }
            if (Input.touchCount >= 1)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    StopDice();
                    time = 0;
                }
            }
            if (time > 0.6f)
            {
                if (Input.acceleration.sqrMagnitude > 8f)
                {
                    StopDice();
                    time = 0;
                    Handheld.Vibrate();

                }
            }
        }
    }

    /// <summary>
    /// Shows one chair's dice values. It hides the betting countdowns, and when cardList is
    /// non-empty it stops that chair's spin on the first two values, playing a sound if the chair
    /// is the local player's. For the local playing chair it also ends the stop-gesture watch, sets
    /// the large dice animators to the real values and hides them after 4.1 seconds.
    /// </summary>
    private void ProcessSendHandCard(SC_SUBS_SEND_HAND_CARD sendHandCard)
    {
        Debug.Log("开始接收筛子的值并停止动画");
        if (bandarId != -1)
        {
            ShowTipText(false, 0);
        }
        timePg.SetActive(false);
        timePgMid.SetActive(false);
        if (sendHandCard.cardList.Length > 0)
        {
            // A non-empty cardList is read as holding at least two values, at indices 0 and 1.
            Debug.Log("当前座椅位置为" + sendHandCard.charId + "当前筛子一值为" + sendHandCard.cardList[0] + "二值为" + sendHandCard.cardList[1]);
            curTableS[sendHandCard.charId].ShowSieveAni(true, sendHandCard.cardList[0], sendHandCard.cardList[1]);
            if (sendHandCard.charId == myChair)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_PLAYRSELF));
            }
        }
        else
        {
            Debug.Log("+++++++++++++++++筛子没收到值");
        }

        if (myChair == sendHandCard.charId)
        {
           
            if (isPlay)
            {
                bigDiceStop = false;
                time = 0;
                Debug.Log("当前我的座位号为" + myChair);
                Debug.Log("左边筛子数为" + sendHandCard.cardList[0]);
                tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", sendHandCard.cardList[0]);
                tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", sendHandCard.cardList[1]);
                StartCoroutine(DiceClose());
            }
        }
    }
    /// <summary>
    /// Hides the large dice 4.1 seconds after their final values are set, so the roll-to-result
    /// animation has that long to play.
    /// </summary>
    IEnumerator DiceClose()
    {

        yield return new WaitForSeconds(4.1f);

        tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the final comparison. Winners (winJetton above 0) get the win display, and the local
    /// winner also gets the win banner, a win sound and an updated wallet. Losers get the loss
    /// display, with winJetton passed as the loss amount. Each entry's hole dice are then shown
    /// without spinning. After 5.5 seconds InitPlayer clears this result UI.
    /// </summary>
    private void ProcessCompCardsRes(SC_SUBS_COMP_CARDS_RES compCardsRes)
    {
        Debug.Log("进入筛子比较页面");
        Debug.Log("当前的玩家数量为" + compCardsRes.AllPlayerCmpRes.Length);
        if (compCardsRes.AllPlayerCmpRes.Length > 0)
        {
            CmpPlayer[] cmpPlayer = compCardsRes.AllPlayerCmpRes;
            for (int i = 0; i < cmpPlayer.Length; i++)
            {
                Debug.Log("座位号为" + cmpPlayer[i].CharId + "得的人当前下了多少注" + cmpPlayer[i].bet + "当前赢得钱" + cmpPlayer[i].winJetton
                    + "当前输的钱?" + cmpPlayer[i].feeJetton + "当前拿上桌子的筹码" + cmpPlayer[i].totalJetton);
                if (cmpPlayer[i].winJetton > 0)
                {
                    curTableS[cmpPlayer[i].CharId].ShowWinOrLoss(true, cmpPlayer[i].winJetton, 0, cmpPlayer[i].totalJetton, cmpPlayer[i].bet);
                    if (cmpPlayer[i].playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        ImgWin.SetActive(true);
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_WIN));
                        tableMoney = cmpPlayer[i].totalJetton;
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(cmpPlayer[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + cmpPlayer[i].allPacketJetton);
                        // continue skips the hole-dice display below for the local winning
                        // player's entry.
                        continue;

                    }
                    else
                    {
                        curTableS[cmpPlayer[i].CharId].ShowWin(true);
                    }

                }
                else
                {
                    curTableS[cmpPlayer[i].CharId].ShowWin(false);
                    curTableS[cmpPlayer[i].CharId].ShowWinOrLoss(false, 0, cmpPlayer[i].winJetton, cmpPlayer[i].totalJetton, cmpPlayer[i].bet);
                    if (cmpPlayer[i].playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        tableMoney = cmpPlayer[i].totalJetton;
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(cmpPlayer[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + cmpPlayer[i].allPacketJetton);

                    }
                }
                if (cmpPlayer[i].holeCards.Length > 0)
                {
                    curTableS[cmpPlayer[i].CharId].ShowSieveAni(false, cmpPlayer[i].holeCards[0], cmpPlayer[i].holeCards[1]);

                }
            }
            // Only the first entry's holeCards length is checked to decide whether the
            // missing-dice tip is shown.
            if (cmpPlayer[0].holeCards.Length <= 0)
            {
                Debug.Log("没收到筛子的值");
                GameObject tipspage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipspage != null)
                {
                    UITipsPage page = tipspage.GetComponent<UITipsPage>();
                    if (page != null)
                    {
                        page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_NETPROBLEM), 1.0f);
                    }
                }
            }
        }
        tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);
        StartCoroutine(InitPlayer(5.5f));

    }
    /// <summary>
    /// Delayed cleanup. ProcessGameStart and UpdateRoomInfo cancel it through StopAllCoroutines and
    /// call HiddenData themselves.
    /// </summary>
    IEnumerator InitPlayer(float time)
    {
        yield return new WaitForSeconds(time);
        HiddenData();
    }
    /// <summary>
    /// Hides the win banner, the large dice and every chair's dice; it is the reset between rounds.
    /// </summary>
    private void HiddenData()
    {
        Debug.Log("隐藏多余UI");
        ImgWin.SetActive(false);
        tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HiddenSieves();
        }
    }
    /// <summary>
    /// 站起坐下
    /// </summary>
    private void ProcessStandUp(SC_SUBS_WILL_STANDUP StandUp)
    {
        if (StandUp.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (StandUp.willStandUp)
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
                GameObject tipspage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipspage != null)
                {
                    UITipsPage page = tipspage.GetComponent<UITipsPage>();
                    if (page != null)
                    {
                        page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_STANDUP), 1.0f);
                    }
                }
                BoolLobby(false);
            }
            else
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
            }
        }
    }
    /// <summary>
    /// Sets the stand-up button look from a flag: btnDelay[2] with dark text when true, btnDelay[1]
    /// with grey text when false.
    /// </summary>
    void BoolStand(bool isStand)
    {
        if (isStand)
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
        }
        else
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
        }
    }
    /// <summary>
    /// Server answer to the local back-to-lobby request, with the same pattern as ProcessStandUp. A
    /// pending lobby request resets the stand-up button, so the two pending looks are not shown at
    /// once.
    /// </summary>
    private void ProcessLobby(SC_SUBS_WILL_LOBBY lobby)
    {
        if (lobby.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (lobby.willLobby)
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
                GameObject tipspage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipspage != null)
                {
                    UITipsPage page = tipspage.GetComponent<UITipsPage>();
                    if (page != null)
                    {
                        page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_LOBBY), 1.0f);
                    }
                }

                BoolStand(false);

            }
            else
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

            }

        }
    }
    /// <summary>
    /// Sets the back-to-lobby button look from a flag, using the same two sprites and colours as
    /// BoolStand.
    /// </summary>
    void BoolLobby(bool isLobby)
    {
        if (isLobby)
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);

        }
        else
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

        }
    }
    /// <summary>
    /// Server answer to the local same-game request. Besides the button look it stores the flag in
    /// sameGameBet, which ProcessGameStart uses to skip the stake page.
    /// </summary>
    private void ProcessSameGame(SC_SUBS_WILL_SAME_GAME SameGame)
    {
        if (SameGame.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            Debug.Log("当前自动下注的状态为");
            if (SameGame.willSameGame)
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
                sameGameBet = true;
            }
            else
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
                sameGameBet = false;
            }

        }
    }
    void BoolSame(bool same)
    {
        if (same)
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1);
        }
        else
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
        }
    }

    /// <summary>
    /// Room-enter event. On a reconnect whose snapshot sequence is non-zero and equals mLogicSeq,
    /// the client is already in sync and nothing is rebuilt. In every other case the table is
    /// rebuilt from the snapshot.
    /// </summary>
    private void HandleRoomRevertEvent(int iEventId, object args)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (body == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = body.roomInfo;
        DaduProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        if (body.isReconnect && fixRoomTexasInfo.gameStatus.logicSeq != 0 && fixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        UpdateRoomInfo();
    }
    /// <summary>
    /// 更新房间信息
    /// </summary>
    private void UpdateRoomInfo()
    {
        StopAllCoroutines();
         SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (body != null)
        {
            UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUBUY);//关闭输了金币的倒计时
            // A reconnect body shows a short tip that the revert finished.
            if (body.isReconnect)
            {
                GameObject tipspage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipspage != null)
                {
                    UITipsPage page = tipspage.GetComponent<UITipsPage>();
                    if (page != null)
                    {
                        Debug.Log("显示断线重连++++");
                        page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_REVERT_OVER), 1.0f);
                    }
                }
            }

            ClientProto.FixRoomInfo roomInfo = body.roomInfo;
            // Null room data is only logged; the code goes on to read from it.
            if (roomInfo == null)
            {
                UnityEngine.Debug.LogError("RoomInfo is null !!");
            }
            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                UnityEngine.Debug.LogError("fixRoomPrivate is null !!");
            }
            DaduProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(fixRoomPrivate);
            if (fixRoomTexasInfo == null)
            {
                UnityEngine.Debug.LogError("fixRoomTexasInfo is null !!");
            }
            tableNum.text = "<color=#FFDE00>" + GetRoomType((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            tableNum_v.text = "<color=#FFDE00>" + GetRoomType((enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            minStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.minGold);
            minStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.minGold);
            minCoin = fixRoomTexasInfo.minGold;
            maxStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.maxGold);
            maxStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.maxGold);
            maxCoin = fixRoomTexasInfo.maxGold;
            banderBuy = fixRoomTexasInfo.bandarBuyIn;
            timePg.SetActive(false);
            pGameNum.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
            // The snapshot sequence becomes the base for ProcessNeedRevertGame, so a client that
            // asked for a revert resyncs here.
            mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;
            Debug.Log("当前赋值 的数字为" + mLogicSeq);
            // The countdown is capped at 9 because times holds only the digits 0 to 9.
            index = body.countDownTime > 9 ? 9 : body.countDownTime;
            gameStar = body.isCountDownStart;
            ProcessPlayerLayout(body);
            HiddenData();
            UnityEngine.Debug.LogError("isContDownStart:" + body.isCountDownStart);
            ProcessGameStatus(fixRoomTexasInfo.gameStatus, body.isCountDownStart);
            m_LiveStream.OnPathPrepared(fixRoomTexasInfo.gameStatus.vedioAddress, true);
        }
    }
    /// <summary>
    ///  更新当前房间的状态
    /// </summary>
    /// <param name="gameStatus"></param>
    /// <param name="isF">If set to <c>true</c> is f.</param>
    private void ProcessGameStatus(SC_SUBS_GAME_STATUS gameStatus, bool isF)
    {

        enHistoryWinShortType[] his = gameStatus.shortHistory;
        RefresHis(his);
        ChairStatus[] chairState = gameStatus.chairStatusList;
        switch (gameStatus.gameStatus)
        {
            case 0:
                Debug.Log("等待下注界面");
                ShowMask(chairState);
                break;
            case 1:
                Debug.Log("进入下注阶段===========");
                // curOpRemainSec is in milliseconds; 12500 becomes 12 and is capped to 9, and 4200
                // becomes 4.
                index = gameStatus.curOpRemainSec / 1000 > 9 ? 9 : gameStatus.curOpRemainSec / 1000;
                Debug.Log("当前剩余时间为" + index);
                gameStar = true;
                timePg.SetActive(true);
                bandarId = gameStatus.button;
                if (myChair > -1)
                {
                    if (chairState[myChair].bet == 0 && myChair != bandarId)
                    {
                        curTableS[myChair].ShowStakes(minCoin, maxCoin, chairState[myChair].jetton, index);

                    }

                }
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus);
                break;
            case 2:
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus);
                ShowTableSieve(chairState);
                Debug.Log("进入筛子转动页面");
                timePg.SetActive(false);
                timePgMid.SetActive(false);
                index = gameStatus.curOpRemainSec / 1000;
                tipsCD = true;


                // The dice loop reads chairState by the same index as curTableS, so when the
                // lengths differ it logs and returns before drawing any dice.
                if (curTableS.Length != chairState.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;

                }
                for (int j = 0; j < curTableS.Length; j++)
                {
                    if (chairState[j].cardList.Length > 0)
                    {


                        Debug.Log("当前筛子一值为" + chairState[j].cardList[0] + "二值为" + chairState[j].cardList[1]);
                        curTableS[j].ShowSieveAni(false, chairState[j].cardList[0], chairState[j].cardList[1]);
                    }
                    else
                    {
                        Debug.Log("筛子一直转动 但是目前还没有值");
                        curTableS[j].ShowSieveAni(true, 0, 0);
                    }
                }
                break;
            case 3:
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus);
                ShowTableSieve(chairState);
                Debug.Log("显示各个筛子的转动结果==========");
                timePg.SetActive(false);
                timePgMid.SetActive(false);
                index = gameStatus.curOpRemainSec / 1000;
                tipsCD = true;

                if (curTableS.Length != chairState.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;

                }
                for (int j = 0; j < curTableS.Length; j++)
                {
                    if (chairState[j].cardList.Length > 0)
                    {
                        Debug.Log("当前筛子一值为" + chairState[j].cardList[0] + "二值为" + chairState[j].cardList[1]);
                        curTableS[j].ShowSieveAni(false, chairState[j].cardList[0], chairState[j].cardList[1]);
                    }
                    else
                    {
                        Debug.Log("筛子一直转动 但是目前还没有值");
                        curTableS[j].ShowSieveAni(true, 0, 0);
                    }
                }
                break;
            case 4:
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus, true);
                ShowTableSieve(chairState);

                for (int j = 0; j < curTableS.Length; j++)
                {
                    if (chairState[j].cardList.Length > 0)
                    {
                        Debug.Log("当前筛子一值为" + chairState[j].cardList[0] + "二值为" + chairState[j].cardList[1]);
                        curTableS[j].ShowSieveAni(false, chairState[j].cardList[0], chairState[j].cardList[1]);
                    }
                    else
                    {
                        Debug.Log("需要筛子的值2");
                    }
                }
                Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");
                if (gameStatus.lastResult.AllPlayerCmpRes.Length > 0)
                {
                    for (int j = 0; j < gameStatus.lastResult.AllPlayerCmpRes.Length; j++)
                    {
                        if (gameStatus.lastResult.AllPlayerCmpRes[j].winJetton > 0)//赢
                        {
                            Debug.Log("当前 赢了为" + gameStatus.lastResult.AllPlayerCmpRes[j].winJetton + "桌子上的钱为"
                                + gameStatus.lastResult.AllPlayerCmpRes[j].totalJetton);
                            Debug.Log("当前 赢家筹码为" + gameStatus.lastResult.AllPlayerCmpRes[j].bet);
                            curTableS[gameStatus.lastResult.AllPlayerCmpRes[j].CharId].ShowWinOrLoss(true, gameStatus.lastResult.AllPlayerCmpRes[j].winJetton, 0, gameStatus.lastResult.AllPlayerCmpRes[j].totalJetton, gameStatus.lastResult.AllPlayerCmpRes[j].bet);

                        }
                        else//输
                        {

                            Debug.Log("当前输了为" + gameStatus.lastResult.AllPlayerCmpRes[j].winJetton + "桌子上的钱为"
                               + gameStatus.lastResult.AllPlayerCmpRes[j].totalJetton);
                            Debug.Log("当前输家筹码为" + gameStatus.lastResult.AllPlayerCmpRes[j].bet);
                            curTableS[gameStatus.lastResult.AllPlayerCmpRes[j].CharId].ShowWinOrLoss(false, 0, gameStatus.lastResult.AllPlayerCmpRes[j].winJetton, gameStatus.lastResult.AllPlayerCmpRes[j].totalJetton, gameStatus.lastResult.AllPlayerCmpRes[j].bet);
                        }
                    }
                }
                StartCoroutine(InitPlayer(5.5f));
                break;
        }

    }
    /// 玩家坐下
    /// 事件ID
    ///参数
    private void HandleUpdateSitdownEvent(int iEventID, object args)
    {

        EventArgs_SitDown mEventArgs_SitDown = (EventArgs_SitDown)args;
        if (ProcessNeedRevertGame(mEventArgs_SitDown.sitdownInfo.logicSeq))
        {
            return;
        }
        int iCHairId = mEventArgs_SitDown.iChairID;
        if (iCHairId < 0)
        {
            GameObject messageboxpage = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (messageboxpage != null)
            {
                UIMessageBoxPage page = messageboxpage.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT), HandleSitdownMessageBoxEvent);
                }
            }
            return;
        }
        RoomMember roomMember = mEventArgs_SitDown.sitdownInfo.member;
        AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        // tableMoney takes the jetton of whoever sat down, so it holds another player's chips when
        // the event is for another seat.
        tableMoney = roomMember.jetton;

        // touzhu is true when the member's chips exceed the banker buy-in; example: 150000 against
        // a buy-in of 100000 gives true. It is passed as the third InitPlayerHead argument.
        bool touzhu = false;
        if (roomMember.jetton > banderBuy)
        {
            touzhu = true;
        }
        if (roomMember.id != accountBaseInfo.id)
        {
            Debug.Log("别人坐下了++++++++++++++++++++");
            curTableS[mEventArgs_SitDown.iChairID].InitPlayerHead(roomMember, false, touzhu);
            bool isinGame = mEventArgs_SitDown.sitdownInfo.isPlaying;
            Debug.Log("当前坐下时是否可以加入游戏" + isinGame);
            curTableS[mEventArgs_SitDown.iChairID].ShowWait(!isinGame);
            curTableS[mEventArgs_SitDown.iChairID].HiddenMask(!isinGame);


        }
        else
        {


            UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUBUY);//关闭输了金币的倒计时
            myChair = iCHairId;
            // The wallet text is account coin minus the chips just taken to the table.
            myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin - tableMoney);
            Debug.Log("我坐下了++++++++++++++++++++");
            isPlay = mEventArgs_SitDown.sitdownInfo.isPlaying;
            UpdateSitBtn(true);
            isSite = true;
            curTableS[mEventArgs_SitDown.iChairID].InitPlayerHead(roomMember, true, touzhu);
            if (isPlay)
            {
                gameState = enGameState.enGameState_bet;
                StartCoroutine(ShowStakesPage(mEventArgs_SitDown.iChairID, roomMember.jetton));

            }
            Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
            curTableS[mEventArgs_SitDown.iChairID].ShowWait(!isPlay);
            curTableS[mEventArgs_SitDown.iChairID].HiddenMask(!isPlay);
        }
        if (!tablePeople.Contains(iCHairId))
            tablePeople.Add(iCHairId);
        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + iCHairId);

        Debug.Log("座位号为" + iCHairId);
        curTableS[mEventArgs_SitDown.iChairID].ShowMoneyData(isPlay, 0, tableMoney, true, false);
        UpdateSiteState(isSite);
        ShowTipFont();

    }
    /// <summary>
    /// Maps the room type to its localized label; a type outside the five cases gives an empty
    /// string.
    /// </summary>
    private string GetRoomType(enRoomType roomType)
    {
        string strRet = string.Empty;
        switch (roomType)
        {
            case enRoomType.enRoomType_Smallest:
                strRet = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case enRoomType.enRoomType_Small:
                strRet = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case enRoomType.enRoomType_Medium:
                strRet = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case enRoomType.enRoomType_Large:
                strRet = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;
            case enRoomType.enRoomType_VIP:
                strRet = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return strRet;
    }
    /// <summary>
    /// OK handler for the failed-sit message box; it only closes the box.
    /// </summary>
    private void HandleSitdownMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }
    /// <summary>
    /// 进入房间时重连逻辑5人还是8人
    /// </summary>
    /// <param name="roomEnterBody"></param>
    #region 排序
    private void ProcessPlayerLayout(SC_CMD_ROOM_ENTER_body roomEnterBody)
    {
        if (roomEnterBody == null)
        {
            return;
        }
        FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        RoomMember[] memberList = roomEnterBody.memberlist;
        curMaxTable = roomInfo.maxmember;
        if (curMaxTable == 5)
        {
            table8.SetActive(true);
            curTableS = tab8;
            TableData(5, memberList, roomInfo.roomId);

        }
        else
        {
            table8.SetActive(true);
            curTableS = tab8;
            TableData(8, memberList, roomInfo.roomId);

        }
    }
    /// <summary>
    /// Room capacity from the server; UpdateSiteState treats the table as full once tablePeople
    /// reaches it.
    /// </summary>
    private int curMaxTable;//当前桌子的人数
    /// <summary>
    /// Resets every chair, then rebuilds tablePeople and player heads from the snapshot.
    /// chairStatusList is read by seat position, so it needs at least as many entries as curTableS.
    /// Each occupied seat is matched to a member by chair number and drawn as self or other.
    /// Finally IsWatch decides whether the stand-up and same-game buttons are enabled.
    /// </summary>
    private void TableData(int tableNum, RoomMember[] member, string roomId)
    {
        SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        DaduProto.FixRoomTexasInfo mQiuQiuGameStatus = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        DaduProto.ChairStatus[] chairState = mQiuQiuGameStatus.gameStatus.chairStatusList;

        tablePeople.Clear();

        AccountBaseInfo playerSelfInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        for (int i = 0; i < curTableS.Length; i++)
        {
            // InitChair runs on every chair first so that seats emptied since the last snapshot
            // are cleared.
            curTableS[i].InitChair(roomId, i);//只需要走座椅

            if (chairState[i].bIsSet)//如果座位已经设置了
            {
                tablePeople.Add(i);
                for (int j = 0; j < member.Length; j++)
                {
                    if (chairState[i].charId == member[j].chair)
                    {
                        if (playerSelfInfo.id == member[j].id)
                        {
                            curTableS[chairState[i].charId].InitPlayerHead(member[j], true, chairState[i].isBandarSit);
                        }
                        else
                        {

                            curTableS[chairState[i].charId].InitPlayerHead(member[j], false, chairState[i].isBandarSit);
                        }
                        break;

                    }

                }

            }

        }
        Debug.Log("当前座位上的人数为" + tablePeople.Count);
        ShowTipFont();
        myStakes.text = MoneyConvert.GetThousandsSeparator(playerSelfInfo.coin);
        if (IsWatch())
        {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.enabled = false;
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1);
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.enabled = false;
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1);
            UpdateSiteState(false);
        }
        else
        {


            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
            UpdateSiteState(true);

        }
    }
    /// <summary>
    /// 显示底部提示字样
    /// </summary>
    private void ShowTipFont()
    {
        int coin = 0;
        bool hasBander = false;
        for (int i = 0; i < curTableS.Length; i++)
        {

            if (curTableS[i].curJetton > 0)
            {
                coin = coin + 1;

            }
        }
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (curTableS[i].isBander == true)
            {
                hasBander = true;
                break;
            }
        }
        Debug.Log("当前玩家的人数为" + coin + "当前是否有Bandar" + hasBander);
        // Example: three chairs with chips and no banker give Tips[0] and leave roomPlya
        // unchanged.
        if (coin >= 2 && hasBander == false)
        {
            ShowTipText(true, 0);
            Debug.Log("玩家人数》2  等待bander");
        }
        else if (coin >= 2 && hasBander == true)
        {
            ShowTipText(false, 0);
            roomPlya = true;
        }
        //只有一个玩家
        if (coin == 1)
        {
            if (hasBander == true)
            {
                ShowTipText(true, 1);
                Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            }
            else
            {
                ShowTipText(true, 0);
                Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }

        }
        if (coin <= 0)
        {
            ShowTipText(false, 0);
        }
    }

    /// <summary>
    /// Returns true when the local account is not in the member list. It resets myChair and isPlay
    /// first. On a match it restores the seat, wallet text, table chips, account coin and the
    /// same-game, stand-up and lobby flags and button looks from that chair's status.
    /// </summary>
    private bool IsWatch()
    {
        bool bisWatch = true;

        AccountBaseInfo myInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        DaduProto.FixRoomTexasInfo mQiuQiuGameStatus = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        DaduProto.ChairStatus[] chairState = mQiuQiuGameStatus.gameStatus.chairStatusList;
        if (myInfo != null && body != null)
        {
            string myId = myInfo.id;
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < body.memberlist.Length; i++)
            {
                RoomMember member = body.memberlist[i];
                if (member.id == myId)
                {

                    myChair = member.chair;
                    Debug.Log("我的座位为++++++++++++++++" + myChair);
                    bisWatch = false;
                    Debug.Log("当前我的筹码为" + member.jetton);
                    Debug.Log("当前我钱包的钱为" + chairState[member.chair].allPacketJetton);
                    // The off-table wallet is the wallet total minus the chips on the table: 30000
                    // total with 8000 jetton shows 22000.
                    myStakes.text = MoneyConvert.GetThousandsSeparator(chairState[member.chair].allPacketJetton - member.jetton);
                    tableMoney = member.jetton;
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(chairState[member.chair].allPacketJetton);
                    sameGameBet = chairState[member.chair].willSameGame;
                    bool willStand = chairState[member.chair].willStandUp;
                    breakRoom = chairState[member.chair].willLobby;
                    isPlay = chairState[member.chair].isPlaying;
                    Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom + "是否在游戏中" + isPlay);
                    BoolStand(willStand);
                    BoolLobby(breakRoom);
                    BoolSame(sameGameBet);
                    break;
                }
            }
        }
        return bisWatch;
    }
    /// <summary>
    /// Plays the click sound and opens the rules page.
    /// </summary>
    void OpenRules()
    {
       
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        UGUITools.Push(UGUITools.S_GAME8_UIBDDADURULE, GameConfig.GAME_NAME_BANDARDADU);

    }
    /// <summary>
    /// 打开历史
    /// </summary>
    void OpenHistory()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame8History>().OpenHistory();

    }

    /// <summary>
    /// 刷新历史
    /// </summary>
    void RefresHis(enHistoryWinShortType[] his)
    {
        int shownCount = 0;
        if (his.Length >= 9)
        {
            shownCount = 9;

        }
        else
        {
            shownCount = his.Length;
        }

        for (int i = 0; i < shownCount; i++)
        {
            contentHis.transform.GetChild(i).gameObject.SetActive(true);
            contentHis_v.transform.GetChild(i).gameObject.SetActive(true);

            switch (his[i])
            {
                case enHistoryWinShortType.enWinShort_bandarWin://Bander 赢

                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    break;


                case enHistoryWinShortType.enWinShort_bandarPlayerWin://玩家和Bandar平 ==========
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    break;

                case enHistoryWinShortType.enWinShort_PlayerWin://玩家胜 ==========
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    break;

                case enHistoryWinShortType.enWinShort_notPlay://没人赢
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    break;


            }
        }
    }

    #endregion
    #region  按钮方法
    /// <summary>
    /// 自动下注
    /// </summary>
    private void SameGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        string betJson = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET()
        {
            betCount = 0,
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, GameConfig.GAME_NAME_BANDARDADU);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "8", (int)DaduProto.command.SUBS_WILL_SAME_GAME, betJson);

    }
    /// <summary>
    /// 站起
    /// </summary>
    private void StandUp()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        string betJson = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET()
        {
            betCount = 0,
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, GameConfig.GAME_NAME_BANDARDADU);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "8", (int)DaduProto.command.SUBS_WILL_STAND_UP, betJson);
    }
    /// <summary>
    /// breakRoom is set once the lobby request is sent and restored from the snapshot in IsWatch.
    /// </summary>
    bool breakRoom = false;
    /// <summary>
    /// Back-to-lobby request. It records the room type in GameManager's backRoomType before
    /// sending, then opens the waiting page that ProcessLobby closes.
    /// </summary>
    private void HandleBackRoomEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        UnityEngine.Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        StopCoroutine("BackLobby");
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody != null)
        {
            LMMonoSingleton<GameManager>.GetInstance().backRoomType = roomEnterBody.roomInfo.roomtype;
        }

        breakRoom = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        string body = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET()
        {
            betCount = 0,
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, GameConfig.GAME_NAME_BANDARDADU);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "8", (int)DaduProto.command.SUBS_WILL_LOBBY, body);
    }
    /// <summary>
    /// 停止骰子
    /// </summary>
    void StopDice()
    {
        string body = JsonUtility.ToJson(new DaduProto.CS_SUBS_SEND_BET()
        {
            betCount = 0,
        });
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "8", (int)DaduProto.command.SUBS_STOP_DICE, body);
        Debug.Log("发送筛子暂停协议");
    }

    #endregion

    /// <summary>
    /// Takes a one-based chair number and checks it against the zero-based tablePeople list by
    /// adding 1. Example: with chair 2 occupied, IsHavePlayer(3) returns true. A negative value, or
    /// one equal to myChair, returns false.
    /// </summary>
    public bool IsHavePlayer(int ichair)
    {
        if (ichair == myChair) return false;
        if (ichair < 0) return false;
        if (tablePeople == null)
        {
            return false;
        }

        for (int i = 0; i < tablePeople.Count; i++)
        {
            if (tablePeople[i] + 1 == ichair && tablePeople[i] + 1 > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 赎回金币
    /// </summary>
    /// <param name="coin"></param>
    /// <returns></returns>
    public bool BandarEngh(long coin)
    {
        if (myChair != -1 || roomPlya == true)
        {
            return false;
        }
        if (tablePeople.Count >= curMaxTable - 1 && coin < banderBuy)
        {
            return true;
        }
        return false;

    }
    public int GetLogicSeq()
    {
        return mLogicSeq;
    }
    /// <summary>
    /// 更新坐下
    /// </summary>
    private void UpdateSiteState(bool isSit)
    {
        isSite = isSit;
        for (int i = 0; i < curTableS.Length; i++)
        {
            if (isSit)
            {
                Debug.Log("我是坐下的");
                curTableS[i].HiddenOtherSit(false);

            }
            else
            {
                Debug.Log("我没有坐下");
                if (tablePeople.Contains(i) || tablePeople.Count >= curMaxTable)
                {
                    Debug.Log("当前的最大人数为" + curMaxTable + "当前已经坐了" + tablePeople.Count + "人");
                    curTableS[i].HiddenOtherSit(false);
                }

                else
                {

                    curTableS[i].HiddenOtherSit(true);
                }
            }
        }
    }
    /// <summary>
    /// 更新站起按钮
    /// </summary>
    private void UpdateSitBtn(bool sit)
    {
        if (sit == true)
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);
            sameGame.enabled = true;
            sameGame.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1);

        }

        else
        {
            standUp.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1);
            standUp.enabled = false;
            sameGame.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1);
            sameGame.enabled = false;
        };
    }
    /// <summary>
    /// 显示遮罩
    /// </summary>
    /// <param name="chairState"></param>
    private void ShowMask(ChairStatus[] chairState = null)
    {
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HiddenMask(true);
        }
        Debug.Log("当前座位的玩家个数" + chairState.Length);
        for (int i = 0; i < chairState.Length; i++)
        {
            if (chairState[i].bIsSet == true)
            {
                if (chairState[i].isPlaying)
                {
                    curTableS[chairState[i].charId].HiddenMask(false);
                    curTableS[chairState[i].charId].ShowWait(false);
                }
                else//不在游戏中
                {
                    curTableS[chairState[i].charId].HiddenMask(true);
                    curTableS[chairState[i].charId].ShowWait(true);
                }

            }
        }
    }
    /// <summary>
    /// 添加筹码专用
    /// </summary>
    /// <param name="chairState"></param>
    private void ShowJetton(ChairStatus[] chairState, SC_SUBS_GAME_STATUS gameStatus, bool isEnd = false)
    {
        for (int i = 0; i < chairState.Length; i++)
        {
            if (chairState[i].bIsSet == true)//如果座位已经被占有 
            {
                Debug.Log("当前座位" + chairState[i].charId + "有人+++++++++++");
                if (chairState[i].isPlaying)
                {
                    Debug.Log("当前座位有玩家下注 座位为" + chairState[i].charId);
                    for (int j = 0; j < curTableS.Length; j++)
                    {
                        if (j == chairState[i].charId)
                        {
                            curTableS[j].ShowWait(false);
                            curTableS[j].HiddenMask(false);
                            Debug.Log("Bander为" + gameStatus.button);
                            if (j == gameStatus.button)
                            {
                                Debug.Log("当前座位" + j + "是Bander");
                                curTableS[j].ShowMoneyData(false, 0, chairState[i].jetton, true, isEnd);
                                curTableS[j].ShowBander(true);

                            }
                            else
                            {
                                curTableS[j].ShowMoneyData(true, chairState[i].bet, chairState[i].jetton, true, isEnd);
                                curTableS[j].ShowBander(false);
                            }
                            break;
                        }

                    }
                }
                else//未参加游戏
                {
                    curTableS[i].ShowWait(true);
                    curTableS[i].HiddenMask(true);
                    curTableS[i].ShowBander(false);
                }
            }
        }
    }

    /// <summary>
    /// 显示桌面筛子
    /// </summary>
    private void ShowTableSieve(ChairStatus[] chairState = null)
    {
        if (myChair != -1 && isPlay)
        {

            tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", 7);
            tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", 7);
            Debug.Log("我在游戏中显示我的筛子");

        }
        else
        {
            tableSieveAni.transform.Find("Anima").gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < chairState.Length; i++)
        {

            if (myChair == chairState[i].charId)
            {
                if (chairState[i].cardList.Length <= 0)
                {
                    Debug.Log("当前玩家筛子没有值");
                    return;
                }
                tableSieveAni.transform.Find("Anima/70025").GetComponent<Animator>().SetInteger("Point", chairState[i].cardList[0]);
                tableSieveAni.transform.Find("Anima/70026").GetComponent<Animator>().SetInteger("Point", chairState[i].cardList[1]);
            }
        }
    }
    #region 底部提示字
    /// <summary>
    /// Sets the tip image to Tips[index] before changing visibility, so a hidden tip keeps the last
    /// chosen sprite.
    /// </summary>
    private void ShowTipText(bool show, int index = 0)
    {
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[index];
        TipsImg.SetActive(show);
    }
    #endregion
    /// <summary>
    /// Flips diceShow and swaps the eye sprite: See[1] when the large dice are off, See[0] when on.
    /// </summary>
    void BigDiceShow()
    {
        if (diceShow)
        {
            diceShow = false;
            showDice.GetComponent<Image>().sprite = See[1];
        }
        else
        {
            diceShow = true;
            showDice.GetComponent<Image>().sprite = See[0];
        }
    }

    /// <summary>
    /// Toggles between layouts: isShu true means vertical. It starts false, so the first click
    /// switches to vertical.
    /// </summary>
    void OnClickHS()
    {
        if (isShu)
        {
            isShu = false;
            mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
        }
        else
        {
            isShu = true;
            mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
        }

    }
    /// <summary>
    /// btnState tracks which request the next Escape press sends while seated.
    /// </summary>
    bool btnState = false;
    bool isShu;
}
