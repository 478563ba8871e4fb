/*
 * Runs the table screen of a four-seat card game. It subscribes to global room and game events and
 * checks each message against a running logic sequence number. Accepted messages become seat,
 * hand, countdown, badge and table-log updates. Most visible elements exist twice, a main set and
 * an S-suffixed set, and the handlers update both side by side. UpdateRoomData rebuilds the shared
 * state (mCurSitNum, havePep, tablePeople and the lobby's roomEnterBody member list), and sit,
 * stand, deal, play and result messages then adjust it step by step. Awake must run before
 * MyStart, which subscribes the handlers that OnDestroy releases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using ClientProto;
using DG.Tweening;
using System.Linq;
using Game14;
using Big2Proto;

public class UIGame14Root : MonoBehaviour
{
    /// <summary>
    /// Callback type that ChangeTextCount invokes after each tween step that rewrites the text.
    /// </summary>
    public delegate void UpdateTextDelegate();

    // 自定义文本解析需要的key
    public const string MOVEHIS_KEY_MONEY = "{MONEY}";
    /// <summary>
    /// The Add*History methods fill these placeholders with plain string Replace. Any placeholder
    /// left in a localized template keeps its '{', and AddMoveHistoryStr treats that '{' as a split
    /// point.
    /// </summary>
    public const string MOVEHIS_KEY_NAME = "{NAME}";
    public const string MOVEHIS_KEY_CARDTYPE = "{CARDTYPE}";
    public const string MOVEHIS_KEY_CARD = "{CARD}";
    public const string MOVEHIS_KEY_GAMENUM = "{GAMENUM}";
    public const string MOVEHIS_KEY_FEE = "{FEE}";
    public const string CHECK_CARD_KEY_TIME = "{TIME}";

    /// <summary>
    /// GetPokerSprite reads indices 0 to 51, in four blocks of thirteen, so this array needs at
    /// least 52 entries.
    /// </summary>
    [SerializeField]
    private Sprite[] poker;
    /// <summary>
    /// GetPlayerPos clamps its index to 0..3, so four targets are expected here.
    /// </summary>
    [SerializeField]
    private Transform[] mPlayerTarget;
    /// <summary>
    /// Seat views in screen-slot order. Slot 2 receives the local chair in ChangeSitNum and is
    /// hidden by ShowSeatSelf while seated. Most loops assume four entries and index the matching S
    /// array with the same index.
    /// </summary>
    [SerializeField]
    public UIGame14Player[] mGame14PlayerArray;

    [SerializeField]
    private Button backBtn;
    [SerializeField]
    private Button chatBtn;
    [SerializeField]
    private Button historyBtn;
    [SerializeField]
    private Button standUpBtn;
    [SerializeField]
    private Button trusteeshipBtn;
    [SerializeField]
    private Animator mBackAnimator;
    [SerializeField]
    private Animator mChatAnimator;
    [SerializeField]
    private Animator mHisdtoryAnimator;
    [SerializeField]
    private Animator mStandUpAnimator;
    [SerializeField]
    private GameObject seatSelf;
    [SerializeField]
    private GameObject mGame14CutdownRoot;
    [SerializeField]
    private GameObject countDown;
    [SerializeField]
    private Text roomNum;
    [SerializeField]
    private Text gameStakes;
    [SerializeField]
    private Text pGameNum;

    [SerializeField]
    public Sprite[] Arrows;


    [SerializeField]
    private GameObject winSlef;
    [SerializeField]
    private GameObject single;
    [SerializeField]
    private GameObject pair;
    [SerializeField]
    private GameObject triple;
    [SerializeField]
    private GameObject Straight;
    [SerializeField]
    private GameObject flush;
    [SerializeField]
    private GameObject fullHose;
    [SerializeField]
    private GameObject fourKind;
    [SerializeField]
    private GameObject StraightF;
    [SerializeField]
    private GameObject fullHoseImg;
    [SerializeField]
    private GameObject fourKindImg;
    [SerializeField]
    private GameObject StraightFImg;

    [SerializeField]
    private GameObject RotaionMask;


    [SerializeField]
    private Sprite[] mEmojAllSpriteLists;

    /// <summary>
    /// Set through mIsSitDown before a room refresh. While it is true, UpdateRoomData passes false
    /// to HiddenOtherName, ConversionSit uses the animated layout and RotationSit plays the seat
    /// rotation, which clears the flag.
    /// </summary>
    private bool isMSit = false;
    /// <summary>
    /// Chair of the local player, or -1 while watching. It is set from the member list in
    /// UpdateRoomData and reset when the local player stands.
    /// </summary>
    [HideInInspector]
    public int mCurSitNum = -1;
    



    /// <summary>
    /// Four suit symbols indexed 0 to 3, public for other views.
    /// </summary>
    public static string[] CARD_TYPE_SHOW = { "♦", "♥", "♣", "♠" };

    /// <summary>
    /// AddSendCard indexes this with (int)enTPCardType minus one, so card type 1 maps to Single and
    /// type 8 maps to StraightF.
    /// </summary>
    public static enLanguage_Big2[] CardType = { 
                                                   enLanguage_Big2.KEY_GAME14_Single, 
                                                   enLanguage_Big2.KEY_GAME14_Pair, 
                                                   enLanguage_Big2.KEY_GAME14_Three, 
                                                   enLanguage_Big2.KEY_GAME14_Straight, 
                                                   enLanguage_Big2.KEY_GAME14_Flush,
                                                   enLanguage_Big2.KEY_GAME14_FullH, 
                                                   enLanguage_Big2.KEY_GAME14_FourAK, 
                                                   enLanguage_Big2.KEY_GAME14_StraightF
                                               };

    /// <summary>
    /// Size limit for moveHistory; see AddMoveHistoryStr for how it is kept.
    /// </summary>
    public const int MAX_HISTOYR_STR_COUNT = 100;

    /// <summary>
    /// Steps taken by the running deal animation, one per card dealt to one seat. ReductionCard
    /// resets it.
    /// </summary>
    private int dealCardNum;
    /// <summary>
    /// Last accepted logic sequence number. ProcessNeedRevertGame accepts messages up to two ahead
    /// of it and sets it to -1 after requesting a revert.
    /// </summary>
    private int mLogicSeq = 0;
    /// <summary>
    /// True while the shuffle countdown runs in TimeDown; ResetTime clears it.
    /// </summary>
    private bool gameStar;
    /// <summary>
    /// Slot indices of the players in the current hand, in dealing order. Both deal animations
    /// index mGame14PlayerArray with these values.
    /// </summary>
    List<int> havePep = new List<int>();


    /// <summary>
    /// Whole seconds left on the shuffle countdown, also used as the CDImg index shown.
    /// </summary>
    int countD;
    /// <summary>
    /// Frame time accumulated since the last countdown step.
    /// </summary>
    float time;
    /// <summary>
    /// True when the local chair takes part in the current hand. WhereSitHavePep and UpdateRoomData
    /// set it, and the result handler clears it.
    /// </summary>
    private bool gameSelf;
    /// <summary>
    /// True from receiving hand cards until ReductionCard runs. ProcessNoticeCard uses it to cut an
    /// unfinished deal animation short.
    /// </summary>
    private bool isResetCard;
    /// <summary>
    /// myALLCoin holds the local coin off the table and myJetton the chips on it. When the local
    /// player stands, the two are added and pushed to LoginManager.
    /// </summary>
    private long myALLCoin;
    private long myJetton;



    /// <summary>
    /// Stored by ChatPageIsChat and handed back to the chat page by HandleChatEvent.
    /// </summary>
    private bool mChatPageIsChat = true;
    /// <summary>
    /// Set when the local player sits down. The next hand-card message stops the seat rotation
    /// tweens and clears it.
    /// </summary>
    private bool myIsSit = false;
    private int curHistoryStrHeadIndex = 0;
    /// <summary>
    /// Counts history page openings; only the first opening also calls
    /// NetworkManager.SetGetHeartBeatTimeNow.
    /// </summary>
    private int mOpenHistoryPageTimes = 0;

    private Coroutine cour1;
    private Coroutine cour2;


    



    // ***************************针对不同分辨率***********************
    [SerializeField]
    public Sprite[] SitNum;

    [SerializeField]
    private GameObject hosting;

    [SerializeField]
    public Image gameStartCd;

    [SerializeField]
    public CardManager cardManager;

    [SerializeField]
    public GameObject cardManagerS;

    [SerializeField]
    public Sprite[] CDImg;

    [SerializeField]
    public Sprite[] netWork;

    [SerializeField]
    public Image gameStartCdS;

    [SerializeField]
    private GameObject hostingS;

    [SerializeField]
    private Transform[] mPlayerTargetS;
    [SerializeField]
    public UIGame14Player[] mGame14PlayerArrayS;

    [SerializeField]
    private Button backBtnS;
    [SerializeField]
    private Button chatBtnS;
    [SerializeField]
    private Button historyBtnS;
    [SerializeField]
    private Button standUpBtnS;
    [SerializeField]
    private Button trusteeshipBtnS;
    [SerializeField]
    private Animator mBackAnimatorS;
    [SerializeField]
    private Animator mChatAnimatorS;
    [SerializeField]
    private Animator mHisdtoryAnimatorS;
    
    [SerializeField]
    private GameObject seatSelfS;
    [SerializeField]
    private GameObject mGame14CutdownRootS;
    [SerializeField]
    private GameObject countDownS;
    [SerializeField]
    private Text roomNumS;
    [SerializeField]
    private Text gameStakesS;
    [SerializeField]
    private Text pGameNumS;
    [SerializeField]
    private GameObject winSlefS;
    [SerializeField]
    private GameObject singleS;
    [SerializeField]
    private GameObject pairS;
    [SerializeField]
    private GameObject tripleS;
    [SerializeField]
    private GameObject StraightS;
    [SerializeField]
    private GameObject flushS;
    [SerializeField]
    private GameObject fullHoseS;
    [SerializeField]
    private GameObject fullHoseSImg;
    [SerializeField]
    private GameObject fourKindS;
    [SerializeField]
    private GameObject fourKindSImg;
    [SerializeField]
    private GameObject StraightFS;
    [SerializeField]
    private GameObject StraightFSImg;

    [SerializeField]
    private GameObject RotaionMaskS;

    [SerializeField]
    private GameObject horizontalRoot;
    [SerializeField]
    private GameObject verticalRoot;



    // **********************************************************************

    public bool mIsSitDown
    {
        // Write-only. The value is read by UpdateRoomData, ConversionSit, ProcessPlayerLayout and
        // RotationSit during the next room refresh.
        set
        {
            isMSit = value;

        }
    }

    /// <summary>
    /// Table log that the chat page reads. Each item is one piece of a log string split at '{'.
    /// </summary>
    Queue<string> moveHistory = new Queue<string>();

    /// <summary>
    /// Type of the last play. ProcessSendBet stores it before AddSendCard reads it, and
    /// JudgeCardType uses it to pick the badge.
    /// </summary>
    Big2Proto.enTPCardType cardType;


    #region single
    /// <summary>
    /// Set in Awake, so GetInstance returns null before any table wakes and the last woken table
    /// afterwards.
    /// </summary>
    static UIGame14Root _instance;

    public static UIGame14Root GetInstance()
    {
        return _instance;
    }
    #endregion

    #region override
    void Awake()
    {
        _instance = this;
    }

    string strNextGame = string.Empty;

    /// <summary>
    /// Must be called after Awake. It subscribes the six global events that OnDestroy releases,
    /// then builds the table from the lobby's stored room data through UpdateRoomData.
    /// </summary>
    public void MyStart()
    {
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_Big2;
        chatBtn.gameObject.SetActive(false);

        myALLCoin = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
        // The loop runs over the main array length but indexes the S array with the same i, so
        // both arrays must be at least as long.
        for (int i = 0; i < mGame14PlayerArray.Length; i++)
        {

            mGame14PlayerArray[i].InitSitNum(i);
            mGame14PlayerArrayS[i].InitSitNum(i);
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_LOST_BG), true);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_COUNTDOWN, HandleRoomCountdownEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        UpdateRoomData();
    }

    /// <summary>
    /// Advances the shuffle countdown once per frame.
    /// </summary>
    void Update()
    {
        TimeDown();



    }

    /// <summary>
    /// Both button sets route to the same handlers. OnDisable removes exactly these listeners, so
    /// re-enabling does not register them twice.
    /// </summary>
    void OnEnable()
    {

        backBtn.onClick.AddListener(HandleBackEvent);
        chatBtn.onClick.AddListener(HandleChatEvent);
        historyBtn.onClick.AddListener(HandleHistoryEvent);
        standUpBtn.onClick.AddListener(HandleStandUpEvent);
        trusteeshipBtn.onClick.AddListener(HandleCanleAuto);


        backBtnS.onClick.AddListener(HandleBackEvent);
        chatBtnS.onClick.AddListener(HandleChatEvent);
        historyBtnS.onClick.AddListener(HandleHistoryEvent);
        standUpBtnS.onClick.AddListener(HandleStandUpEvent);
        trusteeshipBtnS.onClick.AddListener(HandleCanleAuto);

    }

    void OnDisable()
    {
        backBtn.onClick.RemoveListener(HandleBackEvent);
        chatBtn.onClick.RemoveListener(HandleChatEvent);
        historyBtn.onClick.RemoveListener(HandleHistoryEvent);
        standUpBtn.onClick.RemoveListener(HandleStandUpEvent);
        trusteeshipBtn.onClick.RemoveListener(HandleCanleAuto);

        backBtnS.onClick.RemoveListener(HandleBackEvent);
        chatBtnS.onClick.RemoveListener(HandleChatEvent);
        historyBtnS.onClick.RemoveListener(HandleHistoryEvent);
        standUpBtnS.onClick.RemoveListener(HandleStandUpEvent);
        trusteeshipBtnS.onClick.RemoveListener(HandleCanleAuto);
    }

    /// <summary>
    /// GetInstanceWithoutCreate avoids creating the notifier during teardown; when it is already
    /// gone, there is nothing to unsubscribe.
    /// </summary>
    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_COUNTDOWN, HandleRoomCountdownEvent);
        }
    }
    #endregion

    /// <summary>
    /// Indices outside 0..3 fall back to slot 0; for example, both -1 and 5 return
    /// mPlayerTarget[0].
    /// </summary>
    public Transform GetPlayerPos(int index)
    {
        index = (index >= 0) && (index <= 3) ? index : 0;
        return mPlayerTarget[index];
    }

    public Transform GetPlayerPosS(int index)
    {
        index = (index >= 0) && (index <= 3) ? index : 0;
        return mPlayerTargetS[index];
    }

    /// <summary>
    /// The flag is kept here and passed back when the chat page is next opened.
    /// </summary>
    public void ChatPageIsChat(bool isChat)
    {
        mChatPageIsChat = isChat;
    }

    /// <summary>
    /// Handles in-game messages in two passes: first the logic sequence check, then the dispatch. A
    /// message that fails the check triggers a revert request and is dropped entirely.
    /// </summary>
    void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        Game14_EventArgs_GameMsg Game14GameMsg = (Game14_EventArgs_GameMsg)args;

        bool needRevert = false;

        switch (Game14GameMsg.iCmd)
        {
            case (int)Big2Proto.command.SUBS_GAME_START:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mGameStart.logicSeq);
                break;
            case (int)Big2Proto.command.SUBS_SEND_HAND_CARD:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mSendHandCard.logicSeq);
                break;
            // GAME_STATUS gets no sequence check here, and the second pass does nothing for it
            // either.
            case (int)Big2Proto.command.SUBS_GAME_STATUS:

                break;
            case (int)Big2Proto.command.SUBS_COMP_CARDS_RES:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mCompCardsRes.logicSeq);
                break;
            case (int)Big2Proto.command.SUBS_SEND_BET:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mSendBet.logicSeq);
                break;
            case (int)Big2Proto.command.SUBS_NOTICE_BET:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mNoticeBet.logicSeq);
                break;
            case (int)Big2Proto.command.SUBS_WILL_STAND_UP:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mStandUp.logicSeq);
                break;
            case (int)Big2Proto.command.SUBS_WILL_LOBBY:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mLobby.logicSeq);
                break;
            case (int)Big2Proto.command.SUBS_CANCEL_AUTOPLAY:
                needRevert = ProcessNeedRevertGame(Game14GameMsg.mAutoPlay.logicSeq);
                break;
        }

        // ProcessNeedRevertGame has already asked for a full state, so applying this message to
        // the old table state is skipped.
        if (needRevert)
        {
            return;
        }

        switch (Game14GameMsg.iCmd)
        {
            case (int)Big2Proto.command.SUBS_GAME_START:
                ProcessGameStart(Game14GameMsg.mGameStart);
                break;
            case (int)Big2Proto.command.SUBS_SEND_HAND_CARD:
                ProcessSendHandCard(Game14GameMsg.mSendHandCard);
                break;
            case (int)Big2Proto.command.SUBS_GAME_STATUS:
  
                break;
            case (int)Big2Proto.command.SUBS_COMP_CARDS_RES:
                ProcessCompCardsRes(Game14GameMsg.mCompCardsRes);
                break;
            case (int)Big2Proto.command.SUBS_SEND_BET:
                ProcessSendBet(Game14GameMsg.mSendBet);
                break;
            case (int)Big2Proto.command.SUBS_NOTICE_BET:
                ProcessNoticeCard(Game14GameMsg.mNoticeBet);
                break;
            // Only logged; the table does not change.
            case (int)Big2Proto.command.SUBS_WILL_LOBBY:
                Debug.Log("返回大厅");
                break;
            case (int)Big2Proto.command.SUBS_WILL_STAND_UP:
                ProcessStandUp(Game14GameMsg.mStandUp);
                break;
            case (int)Big2Proto.command.SUBS_CANCEL_AUTOPLAY:
                ProcessAutoPlayCard(Game14GameMsg.mAutoPlay);
                break;
        }

    }

    /// <summary>
    /// 处理关闭托管
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessAutoPlayCard(SC_SUBS_CANCEL_AUTOPLAY gameStart)
    {
        // Hides the trusteeship marker when the cancel is for the local chair. The network page
        // pushed by HandleCanleAuto is popped whatever the chair.
        if (gameStart.chairId == mCurSitNum)
        {
            hosting.SetActive(false);
            hostingS.SetActive(false);
        }

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
    }

    /// <summary>
    /// 处理站起状态
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessStandUp(SC_SUBS_WILL_STANDUP gameStart)
    {
        // For the local chair, Image1 on both stand-up buttons mirrors willStandUp, and a tip
        // appears when it turns on. The network page pushed by HandleStandUpEvent is popped in
        // every case.
        if (gameStart.iCharId == mCurSitNum)
        {
            standUpBtn.transform.Find("Image1").gameObject.SetActive(gameStart.willStandUp);
            standUpBtnS.transform.Find("Image1").gameObject.SetActive(gameStart.willStandUp);
            if (gameStart.willStandUp)
            {
                GameObject tipPanel = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (tipPanel != null)
                {
                    UITipsPage tp = tipPanel.GetComponent<UITipsPage>();
                    if (tp != null)
                    {
                        tp.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_WILLSTANDUP));
                    }
                }
            }
        }

        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
    }

    /// <summary>
    /// 洗牌
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleRoomCountdownEvent(int iEventID, System.Object args)
    {
        // Starts or cancels the shuffle countdown before a hand. iTime is in milliseconds and is
        // truncated to whole seconds, so 4500 becomes countD 4, and TimeDown then steps it down
        // once per second.
        EventArgs_RoomCountDown RoomCountdownEvent = (EventArgs_RoomCountDown)args;

        if (ProcessNeedRevertGame(RoomCountdownEvent.iLogicSeq))
        {
            return;
        }

        // A new round closes the previous result panel.
        UGUITools.Pop(UGUITools.S_GAME14_BIG2Result);

        Debug.Log("开始洗牌++++++++++++++++++++++");

        bool bIsCancel = RoomCountdownEvent.bIsCancel;
        int iTime = RoomCountdownEvent.iTime;

        winSlef.SetActive(false);
        mGame14CutdownRoot.SetActive(!bIsCancel);
        gameStartCd.gameObject.SetActive(!bIsCancel);
        hosting.SetActive(false);
        hostingS.SetActive(false);


        winSlefS.SetActive(false);
        mGame14CutdownRootS.SetActive(!bIsCancel);
        gameStartCdS.gameObject.SetActive(!bIsCancel);
        

        HiddenImg();

        if (mGame14CutdownRoot != null)
        {
            if (!bIsCancel)
            {
                countD = iTime / 1000;
                gameStar = true;
            }

            // Both sprite animations restart whether or not the countdown was cancelled.
            UISpriteAnimation countdownAnim = mGame14CutdownRoot.GetComponent<UISpriteAnimation>();

            countdownAnim.PlayFromStart(true);

            UISpriteAnimation countdownAnimS = mGame14CutdownRootS.GetComponent<UISpriteAnimation>();

            countdownAnimS.PlayFromStart(true);

        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessGameStart(Big2Proto.SC_SUBS_GAME_START gameStart)
    {
        // Clears every slot to head and coin and shows the game number. It then records who plays,
        // through havePep and gameSelf, and logs the start in the table log.
        Debug.Log("游戏开始+++++++++++++++++++++++++");
        for (int i = 0; i < 4; i++)
        {
            mGame14PlayerArray[i].OnlyHeadCoin();
            mGame14PlayerArrayS[i].OnlyHeadCoin();
        }

        pGameNum.text = "P:" + gameStart.gameUniqueId;
        pGameNumS.text = "P:" + gameStart.gameUniqueId;
        winSlef.SetActive(false);
        winSlefS.SetActive(false);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_START));

        WhereSitHavePep(gameStart);
        AddGameStart(gameStart.gameUniqueId);
    }

    /// <summary>
    /// 游戏发牌
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessSendHandCard(Big2Proto.SC_SUBS_SEND_HAND_CARD gameStart)
    {
        // The shuffle countdown is stopped first. Any seat rotation started by a local sit-down is
        // halted and its flag cleared, so the deal does not run during it.
        Debug.Log("接收发牌+++++++++++++++++++++++++");

        ResetTime();
        if (myIsSit)
        {
            for (int i = 0; i < 4; i++)
            {
                mGame14PlayerArray[i].StopMove();
                mGame14PlayerArrayS[i].StopMoveS();
            }
            myIsSit = false;
        }
        List<int> cardNum = new List<int>();
        cardNum.Clear();

        // Marks the deal as running until ReductionCard clears it; a turn notice that arrives
        // earlier checks this flag.
        isResetCard = true;
        // A non-empty cardList means the local player is in the hand, so card data is loaded and
        // the animation that also deals the local hand runs. An empty list gets the spectator
        // animation.
        if (gameStart.cardList.Length > 0)
        {
            for (int i = 0; i < gameStart.cardList.Length; i++)
            {
                cardNum.Add(gameStart.cardList[i]);
            }
            cardManager.SendCardState(true);
            cardManager.SetMyCard(cardNum.Count);
            CardDataManager.GetInstance().InitCardData(cardNum);
            CardDataManager.GetInstance().WirteNormalData(null);
            StartCoroutine(MyDealCardAnimation());
        }
        else
        {
            StartCoroutine(DealCardAnimation());
        }
    }

    /// <summary>
    /// 接收开始出牌
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessNoticeCard(Big2Proto.SC_SUBS_NOTICE_BET gameStart)
    {
        // Order matters here. An unfinished deal is cut short first so the seats show their final
        // state, then last round's badges are cleared if the table is empty, then the turn timer
        // is shown.
        Debug.Log("该" + gameStart.iCharId + "位出牌了+++++++++++++++++++++++++");
        Debug.Log("发牌动画是否结束了" + isResetCard);
        if (isResetCard)
        {
            // Stops every coroutine on this component, including the deal animation and any
            // pending HiddenE or ResetSitData.
            StopAllCoroutines();
            if (mCurSitNum != -1)
            {
                if (gameSelf)
                {
                    Debug.Log("接受到第一次该谁出牌的状态 重置手牌状态");
                    cardManager.ShowCardNum();
                }
            }
            ReductionCard(0);
        }

        // CT_INVALID as the type to beat means nothing is on the table, so the badges of the last
        // play are hidden.
        if (gameStart.playCardType == Big2Proto.enTPCardType.CT_INVALID)
        {
            HiddenImg();
        }

        // For the local chair, buttonState chooses the controls. justPlay passes no list to beat,
        // justPass offers only passing, and any other state passes bigThancardList.
        if (gameStart.iCharId == mCurSitNum)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_TurnSelf));

            cardManager.ShowHeadDown(gameStart.selfTurnSec, gameStart.selfTurnSec);
            cardManager.ShowThreeBtn(true);

            

            if (gameStart.buttonState == enButtonState.enButtonState_justPlay)
            {
                Debug.Log("只能出牌");
                cardManager.MoreThanLastCard(false, null, gameStart.playCardType, gameStart.mustHaveCard);
            }
            else if (gameStart.buttonState == enButtonState.enButtonState_justPass)
            {
                Debug.Log("只能PASS");
                cardManager.NoCardThanLast();
            }
            else
            {
                Debug.Log("要么PASS要么出牌");
                cardManager.MoreThanLastCard(true, gameStart.bigThancardList, gameStart.playCardType, gameStart.mustHaveCard);
            }
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_CurPlay));
            // For another chair, finds the slot whose mCurPosition matches it and restarts that
            // slot's timer with turnSec as both the total and the remaining time.
            for (int i = 0; i < 4; i++)
            {
                if (mGame14PlayerArray[i].mCurPosition == gameStart.iCharId)
                {
                    mGame14PlayerArray[i].ShowPass(false);
                    mGame14PlayerArray[i].HandleFiveCard(false);
                    Debug.Log("显示倒计时");
                    mGame14PlayerArray[i].ShowTime(true, gameStart.turnSec, gameStart.turnSec);


                    mGame14PlayerArrayS[i].ShowPass(false);
                    mGame14PlayerArrayS[i].HandleFiveCard(false);
                    mGame14PlayerArrayS[i].ShowTime(true, gameStart.turnSec, gameStart.turnSec);
                }
            }
        }
    }

    /// <summary>
    /// 显示出牌效果
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessSendBet(Big2Proto.SC_SUBS_SEND_BET gameStart)
    {
        // The mask is lowered even when the play failed; a failed play changes nothing else.
        ShowMask(false);
        if (!gameStart.isOk)
        {
            Debug.Log("出牌失败:" + gameStart.isOk + "  原因是" + gameStart.error);
            return;
        }
        

        Debug.Log((gameStart.iCharId + 1) + "号位出了牌   还剩下" + gameStart.leftCardCount + "张");

        // A new round clears the pass markers on all slots, and on the local card manager when
        // seated.
        if (gameStart.isNewPlay)
        {
            for (int i = 0; i < 4; i++)
            {
                mGame14PlayerArray[i].ShowPass(false);
                mGame14PlayerArrayS[i].ShowPass(false);
            }
            if (mCurSitNum != -1)
            {
                cardManager.ShowPass(false);
            }
        }

        // Must be stored before AddSendCard below, which formats the log line from this field.
        cardType = gameStart.playCardType;

        for (int i = 0; i < 4; i++)
        {
            if (mGame14PlayerArray[i].mCurPosition == gameStart.iCharId)
            {
                AddSendCard(mGame14PlayerArray[i].GetPlayerIcon(), mGame14PlayerArray[i].GetPlayerName(), gameStart.cardList);
            }
        }

        // A pass shows the pass marker and stops the timer. A play animates the cards and, for
        // other chairs, also updates the remaining card count. In both cases the local chair's
        // trusteeship marker follows isAutoPlay.
        if (gameStart.betType == Big2Proto.enTPBetState.enTPBetState_PASS)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Pass));
            if (mCurSitNum == gameStart.iCharId)
            {
                cardManager.ShowPass(true);
                cardManager.ShowThreeBtn(false);
                hosting.SetActive(gameStart.isAutoPlay);
                hostingS.SetActive(gameStart.isAutoPlay);
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    if (gameStart.iCharId == mGame14PlayerArray[i].mCurPosition)
                    {
                        mGame14PlayerArray[i].ShowTime(false, 0, 0);
                        mGame14PlayerArray[i].ShowPass(true);

                        mGame14PlayerArrayS[i].ShowTime(false, 0, 0);
                        mGame14PlayerArrayS[i].ShowPass(true);
                    }
                }
            }
        }
        else
        {
            
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_SendCard));
            if (mCurSitNum == gameStart.iCharId)
            {
                cardManager.PlayCardAni(false, gameStart.cardList, 0);
                cardManager.ShowThreeBtn(false);
                hosting.SetActive(gameStart.isAutoPlay);
                hostingS.SetActive(gameStart.isAutoPlay);
                Debug.Log("先隐藏pair 在显示我出的牌为" + (int)gameStart.playCardType);

            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    if (gameStart.iCharId == mGame14PlayerArray[i].mCurPosition)
                    {
                        mGame14PlayerArray[i].ShowTime(false, 0, 0);
                        mGame14PlayerArray[i].PlayCardAni(gameStart.cardList, gameStart.leftCardCount);

                        mGame14PlayerArrayS[i].ShowTime(false, 0, 0);
                        mGame14PlayerArrayS[i].PlayCardAni(gameStart.cardList, gameStart.leftCardCount);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives the large card-type effects three seconds before HiddenEffect removes them;
    /// HiddenEffect also hides the win marker.
    /// </summary>
    IEnumerator HiddenE()
    {
        yield return new WaitForSeconds(3);
        HiddenEffect();
    }

    /// <summary>
    /// Clears all badges, then shows the one for cardType. Types 1 to 3 show a plain badge. Types 4
    /// to 8 play the special sound, and 6 to 8 also show an extra image and schedule HiddenE. Other
    /// values show nothing.
    /// </summary>
    public void JudgeCardType()
    {
        HiddenImg();
        switch ((int)cardType)
        {
            case 1:
                single.SetActive(true);
                singleS.SetActive(true);
                break;
            case 2:
                pair.SetActive(true);
                pairS.SetActive(true);
                break;
            case 3:
                triple.SetActive(true);
                tripleS.SetActive(true);
                break;
        }

        switch ((int)cardType)
        {
            case 4:
                
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Speical));
                Debug.Log("出了顺子");
                Straight.SetActive(true);
                StraightS.SetActive(true);
                break;
            case 5:
             
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Speical));
                Debug.Log("出了同花");
                flush.SetActive(true);
                flushS.SetActive(true);
                break;
            case 6:

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Speical));
                Debug.Log("出了三代二");
                fullHose.SetActive(true);
                fullHoseS.SetActive(true);
                fullHoseImg.SetActive(true);
                fullHoseSImg.SetActive(true);

                StartCoroutine(HiddenE());

                break;
            case 7:
             
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Speical));
                Debug.Log("出了四带一");
                fourKind.SetActive(true);
                fourKindS.SetActive(true);
                fourKindImg.SetActive(true);
                fourKindSImg.SetActive(true);

                StartCoroutine(HiddenE());
                break;
            case 8:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Speical));
                Debug.Log("出了同花顺");
                StraightF.SetActive(true);
                StraightFS.SetActive(true);
                StraightFImg.SetActive(true);
                StraightFSImg.SetActive(true);
                StartCoroutine(HiddenE());
                break;
        }

    }

    /// <summary>
    /// 处理结果
    /// </summary>
    /// <param name="gameStart"></param>
    void ProcessCompCardsRes(Big2Proto.SC_SUBS_COMP_CARDS_RES gameStart)
    {
        // Each entry in AllPlayerCmpRes is matched either to the local chair or to a slot by
        // mCurPosition; coins are updated and one win line is logged per match. The result panel
        // then opens, and the table resets after five seconds.
        Debug.Log("进入结果+++++++++++++++++++++++++");

        for (int i = 0; i < gameStart.AllPlayerCmpRes.Length; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // This test does not depend on j. The local entry is handled on the first j and
                // the inner loop breaks, while other entries scan all four slots.
                if (gameStart.AllPlayerCmpRes[i].CharId == mCurSitNum)
                {
                    // The win sound and coin display run for the local entry whatever its
                    // winJetton; the winSlef marker appears only when winJetton is positive.
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Win));

                    cardManager.ShowCoin((int)gameStart.AllPlayerCmpRes[i].winJetton, (int)gameStart.AllPlayerCmpRes[i].finalJetton);
                    // Kept so that HandleUpdateStandUpEvent can return the table chips to
                    // myALLCoin.
                    myJetton = gameStart.AllPlayerCmpRes[i].finalJetton;
                    if ((int)gameStart.AllPlayerCmpRes[i].winJetton > 0)
                    {
                        winSlef.SetActive(true);
                        winSlefS.SetActive(true);
                        
                    }
                    Debug.Log("++++++++++++++qqqqqqqqq" + i);
                    AddWinHistory(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().icon, gameStart.AllPlayerCmpRes[i].nickName, gameStart.AllPlayerCmpRes[i].winJetton, cardManager.myCardNum);
                    break;
                }
                else
                {
                    if (gameStart.AllPlayerCmpRes[i].CharId == mGame14PlayerArray[j].mCurPosition)
                    {
                        mGame14PlayerArray[j].ShowCoin((int)gameStart.AllPlayerCmpRes[i].winJetton, (int)gameStart.AllPlayerCmpRes[i].finalJetton);
                        mGame14PlayerArrayS[j].ShowCoin((int)gameStart.AllPlayerCmpRes[i].winJetton, (int)gameStart.AllPlayerCmpRes[i].finalJetton);
                        Debug.Log("++++++++++++++" + i);
                        //mCurSitNum比较特殊,这个地方要特殊处理下
                        AddWinHistory(mGame14PlayerArray[j].GetPlayerIcon(), gameStart.AllPlayerCmpRes[i].nickName, gameStart.AllPlayerCmpRes[i].winJetton, mGame14PlayerArray[j].myCardNum);
                    }
                }

            }

        }

        GameObject resultPanel = UGUITools.Push(UGUITools.S_GAME14_BIG2Result, GameConfig.GAME_NAME_BIG2);
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (resultPanel != null)
        {
            UIGame14Result dngRP = resultPanel.GetComponent<UIGame14Result>();
            dngRP.ShowAnimation(gameStart.AllPlayerCmpRes, roomEnterBody, mCurSitNum, cardManager.myCardNum);
        }

        HiddenImg();

        // Cleared here; WhereSitHavePep sets it again at the next game start.
        gameSelf = false;


        StartCoroutine(ResetSitData(5));
    }

    /// <summary>
    /// 重置牌桌
    /// </summary>
    /// <returns></returns>
    IEnumerator ResetSitData(float time)
    {
        // After the delay, clears the slots to head and coin and resets the local card manager
        // only when seated. ResetUI or a turn notice stops this coroutine if either runs before
        // the delay ends.
        yield return new WaitForSeconds(time);
        for (int i = 0; i < 4; i++)
        {
            mGame14PlayerArray[i].OnlyHeadCoin();
            mGame14PlayerArrayS[i].OnlyHeadCoin();
        }
        if (mCurSitNum != -1)
        {
            cardManager.InitialData();
        }

        hosting.SetActive(false);
        hostingS.SetActive(false);
        HiddenEffect();
    }

    /// <summary>
    /// 别人坐下了,看位子上有没有人
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleUpdateSitdownEvent(int iEventID, System.Object args)
    {
        // Sit-down from any player, including the local one. A negative chair means the sit
        // failed, and only a message box is shown.
        EventArgs_SitDown sitEvent = (EventArgs_SitDown)args;

        if (ProcessNeedRevertGame(sitEvent.sitdownInfo.logicSeq))
        {
            return;
        }

        Debug.Log("有人坐下了++++++++++");
        int iChairID = sitEvent.iChairID;

        if (iChairID < 0)
        {
            GameObject msgBoxPanel = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (msgBoxPanel != null)
            {
                UIMessageBoxPage msgBox = msgBoxPanel.GetComponent<UIMessageBoxPage>();
                if (msgBox != null)
                {
                    msgBox.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                                           LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE),
                                           LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                                           HandleSitdownMessageBoxEvent);
                }
            }
            return;
        }

        // The lobby's shared roomEnterBody is updated in place. A member with the same id gets the
        // new ip, chair, ready flag and jetton; otherwise the new member is appended.
        // UpdateRoomData and the stand-up handler read this list.
        ClientProto.RoomMember newMmeber = sitEvent.sitdownInfo.member;

        AddSitdownHistory(newMmeber.icon, sitEvent.sitdownInfo.member.name);

        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

        RoomMember[] memberList = roomEnterBody.memberlist;
        bool isSet = false;

        if (memberList.Length == 0)
        {
        }
        else
        {
            for (int i = 0; i < memberList.Length; i++)
            {
                if (memberList[i].id == newMmeber.id)
                {
                    isSet = true;
                    memberList[i].ip = newMmeber.ip;
                    memberList[i].chair = newMmeber.chair;
                    memberList[i].bReady = newMmeber.bReady;
                    memberList[i].jetton = newMmeber.jetton;
                }
            }
        }
        if (!isSet)
        {
            // For example, three members become a four-element array with the newcomer at index 3.
            roomEnterBody.memberlist = new RoomMember[memberList.Length + 1];

            for (int i = 0; i < memberList.Length; i++)
            {
                roomEnterBody.memberlist[i] = memberList[i];
            }
            roomEnterBody.memberlist[memberList.Length] = newMmeber;
        }

        AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        // For the local player the table is laid out again around its seat, which starts the seat
        // rotation tweens; the flag lets the next SEND_HAND_CARD stop them before dealing. The
        // room data is as it was at entry, so the sequence this message set is kept.
        if (accountBaseInfo.id == newMmeber.id)
        {
            Debug.Log("我坐下了++++++++++1111112222222223333");
            myIsSit = true;
            int logicSeq = mLogicSeq;
            UpdateRoomData();
            mLogicSeq = logicSeq;
        }
        else
        {
            // For another player, the slot whose mCurPosition equals the new chair shows the
            // member and records the chair in tablePeople.
            for (int i = 0; i < 4; i++)
            {
                if (mGame14PlayerArray[i].mCurPosition == newMmeber.chair)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Sit));
                    Debug.Log("别人坐下了++++++++++111111111111");
                    mGame14PlayerArray[i].SetDisplay(newMmeber, sitEvent.sitdownInfo.isPlaying, sitEvent.sitdownInfo);
                    mGame14PlayerArrayS[i].SetDisplay(newMmeber, sitEvent.sitdownInfo.isPlaying, sitEvent.sitdownInfo);
                    tablePeople.Add(newMmeber.chair);
                }
            }
        }
    }

    /// <summary>
    /// Chairs of seated players; rebuilt in UpdateRoomData, extended on sit-down and trimmed on
    /// stand-up.
    /// </summary>
    List<int> tablePeople = new List<int>();
    /// <summary>
    /// True when ichair is in tablePeople. The local chair and negative chairs give false.
    /// </summary>
    public bool IsHavePlayer(int ichair)
    {
        if (ichair == mCurSitNum)
        {
            
            return false;
        }

        if (ichair < 0)
        {
            return false;
        }

        if (tablePeople == null)
        {
            return false;
        }


        for (int i = 0; i < tablePeople.Count; i++)
        {
            if (tablePeople[i] == ichair)
            {
                if (tablePeople[i] > -1)
                {
                    return true;
                }
                
            }
        }
        return false;
    }

    /// <summary>
    /// 坐下人数满的界面
    /// </summary>
    /// <param name="eType"></param>
    void HandleSitdownMessageBoxEvent(enBoxType eType)
    {
        // Closes the sit-failure message box whichever button was chosen.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// 发牌
    /// </summary>
    /// <returns></returns>
    IEnumerator DealCardAnimation()
    {
        // Spectator deal. Cycles through havePep one card at a time, 0.05 s apart, returning to
        // the first seat after the last until havePep.Count * 13 cards are dealt. With three
        // players the first pass ends at 3 (3 <= 38, so it restarts), and dealing stops at 39,
        // thirteen per seat.
        Debug.Log("我不在游戏当中");
        for (int i = 0; i < havePep.Count; i++)
        {
            dealCardNum++;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_CardOpen));
            yield return new WaitForSeconds(0.05f);
            mGame14PlayerArray[havePep[i]].DealCardAnimation(true);
            mGame14PlayerArrayS[havePep[i]].DealCardAnimation(false);
            // Setting i to -1 lets the loop increment bring it back to index 0.
            if (i == havePep.Count - 1)
            {
                if (dealCardNum <= (havePep.Count * 13 - 1))
                {
                    i = -1;
                }
            }

        }
        // Short pause after the last card, then ReductionCard puts the seats in their final state.
        // An empty havePep skips straight to this point.
        yield return new WaitForSeconds(0.7f);

        ReductionCard(0);
    }

    //重置牌桌
    void ReductionCard(int a)
    {
        // Clears the deal counter and the dealing flag, so the next deal starts at zero and turn
        // notices no longer cut anything short. It then resets slots a to 3 on both sets.
        dealCardNum = 0;
        isResetCard = false;
        for (int i = a; i < 4; i++)
        {
            mGame14PlayerArray[i].ReductionCard();

            mGame14PlayerArrayS[i].ReductionCard();
        }
    }

    /// <summary>
    /// 发牌
    /// </summary>
    /// <returns></returns>
    IEnumerator MyDealCardAnimation()
    {
        // Deal when the local player is in the hand. It uses the same round-robin and 13-per-seat
        // stop as DealCardAnimation, but the local slot's turn waits for cardManager.ReciveMyData
        // to finish. If mCurSitNum becomes -1 mid-deal, the loop stops and only the final pause
        // and reset run.
        Debug.Log("我在游戏当中   当前一共有" + havePep.Count+"人");
        for (int i = 0; i < havePep.Count; i++)
        {
            if (mCurSitNum != -1)
            {
                dealCardNum++;
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_CardOpen));
                yield return new WaitForSeconds(0.05f);
                // The local seat is recognised by the mCurPosition of the slot that havePep names.
                if (mGame14PlayerArray[havePep[i]].mCurPosition == mCurSitNum)
                {
                    yield return cardManager.ReciveMyData();
                }
                else
                {
                    mGame14PlayerArray[havePep[i]].DealCardAnimation(true);
                    mGame14PlayerArrayS[havePep[i]].DealCardAnimation(false);
                }

                if (i == havePep.Count - 1)
                {
                    if (dealCardNum <= (havePep.Count * 13 - 1))
                    {
                        i = -1;
                    }
                }
            }
            else
            {
                break;
            }
        }

        yield return new WaitForSeconds(0.7f);


        ReductionCard(0);
    }

    //让每个人都在游戏中
    void WhereSitHavePep(Big2Proto.SC_SUBS_GAME_START gameStart)
    {
        // Rebuilds havePep from the playing entries of playerIdList, adding each matching slot's
        // selfSit. It sets gameSelf when one of them is the local chair. Entries whose chair
        // matches no slot are skipped.
        havePep.Clear();
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            if (gameStart.playerIdList[i].isPlaying)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (mGame14PlayerArray[j].mCurPosition == gameStart.playerIdList[i].charId)
                    {
                        SitHavePop(mGame14PlayerArray[j].selfSit);
                        if (mGame14PlayerArray[j].mCurPosition == mCurSitNum)
                        {
                            gameSelf = true;
                        }
                        Debug.Log("当前有人的的座位号 " + mGame14PlayerArray[j].mCurPosition);
                        Debug.Log("当前座位转圈的位置 " + mGame14PlayerArray[j].selfSit);
                        break;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Records an in-hand slot and hides its head mask on both sets.
    /// </summary>
    void SitHavePop(int j)
    {

        havePep.Add(j);
        mGame14PlayerArray[j].HandleHeadMask(false);
        mGame14PlayerArrayS[j].HandleHeadMask(false);
        Debug.Log("当前有人的座位号为" + j);
    }

    /// <summary>
    /// 别人站起来了,隐藏人物显示
    /// </summary>
    /// <param name="iEventID"></param>
    /// <param name="args"></param>
    void HandleUpdateStandUpEvent(int iEventID, System.Object args)
    {
        // Stand-up from any chair. The seat view is cleared and logged, the local player is
        // switched back to watching if it was them, and the lobby's member list is rebuilt without
        // that chair.
        Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");

        // The master chair is read before the sequence check.
        int masterChairID = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        EventArgs_StandUp standUpEvent = (EventArgs_StandUp)args;

        if (ProcessNeedRevertGame(standUpEvent.standUpInfo.logicSeq))
        {
            return;
        }

        

        // 清理对应座位信息
        for (int i = 0; i < 4; i++)
        {
            if (standUpEvent.iChairID == mGame14PlayerArray[i].mCurPosition)
            {
                AddStandUpHistory(mGame14PlayerArray[i].GetPlayerIcon(), mGame14PlayerArray[i].GetPlayerName());
                mGame14PlayerArray[i].ClearData();
                mGame14PlayerArrayS[i].ClearData();
                break;
            }
        }

        // 如果是主玩家
        if (standUpEvent.iChairID == masterChairID)
        {
            // The local player stood: both layouts show slot 2 again in place of the seat panel,
            // every slot switches to watch mode, and mCurSitNum becomes -1.
            Debug.Log("我站起来了+++++++++++++++");
            chatBtn.gameObject.SetActive(false);
            seatSelf.SetActive(false);
            mGame14PlayerArray[2].gameObject.SetActive(true);
            winSlef.SetActive(false);


            chatBtnS.gameObject.SetActive(false);
            cardManagerS.SetActive(false);
            mGame14PlayerArrayS[2].gameObject.SetActive(true);
            winSlefS.SetActive(false);
            for (int i = 0; i < mGame14PlayerArray.Length; i++)
            {
                mGame14PlayerArray[i].InitSitDBtn(Game14.enPlayerMode.enPlayerMode_Watch);
                mGame14PlayerArrayS[i].InitSitDBtn(Game14.enPlayerMode.enPlayerMode_Watch);
            }
            InitStandUPBth();
            mCurSitNum = -1;
            // Chips on the table go back into the off-table coin; for example, 5000 off and 1200
            // on gives 6200, which is pushed to LoginManager.
            myALLCoin += myJetton;
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(myALLCoin);
        }
        // List.Remove drops only the first matching entry.
        if (tablePeople.Contains(standUpEvent.iChairID))
        {
            tablePeople.Remove(standUpEvent.iChairID);
        }
        // 改变数据
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

        RoomMember[] memberList = roomEnterBody.memberlist;
        // The list is rebuilt only when a member with that chair exists. The new array is one
        // shorter and keeps the order of the remaining members.
        for (int i = 0; i < memberList.Length; i++)
        {
            if (memberList[i].chair == standUpEvent.iChairID)
            {
                roomEnterBody.memberlist = new RoomMember[memberList.Length - 1];

                int newMemberIndex = 0;
                for (int j = 0; j < memberList.Length; j++)
                {
                    if (memberList[j].chair != standUpEvent.iChairID)
                    {
                        roomEnterBody.memberlist[newMemberIndex] = memberList[j];
                        newMemberIndex++;
                    }
                }

                break;
            }
        }
    }

    /// <summary>
    /// 刷新房间数据
    /// </summary>
    void HandleUpdateRoomDataEvent(int iEventID, System.Object args)
    {
        // Any room data change triggers a full rebuild.
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        UpdateRoomData();
    }

    /// <summary>
    /// Reconnect state. When reconnecting with a stored sequence that is non-zero and equal to
    /// mLogicSeq, the table is already current and is not rebuilt. Otherwise it is rebuilt; a null
    /// roomEnterBody is ignored.
    /// </summary>
    void HandleRoomRevertEvent(int iEventId, System.Object args)
    {

        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null)
        {
            return;
        }
        FixRoomInfo fixRoomInfo = roomEnterBody.roomInfo;
        FixRoomBig2Info fixRoomBig2Info = JsonUtility.FromJson<FixRoomBig2Info>(fixRoomInfo.fixRoomPrivate);

        if (roomEnterBody.isReconnect && fixRoomBig2Info.gameStatus.logicSeq != 0 && fixRoomBig2Info.gameStatus.logicSeq == mLogicSeq)
        {
            // sequence over request
            return;
        }
        Debug.Log("断线重连");


        UpdateRoomData();
    }

    /// <summary>
    /// 房间数据更新
    /// </summary>
    void UpdateRoomData()
    {

        // Full rebuild from the lobby's roomEnterBody: UI reset, labels and mLogicSeq from the
        // JSON in fixRoomPrivate, local seat and watch mode from the member list, then seat views,
        // the layout for the stored game state and, after a fresh sit-down, the seat rotation.
        ResetUI();
        if (isMSit)
        {
            HiddenOtherName(false);
        }
        else
        {
            HiddenOtherName(true);
        }

        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        FixRoomInfo fixRoomInfo = roomEnterBody.roomInfo;
        FixRoomBig2Info fixRoomBig2Info = JsonUtility.FromJson<FixRoomBig2Info>(fixRoomInfo.fixRoomPrivate);
        SC_SUBS_GAME_STATUS gameBig2Status = fixRoomBig2Info.gameStatus;

        if (fixRoomBig2Info == null)
        {
            Debug.LogError("fixRoomBig2Info is null !!");
        }

        // roomId is parsed as an integer, so int.Parse throws on non-numeric content.
        int iRoomID = int.Parse(fixRoomInfo.roomId);
        roomNum.text = GetRoomType((ClientProto.enRoomType)fixRoomInfo.roomtype) + " " + iRoomID.ToString();
        roomNumS.text = GetRoomType((ClientProto.enRoomType)fixRoomInfo.roomtype) + " " + iRoomID.ToString();
        gameStakes.text = fixRoomBig2Info.smallStake.ToString();
        gameStakesS.text = fixRoomBig2Info.smallStake.ToString();
        pGameNum.text = "P:" + fixRoomBig2Info.gameStatus.gameUniqueId;
        pGameNumS.text = "P:" + fixRoomBig2Info.gameStatus.gameUniqueId;
        // Sequence checks restart from the stored status; the sit-down handler saves and restores
        // mLogicSeq around this call.
        mLogicSeq = fixRoomBig2Info.gameStatus.logicSeq;
        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameBig2Status.myAllPackageMoney);

        if (roomEnterBody != null)
        {
            // First pass: a member with the local id sets mCurSitNum and game mode, then stops.
            // Each earlier non-matching member sets watch mode and -1. With no members, neither
            // branch runs and the previous values stay.
            for (int i = 0; i < roomEnterBody.memberlist.Length; i++)
            {
                if (roomEnterBody.memberlist[i].id == LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
                {
                    mCurSitNum = roomEnterBody.memberlist[i].chair;
                    IsWatch(false);
                    break;
                }
                else
                {
                    IsWatch(true);

                    isMSit = false;
                    mCurSitNum = -1;
                }
            }
            // ConversionSit needs mCurSitNum from the pass above to map chairs to slots.
            ConversionSit();

            havePep.Clear();
            tablePeople.Clear();
            for (int i = 0; i < roomEnterBody.memberlist.Length; i++)
            {
                if (roomEnterBody.memberlist[i].id == LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
                {
                    mCurSitNum = roomEnterBody.memberlist[i].chair;
                    // Off-table coin is the account coin minus the jetton on the table; for
                    // example, 10000 and 2000 give 8000.
                    myALLCoin = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin - roomEnterBody.memberlist[i].jetton;
                    myJetton = roomEnterBody.memberlist[i].jetton;
                    hosting.SetActive(gameBig2Status.isAutoPlay);
                    hostingS.SetActive(gameBig2Status.isAutoPlay);
                    // chairStatusList is indexed by chair number here.
                    gameSelf = gameBig2Status.chairStatusList[roomEnterBody.memberlist[i].chair].isPlaying;
                    cardManager.PlayerIsGaming(gameSelf);
                }
                for (int j = 0; j < 4; j++)
                {
                    if (roomEnterBody.memberlist[i].chair == mGame14PlayerArray[j].mCurPosition)
                    {
                        SitHavePop(j);
                        tablePeople.Add(roomEnterBody.memberlist[i].chair);
                        // The second argument is true when the chair sits out of the current hand.
                        mGame14PlayerArray[j].SetDisplay(roomEnterBody.memberlist[i], ! gameBig2Status.chairStatusList[roomEnterBody.memberlist[i].chair].isPlaying);
                        mGame14PlayerArrayS[j].SetDisplay(roomEnterBody.memberlist[i], !gameBig2Status.chairStatusList[roomEnterBody.memberlist[i].chair].isPlaying);
                        break;
                    }
                }

            }

            ProcessPlayerLayout(roomEnterBody, gameBig2Status);
            RotationSit();
        }
    }

    /// <summary>
    /// Puts both stand-up buttons into the watching look: Image1 hidden and the arrow image at 0
    /// degrees. Seated mode turns the arrow to 180 in ProcessPlayerLayout.
    /// </summary>
    void InitStandUPBth()
    {
        standUpBtn.transform.Find("Image1").gameObject.SetActive(false);
        standUpBtn.transform.Find("Image").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);

        standUpBtnS.transform.Find("Image1").gameObject.SetActive(false);
        standUpBtnS.transform.Find("Image").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Applies watch or game mode to all slots, then restores the view for the stored game state.
    /// Normal clears the slots, shuffle resumes the countdown, sendHandCard and playing restore
    /// hands, counts and whose turn it is, and result schedules a quick reset.
    /// </summary>
    void ProcessPlayerLayout(SC_CMD_ROOM_ENTER_body roomEnterBody, SC_SUBS_GAME_STATUS Big2Status)
    {
        ClientProto.RoomMember[] members = roomEnterBody.memberlist;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        Debug.LogError("===============ProcessPlayerLayout=============");

        if (bFindS)
        {
            Debug.Log("处于观众模式");
            for (int i = 0; i < mGame14PlayerArray.Length; i++)
            {

                mGame14PlayerArray[i].InitSitDBtn(Game14.enPlayerMode.enPlayerMode_Watch);
                mGame14PlayerArrayS[i].InitSitDBtn(Game14.enPlayerMode.enPlayerMode_Watch);
            }
            InitStandUPBth();

        }
        else
        {
            for (int i = 0; i < mGame14PlayerArray.Length; i++)
            {
                mGame14PlayerArray[i].InitSitDBtn(Game14.enPlayerMode.enPlayerMode_Game);
                mGame14PlayerArrayS[i].InitSitDBtn(Game14.enPlayerMode.enPlayerMode_Game);
            }

            Debug.Log("玩家已经在座位上了");
            // ShowSeatSelf is skipped while isMSit is set.
            if (!isMSit)
            {
                ShowSeatSelf(accountBaseInfo, Big2Status);
            }
            standUpBtn.transform.Find("Image").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 180);
            standUpBtnS.transform.Find("Image").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 180);
        }

        switch (Big2Status.gameStatus)
        {
            case (int)Big2Proto.enGameState.enGameState_normal:
                for (int i = 0; i < 4; i++)
                {
                    mGame14PlayerArray[i].OnlyHeadCoin();
                    mGame14PlayerArrayS[i].OnlyHeadCoin();
                }
                break;
            case (int)Big2Proto.enGameState.enGameState_shuffleCard:
                mGame14CutdownRoot.SetActive(true);
                gameStartCd.gameObject.SetActive(true);

                mGame14CutdownRootS.SetActive(true);
                gameStartCdS.gameObject.SetActive(true);

                // The countdown resumes from curOpAllSce and curOpRemainSec, both in milliseconds,
                // each truncated to seconds before subtracting; for example, 10000 and 3000 give
                // countD 7.
                countD = (Big2Status.curOpAllSce / 1000) - (Big2Status.curOpRemainSec / 1000);
                gameStar = true;
                for (int i = 0; i < 4; i++)
                {
                    mGame14PlayerArray[i].OnlyHeadCoin();
                    mGame14PlayerArrayS[i].OnlyHeadCoin();
                }
                if (mCurSitNum != -1)
                {
                    cardManager.ShuffleCardState();
                }
                break;
            case (int)Big2Proto.enGameState.enGameState_sendHandCard:
                // Only the first four chairStatusList entries are searched for the local chair,
                // and its hand is restored only if it is playing.
                for (int i = 0; i < 4; i++)
                {
                    if (Big2Status.chairStatusList[i].charId == mCurSitNum && Big2Status.chairStatusList[i].isPlaying)
                    {
                        cardManager.ShuffleCardState();
                        cardManager.SendCardState(true);
                        cardManager.GameInitState(Big2Status.chairStatusList[i]);
                        break;
                    }

                }

                for (int i = 0; i < Big2Status.chairStatusList.Length; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (Big2Status.chairStatusList[i].charId == mGame14PlayerArray[j].mCurPosition)
                        {
                            mGame14PlayerArray[j].ShowCardCount(Big2Status.chairStatusList[i]);
                            mGame14PlayerArrayS[j].ShowCardCount(Big2Status.chairStatusList[i]);
                        }
                    }
                }
                break;
            case (int)Big2Proto.enGameState.enGameState_playing:
                for (int i = 0; i < 4; i++)
                {
                    if (Big2Status.chairStatusList[i].charId == mCurSitNum&& Big2Status.chairStatusList[i].isPlaying)
                    {
                        cardManager.ShuffleCardState();
                        cardManager.SendCardState(true);
                        cardManager.GameInitState(Big2Status.chairStatusList[i]);
                        break;
                    }

                }

                for (int i = 0; i < Big2Status.chairStatusList.Length; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (Big2Status.chairStatusList[i].charId == mGame14PlayerArray[j].mCurPosition)
                        {
                            mGame14PlayerArray[j].HiddenArrow(false);
                            mGame14PlayerArrayS[j].HiddenArrow(false);
                            mGame14PlayerArray[j].ShowCardCount(Big2Status.chairStatusList[i]);
                            mGame14PlayerArrayS[j].ShowCardCount(Big2Status.chairStatusList[i]);

                        }
                    }
                }

                

                // The loop ends either at the local turn or at the slot whose chair has the turn.
                // The local turn is handled once, with controls and button masks set from
                // noticeBet.buttonState. For another chair, that slot's timer resumes from
                // curOpAllSce and curOpRemainSec.
                for (int i = 0; i < 4; i++)
                {
                    if (Big2Status.curOpChair == mCurSitNum)
                    {
                        Debug.Log("需要我出牌");
                        cardManager.ShowHeadDown(Big2Status.curOpAllSce - Big2Status.curOpRemainSec, Big2Status.curOpAllSce);
                        cardManager.ShowThreeBtn(true);
                        switch (Big2Status.noticeBet.buttonState)
                        {
                            case enButtonState.enButtonState_justPass:
                                cardManager.NoCardThanLast();
                                cardManager.BtnMaskHint(false);
                                cardManager.BtnMaskPlay(false);
                                cardManager.BtnMaskPass(true);
                                break;
                            case enButtonState.enButtonState_justPlay:
                                cardManager.MoreThanLastCard(false, null, Big2Status.noticeBet.playCardType, Big2Status.noticeBet.mustHaveCard);
                                cardManager.BtnMaskPass(false);
                                cardManager.BtnMaskHint(true);
                                cardManager.BtnMaskPlay(false);
                                break;
                            case enButtonState.enButtonState_passAndPlay:
                                cardManager.MoreThanLastCard(true, Big2Status.noticeBet.bigThancardList, Big2Status.noticeBet.playCardType, Big2Status.noticeBet.mustHaveCard);
                                cardManager.BtnMaskPass(true);
                                cardManager.BtnMaskHint(true);
                                cardManager.BtnMaskPlay(false);
                                break;
                        }
                        break;
                    }
                    else
                    {
                        if (Big2Status.curOpChair == mGame14PlayerArray[i].mCurPosition)
                        {
                            Debug.Log("需要别人出牌");
                            mGame14PlayerArray[i].ShowTime(true, Big2Status.curOpAllSce, Big2Status.curOpRemainSec);
                            mGame14PlayerArrayS[i].ShowTime(true, Big2Status.curOpAllSce, Big2Status.curOpRemainSec);
                            break;
                        }

                    }
                }

                // A non-zero type means a play is on the table, so its badge is shown again.
                if (Big2Status.noticeBet != null)
                {
                    if ((int)Big2Status.noticeBet.playCardType != 0)
                    {
                        cardType = Big2Status.noticeBet.playCardType;
                        JudgeCardType();
                    }
                }
                break;
            case (int)Big2Proto.enGameState.enGameState_result:
                // Resets the seats after 0.1 s through the same routine used after a live result.
                StartCoroutine(ResetSitData(0.1f));
                break;
            default:
                Debug.Log("该状态什么都不是" + Big2Status.gameStatus);
                break;
        }

    }

    /// <summary>
    /// 显示桌面信息的Tips
    /// </summary>
    /// <param name="strMsg"></param>
    public void ShowTips(string strMsg)
    {
        // Pushes the tips page and shows strMsg; nothing happens if the page or its component is
        // missing.
        GameObject tipPanel = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (tipPanel != null)
        {
            UITipsPage tp = tipPanel.GetComponent<UITipsPage>();
            if (tp != null)
            {
                tp.OpenTipsPage(strMsg);
            }
        }
    }

    /// <summary>
    /// 显示玩家动作
    /// </summary>
    /// <param name="accountBaseInfo"></param>
    /// <param name="Big2Status"></param>
    public void ShowSeatSelf(AccountBaseInfo accountBaseInfo, SC_SUBS_GAME_STATUS Big2Status)
    {
        // Switches both layouts to the seated view: the seat panel and chat buttons appear, the
        // rotation mask goes, and slot 2 is hidden. cardManager then loads the account and the
        // game status.
        seatSelf.SetActive(true);
        chatBtn.gameObject.SetActive(true);
        RotaionMask.SetActive(false);
        mGame14PlayerArray[2].gameObject.SetActive(false);

        seatSelfS.SetActive(true);
        chatBtnS.gameObject.SetActive(true);
        RotaionMaskS.SetActive(false);
        mGame14PlayerArrayS[2].gameObject.SetActive(false);

        cardManager.InitData(accountBaseInfo, Big2Status);
    }

    /// <summary>
    /// 转动座位
    /// </summary>
    void RotationSit()
    {
        // Runs only after a local sit-down flagged through mIsSitDown. It plays the sit sound,
        // clears the flag, raises the rotation mask and, when seated, starts the path moves on all
        // four slots.
        Debug.Log("mIsSitDown" + isMSit);
        if (isMSit)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Sit));
            isMSit = false;
            RotaionMask.SetActive(true);
            RotaionMaskS.SetActive(true);

            for (int i = 0; i < 4; i++)
            {
                if (mCurSitNum == -1)
                {
                    break;
                }
                else
                {
                    mGame14PlayerArray[i].DoPositionPathMove();
                    mGame14PlayerArrayS[i].DoPositionPathMoveS();
                }
            }
        }
    }

    /// <summary>
    /// 转换座位
    /// </summary>
    void ConversionSit()
    {
        // Maps chairs to screen slots so that the local chair lands in slot 2 and the following
        // chairs go to slots 3, 0 and 1. After a fresh sit-down, the slots also get their
        // animation start from the local slot's selfSit; otherwise ChangeSitNum assigns the chairs
        // directly.
        if (isMSit)
        {
            int sitNum = 0;
            for (int i = 0; i < mGame14PlayerArray.Length; i++)
            {
                if (mGame14PlayerArray[i].mCurPosition == mCurSitNum)
                {
                    sitNum = mGame14PlayerArray[i].selfSit;
                    break;
                }
            }
            for (int i = 2; i < mGame14PlayerArray.Length; i++)
            {
                if (mCurSitNum == -1)
                {
                    break;
                }
                else
                {
                    // Chair and selfSit both advance and wrap after 3. For example, mCurSitNum 1
                    // and sitNum 3 give slot 2 (1,3), slot 3 (2,0), slot 0 (3,1) and slot 1 (0,2).
                    // After the four steps mCurSitNum is back at 1.
                    mGame14PlayerArray[i].InitLocalPosition(mCurSitNum, sitNum);
                    mGame14PlayerArrayS[i].InitLocalPositionS(mCurSitNum, sitNum);
                    sitNum += 1;
                    sitNum = sitNum > 3 ? 0 : sitNum;
                    mCurSitNum += 1;
                    mCurSitNum = mCurSitNum > 3 ? 0 : mCurSitNum;
                }
            }
            for (int i = 0; i < 2; i++)
            {
                mGame14PlayerArray[i].InitLocalPosition(mCurSitNum, sitNum);
                mGame14PlayerArrayS[i].InitLocalPositionS(mCurSitNum, sitNum);
                sitNum += 1;
                sitNum = sitNum > 3 ? 0 : sitNum;
                mCurSitNum += 1;
                mCurSitNum = mCurSitNum > 3 ? 0 : mCurSitNum;
            }
        }
        else
        {
            if (mCurSitNum != -1)
            {
                ChangeSitNum(mCurSitNum);
            }

        }
    }

    /// <summary>
    /// Slot 2 takes mSit, then slots 3, 0 and 1 take the next chairs, wrapping at 4. For example,
    /// mSit 2 gives slot 2 chair 2, slot 3 chair 3, slot 0 chair 0 and slot 1 chair 1.
    /// </summary>
    void ChangeSitNum(int mSit)
    {
        for (int i = 2; i < 4; i++)
        {
            mGame14PlayerArray[i].ChangeSit(mSit);

            mGame14PlayerArrayS[i].ChangeSit(mSit);
            mSit += 1;
            mSit = mSit > 3 ? 0 : mSit;
        }

        for (int i = 0; i < 2; i++)
        {
            mGame14PlayerArray[i].ChangeSit(mSit);
            mGame14PlayerArrayS[i].ChangeSit(mSit);
            mSit += 1;
            mSit = mSit > 3 ? 0 : mSit;
        }
    }



    /// <summary>
    /// 展示名字
    /// </summary>
    /// <param name="isShow"></param>
    void HiddenOtherName(bool isShow)
    {
        // Applies isShow only to slots that hold a player. UpdateRoomData passes true when not
        // sitting down and false right after sitting.
        for (int i = 0; i < 4; i++)
        {
            if (mGame14PlayerArray[i].isHavePop)
            {
                mGame14PlayerArray[i].HiddenName(isShow);
                mGame14PlayerArrayS[i].HiddenName(isShow);
            }
        }
    }

   /// <summary>
   /// 洗牌倒计时
   /// </summary>
    void TimeDown()
    {
        // Each frame shows CDImg[countD]. After more than a second, the shuffle sound plays and
        // the counter drops by one. When it drops below 1, ResetTime hides the countdown, so with
        // countD 3 the images 3, 2 and 1 are shown. CDImg needs at least countD + 1 entries.
        if (gameStar)
        {
            time += Time.deltaTime;
            gameStartCd.sprite = CDImg[countD];
            gameStartCdS.sprite = CDImg[countD];
            if (time > 1)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Shuffle));
                strNextGame = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_NextGame);
                // time is reset to zero rather than reduced by one, so each step takes at least
                // one second.
                time = 0;

                Debug.Log("当前倒计时为" + countD);
                countD--;
            }
            if (countD < 1)
            {
                ResetTime();

            }
        }

    }

    /// <summary>
    /// True means watching. IsWatch sets it in UpdateRoomData, and ProcessPlayerLayout reads it.
    /// </summary>
    private bool bFindS = true;

    void IsWatch(bool isB)
    {
        bFindS = isB;
    }

    /// <summary>
    /// Stops the countdown and hides its roots on both layouts; also called when hand cards arrive.
    /// </summary>
    void ResetTime()
    {
        gameStar = false;
        gameStartCd.gameObject.SetActive(false);
        mGame14CutdownRoot.SetActive(false);


        gameStartCdS.gameObject.SetActive(false);
        mGame14CutdownRootS.SetActive(false);
    }

    /// <summary>
    /// 点击左上角返回键
    /// </summary>
    void HandleBackEvent()
    {
        // Plays the press animation on both back buttons and opens the options page.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0f);
            mBackAnimatorS.Play("ui_quan", 0, 0f);
        }
        GameObject menuPanel = UGUITools.Push(UGUITools.S_GAME14_BIG2Options, GameConfig.GAME_NAME_BIG2);

        if (menuPanel != null)
        {
            UIGame14Options backPage = menuPanel.GetComponent<UIGame14Options>();
            if (backPage != null)
            {
                backPage.OpenGame14BackPage();
            }
        }
    }

    /// <summary>
    /// Sends an empty cancel-autoplay request and shows the network page until ProcessAutoPlayCard
    /// pops it.
    /// </summary>
    void HandleCanleAuto()
    {
        CS_SUBS_CANCEL_AUTOPLAY body = new CS_SUBS_CANCEL_AUTOPLAY()
        {
            
        };

        string value = JsonUtility.ToJson(body);

        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_CANCEL_AUTOPLAY, value);
    }


    /// <summary>
    /// Opens the chat page with the table log queue and the stored chat-page flag.
    /// </summary>
    void HandleChatEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0f);
            mChatAnimatorS.Play("ui_quan", 0, 0f);
        }
        GameObject ChatPanel = UGUITools.Push(UGUITools.S_GAME14_BIG2ChatPage, GameConfig.GAME_NAME_BIG2);

        if (ChatPanel != null)
        {
            UIGame14ChatPage dcbp = ChatPanel.GetComponent<UIGame14ChatPage>();
            if (dcbp != null)
            {
                dcbp.OpenChatPage(moveHistory, mChatPageIsChat);
            }
        }
    }

    /// <summary>
    /// Opens the history page together with a wait page; the first opening also calls
    /// NetworkManager.SetGetHeartBeatTimeNow.
    /// </summary>
    void HandleHistoryEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0f);
            mHisdtoryAnimatorS.Play("ui_quan", 0, 0f);
        }
        print("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        if (mOpenHistoryPageTimes == 0)
        {
            NetworkManager.SetGetHeartBeatTimeNow();
        }
        mOpenHistoryPageTimes++;
        GameObject HistoryPanel = UGUITools.Push(UGUITools.S_GAME14_BIG2HistoryPage, GameConfig.GAME_NAME_BIG2);
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        if (HistoryPanel != null)
        {
            UIGame14HistoryPage dghp = HistoryPanel.GetComponent<UIGame14HistoryPage>();
            if (dghp != null)
            {
                dghp.OpenHistoryPage();
            }
        }
    }

    /// <summary>
    /// One button with three outcomes, checked in this order. When seated, it sends a WILL_STAND_UP
    /// request. Otherwise, if the member count equals maxmember, it shows a tip. Otherwise it opens
    /// the buy-in page for the lowest free chair. The options page is popped first in all cases.
    /// </summary>
    void HandleStandUpEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        bool isSitdown = false;

        bool isRoomEmpty = false;
        string roomID = string.Empty;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string myID = accountBaseInfo.id;
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            if (roomEnterBody != null)
            {
                roomID = roomEnterBody.roomid;
                int roomMemberCount = roomEnterBody.memberlist.Length;
                if (roomMemberCount == LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody.roomInfo.maxmember)
                {
                    isRoomEmpty = true;
                }
                if (mCurSitNum != -1)
                {
                    isSitdown = true;
                }
            }
        }

        UGUITools.Pop(UGUITools.S_GAME14_BIG2Options);
        string strBetJson = string.Empty;

        if (isSitdown)
        {
            // The request body is a send-bet struct with WAIT state, CT_INVALID and no cards. The
            // network page stays up until ProcessStandUp pops it.
            CS_SUBS_SEND_BET BetCmd = new CS_SUBS_SEND_BET()
            {
                betType = enTPBetState.enTPBetState_WAIT,
                playCardType = Big2Proto.enTPCardType.CT_INVALID,
                cardList = null,
            };

            strBetJson = JsonUtility.ToJson(BetCmd);

            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);

            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_WILL_STAND_UP, strBetJson);
        }

        else if (isRoomEmpty)
        {
            GameObject tipPanel = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (tipPanel != null)
            {
                UITipsPage tp = tipPanel.GetComponent<UITipsPage>();
                if (tp != null)
                {
                    string tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_FAIL_FULL);
                    tp.OpenTipsPage(tipText);
                }
            }
        }

        else
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            ClientProto.FixRoomInfo fixRoomInfo = roomEnterBody.roomInfo;
            Big2Proto.FixRoomBig2Info fixRoomBig2Info = JsonUtility.FromJson<Big2Proto.FixRoomBig2Info>(fixRoomInfo.fixRoomPrivate);
            // Buy-in uses the account coin and the smallStake from the room JSON.
            long GetMymony = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
            Debug.Log("当前我的钱为++++++++++++++" + GetMymony);
            GameObject takeCoinPanel = UGUITools.Push(UGUITools.S_GAME14_BIG2BuyIn, GameConfig.GAME_NAME_BIG2);
            if (takeCoinPanel != null)
            {
                UIGame14BuyIn tcp = takeCoinPanel.GetComponent<UIGame14BuyIn>();
                if (tcp != null)
                {
                    tcp.OpenTakeCoinPage(GetMymony, fixRoomBig2Info.smallStake, roomID, GetEmptyChairID(), false);
                }
            }
        }
    }

    /// <summary>
    /// 获取有效位置里的空位(目前只有本地做)
    /// </summary>
    /// <returns></returns>
    int GetEmptyChairID()
    {
        // Returns the lowest chair from 0 to 3 that has no member in the lobby's list; members at
        // 0 and 2 give 1. With all four chairs taken, or with no room data, it returns 0.
        int emptyChairID = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody != null)
        {
            int membersCount = roomEnterBody.memberlist.Length;
            for (int i = 0; i < 4; i++)
            {
                bool isSitdown = false;
                for (int j = 0; j < membersCount; j++)
                {
                    ClientProto.RoomMember memberInfo = roomEnterBody.memberlist[j];
                    int memberChairID = memberInfo.chair;
                    if (i == memberChairID)
                    {
                        isSitdown = true;
                        break;
                    }
                }
                if (!isSitdown)
                {
                    emptyChairID = i;
                    break;
                }
            }
        }
        return emptyChairID;
    }

    // 文本解析用变量-------------------------
    /// <summary>
    /// 坐下消息
    /// </summary>
    /// <param name="playerName"></param>
    void AddSitdownHistory(string icon, string playerName)
    {
        // Sit, stand and win lines are the icon, a "/" and the localized template with its
        // placeholders filled.
        string hisTxt = icon + "/" + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_MOVEHISTORY_SITDOWNNEW);

        hisTxt = hisTxt.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistoryStr(hisTxt);
    }

    /// <summary>
    /// 站起消息
    /// </summary>
    /// <param name="playerName"></param>
    void AddStandUpHistory(string icon, string playerName)
    {
        string hisTxt = icon + "/" + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_MOVEHISTORY_STANDUPNEW);

        hisTxt = hisTxt.Replace(MOVEHIS_KEY_NAME, playerName);
        AddMoveHistoryStr(hisTxt);
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="gameNum"></param>
    void AddGameStart(int gameNum)
    {
        string hisTxt = "*/" + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_MOVEHISTORY_GAME_STARTNEW);
        hisTxt = hisTxt.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        AddMoveHistoryStr(hisTxt);
    }

    /// <summary>
    /// 出牌
    /// </summary>
    /// <param name="playerName"></param>
    /// <param name="card"></param>
    void AddSendCard(string icon, string playerName, int[] card)
    {
        // Play lines start with "*1/icon/". A pass (no cards and CT_INVALID) is one plain item. A
        // play adds the type name from CardType, then '{' and the card numbers, each followed by
        // '?', so AddMoveHistoryStr stores the text and the card list as two items. For example,
        // cards 3 and 19 end the line with "{3?19?".
        string CardNum = string.Empty;
        string hisTxt = "*1/" + icon + "/";

        Debug.Log("当前玩家出的牌 牌型为" + (int)cardType);

        if (card.Length == 0 && cardType == enTPCardType.CT_INVALID)
        {

            hisTxt += playerName + ": " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_JustPass);
        }

        else
        {
            hisTxt += playerName + ": " + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_JustPlay) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(CardType[((int)cardType-1)]) + "{";
            for (int i = 0; i < card.Length; i++)
            {
                CardNum += card[i]+"?";
            }
            hisTxt += CardNum;
        }


        AddMoveHistoryStr(hisTxt);
    }

    private void AddWinHistory(string icon, string playerName, long money, int cardNum)
    {
        string hisTxt = icon + "/" + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_MOVEHISTORY_WINNEW);

        hisTxt = hisTxt.Replace(MOVEHIS_KEY_NAME, playerName);
        hisTxt = hisTxt.Replace(MOVEHIS_KEY_FEE, MoneyConvert.GetThousandsSeparator(money));


        // Negative card counts are logged as 0.
        if (cardNum <= 0)
        {
            cardNum = 0;
        }
        hisTxt = hisTxt.Replace(MOVEHIS_KEY_CARD, cardNum.ToString());

        AddMoveHistoryStr(hisTxt);
    }

    /// <summary>
    /// Splits an entry at each '{' into separate queue items. Once the queue holds
    /// MAX_HISTOYR_STR_COUNT or more, each added item first removes the oldest, so the size no
    /// longer grows.
    /// </summary>
    void AddMoveHistoryStr(string str)
    {
        if (moveHistory.Count >= MAX_HISTOYR_STR_COUNT)
        {
            if (str.Contains("{"))
            {

                string[] newStr = str.Split('{');
                for (int i = 0; i < newStr.Length; i++)
                {
                    moveHistory.Dequeue();
                    moveHistory.Enqueue(newStr[i]);
                }
            }
            else
            {
                moveHistory.Dequeue();
                moveHistory.Enqueue(str);
            }


        }
        else
        {
            if (str.Contains("{"))
            {

                string[] newStr = str.Split('{');
                for (int i = 0; i < newStr.Length; i++)
                {
                    moveHistory.Enqueue(newStr[i]);
                }
            }
            else
            {
                moveHistory.Enqueue(str);
            }
        }
    }

    /// <summary>
    /// Lets other views read the current sequence number.
    /// </summary>
    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// Accepts an iLogicSeq equal to mLogicSeq or one or two ahead of it, and adopts it. With
    /// mLogicSeq 10, the values 10, 11 and 12 pass. A value of 9 or 13 sets mLogicSeq to -1, delays
    /// the heartbeat by two seconds and requests a full revert, returning true so the caller drops
    /// the message.
    /// </summary>
    bool ProcessNeedRevertGame(int iLogicSeq)
    {
        Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
        if ((mLogicSeq != iLogicSeq) && (mLogicSeq != (iLogicSeq - 1)) && (mLogicSeq != (iLogicSeq - 2)))
        {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2);
            NetworkManager.SendRevertGame();

            return true;
        }

        else
        {
            mLogicSeq = iLogicSeq;
        }

        return false;
    }
    /// <summary>
    /// Shows the chat on active slots whose player id matches the sender. When the sender is the
    /// local player, cardManager shows it as well, once per active slot in this loop. Content type
    /// 3 is passed as true.
    /// </summary>
    public void ShowChatMsg(SC_CMD_CHAT chat)
    {
        for (int i = 0; i < mGame14PlayerArray.Length; i++)
        {
            if (mGame14PlayerArray[i].gameObject.activeSelf)
            {
                if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id == chat.body.playerId)
                {
                    cardManager.SetChatShow((chat.body.content.type == 3 ? true : false), chat.body.content.tent, mEmojAllSpriteLists);
                }

                if (mGame14PlayerArray[i].GetPlayerId() == chat.body.playerId)
                {
                    mGame14PlayerArray[i].SetChatShow((chat.body.content.type == 3 ? true : false), chat.body.content.tent, mEmojAllSpriteLists);
                }
            }
        }
    }

    /// <summary>
    /// Maps server card ids in four blocks of thirteen onto poker indices 0 to 51: 1-13 to 0-12,
    /// 17-29 to 13-25, 33-45 to 26-38 and 49-61 to 39-51. For example, 20 gives local 4 and index
    /// 16. Any other id logs an error and returns null.
    /// </summary>
    public Sprite GetPokerSprite(int iServerPokerID)
    {
        int iLocalID = 0;

        if ((iServerPokerID >= 1) && (iServerPokerID <= 13))
        {
            iLocalID = iServerPokerID;
            return poker[iLocalID - 1];
        }

        else if ((iServerPokerID >= 17) && (iServerPokerID <= 29))
        {
            iLocalID = iServerPokerID - 16;

            return poker[iLocalID + 12];
        }

        else if ((iServerPokerID >= 33) && (iServerPokerID <= 45))
        {
            iLocalID = iServerPokerID - 32;

            return poker[iLocalID + 25];
        }

        else if ((iServerPokerID >= 49) && (iServerPokerID <= 61))
        {
            iLocalID = iServerPokerID - 48;

            return poker[iLocalID + 38];
        }

        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
        return null;
    }

    /// <summary>
    /// Localized name for the room tier; an unlisted type gives an empty string.
    /// </summary>
    string GetRoomType(ClientProto.enRoomType roomType)
    {
        string roomTypeT = string.Empty;
        switch (roomType)
        {
            case enRoomType.enRoomType_Smallest:
                roomTypeT = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;

            case enRoomType.enRoomType_Small:
                roomTypeT = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;

            case enRoomType.enRoomType_Medium:
                roomTypeT = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;

            case enRoomType.enRoomType_Large:
                roomTypeT = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;

            case enRoomType.enRoomType_VIP:
                roomTypeT = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return roomTypeT;
    }

    /// <summary>
    /// Last tween started by ChangeTextCount; cleared when that tween completes.
    /// </summary>
    Tweener mTablePotChange;

    /// <summary>
    /// Animates targetText from curCoin to targetCount over changeTime seconds. Each step floors
    /// the value, caps it at 9999999999 and formats it; left-zero padding to nine digits takes
    /// priority over thousands separators. For example, 1234.7 with padding shows 000001234.
    /// </summary>
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText = null, long curCoin = 0, bool isBet = false, float changeTime = 0.5f)
    {


        
        mTablePotChange =
                   DOTween.To(
                       (float value) =>
                       {
                           long curCount = (long)(Mathf.Floor(value));

                           long displayCount = curCount;

                           if (displayCount > 9999999999)
                           {
                               displayCount = 9999999999;
                           }

                           string displayCountStr = displayCount.ToString();


                           if (isAddLeftZero)
                           {
                               displayCountStr = displayCountStr.PadLeft(9, '0');
                           }
                           else if (isAddComma)
                           {
                               displayCountStr = MoneyConvert.GetThousandsSeparator(displayCount);
                           }

                           targetText.text = displayCountStr;

                           if (updateText != null)
                           {
                               updateText();
                           }
                       },
                       curCoin,
                       targetCount,
                       changeTime
                   ).OnComplete(
                       () =>
                       {
                           // The final write uses targetCount exactly. With separators, a positive
                           // value gets a leading "+" when isBet is set.
                           mTablePotChange = null;
                           
                           if (isAddLeftZero)
                           {
                               targetText.text = targetCount.ToString().PadLeft(9, '0');
                           }
                           else if (isAddComma)
                           {
                               if (isBet && targetCount > 0)
                               {
                                   targetText.text = "+" + MoneyConvert.GetThousandsSeparator(targetCount);
                               }
                               else
                               {
                                   targetText.text = MoneyConvert.GetThousandsSeparator(targetCount);
                               }
                           }
                           else
                           {
                               targetText.text = targetCount.ToString();
                           }
                       }
                   );
    }

    /// <summary>
    /// Hides the large effects for types 6 to 8 and the win marker on both layouts; HiddenImg hides
    /// their extra images.
    /// </summary>
    void HiddenEffect()
    {
        fullHose.SetActive(false);
        fourKind.SetActive(false);
        StraightF.SetActive(false);
        winSlef.SetActive(false);

        fullHoseS.SetActive(false);
        fourKindS.SetActive(false);
        StraightFS.SetActive(false);
        winSlefS.SetActive(false);
        
    }

    /// <summary>
    /// Clears everything a room rebuild replaces. It stops all coroutines (deal, HiddenE,
    /// ResetSitData), hides the countdown, resets the slots and the card manager, hides effects,
    /// masks and trusteeship markers, and closes the result and chat pages.
    /// </summary>
    void ResetUI()
    {
        StopAllCoroutines();
        if (mGame14CutdownRoot != null)
        {
            mGame14CutdownRoot.SetActive(false);
            gameStartCd.gameObject.SetActive(false);
            mGame14CutdownRootS.SetActive(false);
            gameStartCdS.gameObject.SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            mGame14PlayerArray[i].InitSitData();
            mGame14PlayerArrayS[i].InitSitData();
        }
        cardManager.InitialData();

        HiddenEffect();

        winSlef.gameObject.SetActive(false);
        RotaionMask.SetActive(false);
        chatBtnS.gameObject.SetActive(false);

        winSlefS.gameObject.SetActive(false);
        RotaionMaskS.SetActive(false);

        hosting.SetActive(false);
        hostingS.SetActive(false);

        HiddenImg();

        UGUITools.Pop(UGUITools.S_GAME14_BIG2Result);
        UGUITools.Pop(UGUITools.S_GAME14_BIG2ChatPage);
    }

    /// <summary>
    /// Hides every card-type badge and the extra images on both layouts, but not the large effects.
    /// </summary>
    void HiddenImg()
    {
        single.SetActive(false);
        pair.SetActive(false);
        triple.SetActive(false);
        fullHoseImg.SetActive(false);
        fourKindImg.SetActive(false);
        StraightFImg.SetActive(false);
        flush.SetActive(false);
        Straight.SetActive(false);

        flushS.SetActive(false);
        StraightS.SetActive(false);
        singleS.SetActive(false);
        pairS.SetActive(false);
        tripleS.SetActive(false);
        fullHoseSImg.SetActive(false);
        fourKindSImg.SetActive(false);
        StraightFSImg.SetActive(false);
        
    }

    /// <summary>
    /// Raises or lowers the rotation mask on both layouts; ProcessSendBet lowers it on every reply.
    /// </summary>
    public void ShowMask(bool show)
    {
        RotaionMask.SetActive(show);
        RotaionMaskS.SetActive(show);
        
    }
}
