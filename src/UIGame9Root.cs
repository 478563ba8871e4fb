/*
 * Runs the game table screen. It listens for server room and game events, keeps seat, stake and
 * phase state, and mirrors that state onto UIGame9Player seat views, two countdowns, history icons
 * and a draggable hand card that exists in a horizontal and a vertical copy. MyStart must run
 * first: it subscribes five global events, loads the room from LobbyManager.roomEnterBody through
 * UpdateRoomInfo and only then enables Update. Each sequenced game message passes
 * ProcessNeedRevertGame, which asks the server to resend the game when the sequence jumps; the
 * resend comes back as a room-enter event that rebuilds the view. Stand-up, auto-bet and leave
 * clicks only send a request behind a network page, and their buttons change when the matching
 * reply arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MyStart is public and is not a Unity message, so the table stays idle, with Update returning
/// early, until something calls it.
/// </summary>
public class UIGame9Root : MonoBehaviour
{
    /// <summary>
    /// Each label has a plain and a _v copy, and every write in this class sets both, so the
    /// horizontal and vertical layouts show the same room number, stake limits, game number and
    /// wallet.
    /// </summary>
    [SerializeField]
    Text roomNum;
    [SerializeField]
    Text roomNum_v;
    [SerializeField]
    Text minStakes;
    [SerializeField]
    Text minStakes_v;
    [SerializeField]
    Text maxStakes;
    [SerializeField]
    Text maxStakes_v;
    [SerializeField]
    Text pGameNum;
    [SerializeField]
    Text pGameNum_v;
    [SerializeField]
    Text myStakes;
    [SerializeField]
    Text myStakes_v;

    /// <summary>
    /// renRoom sends the leave request, and its rotation z angle is also read as the current screen
    /// orientation when choosing which hand-card copy to show.
    /// </summary>
    [SerializeField]
    Button renRoom;
    [SerializeField]
    Button rules;
    /// <summary>
    /// history and history_v both open the same history panel.
    /// </summary>
    [SerializeField]
    Button history;
    [SerializeField]
    Button history_v;

    /// <summary>
    /// standUp and sameGame are toggles whose look follows server replies: btnDelay[2] means
    /// requested, btnDelay[1] idle and btnDelay[0] disabled.
    /// </summary>
    [SerializeField]
    Button standUp;
    [SerializeField]
    Button sameGame;

    /// <summary>
    /// Indexed 0 to 3 by RefresHis according to the result type of each past round.
    /// </summary>
    [SerializeField]
    Sprite[] hisRecord;//历史记录

    [SerializeField]
    UIBandarLiveStream m_LiveStream;

    /// <summary>
    /// Digit sprites for the betting countdown: TimeDown takes the ones digit with index % 10 and
    /// the tens digit with index / 10.
    /// </summary>
    [SerializeField]
    Sprite[] times;//时间

    /// <summary>
    /// Seat views in seat order. ProcessPlayerLayout assigns this array to curTableS, and all other
    /// code reaches seats through curTableS, using a chair id as the array index.
    /// </summary>
    [SerializeField]
    UIGame9Player[] tab9;//椅子

    /// <summary>
    /// Message sprites chosen by the index argument of ShowTipText.
    /// </summary>
    [SerializeField]
    Sprite[] Tips;//玩家提示

    [SerializeField]
    GameObject timePg;//倒计时页面

    /// <summary>
    /// Card face sprites. SpliceCard reads them with a digit minus one, so digit 1 maps to element
    /// 0.
    /// </summary>
    [SerializeField]
    Sprite[] cardPoint;//道牌

    /// <summary>
    /// Button-state sprites shared by standUp, sameGame and renRoom: 0 disabled, 1 idle, 2 active.
    /// Each is paired in code with a fixed text grey.
    /// </summary>
    [SerializeField]
    Sprite[] btnDelay;//延迟提示

    /// <summary>
    /// Containers whose first children are the history icons set by RefresHis; each needs at least
    /// nine children.
    /// </summary>
    [SerializeField]
    GameObject contentHis;//历史引用
    [SerializeField]
    GameObject contentHis_v;//历史引用


    /// <summary>
    /// Shown only for the local player's own win in ProcessCompCardsRes, and hidden again by
    /// HiddenData.
    /// </summary>
    [SerializeField]
    GameObject ImgWin;//赢取赌注

    [SerializeField]
    GameObject TipsImg;//提示玩家文字

    /// <summary>
    /// The large draggable hand card for the horizontal layout; HandCard_v is the vertical copy.
    /// Both always receive the same cards, and the renRoom rotation decides which one is visible.
    /// </summary>
    [SerializeField]
    GameObject HandCard;//手牌

    [SerializeField]
    GameObject HandCard_v;//手牌
    
    /// <summary>
    /// Container of the hand-card countdown that CDDown draws into TimeCD; CDDown hides it when
    /// that countdown ends.
    /// </summary>
    [SerializeField]
    GameObject TipsTime;

    /// <summary>
    /// Holds the UIGameBDPrompt component used by ShowTips.
    /// </summary>
    [SerializeField]
    GameObject tipsPage;

    /// <summary>
    /// Decides how HandleBigCardEvent treats a click on the hand card: cuopai needs a second click
    /// within two seconds, paizhuozi sends on any click, and temp has no branch, so a click in that
    /// mode only records its time.
    /// </summary>
    enum ECurHandleType
    {
        cuopai,
        paizhuozi,
        temp
    }

    /// <summary>
    /// isSite is true while the local player is seated. It decides what Escape does and is
    /// rewritten by UpdateSiteState.
    /// </summary>
    bool isSite;
    bool isPlay;
    /// <summary>
    /// roomPlya is only ever set to true, by ShowTipFont when two or more seats hold chips and one
    /// can afford the dealer buy-in. From then on BandarEngh returns false.
    /// </summary>
    bool roomPlya;
    /// <summary>
    /// tipsCD runs CDDown. btnState makes repeated Escape presses while seated alternate between
    /// the stand-up and leave requests.
    /// </summary>
    bool tipsCD;
    bool btnState;
    /// <summary>
    /// Countdown in whole seconds, shared by TimeDown and CDDown and passed to the stake page. Both
    /// countdowns put it back to 9 when it drops below zero.
    /// </summary>
    public int index = 9;

    /// <summary>
    /// Local player's chair id, or -1 when standing. It starts at 5 until IsWatch, a sit-down or a
    /// game start sets it.
    /// </summary>
    int myChair = 5;
    /// <summary>
    /// gameStar drives the betting countdown in TimeDown. time accumulates frame deltas until a
    /// full second has passed.
    /// </summary>
    bool gameStar;
    float time;
    /// <summary>
    /// Chips on the table for the most recent sit-down or own result. When sitting down, the wallet
    /// label shows account coin minus this amount.
    /// </summary>
    long tableMoney;
    /// <summary>
    /// sameGameBet mirrors the server's auto-bet flag for the local seat; when it is true,
    /// ProcessGameStart does not open the stake page. breakRoom records a pending leave.
    /// </summary>
    bool sameGameBet;
    bool breakRoom;
    /// <summary>
    /// Dealer chair from the latest game start or status, or -1 when the round has no dealer.
    /// </summary>
    int bandarId = -1;

    /// <summary>
    /// Room limits copied from the room JSON in UpdateRoomInfo: minimum and maximum stake and the
    /// dealer buy-in.
    /// </summary>
    int minCoin;
    int maxCoin;
    int banderBuy;
    int roomId1;

    /// <summary>
    /// Seat count from roomInfo.maxmember. It decides whether the table counts as full in
    /// UpdateSiteState and BandarEngh.
    /// </summary>
    int curMaxTable;

    /// <summary>
    /// Last known round phase. ShowStakesPage checks it after its delay, so a stop-bet that arrives
    /// in the meantime cancels the page.
    /// </summary>
    BandarQProto.enGameState gameState;

    /// <summary>
    /// Handle of the running RecycleCard, stopped when the local card is hit or the round is
    /// settled.
    /// </summary>
    Coroutine coroutine;

    /// <summary>
    /// Chair ids currently occupied, kept free of duplicates. TableData rebuilds it, and sit-down
    /// and stand-up events update it.
    /// </summary>
    List<int> tablePeople = new List<int>();

    /// <summary>
    /// Chairs whose bet was already shown during betting, so ProcessShowOtherBet does not animate
    /// those bets again. It is cleared at stop-bet.
    /// </summary>
    List<int> betPeople = new List<int>();

    /// <summary>
    /// Chairs that already played their hit animation; settlement skips rotating their hand cards.
    /// HiddenData clears it.
    /// </summary>
    List<int> hitCardP = new List<int>();  //用于存储砸过卡的玩家

    ECurHandleType enCurHandleType;

    /// <summary>
    /// Real-time stamps of the previous and the current click on the hand card, compared in
    /// HandleBigCardEvent to detect a double click.
    /// </summary>
    float mOnclickTimeFirst;
    float mOnclickTimeSecond;

    /// <summary>
    /// Sequence of the last accepted game message, or -1 after a resend was requested.
    /// ProcessNeedRevertGame compares against it.
    /// </summary>
    int mLogicSeq = -1;

    /// <summary>
    /// The seat views in use. This is null until ProcessPlayerLayout runs, so UpdateRoomInfo has to
    /// run before any handler touches seats.
    /// </summary>
    UIGame9Player[] curTableS;

    /// <summary>
    /// Seconds accumulated by CDDown toward the next decrement of index.
    /// </summary>
    float timeCD;

    [SerializeField]
    GameObject tablesObj;

    /// <summary>
    /// Update does nothing until MyStart sets canDoUpdate.
    /// </summary>
    bool canDoUpdate = false;
    float canRotateScreenTime;

    /// <summary>
    /// Digit sprites for the hand-card countdown drawn by CDDown. redTimeCD holds the digits
    /// TimeDown uses for the last seconds.
    /// </summary>
    [SerializeField]
    Sprite[] CD;
    [SerializeField]
    public Sprite[] redTimeCD;

    /// <summary>
    /// TimeCD shows the single digit, or the tens digit while its child ImCD1 shows the ones digit.
    /// cardDis, toggled by ShowCard, decides whether the local hand card opens automatically.
    /// </summary>
    [SerializeField]
    Image TimeCD;
    bool cardDis = true;
    [SerializeField]
    Button ShowCard;
    [SerializeField]
    Sprite[] See;

    /// <summary>
    /// Static handle set in Awake and read by code that needs the table, including SpliceCard. The
    /// last instance to wake replaces any earlier one.
    /// </summary>
    static UIGame9Root _instance;
    public static UIGame9Root GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Plays the background music, sets the current function, subscribes the five server events,
    /// starts the live stream and loads the room. The leave button is reset to its idle look.
    /// Update is enabled last, so countdowns and key handling start only after the room state is
    /// loaded.
    /// </summary>
    public void MyStart()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_BG), true);
        LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_BanderQ;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);

        m_LiveStream.MyStart();
        UpdateRoomInfo();
        renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
        renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        canDoUpdate = true;
        canRotateScreenTime = Time.time + 0.5f;
    }

    /// <summary>
    /// On each frame, advances both countdowns, handles keys, and keeps the hand card on the copy
    /// that matches the screen orientation.
    /// </summary>
    private void Update()
    {

        if(!canDoUpdate)
        {
            return;
        }

        TimeDown();
        CDDown();

        // Escape while seated alternates: the first press asks to stand up, the next asks to
        // leave, and so on. When not seated it always asks to leave.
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
            }
            else
            {
                HandleBackRoomEvent();
            }
        }
        // Q and W switch orientation directly and leave isShu unchanged. After using them,
        // OnClickHS may need two clicks to change the orientation.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen);
        }

        // Applies only while a hand card is shown. eulerAngles.z lies between 0 and 360: below 45
        // selects the horizontal copy, and 45 or more, such as 90, selects HandCard_v.
        if (HandCard.activeSelf||HandCard_v.activeSelf)
        {
            if (renRoom.transform.rotation.eulerAngles.z < 45)
            {
                HandCard.SetActive(true);
                HandCard_v.SetActive(false);
            }
            else if (renRoom.transform.rotation.eulerAngles.z >= 45)
            {
                HandCard_v.SetActive(true);
                HandCard.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Draws and counts down the hand-card timer. At index 12 it shows CD[1] in TimeCD and CD[2] in
    /// ImCD1, positioned at x 37. At index 7 it hides ImCD1 and shows CD[7] at x 29. Each full
    /// second lowers index by one; once it falls below zero the timer stops, index returns to 9 and
    /// TipsTime is hidden.
    /// </summary>
    void CDDown()
    {
        if (tipsCD)
        {
            timeCD += Time.deltaTime;

            if (index >= 10)
            {
                TimeCD.sprite = CD[index / 10];
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(true);
                TimeCD.transform.Find("ImCD1").GetComponent<Image>().sprite = CD[index % 10];
                TimeCD.transform.localPosition = new Vector3(37f, 10f, 0f);
            }
            else
            {
                TimeCD.transform.Find("ImCD1").gameObject.SetActive(false);
                TimeCD.sprite = CD[index];
                TimeCD.transform.localPosition = new Vector3(29f, 10f, 0f);
            }

            if (timeCD >= 1f)
            {
                timeCD = 0;
                index--;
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
    /// Draws and counts down the betting timer. At index 15 it shows times[1] in Img1 and times[5]
    /// in Img, placed at x 20.5. At 3 or below the ones digit comes from redTimeCD instead. Digits
    /// are drawn before the decrement, so each value stays on screen for about a second.
    /// </summary>
    void TimeDown()//倒计时
    {
        if (gameStar == true)
        {
            time += Time.deltaTime;
            if (index <= 3)
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = redTimeCD[index % 10];
            }
            else
            {
                timePg.transform.Find("Img").GetComponent<Image>().sprite = times[index % 10];
            }
            
            if (index >= 10)
            {
                timePg.transform.Find("Img1").gameObject.SetActive(true);
                timePg.transform.Find("Img1").GetComponent<Image>().sprite = times[index / 10];
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(20.5f, -4.5f);

            }
            else
            {
                timePg.transform.Find("Img1").gameObject.SetActive(false);
                timePg.transform.Find("Img").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -4.5f);
            }
            // When a second has passed, index drops by one and the tick sound plays for the new
            // values 3, 2, 1 and 0.
            if (time > 1)
            {
                time = 0;
                Debug.Log("当前倒计时为" + index);
                index -= 1;
                if (index <= 3 && index >= 0)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_TIME));
                }

            }
            // Below zero the countdown ends and index is reset to 9, the same resting value CDDown
            // uses.
            if (index < 0)
            {
                gameStar = false;
                index = 9;
            }
        }
    }

    /// <summary>
    /// Attaches the button handlers each time the object is enabled; OnDisable names the same set
    /// of handlers for removal.
    /// </summary>
    void OnEnable()
    {
        renRoom.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleBackRoomEvent));
        rules.onClick.AddListener(new UnityEngine.Events.UnityAction(OpenRules));
        history.onClick.AddListener(new UnityEngine.Events.UnityAction(OpenHistory));
        history_v.onClick.AddListener(new UnityEngine.Events.UnityAction(OpenHistory));
        sameGame.onClick.AddListener(new UnityEngine.Events.UnityAction(SameGame));
        standUp.onClick.AddListener(new UnityEngine.Events.UnityAction(StandUp));
        ShowCard.onClick.AddListener(new UnityEngine.Events.UnityAction(ShowCardDomino));
        SHSwitch.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClickHS));
    }

    void OnDisable()
    {
        renRoom.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleBackRoomEvent));
        rules.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OpenRules));
        history.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OpenHistory));
        history_v.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OpenHistory));
        sameGame.onClick.RemoveListener(new UnityEngine.Events.UnityAction(SameGame));
        standUp.onClick.RemoveListener(new UnityEngine.Events.UnityAction(StandUp));
        ShowCard.onClick.RemoveListener(new UnityEngine.Events.UnityAction(ShowCardDomino));
        SHSwitch.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnClickHS));
    }
    /// <summary>
    /// Drops references and unsubscribes the five events from MyStart. Unsubscribing is skipped
    /// when GetInstanceWithoutCreate returns null.
    /// </summary>
    private void OnDestroy()
    {
        renRoom = null;
        m_LiveStream = null;
        rules = null;
        history = null;
        history_v = null;
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_SITDOWN, HandleUpdateSitdownEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_STANDUP, HandleUpdateStandUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        }
    }
    /// <summary>
    /// Handles a player leaving a seat, after the sequence check. The local player is recognised by
    /// comparing the account name with the seat's mName before InitChair clears that seat, so this
    /// order matters. The seat is then freed and the sit buttons and waiting tip are refreshed.
    /// </summary>
    void HandleUpdateStandUpEvent(int iEventID, System.Object args)
    {
        Debug.Log(" ========================== BandarDAdu UpdataSit ==========================");
        var chairId = LMMonoSingleton<LobbyManager>.GetInstance().GetMasterChairIDReal();
        EventArgs_StandUp eStandUp = (EventArgs_StandUp)args;
        if (ProcessNeedRevertGame(eStandUp.standUpInfo.logicSeq)) { return; }


        int iChair = eStandUp.iChairID;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        curTableS[iChair].ShowWait(false);
        if (tablePeople.Contains(iChair))
        {
            tablePeople.Remove(iChair);
        }

        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前站起来的座位号为" + iChair);
        // The local player stood up: myChair becomes -1, the wallet label shows the full account
        // coin, and the stand-up and auto-bet buttons are disabled.
        if (accountBaseInfo.name == curTableS[iChair].mName)//判断是不是自己站起来
        {
            Debug.Log("我站起来了++++++++++++++++++++");
            myChair = -1;
            Debug.Log("当前我的钱为" + accountBaseInfo.coin);
            Debug.Log("当前桌子上的钱为" + tableMoney);
            myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin );
            myStakes_v.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin );
            UpdateSitBtn(false);
            isSite = false;
        }
        else
        {
            Debug.Log("别人站起来了++++++++++++++++++++");
        }
        Debug.Log("座位号为" + iChair);
        curTableS[iChair].InitChair("", iChair);
        UpdateSiteState(isSite);
        ShowTipFont();
        // reason is parsed as an int used as an enLanguage key. The length check keeps an empty
        // string out of int.Parse, and a non-numeric reason would make int.Parse throw. Only a
        // value above zero for the chair from GetMasterChairIDReal shows a tip, so a reason of 0,
        // or one for another chair, shows nothing.
        if (
                                eStandUp.standUpInfo.reason != null
                                && eStandUp.standUpInfo.reason.Length > 0
                                && eStandUp.standUpInfo.chair == chairId
                                && int.Parse(eStandUp.standUpInfo.reason) > 0)
        {
            Debug.Log("坐不下去的原因" + eStandUp.standUpInfo.reason);
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)int.Parse(eStandUp.standUpInfo.reason)));
        }
        
    }

    /// <summary>
    /// Shows a message for two seconds on the prompt page, or does nothing if tipsPage is not set.
    /// </summary>
    public void ShowTips(string strMsg)
    {
        if (tipsPage != null)
        {
            tipsPage.GetComponent<GameBD.UIGameBDPrompt>().Show(strMsg, 2f);
        }
    }

    /// <summary>
    /// Any room data change reloads the whole room view.
    /// </summary>
    void HandleUpdateRoomDataEvent(int iEventID, System.Object args)
    {
        UpdateRoomInfo();
    }

    /// <summary>
    /// Makes two passes over the command. The first runs the sequence check for each command
    /// carrying logicSeq and returns early if a resend was requested; the second dispatches to the
    /// handler. SUBS_GAME_STATUS is ignored in both passes. SUBS_SHOW_CARD has no sequence check,
    /// so it is always dispatched and never advances mLogicSeq.
    /// </summary>
    void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        Debug.Log(args.ToString());
        Game9_EventArgs_GameMsg msg = (Game9_EventArgs_GameMsg)args;

        bool bRevert = false;
        //判断是否需要断线重连
        switch (msg.iCmd)
        {

            case (int)BandarQProto.command.SUBS_ADD_CHIPS://接收我新添加的筹码
                bRevert = ProcessNeedRevertGame(msg.mAddChips.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_GAME_START://游戏开始
                bRevert = ProcessNeedRevertGame(msg.mGameStart.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_SEND_HAND_CARD://发送手牌
                bRevert = ProcessNeedRevertGame(msg.mSendHandCard.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_GAME_STATUS:
                break;
            case (int)BandarQProto.command.SUBS_COMP_CARDS_RES://所有牌比较结果
                bRevert = ProcessNeedRevertGame(msg.mCompCardsRes.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_WILL_LOBBY://是否返回大厅
                bRevert = ProcessNeedRevertGame(msg.mBackLobby.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_WILL_SAME_GAME://自动投注
                bRevert = ProcessNeedRevertGame(msg.mSameGame.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_WILL_STAND_UP://是否站起
                bRevert = ProcessNeedRevertGame(msg.mStandUp.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_SEND_BET://发送赌注
                bRevert = ProcessNeedRevertGame(msg.mSendBet.logicSeq);
                Debug.Log("发送赌注后接收赌注" + bRevert);
                break;
            case (int)BandarQProto.command.SUBS_GAME_STOP_BET://停止赌注
                bRevert = ProcessNeedRevertGame(msg.mStopBet.logicSeq);
                break;
            case (int)BandarQProto.command.SUBS_GAME_DEALING://发牌中 转筛子页面
                bRevert = ProcessNeedRevertGame(msg.mDealing.logicSeq);
                break;
        }
        if (bRevert) { return; }
        switch (msg.iCmd)
        {
            case (int)BandarQProto.command.SUBS_ADD_CHIPS://接收我新添加的筹码
                ProcessAddChips(msg.mAddChips);
                break;
            case (int)BandarQProto.command.SUBS_GAME_START://游戏开始
                ProcessGameStart(msg.mGameStart);
                break;
            case (int)BandarQProto.command.SUBS_SEND_HAND_CARD://发送手牌
                ProcessSendHandCard(msg.mSendHandCard);
                break;
            case (int)BandarQProto.command.SUBS_GAME_DEALING://发牌中 转筛子页面
                ProcessSieveDealing(msg.mDealing);
                break;
            case (int)BandarQProto.command.SUBS_COMP_CARDS_RES://所有牌比较结果
                ProcessCompCardsRes(msg.mCompCardsRes);
                break;
            case (int)BandarQProto.command.SUBS_GAME_STATUS:
                break;
            case (int)BandarQProto.command.SUBS_WILL_LOBBY://是否返回大厅
                ProcessLobby(msg.mBackLobby);
                break;
            case (int)BandarQProto.command.SUBS_WILL_SAME_GAME://自动投注
                ProcessSameGame(msg.mSameGame);
                break;
            case (int)BandarQProto.command.SUBS_WILL_STAND_UP://是否站起
                ProcessStandUp(msg.mStandUp);
                break;
            case (int)BandarQProto.command.SUBS_SEND_BET://发送赌注
                ProcessSendBet(msg.mSendBet);
                break;
            case (int)BandarQProto.command.SUBS_GAME_STOP_BET://停止赌注
                ProcessShowOtherBet(msg.mStopBet);
                break;
            case (int)BandarQProto.command.SUBS_SHOW_CARD:
                ProcessHitCard(msg.mHitCard);//砸牌
                break;
        }
    }

    /// <summary>
    /// Accepts a sequence equal to mLogicSeq or one or two above it, and stores that sequence. With
    /// mLogicSeq at 10, sequences 10, 11 and 12 pass, while 9 or 13 trigger a resend. After a
    /// resend mLogicSeq is -1, so only -1, 0 and 1 pass until UpdateRoomInfo restores the server's
    /// value.
    /// </summary>
    bool ProcessNeedRevertGame(int iLogicSeq)
    {
        Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
        bool bNeedRevert = (
            (mLogicSeq != iLogicSeq) &&
            (mLogicSeq != iLogicSeq - 1) &&
            (mLogicSeq != iLogicSeq - 2)
            );

        // On a jump, the sequence is cleared, the next heartbeat is pushed two seconds ahead and
        // the full game state is requested. A true result tells the caller to drop the current
        // message.
        if (bNeedRevert)
        {

            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            //revert logic seq
            mLogicSeq = -1;


            //revert game
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
            NetworkManager.SendRevertGame();
            return true;
        }

        mLogicSeq = iLogicSeq;
        return false;
    }

    /// <summary>
    /// Starts a round. It stops pending coroutines, including a delayed stake page, a reset or
    /// RecycleCard, and resets the round UI. It starts the betting countdown from waitTime in
    /// milliseconds, so 15000 gives 15, and redraws history and seat masks. With a dealer, it
    /// enters the bet phase, moves the dealer marker, shows bets already placed and locates the
    /// local seat.
    /// </summary>
    void ProcessGameStart(BandarQProto.SC_SUBS_GAME_START gameStart)
    {
        Debug.Log("游戏开始");
        StopAllCoroutines();
        HiddenData();
        pGameNum.text = ":" + gameStart.gameUniqueId;
        pGameNum_v.text = ":" + gameStart.gameUniqueId;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_START));
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        index = gameStart.waitTime / 1000;
        Debug.Log("当前倒计时从" + index + "开始");
        timePg.SetActive(true);
        gameStar = true;
        RefresHis(gameStart.shortHistory);
        ShowMask(gameStart.playerIdList);
        // A button value of -1 means nobody is dealer, so nobody plays this round.
        bandarId = gameStart.button;
        if (gameStart.button == -1)
        {
            Debug.Log("当前没有Bander 无人参加游戏");
            isPlay = false;
            for (int i = 0; i < 9; i++)
            {
                curTableS[i].ShowBander(false);
            }
        }
        else
        {
            gameState = BandarQProto.enGameState.enGameState_bet;
            Debug.Log("游戏开始++++++++++++++玩家下注");
            Debug.Log("当前Bander的座位号为" + gameStart.button);
            BanderTween(gameStart.button);
            Debug.Log("当前的座位有" + gameStart.playerIdList.Length);
            // Bets already present at start are shown and recorded in betPeople, so stop-bet will
            // not animate them again.
            for (int i = 0; i < gameStart.playerIdList.Length; i++)
            {
                if (gameStart.playerIdList[i].bet > 0)
                {
                    betPeople.Add(gameStart.playerIdList[i].charId);
                    curTableS[(int)gameStart.playerIdList[i].charId].ShowMoneyData(true, gameStart.playerIdList[i].bet, gameStart.playerIdList[i].jetton, true);
                }
            }

            // When auto-bet is on, the server places the stake, so the manual stake page is not
            // opened. myChair and isPlay are still set below.
            if (sameGameBet)
            {
                Debug.Log("我点击了自动下注");
            }

            // Finding the local player sets myChair and isPlay. The stake page opens one second
            // later only when auto-bet is off and the player is not the dealer. For a spectator,
            // myChair and isPlay stay as they were.
            for (int i = 0; i < gameStart.playerIdList.Length; i++)
            {
                if (gameStart.playerIdList[i].playerid == accountBaseInfo.id)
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
    /// Waits one second, then opens the stake page only if the phase is still betting. The page
    /// receives the room limits, the seat's table chips and the current index as its time.
    /// </summary>
    IEnumerator ShowStakesPage(int chairId,long jetton)
    {
        yield return new WaitForSeconds(1);
        if(gameState == BandarQProto.enGameState.enGameState_bet)
        {
            curTableS[chairId].ShowStakes(minCoin, maxCoin, jetton,index);
        }
        
    }

    /// <summary>
    /// Moves the dealer marker. It remembers the first seat whose FindActiveDTransform returns a
    /// transform, clears every seat with SetDPlayer(false), and gives the new dealer that
    /// transform, or null when none was found, as its starting point.
    /// </summary>
    void BanderTween(int bander)//成为Bander
    {
        int iCurDPage = -1;
        Transform curDPage = null;

        for (int i = 0; i < curTableS.Length; ++i)
        {
            curDPage = curTableS[i].FindActiveDTransform();
            if (curDPage != null)
            {
                iCurDPage = i;
                break;
            }
        }

        for (int i = 0; i < curTableS.Length; ++i)
        {
            curTableS[i].SetDPlayer(false, null);
        }

        if (iCurDPage >= 0)
        {
            curTableS[bander].SetDPlayer(true, curDPage).OnComplete(() =>
            {
            });
        }
        else
        {
            curTableS[bander].SetDPlayer(true, null).OnComplete(() =>
            {
            });
        }
    }

    /// <summary>
    /// A bet from any seat during betting. Zero bets and chair ids below zero are ignored. The seat
    /// is added to betPeople before its bet is animated.
    /// </summary>
    void ProcessSendBet(BandarQProto.SC_SUBS_SEND_BET addBet)//接收自己的赌注
    {
        Debug.Log("接收其他人的赌注");
        if (addBet.betCount == 0)
        {
            return;
        }
        if (addBet.iCharId > -1)
        {
            Debug.Log("当前座位ID为" + addBet.iCharId + "赌注为" + addBet.betCount + "我还剩下的钱为" + addBet.allPacketJetton);
            betPeople.Add(addBet.iCharId);
            curTableS[addBet.iCharId].ShowMoneyData(true, addBet.betCount, addBet.totalJetton, true);
        }
    }

    /// <summary>
    /// Ends betting. It closes the stake page, shows tip 2 when there is a dealer, and stores the
    /// new phase, which also cancels a stake page still waiting in ShowStakesPage. Cards move for
    /// every seat; then each positive bet is shown, animated only when betPeople does not already
    /// hold that seat.
    /// </summary>
    void ProcessShowOtherBet(BandarQProto.SC_SUBS_GAME_STOP_BET mStopBet)//停止下注 展示所有人的赌注
    {
        Debug.Log("接收所有人的赌注成功");
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQSTAKES);
        if (bandarId != -1)
        {
            ShowTipText(true, 2);
        }
        gameState = mStopBet.gameStatus;
        Debug.Log("此时应该是停止下注状态" + gameState);
        for (int i = 0; i < curTableS.Length; ++i)
        {
            curTableS[i].HiddenCard(false, true);
            curTableS[i].MoveCard();
        }
        var tuple = mStopBet.chairBetSure;
        for (int i = 0; i < tuple.Length; i++)
        {
            if (tuple[i].bet <= 0)
            {
                Debug.Log("赌注为0 出现两次以上这个消息就说明玩家没有参加游戏");
                continue;
            }
            Debug.Log("其他人的赌注为" + tuple[i].bet);
            if (!betPeople.Contains(tuple[i].charId))
            {
                curTableS[(int)tuple[i].charId].ShowMoneyData(true, tuple[i].bet, tuple[i].totalJetton,true);
            }
            else
            {
                curTableS[(int)tuple[i].charId].ShowMoneyData(true, tuple[i].bet, tuple[i].totalJetton, false);
            }
            // For the local seat, a top-up page opens when the table chips left after the bet fall
            // below the room minimum. With totalJetton 5000, bet 4000 and minCoin 2000, 1000 is
            // left, so the page opens offering allPacketJetton minus totalJetton, for example
            // 20000 - 5000 = 15000. The stored coin is then set to allPacketJetton.
            if (tuple[i].charId == myChair)
            {
                if (tuple[i].totalJetton - tuple[i].bet < minCoin)
                {
                    //弹补充筹码界面
                    GameObject takePage = UGUITools.Push(UGUITools.S_GAME9_UIBDQTip, GameConfig.GAME_NAME_BANDARDADU);
                    if (takePage != null)
                    {
                        UIBandarQTip takeCoin = takePage.GetComponent<UIBandarQTip>();
                        if (takeCoin != null)
                        {
                            takeCoin.OpenTakeCoinPage(tuple[i].allPacketJetton - tuple[i].totalJetton, minCoin, banderBuy, roomId1, myChair);
                        }
                    }
                }
                Debug.Log("我的座位是" + myChair + "当前下发的座位是" + tuple[i].charId + "我拿上桌子的赌注" + tuple[i].totalJetton + "我的押注" + tuple[i].bet);
                Debug.Log("接收自己的赌注成功");
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(tuple[i].allPacketJetton);
            }
        }
        // Cleared so that the next round starts with no seats marked.
        betPeople.Clear();
    }

    /// <summary>
    /// A seat has hit its card. For the local seat, both hand-card copies hide and RecycleCard is
    /// stopped before it can pass the cards to the seat. The seat is recorded in hitCardP so
    /// settlement leaves its cards alone, and its table animation then runs.
    /// </summary>
    void ProcessHitCard(BandarQProto.SC_SUBS_SHOW_CARD showCard)
    {
        if (showCard.charId == myChair)
        {
            Debug.Log("已经砸过卡牌 停止继续往下走");
            HandCard.SetActive(false);//结算自动隐藏手牌
            HandCard_v.SetActive(false);

            if (coroutine != null)
            {
                StopCoroutine(coroutine); //结算后停止播放手牌动画
            }
        }
        hitCardP.Add(showCard.charId);//添加正在砸卡的座位
        StartCoroutine(curTableS[showCard.charId].PaizhuoziAnimation(showCard.cardList));//砸牌回收
    }

    /// <summary>
    /// Chips were added to the local seat. The seat gains addToJetton minus bet, and the wallet
    /// label shows allPacketJetton minus addToJetton. With allPacketJetton 10000, addToJetton 3000
    /// and bet 500, the seat gains 2500 and the wallet shows 7000. The buy page closes whichever
    /// seat the message is for.
    /// </summary>
    void ProcessAddChips(BandarQProto.SC_SUBS_ADD_CHIPS addChips)//添加新筹码
    {
        Debug.Log("接收我新添加的筹码");
        if (myChair == addChips.iCharId)
        {
            curTableS[myChair].AddChips(addChips.addToJetton - addChips.bet);
            Debug.Log("当前我接收的筹码为" + addChips.addToJetton + "添加前我所有的筹码" + addChips.allPacketJetton + "当前我的押注为" + addChips.bet);
            long coin = addChips.allPacketJetton - addChips.addToJetton;
            myStakes.text = MoneyConvert.GetThousandsSeparator(coin);
            myStakes_v.text = MoneyConvert.GetThousandsSeparator(coin);
            LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(coin);
        }
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQBUY);

    }

    /// <summary>
    /// Dice phase: stops the betting countdown and starts the hand-card countdown from waitTime in
    /// milliseconds, reusing index.
    /// </summary>
    void ProcessSieveDealing(BandarQProto.SC_SUBS_GAME_DEALING mDeling)//转筛子阶段
    {
        gameStar = false;
        tipsCD = true;
        index = mDeling.waitTime / 1000;
    }

    /// <summary>
    /// A seat's cards after the dice. The dealer tip hides, the betting timer panel closes and that
    /// seat plays its dice animation. When the seat is the local one and the player is playing,
    /// both hand-card copies receive the cards and TipsTime shows; the card opens automatically
    /// only while cardDis is true.
    /// </summary>
    void ProcessSendHandCard(BandarQProto.SC_SUBS_SEND_HAND_CARD sendHandCard)//摇晃筛子后展示玩家手牌
    {
        if (bandarId != -1)
        {
            ShowTipText(false, 0);
        }
        timePg.SetActive(false);
        // An empty cardList only logs an error, and the seat gets no animation.
        if (sendHandCard.cardList.Length > 0)
        {
            if (sendHandCard.charId == myChair)
            {
                Debug.Log("当前筛子一值为" + sendHandCard.cardList[0] + "二值为" + sendHandCard.cardList[1] + "我的座位是" + sendHandCard.charId);
            }
            curTableS[sendHandCard.charId].ShowSieveAni(sendHandCard.cardList);
            if (sendHandCard.charId == myChair)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_PLAYRSELF));
            }
        }
        else
        {
            Debug.LogError("筛子没收到值");
        }

        if (myChair == sendHandCard.charId && isPlay)
        {
            TipsTime.SetActive(true);
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().InitCard(sendHandCard.cardList);
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().InitCard(sendHandCard.cardList);
            if (cardDis)
            {
                HitCardAnimation(sendHandCard.cardList);
            }
        }
    }
    /// <summary>
    /// Opens the local hand card. It shows the copy matching the current orientation, hides the
    /// seat's small cards, enables dragging and click handling on both copies, sets the cuopai
    /// click mode, and starts RecycleCard, keeping its handle so later events can stop it.
    /// </summary>
    void HitCardAnimation(int[] Num)
    {
        if (renRoom.transform.rotation.eulerAngles.z < 45)
        {
            HandCard.SetActive(true);
        }
        else if (renRoom.transform.rotation.eulerAngles.z >= 45)
        {
            HandCard_v.SetActive(true);
        }
        curTableS[myChair].HiddenCard(false, false);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().StartDrag();
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().StartClick(HandleBigCardEvent);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().StartDrag();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().StartClick(HandleBigCardEvent);
        
        enCurHandleType = ECurHandleType.cuopai;
        coroutine = StartCoroutine(RecycleCard(Num));
    }

    /// <summary>
    /// Settlement. The local hand card closes and RecycleCard stops. Seats other than the local one
    /// rotate their hand cards unless they are in hitCardP, and the local seat shows its end cards.
    /// Each result then shows a win or loss, the local stored coin is set from allPacketJetton, and
    /// hole cards are shown when sent. The table resets 5.5 seconds later.
    /// </summary>
    void ProcessCompCardsRes(BandarQProto.SC_SUBS_COMP_CARDS_RES compCardsRes)//结算
    {
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);

        if (coroutine != null)
        {
            StopCoroutine(coroutine); //结算后停止播放手牌动画
        }

        for (int i = 0; i < curTableS.Length; i++)
        {
            if (i != myChair)
            {
                if (!hitCardP.Contains(i))
                {
                    curTableS[i].RotHandCard();//结算时回收手牌
                }
            }
            if (i == myChair)
            {
                curTableS[i].ShowCardEnd();//结算时回收手牌
                curTableS[i].HiddenCard(true, false);
            }
        }
        Debug.Log("当前砸牌的人数为" + hitCardP.Count);
        Debug.Log("当前的玩家数量为" + compCardsRes.AllPlayerCmpRes.Length);
        if (compCardsRes.AllPlayerCmpRes.Length > 0)
        {
            for (int i = 0; i < compCardsRes.AllPlayerCmpRes.Length; i++)
            {
                Debug.Log("座位号为" + compCardsRes.AllPlayerCmpRes[i].CharId + "得的人当前下了多少注" + compCardsRes.AllPlayerCmpRes[i].bet
                    + "当前赢得钱" + compCardsRes.AllPlayerCmpRes[i].winJetton + "当前输的钱?" + compCardsRes.AllPlayerCmpRes[i].feeJetton
                    + "当前拿上桌子的筹码" + compCardsRes.AllPlayerCmpRes[i].totalJetton);
                // A positive winJetton is a win. For the local player, ImgWin and the win sound
                // are used instead, and continue skips both ShowWin(true) and the hole-card
                // display for that entry.
                if (0 < compCardsRes.AllPlayerCmpRes[i].winJetton)
                {
                    curTableS[(int)compCardsRes.AllPlayerCmpRes[i].CharId].ShowWinOrLoss(true, compCardsRes.AllPlayerCmpRes[i].winJetton, 0, compCardsRes.AllPlayerCmpRes[i].totalJetton, compCardsRes.AllPlayerCmpRes[i].bet);
                    if (compCardsRes.AllPlayerCmpRes[i].playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        ImgWin.SetActive(true);
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_WIN));
                        tableMoney = compCardsRes.AllPlayerCmpRes[i].totalJetton;
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(compCardsRes.AllPlayerCmpRes[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + compCardsRes.AllPlayerCmpRes[i].allPacketJetton);
                        continue;
                    }
                    curTableS[(int)compCardsRes.AllPlayerCmpRes[i].CharId].ShowWin(true);
                }
                else
                {
                    // Zero or negative winJetton counts as a loss, and that value is passed as the
                    // loss amount.
                    curTableS[(int)compCardsRes.AllPlayerCmpRes[i].CharId].ShowWin(false);
                    curTableS[(int)compCardsRes.AllPlayerCmpRes[i].CharId].ShowWinOrLoss(false, 0, compCardsRes.AllPlayerCmpRes[i].winJetton, compCardsRes.AllPlayerCmpRes[i].totalJetton, compCardsRes.AllPlayerCmpRes[i].bet);
                    if (compCardsRes.AllPlayerCmpRes[i].playerid == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
                    {
                        tableMoney = compCardsRes.AllPlayerCmpRes[i].totalJetton;
                        LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(compCardsRes.AllPlayerCmpRes[i].allPacketJetton);
                        Debug.Log("玩家当前的钱数为" + compCardsRes.AllPlayerCmpRes[i].allPacketJetton);
                    }
                }
                if (compCardsRes.AllPlayerCmpRes[i].holeCards.Length>0)
                {
                    curTableS[(int)compCardsRes.AllPlayerCmpRes[i].CharId].ShowSieveAni(compCardsRes.AllPlayerCmpRes[i].holeCards);
                }
                
            }
            // Only the first result is checked: if it carries no hole cards, the network-problem
            // tip is shown.
            if (compCardsRes.AllPlayerCmpRes[0].holeCards.Length <= 0)
            {
                Debug.Log("没收到筛子的值");
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_NETPROBLEM));
            }
            
        }
        StartCoroutine(InitPlayer(5.5f));
    }

    /// <summary>
    /// Delays HiddenData. StopAllCoroutines in ProcessGameStart or UpdateRoomInfo cancels the
    /// delay.
    /// </summary>
    IEnumerator InitPlayer(float time)
    {
        yield return new WaitForSeconds(time);
        HiddenData();
    }
    /// <summary>
    /// Clears round visuals: the win banner, both hand-card copies, hitCardP, the hand-card pose
    /// via RestoreRCard, and every seat's dice.
    /// </summary>
    void HiddenData()//初始化游戏相关界面
    {
        Debug.Log("隐藏多余UI");
        ImgWin.SetActive(false);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        hitCardP.Clear();
        RestoreRCard();
        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].HiddenSieves();
        }
    }

    /// <summary>
    /// Reply to the stand-up toggle, acted on only for the local chair. It closes the network page
    /// and shows the requested or idle look. When a stand-up is now pending, it also shows the
    /// leave button as idle; ProcessLobby does the reverse.
    /// </summary>
    void ProcessStandUp(BandarQProto.SC_SUBS_WILL_STANDUP StandUp)//是否站起
    {
        if (StandUp.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (StandUp.willStandUp)
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_STANDUP));
                BoolLobby(false);
            }
            else
            {
                standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
                standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            }
        }
    }

    /// <summary>
    /// Sets the stand-up look without a message. IsWatch and ProcessLobby call it.
    /// </summary>
    void BoolStand(bool isStand)//断线重连 是否站起
    {
        if (isStand)
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[2];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }
    /// <summary>
    /// Reply to the leave toggle for the local chair. A pending leave shows the active look and a
    /// tip, and sets the stand-up button to idle.
    /// </summary>
    void ProcessLobby(BandarQProto.SC_SUBS_WILL_LOBBY lobby)
    {
        if (lobby.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (lobby.willLobby)
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_LOBBY));
                BoolStand(false);
            }
            else
            {
                renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
                renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            }
        }
    }

    /// <summary>
    /// Sets only the leave button's look; IsWatch and ProcessStandUp call it.
    /// </summary>
    void BoolLobby(bool isLobby)
    {
        if (isLobby)
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[2];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            renRoom.gameObject.GetComponent<Image>().sprite = btnDelay[1];
            renRoom.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }

    /// <summary>
    /// Reply to the auto-bet toggle for the local chair. sameGameBet follows willSameGame and is
    /// read by ProcessGameStart.
    /// </summary>
    void ProcessSameGame(BandarQProto.SC_SUBS_WILL_SAME_GAME SameGame)//是否参与投注
    {
        if (SameGame.iCharId == myChair)
        {
            UGUITools.Pop(UGUITools.S_NETWORKPAGE);
            if (SameGame.willSameGame)
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
                sameGameBet = true;
            }
            else
            {
                sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
                sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
                sameGameBet = false;
            }
        }
    }

    /// <summary>
    /// Sets only the auto-bet look, for restoring state in IsWatch.
    /// </summary>
    void BoolSame(bool same)
    {
        if (same)
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[2];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.165f, 0.165f, 0.165f, 1f);
        }
        else
        {
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
    }

    /// <summary>
    /// On room re-enter, reloads the room unless this is a reconnect whose non-zero server sequence
    /// equals mLogicSeq, so the sequence shows nothing missed. A missing roomEnterBody does
    /// nothing.
    /// </summary>
    void HandleRoomRevertEvent(int iEventId, System.Object args)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body revertBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (revertBody == null) { return; }
        ClientProto.FixRoomInfo roomInfo = revertBody.roomInfo;
        BandarQProto.FixRoomTexasInfo fixRoomInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        if (revertBody.isReconnect && fixRoomInfo.gameStatus.logicSeq != 0 && fixRoomInfo.gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        UpdateRoomInfo();
    }

    /// <summary>
    /// Rebuilds the whole view from LobbyManager.roomEnterBody, at start and after resends. It
    /// stops all coroutines and the hand-card timer and reads the limits and sequence from the
    /// fixRoomPrivate JSON. index is set from countDownTime directly, without the division by 1000
    /// used for waitTime. Seats are built, round UI cleared and the current phase replayed in that
    /// order, since the later steps need curTableS from ProcessPlayerLayout.
    /// </summary>
    void UpdateRoomInfo()//断线重连后更新房间信息
    {
        StopAllCoroutines();
        TipsTime.SetActive(false);
        tipsCD = false;
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody != null)
        {
            UGUITools.Pop(UGUITools.S_GAME9_UIBDQBUY);
            //新增断线重连提示
            if (roomEnterBody.isReconnect)
            {
                Debug.Log("显示断线重连++++");
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_REVERT_OVER));
            }

            ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
            // These null checks only log; the code below still reads the values.
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string fixRoomJson = roomInfo.fixRoomPrivate;
            if (fixRoomJson == null)
            {
                Debug.LogError("fixRoomPrivate is null !!");
            }
            BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(fixRoomJson);
            if (fixRoomTexasInfo == null)
            {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }
            roomNum.text = "<color=#FFDE00>" + GetRoomType((ClientProto.enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            roomNum_v.text = "<color=#FFDE00>" + GetRoomType((ClientProto.enRoomType)roomInfo.roomtype) + "</color>    " + roomInfo.roomId;
            minStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.minGold);
            minStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.minGold);
            minCoin = fixRoomTexasInfo.minGold;
            maxStakes.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.maxGold);
            maxStakes_v.text = MoneyConvert.GetThousandsSeparator(fixRoomTexasInfo.maxGold);
            maxCoin = fixRoomTexasInfo.maxGold;
            banderBuy = fixRoomTexasInfo.bandarBuyIn;
            pGameNum.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
            pGameNum_v.text = ":" + fixRoomTexasInfo.gameStatus.gameUniqueId;
            // Taking the server's sequence here lets ProcessNeedRevertGame accept messages again
            // after a resend.
            mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;
            Debug.Log("当前赋值 的数字为" + mLogicSeq);
            index = roomEnterBody.countDownTime;
            gameStar = roomEnterBody.isCountDownStart;

            m_LiveStream.OnPathPrepared(fixRoomTexasInfo.gameStatus.vedioAddress, true);
            ProcessPlayerLayout(roomEnterBody);
            HiddenData();
            Debug.LogError("isContDownStart:" + roomEnterBody.isCountDownStart);
            ProcessGameStatus(fixRoomTexasInfo.gameStatus, roomEnterBody.isCountDownStart);
        }

    }

    /// <summary>
    /// Recreates the current phase's look after a rebuild, from chairStatusList indexed by chair.
    /// Phases without a case only get the history refresh.
    /// </summary>
    void ProcessGameStatus(BandarQProto.SC_SUBS_GAME_STATUS gameStatus, bool isF)//更新游戏状态
    {
        var shortHis = gameStatus.shortHistory;
        RefresHis(shortHis);
        var chairState = gameStatus.chairStatusList;
        switch (gameStatus.gameStatus)
        {
            case BandarQProto.enGameState.enGameState_wait:
                Debug.Log("等待下注界面");
                ShowMask(chairState);
                break;
            case BandarQProto.enGameState.enGameState_bet:
                Debug.Log("进入下注阶段===========");
                HandCard.SetActive(false);
                HandCard_v.SetActive(false);
                index = gameStatus.curOpRemainSec / 1000;
                Debug.Log("当前剩余时间为" + index);
                gameStar = true;
                timePg.SetActive(true);
                bandarId = gameStatus.button;
                // Reopens the stake page only when seated (myChair above -1), with no bet yet, and
                // not the dealer.
                if (myChair > -1 && chairState[myChair].bet == 0 && myChair != bandarId)
                {
                    curTableS[myChair].ShowStakes(minCoin, maxCoin, chairState[myChair].jetton, index);
                }
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus);
                break;
            case BandarQProto.enGameState.enGameState_sieve:
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus);
                Debug.Log("进入筛子转动页面");
                timePg.SetActive(false);
                // The loop below indexes chairState by seat, so a length mismatch logs an error
                // and stops here.
                if (curTableS.Length != chairState.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].HiddenCard(false, true);
                    curTableS[i].MoveCard();
                }
                break;
            case BandarQProto.enGameState.enGameState_showSieve:
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus);
                Debug.Log("显示各个卡片的转动结果==========");
                if (curTableS.Length != chairState.Length)
                {
                    Debug.LogError("当前的桌子和人数不匹配");
                    return;
                }
                for (int i = 0; i < curTableS.Length; i++)
                {
                    if (chairState[i].cardList.Length > 0)
                    {
                        Debug.Log("当前筛子一值为" + chairState[i].cardList[0] + "二值为" + chairState[i].cardList[1]);
                        curTableS[i].ShowSieveAni(chairState[i].cardList);
                    }

                    curTableS[i].HiddenCard(true, true);
                    // Seats that already hit show their cards. The local seat, if it has not hit,
                    // reopens the draggable hand card, which restarts its RecycleCard timer.
                    if (chairState[i].isShowCard)//砸牌
                    {
                        curTableS[chairState[i].charId].RotHandCard(chairState[i].cardList);//断线重连显示对应砸牌
                    }
                    else//断线重连我的状态还是0 且我在游戏中
                    {
                        if (chairState[i].charId == myChair)
                        {
                            HitCardAnimation(chairState[i].cardList);
                        }
                    }
                }
                break;
            // Settlement replay: every seat shows its cards, results are shown with isEnd passed
            // to ShowJetton, and the table resets after 5.5 seconds, as after a live settlement.
            case BandarQProto.enGameState.enGameState_showCard:
                ShowMask(chairState);
                ShowJetton(chairState, gameStatus,true);
                for (int i = 0; i < curTableS.Length; i++)
                {
                    curTableS[i].RotHandCard(chairState[i].cardList);
                }

                Debug.Log("进入结算状态 让每个玩家都和Bander 比较大小");
                if (gameStatus.lastResult.AllPlayerCmpRes.Length > 0)
                {
                    var tuple = gameStatus.lastResult.AllPlayerCmpRes;
                    for (int i = 0; i < tuple.Length; i++)
                    {
                        if (tuple[i].winJetton > 0)
                        {
                            Debug.Log("当前 赢家筹码为" + tuple[i].feeJetton);
                            Debug.Log("当前 赢家筹码为" + tuple[i].bet);
                            curTableS[(int)tuple[i].CharId].ShowWinOrLoss(true, tuple[i].winJetton, 0,tuple[i].totalJetton, tuple[i].bet);
                        }
                        else
                        {
                            Debug.Log("当前输家筹码为" + tuple[i].feeJetton);
                            Debug.Log("当前输家筹码为" + tuple[i].bet);
                            curTableS[(int)tuple[i].CharId].ShowWinOrLoss(false, 0, tuple[i].winJetton,tuple[i].totalJetton, tuple[i].bet);
                        }
                    }
                }

                StartCoroutine(InitPlayer(5.5f));
                break;
        }
    }

    /// <summary>
    /// Handles a player taking a seat, after the sequence check. A negative chair means no seat was
    /// taken and opens a failure box. For another player, the seat shows waiting and mask when not
    /// playing. For the local player, it sets myChair and isPlay, shows the wallet as account coin
    /// minus table chips (10000 - 3000 shows 7000), enables the buttons, and if already playing
    /// opens the stake page after one second.
    /// </summary>
    void HandleUpdateSitdownEvent(int iEventID, System.Object args)
    {
        EventArgs_SitDown eSitdown = (EventArgs_SitDown)args;
        if (ProcessNeedRevertGame(eSitdown.sitdownInfo.logicSeq)) { return; }



        int iChair = eSitdown.iChairID;

        if (iChair < 0)
        {
            //沒有椅子坐下
            GameObject msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (msgBox != null)
            {
                UIMessageBoxPage msgPage = msgBox.GetComponent<UIMessageBoxPage>();
                if (msgPage != null)
                {
                    msgPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        HandleSitdownMessageBoxEvent);
                }
            }
            return;
        }

        ClientProto.RoomMember roomMember = eSitdown.sitdownInfo.member;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        // tableMoney is taken from whoever sat down and used for that seat in the ShowMoneyData
        // call below.
        tableMoney = roomMember.jetton;

        if (roomMember.id != accountBaseInfo.id)//是否自己坐下
        {
            Debug.Log("别人坐下了++++++++++++++++++++");
            bool isPlaying = eSitdown.sitdownInfo.isPlaying;
            curTableS[eSitdown.iChairID].ShowWait(!isPlaying);
            curTableS[eSitdown.iChairID].HiddenMask(!isPlaying);
            curTableS[eSitdown.iChairID].InitPlayerHead(roomMember, false);
        }
        else
        {
            UGUITools.Pop(UGUITools.S_GAME9_UIBDQBUY);
            myChair = iChair;
            isPlay = eSitdown.sitdownInfo.isPlaying;
            Debug.Log("当前坐下时是否可以加入游戏" + isPlay);
            curTableS[eSitdown.iChairID].ShowWait(!isPlay);
            curTableS[eSitdown.iChairID].HiddenMask(!isPlay);

            myStakes.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin - tableMoney);
            myStakes_v.text = MoneyConvert.GetThousandsSeparator(accountBaseInfo.coin - tableMoney);
            Debug.Log("我坐下了++++++++++++++++++++");
            UpdateSitBtn(true);
            isSite = true;
            curTableS[eSitdown.iChairID].InitPlayerHead(roomMember, true);

            if (isPlay)
            {
                gameState = BandarQProto.enGameState.enGameState_bet;
                StartCoroutine(ShowStakesPage(eSitdown.iChairID, roomMember.jetton));
            }
        }

        // Added only once, so tablePeople.Count stays a seat count.
        if (!tablePeople.Contains(iChair))
        {
            tablePeople.Add(iChair);
        }

        Debug.Log("当前在座位上的人数为" + tablePeople.Count + "当前坐下的座位号为" + iChair);
        Debug.Log("座位号为" + iChair);
        curTableS[eSitdown.iChairID].ShowMoneyData(isPlay, 0, tableMoney, true);

        UpdateSiteState(isSite);
        ShowTipFont();
    }

    /// <summary>
    /// Localized label for the room tier; an unlisted type gives an empty string.
    /// </summary>
    string GetRoomType(ClientProto.enRoomType roomType)
    {
        string res = string.Empty;
        switch (roomType)
        {
            case ClientProto.enRoomType.enRoomType_Smallest:
                res = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case ClientProto.enRoomType.enRoomType_Small:
                res = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case ClientProto.enRoomType.enRoomType_Medium:
                res = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case ClientProto.enRoomType.enRoomType_Large:
                res = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_LARGE);
                break;
            case ClientProto.enRoomType.enRoomType_VIP:
                res = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_ROOMLIST_TAP_VIP);
                break;
            default:
                break;
        }
        return res;
    }

    /// <summary>
    /// Closes the box whichever button was pressed.
    /// </summary>
    void HandleSitdownMessageBoxEvent(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
    }

    /// <summary>
    /// Uses tab9 as the seat set in both branches. The 5 or 9 passed to TableData is not read
    /// there, because TableData walks curTableS by its own length.
    /// </summary>
    void ProcessPlayerLayout(ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody)
    {
        if (roomEnterBody == null) { return; }
        ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        ClientProto.RoomMember[] member = roomEnterBody.memberlist;
        curMaxTable = roomInfo.maxmember;
        curTableS = tab9;
        if (curMaxTable == 5)
        {
            TableData(5, member, roomInfo.roomId);
        }
        else
        {
            TableData(9, member, roomInfo.roomId);
        }
    }
    /// <summary>
    /// Fills every seat view from the room JSON's chairStatusList, which needs at least as many
    /// entries as curTableS. Each occupied seat is added to tablePeople and gets the matching
    /// member's head, marked as the player's own when the ids match. The waiting tip is then
    /// refreshed, and IsWatch decides whether the stand-up and auto-bet buttons are disabled for a
    /// spectator or restored for a seated player.
    /// </summary>
    void TableData(int tableNum, ClientProto.RoomMember[] member, string roomId)//人物头像
    {
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
        var chairState = fixRoomTexasInfo.gameStatus.chairStatusList;
        tablePeople.Clear();
        Debug.Log("当前的椅子数为" + chairState.Length);
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        for (int i = 0; i < curTableS.Length; i++)
        {
            curTableS[i].InitChair(roomId, i);
            Debug.Log("i  " + i);
            if (chairState[i].bIsSet == true)
            {
                tablePeople.Add(i);
                for (int j = 0; j < member.Length; j++)
                {

                    if (chairState[i].charId == member[j].chair)
                    {
                        if (accountBaseInfo.id == member[j].id)
                        {
                            curTableS[chairState[i].charId].InitPlayerHead(member[j], true);
                        }
                        else
                        {
                            curTableS[chairState[i].charId].InitPlayerHead(member[j], false);
                        }
                        break;
                    }
                }
            }
        }
        Debug.Log("当前座位上的人数为" + tablePeople.Count);
        ShowTipFont();
        var coin = accountBaseInfo.coin;
        myStakes.text = MoneyConvert.GetThousandsSeparator(coin);
        myStakes_v.text = MoneyConvert.GetThousandsSeparator(coin);
        // IsWatch also rewrites myChair, isPlay, the wallet text and the toggle looks as a side
        // effect.
        if (IsWatch())
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            standUp.enabled = false;
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            sameGame.enabled = false;
            UpdateSiteState(false);
        }
        else
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f , 0.651f , 0.651f ,1f);
            sameGame.enabled = true;
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);

            UpdateSiteState(true);//显示座位0的按钮信息
        }


    }

    /// <summary>
    /// Chooses the waiting tip from seat chips. i counts seats holding chips, and isBander tells
    /// whether any seat holds at least banderBuy. Two or more seats with no such seat show tip 0;
    /// two or more with one hide the tip and set roomPlya; exactly one shows tip 1 if it can afford
    /// the buy-in, otherwise tip 0; none hides the tip. With banderBuy 50000 and seats at 60000 and
    /// 1000, i is 2 and the tip hides.
    /// </summary>
    void ShowTipFont()
    {
        int i = 0;
        bool isBander = false;
        for (int j = 0; j < curTableS.Length; j++)
        {
            if (curTableS[j].curJetton > 0)
            {
                i++;
            }
        }
        for (int j = 0; j < curTableS.Length; j++)
        {
            if (curTableS[j].curJetton >= banderBuy)
            {
                isBander = true;
                break;
            }
        }

        Debug.Log("当前玩家的人数为" + i + "当前是否有Bandar" + isBander);
        if (i >= 2 && isBander == false)
        {
            ShowTipText(true);
            Debug.Log("玩家人数》2  等待bander");
        }
        else if (i >= 2 && isBander == true)
        {
            ShowTipText(false);
            roomPlya = true;
        }
        if (i == 1)
        {
            if (isBander)
            {
                ShowTipText(true, 1);
                Debug.Log("只有自己一个玩家 顺便进来一个玩家");
            }
            else
            {
                ShowTipText(true);
                Debug.Log("只有自己一个玩家 等待其他玩家成为Bander");
            }

        }
        if (i <= 0)
        {
            ShowTipText(false);
        }
    }

    /// <summary>
    /// Returns true when the account is not in the member list. It first resets myChair to -1 and
    /// isPlay to false. For the matching member it restores the chair, the wallet text
    /// (allPacketJetton minus table jetton), the stored coin, tableMoney, isPlay and the three
    /// toggle looks from that chair's status.
    /// </summary>
    bool IsWatch()
    {
        bool isWatcher = true;
        var accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        var roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.FixRoomInfo roomInfo = roomEnterBody.roomInfo;
        BandarQProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(roomInfo.fixRoomPrivate);
        var chairState = fixRoomTexasInfo.gameStatus.chairStatusList;
        if (accountBaseInfo != null && roomEnterBody != null)
        {
            var id = accountBaseInfo.id;
            myChair = -1;
            isPlay = false;
            for (int i = 0; i < roomEnterBody.memberlist.Length; i++)
            {
                var member = roomEnterBody.memberlist[i];
                if (member.id == id)
                {
                    myChair = member.chair;
                    Debug.Log("我的座位为++++++++++++++++" + myChair);
                    isWatcher = false;
                    Debug.Log("当前我的筹码为"+member.jetton);
                    Debug.Log("当前我钱包的钱为"+ chairState[member.chair].allPacketJetton);
                    myStakes.text = MoneyConvert.GetThousandsSeparator(chairState[member.chair].allPacketJetton - member.jetton);
                    myStakes_v.text = MoneyConvert.GetThousandsSeparator(chairState[member.chair].allPacketJetton - member.jetton);
                    tableMoney = member.jetton;
                    LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(chairState[member.chair].allPacketJetton);
                    sameGameBet = chairState[member.chair].willSameGame;
                    bool willStandUp = chairState[member.chair].willStandUp;
                    breakRoom = chairState[member.chair].willLobby;
                    isPlay = chairState[member.chair].isPlaying;
                    Debug.Log("断线重连后各个按钮状态为  坐下" + isSite + "返回房间" + breakRoom + "是否在游戏中" + isPlay);
                    BoolStand(willStandUp);
                    BoolLobby(breakRoom);
                    BoolSame(sameGameBet);
                    break;
                }
            }
        }
        return isWatcher;
    }

    void OpenRules()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        UGUITools.Push(UGUITools.S_GAME9_UIBDQRULE, GameConfig.GAME_NAME_BANDARDADU);
    }

    /// <summary>
    /// Activates the history panel object and tells its UIGame9History to open.
    /// </summary>
    void OpenHistory()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        mHistoryObj.SetActive(true);
        mHistoryObj.GetComponent<UIGame9History>().OpenHistory();
    }

    /// <summary>
    /// Shows up to nine recent results, copying each icon to both layouts. With five entries,
    /// children 0 to 4 are set, and children from 5 on keep what they showed before. bandarWin uses
    /// hisRecord[2], bandarPlayerWin uses 1, PlayerWin uses 3 and notPlay uses 0; any other value
    /// leaves the icon unchanged.
    /// </summary>
    void RefresHis(BandarQProto.enHistoryWinShortType[] his)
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
                case BandarQProto.enHistoryWinShortType.enWinShort_bandarWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[2];
                    break;
                case BandarQProto.enHistoryWinShortType.enWinShort_bandarPlayerWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[1];
                    break;
                case BandarQProto.enHistoryWinShortType.enWinShort_PlayerWin:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[3];
                    break;
                case BandarQProto.enHistoryWinShortType.enWinShort_notPlay:
                    contentHis.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    contentHis_v.transform.GetChild(i).GetComponent<Image>().sprite = hisRecord[0];
                    break;
            }

        }
    }

    /// <summary>
    /// Asks the server to toggle auto-bet, with an empty bet (betCount 0) as payload. The network
    /// page stays up until ProcessSameGame closes it.
    /// </summary>
    void SameGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        string serializeData = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "9", (int)BandarQProto.command.SUBS_WILL_SAME_GAME, serializeData);
    }

    /// <summary>
    /// Asks the server to toggle stand-up; ProcessStandUp closes the network page and updates the
    /// button.
    /// </summary>
    void StandUp()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        string serializeData = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "9", (int)BandarQProto.command.SUBS_WILL_STAND_UP, serializeData);
    }

    /// <summary>
    /// Asks to go back to the lobby. It records the room type in GameManager.backRoomType, sets
    /// breakRoom and sends SUBS_WILL_LOBBY, whose reply ProcessLobby handles. StopCoroutine with a
    /// name only affects a coroutine started under that name.
    /// </summary>
    void HandleBackRoomEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        StopCoroutine("BackLobby");
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        if (roomEnterBody != null)
        {
            LMMonoSingleton<GameManager>.GetInstance().backRoomType = roomEnterBody.roomInfo.roomtype;
        }
        breakRoom = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        string serializeData = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "9", (int)BandarQProto.command.SUBS_WILL_LOBBY, serializeData);
    }


    /// <summary>
    /// Sends the hit request for the local card with the lost sound. No network page is pushed, and
    /// the reply arrives as SUBS_SHOW_CARD in ProcessHitCard.
    /// </summary>
    void HitCard()//砸牌按钮
    {
        string serializeData = JsonUtility.ToJson(new BandarQProto.CS_SUBS_SEND_BET()
        {
            betCount = 0
        });
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_LOST));
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "9", (int)BandarQProto.command.SUBS_SHOW_CARD, serializeData);
        Debug.Log("发送砸牌协议");
    }

    /// <summary>
    /// Tells whether a player sits at the given chair number, compared as one above the stored
    /// index. With tablePeople holding 2, IsHavePlayer(3) is true and IsHavePlayer(2) is false. A
    /// chair equal to myChair, or below zero, returns false.
    /// </summary>
    public bool IsHavePlayer(int ichair)
    {
        if (ichair == myChair)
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
            if (tablePeople[i] + 1 == ichair && tablePeople[i] + 1 > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true only while standing and before roomPlya is set, when at most one seat is free
    /// and coin is below the dealer buy-in. With curMaxTable 9, eight seats taken, coin 30000 and
    /// banderBuy 50000, it returns true.
    /// </summary>
    public bool BandarEngh(long coin)
    {
        if (myChair != -1||roomPlya)
        {
            return false;
        }
        if (tablePeople.Count >= curMaxTable-1 && coin < banderBuy)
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
    /// Stores isSit and sets each seat's sit button. While seated, all are hidden; while standing,
    /// they show only on free seats and only while the table is not full.
    /// </summary>
    void UpdateSiteState(bool isSit)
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
                if (tablePeople.Contains(i) || tablePeople.Count >= this.curMaxTable)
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
    /// Either enables the stand-up and auto-bet buttons with the idle look, or disables them with
    /// the disabled look.
    /// </summary>
    void UpdateSitBtn(bool sit)
    {
        if (sit)
        {
            standUp.enabled = true;
            standUp.transform.GetComponent<Image>().sprite = btnDelay[1];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
            sameGame.enabled = true;
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[1];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.651f, 0.651f, 0.651f, 1f);
        }
        else
        {
            standUp.transform.GetComponent<Image>().sprite = btnDelay[0];
            standUp.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            standUp.enabled = false;
            sameGame.transform.GetComponent<Image>().sprite = btnDelay[0];
            sameGame.transform.Find("Text").GetComponent<Text>().color = new Color(0.3804f, 0.3804f, 0.3804f, 1f);
            sameGame.enabled = false;
        }
    }

    /// <summary>
    /// Masks every seat first. Then, for each occupied entry, it unmasks a playing seat or shows a
    /// non-playing one as waiting, addressing seats by charId.
    /// </summary>
    void ShowMask(BandarQProto.ChairStatus[] chairState = null)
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
                else
                {
                    curTableS[chairState[i].charId].HiddenMask(true);
                    curTableS[chairState[i].charId].ShowWait(true);
                }
            }
        }
    }

    /// <summary>
    /// Shows chips for occupied seats. For a playing seat, the inner loop finds the view whose
    /// index equals charId. The dealer gets its chips with no bet and the dealer marker, others get
    /// bet and chips, and isEnd is passed on for settlement. A non-playing entry shows as waiting
    /// and masked, with no marker.
    /// </summary>
    void ShowJetton(BandarQProto.ChairStatus[] chairState, BandarQProto.SC_SUBS_GAME_STATUS gameStatus, bool isEnd = false)
    {
        for (int i= 0; i < chairState.Length; i++)
        {
            if (chairState[i].bIsSet == true)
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
                else
                {
                    curTableS[i].ShowWait(true);
					curTableS[i].HiddenMask (true);
                    curTableS[i].ShowBander(false);
                }
            }
        }
    }

    /// <summary>
    /// The sprite is set even when hiding. This class uses index 0, 1 and 2 of Tips.
    /// </summary>
    void ShowTipText(bool show, int index = 0)
    {
        TipsImg.transform.Find("Image").GetComponent<Image>().sprite = Tips[index];
        TipsImg.SetActive(show);
    }

    /// <summary>
    /// Handles a click on the local hand card. In cuopai mode, a click within two seconds after the
    /// previous one removes both copies' click handlers and sends the hit; otherwise it only plays
    /// the peek sound. Clicks at 10.0 and 11.2 seconds differ by 1.2, so the second one sends. Real
    /// time is used, so timeScale has no effect. In paizhuozi mode the first click sends. Every
    /// click's time is saved for the next comparison.
    /// </summary>
    void HandleBigCardEvent()
    {
        mOnclickTimeSecond = Time.realtimeSinceStartup;
        if (enCurHandleType == ECurHandleType.cuopai)
        {
            //双击手牌砸牌
            if ((mOnclickTimeSecond - mOnclickTimeFirst) <= 2.0f && (mOnclickTimeSecond - mOnclickTimeFirst) > 0)
            {
                Debug.Log("我要砸牌+++++++++++++");
                HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().RemoveAllClick();
                HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().RemoveAllClick();
                HitCard();
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_SEE));
            }
        }
        else if (enCurHandleType == ECurHandleType.paizhuozi)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().RemoveAllClick();
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().RemoveAllClick();
            HitCard();
        }
        mOnclickTimeFirst = mOnclickTimeSecond;
    }

    /// <summary>
    /// Card face for a zero-based index. A null slot falls back to the first sprite, and an index
    /// outside the array throws.
    /// </summary>
    public Sprite GetCarFornt(int index)
    {
        return cardPoint[index] ?? cardPoint[0];
    }
    /// <summary>
    /// Splits a two-digit value into two card halves: the tens digit goes to PokerUp and the ones
    /// digit to PokerDown, each mapped through GetCarFornt as digit minus one. A zero digit hides
    /// its half. 36 shows cardPoint[2] above and cardPoint[5] below; 4 hides the top and shows
    /// cardPoint[3]. Digits above the tens place are dropped by the modulo.
    /// </summary>
    public void SpliceCard(Image cardImg, int value)//拆分双牌
    {
        int cardNum = value % 10;
        int cardNum1 = (value / 10) % 10;

        if (cardNum1 > 0)
        {
            cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
            cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = UIGame9Root.GetInstance().GetCarFornt(cardNum1 - 1);
        }
        else
        {
            cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
        }
        if (cardNum > 0)
        {
            cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
            cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = UIGame9Root.GetInstance().GetCarFornt(cardNum - 1);
        }
        else
        {
            cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Timed close of the local hand card. After six seconds of free dragging, dragging and clicks
    /// stop on both copies. Half a second later, each copy whose static card2 flag is false turns
    /// its cards over. After 1.5 seconds more, both copies hide and the seat receives the cards,
    /// about eight seconds in total unless stopped.
    /// </summary>
    IEnumerator RecycleCard(int[] cardIds)
    {
        yield return new WaitForSeconds(6);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().StopDrag(UIGame9DragCard.card2);
        HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().RemoveAllClick();
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().StopDrag(UIGame9DragCards.card2);
        HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().RemoveAllClick();
        yield return new WaitForSeconds(0.5f);
        if (!UIGame9DragCard.card2)
        {
            HandCard.transform.Find("BigCardBkg").GetComponent<UIGame9DragCard>().RotateEnd(cardIds);
        }
        
        if(!UIGame9DragCards.card2)
        {
            HandCard_v.transform.Find("BigCardBkg").GetComponent<UIGame9DragCards>().RotateEnd(cardIds);
        }
        yield return new WaitForSeconds(1.5f);
        HandCard.SetActive(false);
        HandCard_v.SetActive(false);
        curTableS[myChair].RecyclingCard(cardIds);
    }
	/// <summary>
	/// Returns both hand-card copies to their starting pose: the card back shows at y 5, the second
	/// card moves to x 76 and hides, and rotations are cleared.
	/// </summary>
	void RestoreRCard()//初始化砸牌界面，图片
	{
        HandCard.transform.Find("BigDragCard/CardMain").localRotation = new Quaternion(0,0,0,0);
        HandCard.transform.Find("BigDragCard/CardMain/Card").localRotation = new Quaternion(0, 0, 0, 0);
        Transform cardBackTran = HandCard.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        cardBackTran.gameObject.SetActive(true);
        cardBackTran.localPosition = new Vector3(0, 5f, 0);
        cardBackTran.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        HandCard.transform.Find("BigDragCard/CardMain/Card2").localPosition = new Vector3(76, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);

        HandCard_v.transform.Find("BigDragCard/CardMain").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card").localRotation = new Quaternion(0, 0, 0, 0);
        Transform cardBackTran1 = HandCard_v.transform.Find("BigDragCard/CardMain/Card/BigDragCardBack");
        cardBackTran1.gameObject.SetActive(true);
        cardBackTran1.localPosition = new Vector3(0, 5f, 0);
        cardBackTran1.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").localPosition = new Vector3(76, 0, 0);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").localRotation = new Quaternion(0, 0, 0, 0);
        HandCard_v.transform.Find("BigDragCard/CardMain/Card2").gameObject.SetActive(false);
	}
    /// <summary>
    /// Toggles whether the hand card opens automatically; the change applies from the next hand,
    /// and See[1] marks the off state.
    /// </summary>
    void ShowCardDomino()
    {
        if (cardDis)
        {
            cardDis = false;
            ShowCard.GetComponent<Image>().sprite = See[1];
        }
        else
        {
            cardDis = true;
            ShowCard.GetComponent<Image>().sprite = See[0];
        }
    }
	[SerializeField]
	Button SHSwitch;
	[SerializeField]
	public GameObject mHistoryObj;
    [SerializeField]
    UIGameWhirlManager mWhirlMgScp;
    private bool isShu = false;
	/// <summary>
	/// Flips between horizontal and vertical layout through the whirl manager, tracking the current
	/// choice in isShu.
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
}
