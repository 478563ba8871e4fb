/*
 * Drives a lottery game screen that exists twice, as a horizontal and a vertical layout, and keeps
 * both in step from one set of room data. MyStart subscribes to room-update, game-message and
 * room-enter events. UpdateRoomInfo parses the room's JSON status into gameStatus, builds the
 * dropdown options with the parallel record list, creates one game object per option for each
 * layout, and feeds odds and titles to them. The integer stored under the "Screen" preference
 * picks which layout's list becomes allGame and which dropdown Update watches, and currentItem
 * indexes allGame for every key, bet and animation call. Server bet and balance replies are
 * checked against mLogicSeq before they are applied, and the odds and discount helpers read
 * gameStatus, whose rates are scaled by 10000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using LotteryProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class UIGame40Root : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake; GetInstance returns null until an instance has awoken, and
    /// the last instance to awake replaces any earlier one.
    /// </summary>
    private static UIGame40Root _instance = null;

    /// <summary>
    /// Position of the key panel. UpKeysData and DownKeysData only animate when this state actually
    /// changes, so repeated calls do not restart the tween.
    /// </summary>
    public enum KeyData
    {
        down,
        up,
    }

    /// <summary>
    /// Decides whether a key press reaches the current game as a number or as a bet amount (see
    /// CurClickNum), and which stop call EndLucklyLastAmount makes.
    /// </summary>
    public enum BtnData
    {
        num,
        bet
    }

    public Sprite[] betNums;

    public Sprite[] animalSprite;

    //点击键盘获取当前的数据
    [HideInInspector] public KeyData keyData;
    [HideInInspector] public BtnData btnData;
    

    //是否为特殊四D模式
    [HideInInspector] public int curGameId = -1;
    //1代表四D模式A，2代表四D模式B
    [HideInInspector] public int speace4D = -1;
    //最开始创建
    [SerializeField]
    private GameObject[] AllGame;
    /// <summary>
    /// Vertical-layout prefabs, indexed like AllGame in the instantiation loops: by dropdown
    /// position minus one for 4D-group entries, and by room type for all others.
    /// </summary>
    [SerializeField] private GameObject[] AllGameS;
    /// <summary>
    /// Watermark sprites picked by country type in UpdateRoomInfo; indices 0 to 3 are used, so at
    /// least four must be assigned.
    /// </summary>
    [SerializeField] private Sprite[] Watermark;
    [SerializeField] public Sprite[] shioName;
    //横向内容
    [Space(10), Header("Horizontal")] 
    //Dropdown所有界面
    public GameObject imageMask;
    /// <summary>
    /// Horizontal-layout widgets. Each has a vertical twin with an S suffix further down, and most
    /// methods update both, so switching layouts shows the same state.
    /// </summary>
    [SerializeField] private Text myName;
    [SerializeField] private Text myCoin;
    [SerializeField] private Image myHead;
    [SerializeField] private Button btnBack;
    [SerializeField] private GameObject keysObj;
    [SerializeField] private GameObject gamePage;
    [SerializeField] private Transform gameMiddle;
    [SerializeField] private Dropdown dropDown;
    [SerializeField] private GameObject imgMask;
    [SerializeField] private GameObject rotary;
    [SerializeField] public Button ButtonConbet;
    [SerializeField] private UILotteryGamePage smallGamePage;
    [SerializeField] private UILotteryLiveStream m_LiveStream;
    [SerializeField] private Button closeVideo;
    [SerializeField] private Button openVideo;
    [SerializeField] private GameObject videoObj;
    /// <summary>
    /// Every image in this array gets the same watermark sprite.
    /// </summary>
    [SerializeField] private Image[] waterMark;
    [SerializeField] private GameObject china4Dimag;//有时候后台配置中有这个游戏，ui界面关闭表示可中
    [SerializeField] private GameObject indoImage;//有时候后台配置中有这个游戏，ui界面关闭表示可中
    [SerializeField] private Button refershCoin;
    public Button btnReturnScend;


    //竖向内容
    [Space(10)]
    [Header("Vertical")]
    public GameObject imageMaskS;
    [SerializeField] private Text myNameS;
    [SerializeField] private Text myCoinS;
    [SerializeField] private Image myHeadS;
    [SerializeField] private Button btnBackS;
    [SerializeField] private GameObject keysObjS;
    [SerializeField] private GameObject gamePageS;
    [SerializeField] private Transform gameMiddleS;
    [SerializeField] private Dropdown dropDownS;
    [SerializeField] private GameObject imgMaskS;
    [SerializeField] private GameObject rotaryS;
    [SerializeField] public Button ButtonConbetS;
    [SerializeField] private UILotteryGamePage smallGamePageS;
    [SerializeField] private Button closeVideoS;
    [SerializeField] private Button openVideoS;
    [SerializeField] private GameObject videoObjS;
    [SerializeField] private UILotteryLiveStream m_LiveStreamS;
    [SerializeField] private Image[] waterMarkS;
    [SerializeField] private GameObject china4DimagS;//有时候后台配置中有这个游戏，ui界面关闭表示可中
    [SerializeField] private GameObject indoImageS;//有时候后台配置中有这个游戏，ui界面关闭表示可中
    [SerializeField] private Button refershCoinS;
    public Button btnReturnScendS;
    //枚举屏幕方向
    public enum curSreenData
    {
        Horizontal,
        vertical,
    }

    /// <summary>
    /// Scratch reference reused by both instantiation loops; after they run it only holds the last
    /// object created.
    /// </summary>
    private GameObject gameItem = null;
    private GameObject gameItemS = null;
    /// <summary>
    /// Country type copied from the room status and stamped onto every bet built by CurBetData.
    /// </summary>
    [HideInInspector] public int curCountryId = 0;

    [HideInInspector] public int mutily = 1;

    //当前选择的游戏类型
    [HideInInspector] public int currentItem = 0;

    //当前游戏下注最小能下注的数量
    [HideInInspector] public readonly int betCount = 5;
    //显示在Dropdown所有的信息
    private List<string> options = new List<string>();
    /// <summary>
    /// The list every action indexes with currentItem. After UpdateRoomInfo it refers to allGameS
    /// or allGameH itself, so its own initial empty list only serves the first-time creation check.
    /// </summary>
    private List<GameObject> allGame = new List<GameObject>();
    private List<GameObject> allGameS = new List<GameObject>();
    /// <summary>
    /// Created objects per layout, in dropdown order, so index i pairs with options[i] and with
    /// record[i], the game id of that entry.
    /// </summary>
    private List<GameObject> allGameH = new List<GameObject>();

    /// <summary>
    /// Localized bet-title text with each {CM} placeholder replaced by a comma; set in MyStart.
    /// </summary>
    [HideInInspector] public string sendText = string.Empty;
    /// <summary>
    /// Room status parsed from the room's fixRoomPrivate JSON. It is replaced on each room update
    /// or room-enter event and read by all the odds and discount helpers.
    /// </summary>
    private LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS();

    //准备最开始创建的游戏数据
    private List<int> record = new List<int>();

    /// <summary>
    /// Room types that belong to the quick-bet page, rebuilt on each UpdateRoomInfo call; each one
    /// gets its sub-page shown on allGame[0].
    /// </summary>
    private List<int> quickBet = new List<int>();

    // 记录logicSeq
    private int mLogicSeq = 0;

    /// <summary>
    /// Set when a second 4D-group room type arrives after the group is already in the dropdown;
    /// passed on to the small game page's room list.
    /// </summary>
    private bool oneAndTwo = false;

    public static UIGame40Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Awake runs before any Start, so GetInstance works from other components' Start methods once
    /// this object is active.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Not a Unity callback, so nothing here runs until another component calls it. The event
    /// subscriptions made here are undone in OnDestroy.
    /// </summary>
    public void MyStart()
    {
        string zSendtext = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_SENDBETTITLE_);
        sendText = zSendtext.Replace("{CM}", ",");
        //播放声音
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance()
            .GetSoundName(enSound_Lottery.Lottery_LOST_BG), true);
        //注册事件
        imageMask.GetComponent<Button>().onClick.AddListener(EndKLucklyAni);
        // The vertical mask ends either the lucky animation or the last-amount display, depending
        // on btnData; the horizontal mask only ends the lucky animation.
        imageMaskS.GetComponent<Button>().onClick.AddListener(EndLucklyLastAmount);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA,
            HandleUpdateRoomDataEvent);
        //消息监听游戏中断线重新
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        //消息监听 收到Rever游戏请求
        LMMonoSingleton<GlobalEventNotify>.GetInstance()
            .SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        // The return buttons start hidden, and Update hides them again on every game switch.
        btnReturnScend.gameObject.SetActive(false);
        btnReturnScendS.gameObject.SetActive(false);
        // Builds the screen from whatever room-enter data the lobby manager already holds.
        UpdateRoomInfo();
    }

    /// <summary>
    /// Button listeners follow the enable state, so a disabled screen ignores clicks.
    /// </summary>
    private void OnEnable()
    {
        btnBack.GetComponent<Button>().onClick.AddListener(HandleBackRoomEvent);
        btnBackS.GetComponent<Button>().onClick.AddListener(HandleBackRoomEvent);
        // These lambdas leave no reference to remove later, which is why OnDisable clears the
        // video buttons with RemoveAllListeners.
        closeVideo.onClick.AddListener((() => { OpenOrHiddenVideo(false); }));
        openVideo.onClick.AddListener((() => { OpenOrHiddenVideo(true); }));
        closeVideoS.onClick.AddListener((() => { OpenOrHiddenVideo(false); }));
        openVideoS.onClick.AddListener((() => { OpenOrHiddenVideo(true); }));
        refershCoin.onClick.AddListener(SendRefreshEvent);
        refershCoinS.onClick.AddListener(SendRefreshEvent);
    }

    private void OnDisable()
    {
        // Removes the named listeners added in OnEnable; the lambda listeners are cleared
        // wholesale below.
        btnBack.GetComponent<Button>().onClick.RemoveListener(HandleBackRoomEvent);
        btnBackS.GetComponent<Button>().onClick.RemoveListener(HandleBackRoomEvent);
        closeVideo.onClick.RemoveAllListeners();
        openVideo.onClick.RemoveAllListeners();
        closeVideoS.onClick.RemoveAllListeners();
        openVideoS.onClick.RemoveAllListeners();
        refershCoin.onClick.RemoveListener(SendRefreshEvent);
        refershCoinS.onClick.RemoveListener(SendRefreshEvent);
    }
    // Update is called once per frame
    void Update()
    {
        //当切换屏幕大小的时候

        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            // Switches games by polling the dropdown every frame rather than through its change
            // event. Screen == 1 makes the horizontal dropdown the source; any other value uses
            // the vertical one in the else branch.
            if (currentItem != dropDown.value)
            {
                Debug.Log("当前的current:" + currentItem);
                Debug.Log("当前的valeue:" + dropDown.value);
                btnReturnScend.gameObject.SetActive(false);
                // The old game is hidden and cleared when the new entry has a different id, or
                // when the current id is the shared 4D value, because the 4D-group entries share
                // one id in record but are separate objects. Example: record [quick, 1, 1, 1];
                // moving from item 1 to item 2 keeps curGameId 1, so only the speace4D test hides
                // the old object.
                if ((curGameId != record[dropDown.value]) ||
                    (curGameId == speace4D))
                {
                    //记录旧游戏
                    allGame[currentItem].SetActive(false);
                    allGame[currentItem].GetComponent<GameIDManager>().ClearGameData();
                    DownKeysData();
                }

                // Tested with the id of the game being left, before curGameId is updated below.
                if (curGameId != speace4D || curGameId == 2 || curGameId == 1)
                {
                    ButtonConbet.gameObject.SetActive(true);
                }

                // 当前值的修改
                currentItem = dropDown.value;
                curGameId = record[dropDown.value];
                allGame[currentItem].SetActive(true);
                Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
            }
        }
        else if (currentItem != dropDownS.value)
        {
            btnReturnScendS.gameObject.SetActive(false);
            // The vertical layout also resets its add-to-slip and last-amount key states on every
            // switch.
            ChangeAddSlip(false);
            ChangeLastAmount(false);
            if ((curGameId != record[dropDownS.value]) ||
                (curGameId == speace4D))
            {
                //记录旧游戏
                allGame[currentItem].SetActive(false);
                allGame[currentItem].GetComponent<GameIDManager>().ClearGameData();
                DownKeysData();
            }

            if (curGameId != speace4D || curGameId == 1 || curGameId == 2)
            {
                ButtonConbetS.gameObject.SetActive(true);
            }

            // 当前值的修改
            currentItem = dropDownS.value;
            curGameId = record[dropDownS.value];
            allGame[currentItem].SetActive(true);
        }
    }

    //消除侦听
    private void OnDestroy()
    {
        // Unsubscribes only when the notifier instance already exists, checked without creating
        // one.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA,
                HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance()
                .UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        }


        imageMask.GetComponent<Button>().onClick.RemoveListener(EndKLucklyAni);
        imageMaskS.GetComponent<Button>().onClick.RemoveListener(EndLucklyLastAmount);

        m_LiveStream = null;
        m_LiveStreamS = null;
    }

    //重置数据 从大厅重新回来界面
    public void ResertData()
    {
        // Setting both dropdowns to 0 matches currentItem, so the next Update sees no change and
        // skips its switch logic.
        currentItem = 0;
        dropDown.value = currentItem;
        dropDownS.value = currentItem;
        UpdateRoomInfo();
    }

    //界面发生切换，通过锁定数据来保证不改变之前游戏中的数据
    public void UpKeysData()
    {
        if (keyData != KeyData.up)
        {
            keyData = KeyData.up;
            // The layouts use different raised positions, 40 horizontal and 129 vertical, tweened
            // over half a second. The lowered positions used by DownKeysData and
            // HandleBackRoomEvent are -195 and -251.
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(129, 0.5f);
            // Item 0 is the quick-bet page, the first dropdown entry built in UpdateRoomInfo. Only
            // that item shows the extra mask panel and switches the keys to pay-bet mode.
            if (currentItem == 0)
            {
                //显示更多块面板
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().ChangePayBetData(true);
                imgMaskS.gameObject.SetActive(true);
                keysObjS.GetComponent<UIGame40Keys>().ChangePayBetData(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().ChangePayBetData(false);
                keysObjS.GetComponent<UIGame40Keys>().ChangePayBetData(false);
            }
        }
    }

    public void DownKeysData()
    {
        if (keyData != KeyData.down)
        {
            keyData = KeyData.down;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195, 0.5f);
            keysObjS.GetComponent<RectTransform>().DOAnchorPosY(-251, 0.5f);
        }
    }

    //按键接收数字
    public void CurClickNum(int num)
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // The same key value becomes part of the bet number or the bet amount, depending on
        // btnData.
        if (btnData == BtnData.num)
        {
            allGame[currentItem].GetComponent<GameIDManager>().ReciveNum(num);
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().ReciveBet(num);
        }
    }

    //点击图片进行选择
    public void CurClickItem(int itemId)
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        allGame[currentItem].GetComponent<GameIDManager>().ReciveItemId(itemId);
    }

    //对盘面键盘来进行切换
    public void CurIllegalItem(bool isIlle)
    {
        allGame[currentItem].GetComponent<GameIDManager>().IllegalItem(isIlle);
    }

    //幸运词典数据
    public void LucklyNum()
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // Both masks block input during the lucky animation; tapping them calls EndKLucklyAni or
        // EndLucklyLastAmount.
        imageMask.gameObject.SetActive(true);
        imageMaskS.gameObject.SetActive(true);
        // Each tap seeds a new Random from the first four bytes of a fresh Guid. Next(0, 9) then
        // yields 0 to 8, because the upper bound is exclusive.
        Byte[] uniBytes = Guid.NewGuid().ToByteArray();
        int seed = BitConverter.ToInt32(uniBytes, 0);
        System.Random rd = new System.Random(seed);
        seed = rd.Next(0, 9);
        allGame[currentItem].GetComponent<GameIDManager>().ReciveLucklyNum(seed);
    }

    /// <summary>
    /// Vertical layout only: raises just the vertical mask, which EndLucklyLastAmount later clears.
    /// </summary>
    public void WriteLastAmount()
    {
        imageMaskS.gameObject.SetActive(true);
        allGame[currentItem].GetComponent<GameIDManager>().WriteLastAmount();
    }

    //确定下注数据
    public void ConfirmBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        Debug.Log("提交 所有押注：" + Time.realtimeSinceStartup);
        allGame[currentItem].GetComponent<GameIDManager>().SendBitJudgeCorrect();
    }

    public void AddToSlip()
    {
        allGame[currentItem].GetComponent<GameIDManager>().OnClickAddSlip();
    }
    
    public void ChangeLucklyData()
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        keysObj.GetComponent<UIGame40Keys>().ChangeLucklyData();
        keysObjS.GetComponent<UIGame40Keys>().ChangeLucklyData();
    }

    /// <summary>
    /// Only the vertical keys have add-to-slip and last-amount states.
    /// </summary>
    public void ChangeAddSlip(bool add)
    {
        keysObjS.GetComponent<UIGame40Keys>().ChangeAddToSlipData(add);
    }

    public void ChangeLastAmount(bool isT)
    {
        keysObjS.GetComponent<UIGame40Keys>().ChangeLastAmountData(isT);
    }

    //幸运用法
    public void EndKLucklyAni()
    {
        imageMask.SetActive(false);
        imageMaskS.SetActive(false);
        // Lifts both masks and stops the lucky animation of the current game.
        allGame[currentItem].GetComponent<GameIDManager>().StopLucklyAnima();
    }

    public void EndLucklyLastAmount()
    {
        imageMaskS.SetActive(false);
        if (btnData == BtnData.num)
        {
            allGame[currentItem].GetComponent<GameIDManager>().StopLucklyAnima();
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().StopLastAmount();
        }
    }

    private void LastCount()
    {
    }

    private void HandleUpdateRoomDataEvent(int iEventID, object args)
    {
        UpdateRoomInfo();
    }
    

    //显示房间信息
    private void HandleRoomRevertEvent(int iEventId, object args)
    {
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody == null)
        {
            return;
        }
        FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        // gameStatus is overwritten even when the rebuild is skipped.
        gameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(roomInfo.fixRoomPrivate);

        if (roomEnterBody.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        Debug.Log("断线重连+++++++++++++");
        UpdateRoomInfo();
    }

    /// <summary>
    /// Works in two passes. The first checks bet and balance replies against mLogicSeq, while leave
    /// messages skip the check; if a revert was requested the message is dropped, otherwise the
    /// second pass dispatches it.
    /// </summary>
    private void HandleGameMessageEvent(int iEventID, object args)
    {
        // args must be a Game40_EventArgs_GameMsg; any other type throws on this cast.
        Game40_EventArgs_GameMsg gameMsg = (Game40_EventArgs_GameMsg) args;
        bool res = false;
        //只有下注
        Debug.Log("显示当前的CMD" + gameMsg.iCmd);
        switch (gameMsg.iCmd)
        {
            case (int) LotteryProto.command.SUBS_BET:
                res = ProcessNeedRevertGame(gameMsg.mSendBet.logicSeq);
                break;
            case (int) LotteryProto.command.SUBS_LEAVE:
                break;
            case (int) LotteryProto.command.SUBS_REFRESH_BALANCE:
                res = ProcessNeedRevertGame(gameMsg.mRefreshCoin.logicSeq);
                break;
        }

        if (res)
        {
            return;
        }

        switch (gameMsg.iCmd)
        {
            case (int) LotteryProto.command.SUBS_BET:
                ProvessSendBet(gameMsg.mSendBet);
                break;
            case (int) LotteryProto.command.SUBS_LEAVE:
                ProvessLeaveCountry(gameMsg.mBackLobby);
                break;
            case (int) LotteryProto.command.SUBS_REFRESH_BALANCE:
                ProcessRefreshBalanceEvent(gameMsg.mRefreshCoin);
                break;
        }
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    //点击大厅选择对应的游戏
    public void SetGameId(int roomId)
    {
        //当前游戏的下标的编号,将下标和游戏名称联系起来
        if (roomId < 3)
        {
            // Room ids below 3 all map to the shared 4D group. The position defaults to 1, the id
            // becomes speace4D, and the search below picks the first dropdown entry holding that
            // id.
            currentItem = 1;
            curGameId = speace4D;
        }
        else
        {
            curGameId = roomId;
        }

        // If no entry matches, currentItem keeps its previous value (or 1 for the 4D group) and
        // the dropdowns are left as they were.
        for (int i = 0; i < record.Count; i++)
        {
            if (curGameId == record[i])
            {
                // Setting the dropdowns to the same index as currentItem keeps Update from
                // treating this as a user switch.
                dropDown.value = i;
                dropDownS.value = i;
                currentItem = i;
                break;
            }
        }

        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
        gamePageS.SetActive(true);
        ButtonConbet.gameObject.SetActive(true);
        ButtonConbetS.gameObject.SetActive(true);
    }

    //刷新余额
    private void ProcessRefreshBalanceEvent(SC_SUBS_REFRESH_BALANCE resBalance)
    {
        // Closes the wait page pushed by SendRefreshEvent.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        myCoin.text = MoneyConvert.GetThousandsSeparator(resBalance.allPacketJetton);
        myCoinS.text = MoneyConvert.GetThousandsSeparator(resBalance.allPacketJetton);
    }

    //更新房间信息
    private void UpdateRoomInfo()
    {
        SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        // With no room-enter data, only the network page is closed. Otherwise the dropdown
        // bookkeeping is rebuilt from scratch on each call, but game objects are created only the
        // first time.
        if (roomEnterBody != null)
        {
            // record, options and quickBet are cleared together, because record[i] must keep
            // pairing with options[i].
            record.Clear();
            options.Clear();
            quickBet.Clear();
            oneAndTwo = false;
            if (roomEnterBody.isReconnect)
            {
                GameObject gameTipTwoPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
                if (gameTipTwoPage != null)
                {
                    UITipsPage tips = gameTipTwoPage.GetComponent<UITipsPage>();
                    if (tips != null)
                    {
                        tips.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance()
                                .GetText(enLanguage.KEY_GAME4_REVERT_OVER),
                            1);
                    }
                }
            }


            FixRoomInfo roomInfo = roomEnterBody.roomInfo;
            gameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(roomInfo.fixRoomPrivate);

            // 水印
            int indexCount = 0;
            // Country types 1 and 6 use watermark 0, type 2 uses 1, type 3 uses 2, and types 4 and
            // 5 use 3; any other type falls back to 0.
            switch (gameStatus.countryType)
            {
                case 1:
                case 6:
                    indexCount = 0;
                    break;
                case 2:
                    indexCount = 1;
                    break;
                case 3:
                    indexCount = 2;
                    break;
                case 4:
                case 5:
                    indexCount = 3;
                    break;
                default:
                    break;
            }

            for (int i = 0; i < waterMark.Length; i++)
            {
                waterMark[i].sprite = Watermark[indexCount];
            }

            for (int i = 0; i < waterMarkS.Length; i++)
            {
                waterMarkS[i].sprite = Watermark[indexCount];
            }

            // speace4D becomes the play-mode value that every 4D-group entry in record carries, so
            // it must be set before the dropdown names are written below. The same value is saved
            // under both preference keys.
            if (gameStatus.isPlayModeA)
            {
                PlayerPrefs.SetInt("1and2", (int) gameType.zOnePlay);
                PlayerPrefs.SetInt("Special4D", (int) gameType.zOnePlay);
                speace4D = (int) gameType.zOnePlay;
            }
            else
            {
                PlayerPrefs.SetInt("1and2", (int) gameType.TwoPlay);
                PlayerPrefs.SetInt("Special4D", (int) gameType.TwoPlay);
                speace4D = (int) gameType.TwoPlay;
            }

            // Resets the sequence baseline that ProcessNeedRevertGame compares incoming messages
            // against.
            mLogicSeq = gameStatus.logicSeq;
            curCountryId = gameStatus.countryType;
            // The balance shown comes from the first member in the list.
            myCoin.text = MoneyConvert.GetThousandsSeparator(roomEnterBody.memberlist[0].jetton);
            myCoinS.text = MoneyConvert.GetThousandsSeparator(roomEnterBody.memberlist[0].jetton);
            myName.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;
            myNameS.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;
            int icon = 0;
            string pic = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().icon;
            // A null or empty icon string falls back to head 0. Any other string is parsed as an
            // integer, and int.Parse throws if it is not numeric.
            if (pic == null || (pic != null && pic.Length == 0))
            {
                icon = 0;
            }
            else
            {
                icon = int.Parse(pic);
            }

            // The head images stay unchanged when no sprite is returned.
            Sprite headSprite = UGUITools.GetHeadSprite(icon);
            if (headSprite != null)
            {
                myHead.sprite = headSprite;
                myHeadS.sprite = headSprite;
            }

            //将Dropdown中游戏名称添加到指定容器中
            //4D/3D/2D 4D/3D/2D KOMBINASI 2D KOMBINASI 
            InDropdownWriteGameName((int) gameType.quickBet);
            // Quick bet is always written first, so it is dropdown entry 0 and allGame[0] is the
            // quick-bet page used below. Each room then adds its own entry; 4D-group types
            // collapse into one shared group inside InDropdownWriteGameName.
            for (int i = 0; i < gameStatus.roomLists.Length; i++)
            {
                InDropdownWriteGameName(gameStatus.roomLists[i].roomType);
            }
            // 初始化游戏下拉菜单列表
            if (allGame.Count <= 0 && allGame.Count == 0 && allGameS.Count == 0)
            {
                // Runs only while no game objects exist, so later room updates reuse the objects
                // built from the first record list. Objects are created before the options are
                // added, so each dropdown entry has its object ready by index.
                dropDown.ClearOptions();
                dropDownS.ClearOptions();
                InstantceGameItem();
                dropDown.AddOptions(options);
                InstantceGameItemS();
                dropDownS.AddOptions(options);
            }

            //不是横向布局写入横向游戏
            if (PlayerPrefs.GetInt("Screen") != 1)
            {
                //写入显示每个游戏的比赛场次，也就是不同游戏写入不同标题
                gamePageS.transform.Find("GameM/TitleData/TextPool").GetComponent<Text>().text =
                    WriteAllCoinData.JudgeCountry(gameStatus.countryType);
                gamePageS.transform.Find("GameM/TitleData/TextDate").GetComponent<Text>().text =
                    gameStatus.gameUniqueId;
                gamePageS.transform.Find("GameM/TitleData/pID").GetComponent<Text>().text =
                    "PERIODE:" + gameStatus.dateStr;
                // allGame now refers to one layout's list; the other layout's objects stay
                // inactive until the preference changes and this runs again.
                allGame = allGameS;
            }
            else
            {
                allGame = allGameH;
            }

            for (int j = 0; j < allGame.Count; j++)
            {
                if (PlayerPrefs.GetInt("Screen") == 1)
                {
                    // In horizontal mode each game writes its own title; the vertical page has one
                    // shared title block, written above.
                    allGame[j].GetComponent<GameIDManager>().WriteTitleData(gameStatus.countryType, 
                        gameStatus.gameUniqueId, gameStatus.dateStr);
                }

                for (int i = 0; i < gameStatus.roomLists.Length; i++)
                {
                    //找到游戏 游戏之后写入赔率抽水
                    if (allGame[j].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[i].roomType)
                    {
                        // Each game takes odds and discount from the first room whose type equals
                        // its curRoomType. Quick-bet room types are also written to allGame[0] and
                        // listed in quickBet.
                        allGame[j].GetComponent<GameIDManager>().WriteOddsDisc(gameStatus.roomLists[i]);
                        //当前是快速下注的，需要单独写其他界面中的赔率或者抽水
                        if (gameStatus.roomLists[i].roomType == (int) gameType.tailMiddle ||
                            gameStatus.roomLists[i].roomType == (int) gameType.tailSide ||
                            gameStatus.roomLists[i].roomType == (int) gameType.lookLow ||
                            gameStatus.roomLists[i].roomType == (int) gameType.homoSilang ||
                            gameStatus.roomLists[i].roomType == (int) gameType.tailUpdown)
                        {
                            allGame[0].GetComponent<GameIDManager>().WriteOddsDisc(gameStatus.roomLists[i]);
                            //写入显示所有快速投注的界面
                            quickBet.Add(gameStatus.roomLists[i].roomType);
                        }

                        break;
                    }
                }
            }

            //初始化快速投注界面
            allGame[0].GetComponent<Game16QuickBet>().InitQuickBetPage();
            //显示所有快速投注界面
            if (quickBet.Count > 0)
            {
                // InitQuickBetPage has already run; each quick-bet type present in the room list
                // now gets its sub-page shown.
                Debug.Log("当前quick有多少：" + quickBet.Count);
                for (int j = 0; j < quickBet.Count; j++)
                {
                    allGame[0].GetComponent<Game16QuickBet>().ShowGamePage(quickBet[j]);
                }
            }

            //写入小聊天室的游戏位置
            for (int i = 0; i < gameStatus.roomLists.Length; i++)
            {
                // Small game page slots follow the room list order, not the dropdown order.
                smallGamePage.ShowRoomList(i, gameStatus.roomLists[i].roomType, oneAndTwo);
                smallGamePageS.ShowRoomList(i, gameStatus.roomLists[i].roomType, oneAndTwo);
            }
        }
    }

    private void ProvessSendBet(SC_SUBS_SEND_BET gameMsg)
    {
        // Bet results for other players are ignored.
        if (gameMsg.playerid != LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            Debug.Log("当前押注结果不是我押注的");
            return;
        }
        Debug.Log("接收到押注信息,开始等待三秒显示转盘：" + Time.realtimeSinceStartup);
        //显示隐藏主界面
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        // On success the rotary animation and both masks cover the screen, the keys drop, and
        // InstanceSendBet finishes the sequence three seconds later; the balance updates at once
        // from totalJetton. On failure only the server's error text is shown.
        if (gameMsg.isOk)
        {
            rotary.SetActive(true);
            rotary.GetComponent<UISpriteAnimation>().PlayFromStart(true);
            rotaryS.SetActive(true);
            rotaryS.GetComponent<UISpriteAnimation>().PlayFromStart(true);
            imageMask.gameObject.SetActive(true);
            imageMaskS.gameObject.SetActive(true);
            DownKeysData();
            StartCoroutine(InstanceSendBet(gameMsg));
            myCoin.text = MoneyConvert.GetThousandsSeparator(gameMsg.totalJetton);
            myCoinS.text = MoneyConvert.GetThousandsSeparator(gameMsg.totalJetton);
        }
        else
        {
            Debug.LogError("当前接收的错误信息为：" + gameMsg.error);
            ShowMessageTips(gameMsg.error);
        }
    }

    private IEnumerator InstanceSendBet(SC_SUBS_SEND_BET gameMsg)
    {
        // After the wait, clears whichever game is current at that moment, then opens the
        // bet-detail page with the server reply.
        yield return new WaitForSeconds(3f);
        imageMask.gameObject.SetActive(false);
        imageMaskS.gameObject.SetActive(false);
        rotary.SetActive(false);
        rotary.GetComponent<UISpriteAnimation>().Stop();
        rotaryS.SetActive(false);
        rotaryS.GetComponent<UISpriteAnimation>().Stop();
        allGame[currentItem].GetComponent<GameIDManager>().ClearGameData();
        //显示发送界面
        GameObject gamePage = UGUITools.Push(UGUITools.S_GAME40_SENDBET, GameConfig.GAME_NAME_LOTTERY);
        if (gamePage != null)
        {
            UILotteryDetailsPage detail = gamePage.GetComponent<UILotteryDetailsPage>();
            if (detail != null)
            {
                detail.GetSendBetData(gameMsg);
            }
        }
    }

    //服务器返回离开国家消息，服务器告诉用户离开国家
    private void ProvessLeaveCountry(SC_SUBS_ROOM_BACKLOBBY gameMsg)
    {
        // A refused leave is only logged.
        if (gameMsg.result == false)
        {
            Debug.LogError("当前无法退出退出房间" + gameMsg);
            return;
        }

        // Acts only when the leaving player is this account.
        if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(gameMsg.levelPlayerId) == 0)
        {
            // Jetton values at or below -999999999 are not applied to the stored coin.
            if (gameMsg.jetton > -999999999)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameMsg.jetton);
            }

            // Switches to the home state only while the game state is active. An empty or "0"
            // reason leaves the back-lobby text empty; a numeric reason is looked up as a
            // localized text key, and any other string is kept as is. Example: reason "12" becomes
            // the text for enLanguage value 12.
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
                if (!string.IsNullOrEmpty(gameMsg.reason) && gameMsg.reason != "0")
                {
                    int tempStr = 0;
                    if (int.TryParse(gameMsg.reason, out tempStr))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo =
                            LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage) tempStr);
                    }
                    else
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = gameMsg.reason;
                    }
                }

                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance()
                .GetSoundName(enSound_SevenPoker.SevenPoker_GAME_OUT));
        }
    }

    // 获取 mLogicSeq 
    private bool ProcessNeedRevertGame(int iLogicSeq)
    {
        Debug.LogError(("ISEQ:" + iLogicSeq + ":" + mLogicSeq));
        // Accepts a sequence equal to mLogicSeq or one or two ahead. Example: with mLogicSeq 10,
        // the values 10, 11 and 12 are stored; 13 or 9 sets mLogicSeq to -1, pushes the heartbeat
        // time two seconds ahead, requests a game revert and returns true so the caller drops the
        // message.
        if (mLogicSeq != iLogicSeq && mLogicSeq != (iLogicSeq - 1) && mLogicSeq != (iLogicSeq - 2))
        {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            // -1 stays until UpdateRoomInfo sets a new value or a message with sequence -1, 0 or 1
            // is accepted.
            mLogicSeq = -1;
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
            NetworkManager.SendRevertGame();
            return true;
        }

        mLogicSeq = iLogicSeq;
        return false;
    }

    //变量当前网络返回消息提示框
    public void ShowMessageTips(string content)
    {
        GameObject gameTipTwoPage = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (gameTipTwoPage != null)
        {
            UITipsPage tips = gameTipTwoPage.GetComponent<UITipsPage>();
            if (tips != null)
            {
                tips.OpenTipsPage(content, 1);
            }
        }
    }

    //返回大厅，这里进行相应的数据保存
    private void HandleBackRoomEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // Snaps the keys to their lowered positions without tweening and sets keyData to down
        // directly, so the next UpKeysData call animates again. The small game page comes back,
        // and the game pages and confirm buttons are hidden.
        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().ClearGameData();
        keyData = KeyData.down;
        keysObj.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(keysObj.GetComponent<RectTransform>().anchoredPosition.x, -195);
        keysObjS.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(keysObjS.GetComponent<RectTransform>().anchoredPosition.x, -251);
        smallGamePage.gameObject.SetActive(true);
        smallGamePageS.gameObject.SetActive(true);
        gamePage.SetActive(false);
        gamePageS.SetActive(false);
        ButtonConbet.gameObject.SetActive(false);
        ButtonConbetS.gameObject.SetActive(false);
    }

    //定制 游戏路线
    private void InDropdownWriteGameName(int a)
    {
        // The single-space name marks types without an entry of their own: comMontuh, zOnePlay,
        // TwoPlay and any unlisted type. These become the 4D group below.
        string name = " ";
        switch (a)
        {
            case (int) gameType.comMontuh:
                break;
            case (int) gameType.zOnePlay:
                break;
            case (int) gameType.TwoPlay:
                break;
            case (int) gameType.colokJitu:
                name = "COLOK JITU";
                break;
            case (int) gameType.colokFree:
                name = "COLOK BEBAS";
                break;
            case (int) gameType.colok2DFree:
                name = "COLOK BEBAS 2D";
                break;
            case (int) gameType.colokNaga:
                name = "COLOK NAGA";
                break;
            case (int) gameType.animalBook:
                name = "SHIO";
                break;
            case (int) gameType.tailMiddle:
                name = "TENGAH TEPI";
                break;
            case (int) gameType.tailSide:
                name = "DASAR";
                break;
            case (int) gameType.lookLow:
                name = "50-50";
                break;
            case (int) gameType.homoSilang:
                name = "SILANG HOMO";
                break;
            case (int) gameType.tailUpdown:
                name = "KEMBANG KEMPIS";
                break;
            case (int) gameType.mix2D:
                name = "KOMBINASI";
                break;
            case (int) gameType.quickBet:
                name = "QUICK BET";
                break;
        }

        if (name == " " || (a == (int) gameType.zOnePlay && a == (int) gameType.TwoPlay))
        {
            // The group is added only once: a later such type finds "2D KOMBINASI" already present
            // and only sets oneAndTwo.
            if (options.Contains("2D KOMBINASI"))
            {
                oneAndTwo = true;
                return;
            }

            // The first entry's label depends on speace4D. If speace4D is neither play value, only
            // the two combination entries are added, still paired with their record ids.
            if (speace4D == (int) gameType.zOnePlay)
            {
                options.Add("4D/3D/2D");
                record.Add(speace4D);
                Debug.Log("11111111111");
            }
            else if (speace4D == (int) gameType.TwoPlay)
            {
                options.Add("4D/3D/2D SPECIAL");
                record.Add(speace4D);
                Debug.Log("222222222222");
            }

            // Every entry in the group records speace4D as its game id, so the group shares one id
            // across up to three dropdown positions.
            options.Add("4D/3D/2D KOMBINASI");
            options.Add("2D KOMBINASI");
            record.Add(speace4D);
            record.Add(speace4D);
        }
        else if (name != " ")
        {
            // Other types pair their label with their own type as the game id.
            options.Add(name);
            record.Add(a);
        }
    }

    //实例化Dropdown中对应的游戏对象，同时将下拉菜单存储在游戏中
    private void InstantceGameItem()
    {
        //单独处理当前4DC 游戏只需要创建一个对象
        for (int i = 0; i < record.Count; i++)
        {
            // Entries with id 2 or less (the 4D group) use the prefab at their dropdown position
            // minus one; with quick bet at position 0, group positions 1 to 3 use AllGame[0] to
            // AllGame[2]. All other entries use the prefab at their room type index, so AllGame
            // must be longer than the largest room type.
            if (record[i] <= 2)
            {
                gameItem = Instantiate(AllGame[i - 1], gameMiddle);
            }
            else
            {
                gameItem = Instantiate(AllGame[record[i]], gameMiddle);
            }

            // Horizontal objects sit at (-1.5, -45) in gameMiddle; the vertical loop uses (-1.5,
            // 0).
            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGameH.Add(gameItem);
            gameItem.SetActive(false);
            // Group entries get speace4D as their game type, and other entries their room type.
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>()
                    .WriteGameType((record[i] <= 2) ? speace4D : record[i]);
            }
        }
    }

    /// <summary>
    /// Same steps as InstantceGameItem for the vertical layout, using AllGameS, gameMiddleS and
    /// allGameS.
    /// </summary>
    private void InstantceGameItemS()
    {
        //单独处理当前4DC 游戏只需要创建一个对象
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                gameItem = Instantiate(AllGameS[i - 1], gameMiddleS);
            }
            else
            {
                gameItem = Instantiate(AllGameS[record[i]], gameMiddleS);
            }

            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, 0.0f);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGameS.Add(gameItem);
            gameItem.SetActive(false);
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>()
                    .WriteGameType((record[i] <= 2) ? speace4D : record[i]);
            }
        }
    }

    //编写当前游戏的特殊赔率给每个游戏，进行特定游戏赔率
    public double WriteCurGameSpecialOdds(int betType, string betNums)
    {
        double odds = 0.0f;
        // Searches only the room whose type equals curGameId, then its first special-odds entry of
        // betType, then the detail whose number string equals betNums exactly. Stored odds are
        // divided by 10000, so 95000 gives 9.5; no match at any level returns 0.
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++)
                {
                    //找到类型
                    if (betType == gameStatus.roomLists[i].specailOdds[j].betType)
                    {
                        //再有详细去查找内容
                        for (int k = 0; k < gameStatus.roomLists[i].specailOdds[j].detail.Length; k++)
                        {
                            if (betNums == gameStatus.roomLists[i].specailOdds[j].detail[k].specalNum)
                            {
                                odds = gameStatus.roomLists[i].specailOdds[j].detail[k].odds / 10000f;
                                break;
                            }
                        }

                        break;
                    }
                }

                break;
            }
        }

        //计算的时候要除以一万 0.xx
        return odds;
    }

    //在具体游戏中查找当前下注位置的赔率
    public roomOdds WriteCurGameOrdinaryOdds(int betType, int gameId)
    {
        // A fresh roomOdds is returned when no room matches gameId or no entry matches betType, so
        // callers get default values rather than null.
        roomOdds roomOdd = new roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (gameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++)
                {
                    //找到类型
                    if (betType == gameStatus.roomLists[i].odds[j].betType)
                    {
                        // Returns the first stored entry with this bet type.
                        roomOdd = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }

                break;
            }
        }

        return roomOdd;
    }

    //获得当前游戏对应的抽水
    public double WriteCurGameDisc(int betType, long curbet, int odds = 1, int gameId = -1)
    {
        // Non-positive bet types or amounts give 0.
        if (betType <= 0 || curbet <= 0)
        {
            Debug.Log("钱数或者类型不正确");
            return 0.0f;
        }

        double totalJetton = 0.0f;
        // Every room whose type equals gameId is visited, and the last match wins; the default
        // gameId of -1 matches no room unless one has that type, giving 0. With non-negative odds
        // the discount is curbet times disc_normal / 10000, so 200 at 3000 gives 60. With negative
        // odds the base becomes curbet * odds + curbet before the same rate is applied.
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (gameId == gameStatus.roomLists[i].roomType)
            {
                if (odds < 0)
                {
                    totalJetton = (curbet * odds + curbet) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
                else
                {
                    totalJetton = curbet * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
            }
        }

        return totalJetton;
    }

    /// <summary>
    /// Returns the bet after discount, with disc scaled by 10000. For non-negative odds, 200 at
    /// 3000 gives 200 − 60 = 140; for negative odds the base curbet * odds + curbet is discounted
    /// instead. Non-positive bets return 0.
    /// </summary>
    public double WriteCurGameSubtotal(int curbet, int odds, int disc)
    {
        if (curbet <= 0)
        {
            return 0.0f;
        }

        double money = 0.0f;
        if (odds < 0)
        {
            money = curbet * odds + curbet - (curbet * odds + curbet) * (disc / 10000f);
        }
        else
        {
            money = curbet - curbet * (disc / 10000f);
        }

        return money;
    }

    /// <summary>
    /// Builds one bet record from a room's data, the chosen number and the amount typed in.
    /// </summary>
    public oneBet CurBetData(oneRoom roomData, string numBet, string curBet, int typeBet, int typeBet_2 = 0)
    {
        //记录单条下注数据
        oneBet zBetData = new oneBet();
        zBetData.countryType = curCountryId;
        int dis = 0;
        // Games with id 3 or more take the room's type and its normal discount. The 4D group
        // records speace4D as its room type and picks the discount by bet type: 1 and 21 use the
        // 4D rate, 2 and 22 the 3D rate, 3–5 and 23–25 the 2D rate; any other type gets no
        // discount.
        if (curGameId >= 3)
        {
            zBetData.roomType = roomData.roomType;
            dis = roomData.disc.disc_normal;
        }
        else
        {
            zBetData.roomType = speace4D;
            switch (typeBet)
            {
                case 1:
                case 21:
                    dis = roomData.disc.disc_4d;
                    break;
                case 2:
                case 22:
                    dis = roomData.disc.disc_3d;
                    break;
                case 3:
                case 4:
                case 5:
                case 23:
                case 24:
                case 25:
                    dis = roomData.disc.disc_2d;
                    break;
                default:
                    break;
            }
        }

        // The first odds entry with this bet type supplies all three odds fields.
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            if (roomData.odds[i].betType == typeBet)
            {
                zBetData.odds = roomData.odds[i].odds;
                zBetData.odds_1 = roomData.odds[i].odds_1;
                zBetData.odds_2 = roomData.odds[i].odds_2;
                break;
            }
        }

        // A special-odds entry for the same bet type and exact number then replaces the main odds
        // only; odds_1 and odds_2 keep their ordinary values.
        for (int i = 0; i < roomData.specailOdds.Length; i++)
        {
            if (roomData.specailOdds[i].betType == typeBet)
            {
                for (int j = 0; j < roomData.specailOdds[i].detail.Length; j++)
                {
                    if (roomData.specailOdds[i].detail[j].specalNum == numBet)
                    {
                        zBetData.odds = roomData.specailOdds[i].detail[j].odds;
                        break;
                    }
                }

                break;
            }
        }

        zBetData.betType = typeBet;
        zBetData.betNumber = numBet;
        zBetData.disc = dis;
        // curBet must be a decimal string, because long.Parse throws on anything else. The room
        // multiple scales it before the discount is taken.
        zBetData.betJetton = long.Parse(curBet) * roomData.multiple;
        zBetData.betType_2 = typeBet_2;
        // The discounted amount is computed in whole numbers. Example: bet "100", multiple 2,
        // disc 2950 gives 200 − 59 = 141.
        long actualJetton = zBetData.betJetton - zBetData.betJetton * dis / 10000;
        zBetData.betActualJetton = actualJetton;
        Debug.Log("当前传入服务器真实的钱数为：" + actualJetton);
        return zBetData;
    }

    //发送刷新请求
    public void SendRefreshEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        // Shows the wait page that ProcessRefreshBalanceEvent closes when the reply arrives. The
        // body is an empty SC_SUBS_REFRESH_BALANCE serialized to JSON, sent under game id "40".
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        SC_SUBS_REFRESH_BALANCE refreshBalance = new SC_SUBS_REFRESH_BALANCE();
        string ISendMsg = JsonUtility.ToJson(refreshBalance);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40",
            (int) LotteryProto.command.SUBS_REFRESH_BALANCE, ISendMsg);
    }

    private void SendBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_Lottery.Lottery_CLICK));
        CS_SUBS_SEND_BET sendBet = new CS_SUBS_SEND_BET();
        string ISendMsg = JsonUtility.ToJson(sendBet);
        // The network page shown here is closed in ProvessSendBet when the reply arrives.
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40",
            (int) LotteryProto.command.SUBS_BET, ISendMsg);
    }

    public void WriteAllJetton(GameObject allJetton, List<oneBet> bets)
    {
        // An empty bet list hides the totals panel.
        if (bets.Count == 0)
        {
            allJetton.SetActive(false);
            return;
        }

        long allbet = 0;
        long aotualbet = 0;
        if (bets.Count > 0)
        {
            for (int i = 0; i < bets.Count; i++)
            {
                // Sums face value and post-discount value; the shown discount is their difference.
                // Example: bets of 200 and 100 with actual values 140 and 70 show 300, 90 and 210.
                allbet += bets[i].betJetton;
                aotualbet += bets[i].betActualJetton;
            }
        }

        allJetton.SetActive(true);
        allJetton.transform.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(allbet);
        allJetton.transform.Find("TextDis").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator(allbet - aotualbet);
        allJetton.transform.Find("TextSubtotal").GetComponent<Text>().text =
            MoneyConvert.GetThousandsSeparator(aotualbet);
        // All three texts are sized by the face total, so they share one font size.
        JudgeTextSize(allJetton.transform.Find("TextNum").GetComponent<Text>(), allbet);
        JudgeTextSize(allJetton.transform.Find("TextDis").GetComponent<Text>(), allbet);
        JudgeTextSize(allJetton.transform.Find("TextSubtotal").GetComponent<Text>(), allbet);
    }

    private void OpenOrHiddenVideo(bool isShow)
    {
        videoObj.SetActive(isShow);
        videoObjS.SetActive(isShow);
        // Hiding pauses only the stream of the layout the Screen preference selects; showing does
        // not resume it here.
        if (isShow == false)
        {
            //暂停直播
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                m_LiveStream.OnApplicationPause(true);
            }
            else
            {
                m_LiveStreamS.OnApplicationPause(true);
            }
        }
    }

    public void JudgeTextSize(Text txt, long curBet)
    {
        // Font size steps down as the amount grows: above 10,000,000 gives 28, above 1,000,000
        // gives 34, and anything else gives 40. Example: 5,000,000 gives 34.
        if (curBet > 10000000)
        {
            txt.fontSize = 28;
            txt.fontSize = 28;
            txt.fontSize = 28;
        }
        else if (curBet > 1000000)
        {
            txt.fontSize = 34;
            txt.fontSize = 34;
            txt.fontSize = 34;
        }
        else
        {
            txt.fontSize = 40;
            txt.fontSize = 40;
            txt.fontSize = 40;
        }
    }

    private void JudgeTextOneOrTwp()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
        }
        else
        {
        }
    }

    /// <summary>
    /// Plain data for one title row: date, reference, country and room type, period, balance and
    /// three result numbers.
    /// </summary>
    public struct TitleData
    {
        public string date;
        public string strRef;
        public int countryType;
        public int roomType;
        public string periode;
        public int balance;
        public string resultNumber_1;
        public string resultNumber_2;
        public string resultNumber_3;
    }
}
