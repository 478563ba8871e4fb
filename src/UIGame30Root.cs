/*
 * Runs a five-card draw poker table with a joker card and keeps two copies of the table UI in
 * step: the unsuffixed fields and the fields ending in S. MyStart subscribes to global events.
 * Room-enter and room-update events rebuild both copies from the server's TableInfo JSON, always
 * UpdateRoomData first and UpdateRoomDataS second, because the second reads values the first one
 * sets. Game messages are checked against the mLogicSeq counter and then routed to handlers for
 * deal, hold, save, gamble, jackpot and balance replies. Those handlers start card-flip
 * coroutines, and follow-up coroutines wait on mCardR through CardRotateIsEnd before they show
 * results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame30Root : MonoBehaviour
{
    //全局变量
    #region
    public delegate void UpdateTextDelegate();
    /// <summary>
    /// Sprites for the deal/draw button: index 0 is shown while no round is running and index 1
    /// once cards are dealt and holds are being chosen.
    /// </summary>
    [SerializeField]
    Sprite[] dealOrDraw;
    /// <summary>
    /// Win-type captions, indexed directly by cardWinType (not minus one), so index 12 is the
    /// caption that gets the larger 805x212 size.
    /// </summary>
    [SerializeField]
    Sprite[] txtType;
    /// <summary>
    /// Placeholder sprites for the test panel: index 0 fills an empty chosen-card slot, index 1 an
    /// empty received-card slot.
    /// </summary>
    [SerializeField]
    Sprite[] btnCirlImag;
    [SerializeField]
    public Sprite[] bigCard;
    [SerializeField]
    Sprite[] smlCard;
    [SerializeField]
    Sprite[] ratioNum;
    [SerializeField]
    Sprite[] bounsRew;
    [SerializeField]
    Sprite[] musicImg;
    [SerializeField]
    AudioSource mEffectAudioSource;
    [SerializeField]
    AudioClip m4kAudioClip;
    [SerializeField]
    AudioClip m5kAudioClip;
    [SerializeField]
    AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    AudioClip mStrFlushAudioClip;
    [SerializeField]
    AudioClip mHappyRoyalAudioClip;
    [SerializeField]
    GameObject testObj;
    [SerializeField]
    GameObject[] cardArry;
    [SerializeField]
    Image[] clickCard;
    [SerializeField]
    Image[] reciveCard;
    [SerializeField]
    Button send;
    [SerializeField]
    Button closeBtn;
    [SerializeField]
    Button openBtn, emptyBtn;
    [SerializeField]
    Text sendTxt;
    [SerializeField]
    Text reciveTxt;
    [SerializeField]
    Text cardTypeTxt;
    [SerializeField]
    Text textName;
    [SerializeField]
    Text textMoney;
    [SerializeField]
    Text roomId;
    [SerializeField]
    Text roomP;
    [SerializeField]
    Image headImg;
    [SerializeField]
    Button lobby;
    [SerializeField]
    Button cashier;
    [SerializeField]
    Button btnGmable;
    [SerializeField]
    Button dealOrDrw;
    [SerializeField]
    Button changeOdds;
    [SerializeField]
    Button maxOdds;
    [SerializeField]
    Button saveBtn;
    [SerializeField]
    Button refreshCoin;
    [SerializeField]
    Button openBtnMusic;
    [SerializeField]
    Button openRule;
    [SerializeField]
    Button[] fiveHold;
    [SerializeField]
    Button[] fiveHoldBtn;
    [SerializeField]
    FiveJokerAmountManager JokerpotBoun;
    [SerializeField]
    FiveJokerAmountManager winBigBouns;
    [SerializeField]
    GameObject BigBouns;
    [SerializeField]
    GameObject changeTitle;
    [SerializeField]
    GameObject winRayol;
    [SerializeField]
    GameObject winCardType;
    [SerializeField]
    GameObject animMask;
    [SerializeField]
    GameObject oddsContainer;
    [SerializeField]
    GameObject oddsScroll;
    [SerializeField]
    GameObject betOddsPerfbe;
    [SerializeField]
    GameObject viewMode;
    [SerializeField]
    GameObject[] cardTypeOdds;
    //new add
    [SerializeField]
    GameObject horizontalRoot;
    [SerializeField]
    GameObject verticalRoot;

    /// <summary>
    /// Each field from here to cardTypeOddsS mirrors the unsuffixed field of the same name in the
    /// second layout and is updated next to it.
    /// </summary>
    [SerializeField]
    Text textNameS;
    [SerializeField]
    Text textMoneyS;
    [SerializeField]
    Text roomIdS;
    [SerializeField]
    Text roomPS;
    [SerializeField]
    Image headImgS;
    [SerializeField]
    Button lobbyS;
    [SerializeField]
    Button cashierS;
    [SerializeField]
    Button btnGmableS;
    [SerializeField]
    Button dealOrDrwS;
    [SerializeField]
    Button changeOddsS;
    [SerializeField]
    Button maxOddsS;
    [SerializeField]
    Button saveBtnS;
    [SerializeField]
    Button refreshCoinS;
    [SerializeField]
    Button openBtnMusicS;
    [SerializeField]
    Button openRuleS;
    [SerializeField]
    Button[] fiveHoldS;
    [SerializeField]
    Button[] fiveHoldBtnS;
    [SerializeField]
    FiveJokerAmountManager JokerpotBounS;
    [SerializeField]
    FiveJokerAmountManager winBigBounsS;
    [SerializeField]
    GameObject BigBounsS;
    [SerializeField]
    GameObject changeTitleS;
    [SerializeField]
    GameObject winRayolS;
    [SerializeField]
    GameObject winCardTypeS;
    [SerializeField]
    GameObject animMaskS;
    [SerializeField]
    GameObject oddsContainerS;
    [SerializeField]
    GameObject oddsScrollS;
    [SerializeField]
    GameObject betOddsPerfbeS;
    [SerializeField]
    GameObject viewModeS;
    [SerializeField]
    GameObject[] cardTypeOddsS;

    /// <summary>
    /// Exposes animaEnd to other scripts. The jackpot display code in this class only ever resets
    /// it to false.
    /// </summary>
    public bool IsEnd
    {
        get { return animaEnd; }
        set { animaEnd = value; }
    }
    /// <summary>
    /// Card codes chosen in the test panel, at most five. They are sent by SendC and cleared when
    /// the server answers or the panel reopens.
    /// </summary>
    List<int> sendCard = new List<int>();
    /// <summary>
    /// When true, the background music pauses while a special win clip plays.
    /// </summary>
    bool IsPlayBGEffectSound = true;
    #endregion

    //私有变量
    #region
    int[] Ratio = new int[] { 1, 1, 3, 5, 7, 10, 10, 60, 120, 200, 500, 500 };
    /// <summary>
    /// Money count-up tweens from OnlyWinTextJump. They are killed before any code writes the money
    /// label directly, so a running tween cannot overwrite the new value.
    /// </summary>
    List<DG.Tweening.Tween> mCountJumpTweenLst;
    /// <summary>
    /// Whether the local account plays at this table or only watches it; None until UpdateRoomData
    /// decides.
    /// </summary>
    public enum myState
    {
        mePlayer,
        meAudience,
        None
    }
    /// <summary>
    /// Coarse round state: Gaming from deal until the hold reply arrives, GameEnd after that.
    /// BtnLobby blocks leaving while in Gaming.
    /// </summary>
    enum myGame
    {
        None,
        Gaming,
        GameEnd
    }
    public myState state = myState.None;
    /// <summary>
    /// True between the deal reply and the hold reply. It selects whether the deal/draw button
    /// sends a start or a hold request.
    /// </summary>
    bool isDeal;
    /// <summary>
    /// Marks the first phase of the two-step save sequence in ProvessSaveCore: true while the
    /// count-down animation runs, false once it is finalised.
    /// </summary>
    bool isAnimScend;
    /// <summary>
    /// Mute state for mEffectAudioSource, toggled by CloseOrOpenMusic.
    /// </summary>
    bool musicD;
    myGame mGameState = myGame.None;

    /// <summary>
    /// Jackpot banner flag shared with IsEnd and AnimaEnd.
    /// </summary>
    bool animaEnd = false;
    /// <summary>
    /// True while a card flip sequence is running. FiveCardMask clears it at the end, and that
    /// releases every coroutine waiting on CardRotateIsEnd.
    /// </summary>
    bool mCardR = true;
    /// <summary>
    /// Current bet level, taken from the server on deal, hold and reconnect, or chosen from betArry
    /// through the odds buttons.
    /// </summary>
    int myOdds = 1;
    /// <summary>
    /// Last gamble amount reported by the gamble result message.
    /// </summary>
    long myGambleCount;
    /// <summary>
    /// Balance shown in the money label, kept in step with server replies and the local win total.
    /// </summary>
    long myMoney;
    /// <summary>
    /// Winnings of the current round. It is sent as the iBet field of the gamble, save and refresh
    /// requests.
    /// </summary>
    long myWinCoin;
    /// <summary>
    /// Win card type of the last winning hand, starting from 1. Paytable rows use cardWinType - 1,
    /// so code that indexes them needs a value of at least 1.
    /// </summary>
    int cardWinType;
    /// <summary>
    /// Whether the odds dropdown is open. Both layouts' dropdowns share this one flag.
    /// </summary>
    bool openOdd;
    /// <summary>
    /// When false, the next deal writes card faces at once and flips them up once; when true, cards
    /// flip face-down, get their new faces, then flip up.
    /// </summary>
    bool cardRot;
    /// <summary>
    /// Indices 0–4 of the held cards. It is shared by both layouts and sent as the hold list.
    /// </summary>
    List<int> myCard = new List<int>();
    /// <summary>
    /// Bet levels in reverse order of the server's array, so the last entry is the server's first;
    /// BtnMaxOdds picks that last entry.
    /// </summary>
    List<int> betArry = new List<int>();
    /// <summary>
    /// Gamble page created with UGUITools.Push, reused on reconnect if it still exists.
    /// </summary>
    GameObject mGamble;
    /// <summary>
    /// Room type from TableInfo, used as the divisor in WriteCurCoin.
    /// </summary>
    int curRoomType = 1;

    //new 断线重连相关数据

    float times = 10f;
    int startN = 123456;
    /// <summary>
    /// Player snapshot passed to the gamble page on start and on reconnect.
    /// </summary>
    public struct playData
    {
        public string mName;
        public long mMoney;
        public string mHead;
        public long mGambleAmount;
        public List<int> gambleBtn;
    }
    playData myPlayer = new playData();
    /// <summary>
    /// Last jackpot totals written by SetBounsNum or SetBounsNumS, replayed by OnClickSkipBouns and
    /// OnClickSkipBounsS.
    /// </summary>
    int localStart = 0;
    int onlineStart = 0;
    /// <summary>
    /// Client copy of the server's logic sequence. ProcessNeedRevertGame compares incoming messages
    /// against it, and BtnDealOrDraw increments it before each request.
    /// </summary>
    int mLogicSeq = 0;
    /// <summary>
    /// True when every dealt card is the joker. FiveCardMask then sends a hold of all five cards
    /// automatically.
    /// </summary>
    bool judge5joker;
    int index1;
    int index2;
    /// <summary>
    /// Handle of the last ChangeTextCount tween, cleared when that tween completes.
    /// </summary>
    Tweener mTablePotChange;

    /// <summary>
    /// The most recently awakened instance, returned by GetInstance; it is null until Awake runs.
    /// </summary>
    static UIGame30Root _instance;
    public static UIGame30Root GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
    }
    #endregion

    //脚本方法
    #region
    public void MyStart()
    {
        // MyStart must be called from outside before the table works. It plays the entry sounds,
        // subscribes the three event handlers, builds both layouts, starts polling the jackpot
        // every 10 seconds after a 10-second delay, and fills the picker with card sprites.
        IsPlayBGEffectSound = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_BG), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_IN));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        UpdateRoomData();
        UpdateRoomDataS();
        InvokeRepeating("SendJokerpotScore", 10, 10);
        WriteCard();
    }
    /// <summary>
    /// Removes only the event subscriptions. Button listeners are removed in OnDisable; the odds
    /// buttons keep theirs, which go with the buttons.
    /// </summary>
    void OnDestroy()
    {
        // GetInstanceWithoutCreate avoids creating a new notifier while the scene tears down.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA, HandleUpdateRoomDataEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_GAME_MSG, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent(GlobalEventDef.EVENT_CMD_ROOM_ENTER, HandleRoomRevertEvent);
        }
    }
    /// <summary>
    /// Binds the buttons of both layouts. The card and slot buttons get lambdas, so OnDisable has
    /// to clear them with RemoveAllListeners.
    /// </summary>
    void OnEnable()
    {
        lobby.onClick.AddListener(BtnLobby);
        cashier.onClick.AddListener(OpenCashier);
        dealOrDrw.onClick.AddListener(BtnDealOrDraw);
        btnGmable.onClick.AddListener(BtnOpenGmable);
        saveBtn.onClick.AddListener(BtnSave);
        openRule.onClick.AddListener(OpenRule);
        openBtnMusic.onClick.AddListener(CloseOrOpenMusic);
        refreshCoin.onClick.AddListener(RefreshMyMoney);
        //五牌按钮
        for (int i = 0; i < cardArry.Length; i++)
        {
            // k is copied per iteration so each lambda keeps its own card number (1-based) rather
            // than the final loop value.
            int k = i + 1;
            cardArry[i].GetComponent<Button>().onClick.AddListener(() => OnClickBtnCard(k));
        }
        for (int i = 0; i < 5; i++)
        {
            int k = i;
            // Slot buttons pass the zero-based slot index that RemoveBtnCard removes.
            clickCard[i].GetComponent<Button>().onClick.AddListener(() => RemoveBtnCard(k));
        }
        send.onClick.AddListener(SendC);
        openBtn.onClick.AddListener(OpenTestObj);
        emptyBtn.onClick.AddListener(OpenTestObj);
        closeBtn.onClick.AddListener(CloseTestObj);

        //横屏  
        lobbyS.onClick.AddListener(BtnLobby);
        cashierS.onClick.AddListener(OpenCashier);
        dealOrDrwS.onClick.AddListener(BtnDealOrDraw);
        btnGmableS.onClick.AddListener(BtnOpenGmable);
        saveBtnS.onClick.AddListener(BtnSave);
        openRuleS.onClick.AddListener(OpenRule);
        openBtnMusicS.onClick.AddListener(CloseOrOpenMusic);
        refreshCoinS.onClick.AddListener(RefreshMyMoney);
    }
    /// <summary>
    /// Unbinds what OnEnable bound. Named handlers are removed one by one, and lambda listeners are
    /// cleared with RemoveAllListeners because there is no reference to remove.
    /// </summary>
    void OnDisable()
    {
        lobby.onClick.RemoveListener(BtnLobby);
        cashier.onClick.RemoveListener(OpenCashier);
        dealOrDrw.onClick.RemoveListener(BtnDealOrDraw);
        btnGmable.onClick.RemoveListener(BtnOpenGmable);
        saveBtn.onClick.RemoveListener(BtnSave);
        openBtnMusic.onClick.RemoveListener(CloseOrOpenMusic);
        refreshCoin.onClick.RemoveListener(RefreshMyMoney);
        openRule.onClick.RemoveListener(OpenRule);

        //横屏  
        lobbyS.onClick.RemoveListener(BtnLobby);
        openRuleS.onClick.RemoveListener(OpenRule);
        cashierS.onClick.RemoveListener(OpenCashier);
        dealOrDrwS.onClick.RemoveListener(BtnDealOrDraw);
        btnGmableS.onClick.RemoveListener(BtnOpenGmable);
        saveBtnS.onClick.RemoveListener(BtnSave);
        openBtnMusicS.onClick.RemoveListener(CloseOrOpenMusic);
        refreshCoinS.onClick.RemoveListener(RefreshMyMoney);
        //五牌按钮
        for (int i = 0; i < cardArry.Length; i++)
        {
            cardArry[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }
        for (int i = 0; i < 5; i++)
        {
            clickCard[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }
        send.onClick.RemoveListener(SendC);
        openBtn.onClick.RemoveListener(OpenTestObj);
        closeBtn.onClick.RemoveListener(CloseTestObj);
        emptyBtn.onClick.RemoveListener(OpenTestObj);

    }
    /// <summary>
    /// Polls every frame so the background music follows the state of the effect clip.
    /// </summary>
    void Update()
    {
        ControllerSoundAtUpdate();
    }
    /// <summary>
    /// Restores the jackpot display of the layout named by the whirl event to the last stored
    /// totals.
    /// </summary>
    void HandleWirlChangeEvent(UIWhirlScp.enForwardType tp)
    {
        if (tp == UIWhirlScp.enForwardType.Horizontal)
        {
            OnClickSkipBouns();
        }
        else if (tp == UIWhirlScp.enForwardType.Vertical)
        {
            OnClickSkipBounsS();
        }

    }
    /// <summary>
    /// Resets the test panel: clears the chosen codes, shows placeholders in all five chosen and
    /// received slots, and hides the win caption.
    /// </summary>
    void OpenTestObj()
    {
        testObj.SetActive(true);
        sendTxt.text = "Send : ";
        reciveTxt.text = "RECIVE : /n";
        cardTypeTxt.text = "CardType : /n";
        sendCard.Clear();
        winCardType.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            clickCard[i].sprite = btnCirlImag[0];
            reciveCard[i].sprite = btnCirlImag[1];
        }
    }
    void CloseTestObj()
    {
        testObj.SetActive(false);
        winCardType.SetActive(false);
    }
    /// <summary>
    /// Gives picker button i the sprite smlCard[i], so smlCard needs at least as many entries as
    /// cardArry.
    /// </summary>
    void WriteCard()
    {
        for (int i = 0; i < cardArry.Length; i++)
        {
            cardArry[i].GetComponent<Image>().sprite = smlCard[i];
        }
    }
    /// <summary>
    /// Adds one card code from a picker number when fewer than five are chosen, then redraws every
    /// chosen slot and the text line.
    /// </summary>
    void OnClickBtnCard(int num)
    {
        // A sixth click is ignored, but the slots are still redrawn.
        if (sendCard.Count < 5)
        {
            // Picker number 53 is the joker and is sent as code 66.
            if (num == 53)
            {
                sendCard.Add(66);
            }
            else
            {
                // The suit goes into steps of 16. For number 14: (13/13)*16 = 16, and 14%13 = 1,
                // so the code is 17. Number 13 gives 0 + 13 = 13.
                int cardKind = ((num - 1) / 13) * 16;
                int cardNum = (num % 13) == 0 ? 13 : num % 13;
                sendCard.Add(cardKind + cardNum);
            }
        }
        string NumBer = null;
        for (int i = 0; i < sendCard.Count; i++)
        {
            if (sendCard[i] == 66)
            {
                clickCard[i].sprite = smlCard[52];
            }
            else
            {
                // Reverses the encoding into a smlCard index: code 17 gives 1*13 + 1 - 1 = 13, the
                // sprite of picker number 14.
                int cardNUm = (sendCard[i] / 16) * 13 + (sendCard[i] % 16) - 1;
                clickCard[i].sprite = smlCard[cardNUm];
            }
            NumBer += " " + sendCard[i];
        }
        sendTxt.text = "Send : /n" + NumBer;
    }
    /// <summary>
    /// Removes the chosen card at slot num, then redraws all five slots so later cards shift left
    /// and empty slots show the placeholder.
    /// </summary>
    void RemoveBtnCard(int num)
    {
        if (sendCard.Count == 0)
        {
            return;
        }
        // A click on an empty slot past the end removes nothing but still redraws.
        if (sendCard.Count > num)
        {
            sendCard.RemoveAt(num);
        }
        string NumBer = null;
        for (int i = 0; i < 5; i++)
        {
            if (i < sendCard.Count)
            {
                if (sendCard[i] == 66)
                {
                    clickCard[i].sprite = smlCard[52];

                }
                else
                {
                    clickCard[i].sprite = smlCard[(sendCard[i] / 16) * 13 + (sendCard[i] % 16) - 1];

                }
                NumBer += " " + sendCard[i];
            }
            else
            {
                clickCard[i].sprite = btnCirlImag[0];
            }
        }
        sendTxt.text = "Send : /n" + NumBer;
    }

    /// <summary>
    /// Sends the chosen codes as wantCardList under the game id "30". The reply arrives as
    /// SUBS_GM_MESSAGE and is shown by ProcessGmMessageEvent.
    /// </summary>
    void SendC()
    {
        JokerPokerProto.CS_SUBS_GM_MESSAGE sGamble = new JokerPokerProto.CS_SUBS_GM_MESSAGE();
        sGamble.wantCardList = sendCard.ToArray();
        string sParam = JsonUtility.ToJson(sGamble);
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GM_MESSAGE, sParam);
    }
    /// <summary>
    /// Rebuilds the unsuffixed layout from LobbyManager.roomEnterBody: sets the role, bet levels,
    /// odds, balance and jackpots, resets the cards, then restores the round in
    /// ProcessPlayerLayout. UpdateRoomDataS must run after it because it uses myOdds and
    /// myPlayer.mHead from here.
    /// </summary>
    void UpdateRoomData()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body roomI = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.FixRoomInfo roomII = roomI.roomInfo;

        JokerPokerProto.TableInfo tInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomII.fixRoomPrivate);
        JokerPokerProto.enGameState fivePStatus = tInfo.gameStatus;
        // Count-up tweens from the previous state would keep rewriting the money label, so they
        // are killed first.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(x => x.Kill());
            mCountJumpTweenLst.Clear();
        }
        // Takes the server's sequence so later messages are checked against it.
        mLogicSeq = tInfo.logicSeq;
        Debug.Log("当前我的心跳" + mLogicSeq);
        // A rebuilt table starts with cardRot false, so the first deal writes faces directly. The
        // restore branches in ProcessPlayerLayout set it back to true.
        cardRot = false;
        curRoomType = tInfo.roomType;

        //判断当前是游客还是玩家
        if (roomI.memberlist.Length != 0 && roomI.memberlist[0].id != LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
        {
            // The local account is audience when the first member differs from the logged-in id.
            // Balance, cashier, deal and refresh controls are hidden, and viewMode is shown.
            Debug.Log("我是观众");
            cashier.gameObject.SetActive(false);
            textMoney.transform.parent.gameObject.SetActive(false);
            dealOrDrw.gameObject.SetActive(false);
            refreshCoin.gameObject.SetActive(false);
            viewMode.gameObject.SetActive(true);
            state = myState.meAudience;
        }
        else
        {
            state = myState.mePlayer;
            mGameState = myGame.GameEnd;
            viewMode.gameObject.SetActive(false);
            Debug.Log("我是玩家");
        }
        winCardType.SetActive(false);
        BigBouns.gameObject.SetActive(false);
        winRayol.SetActive(false);
        localStart = 0;
        onlineStart = 0;
        // Copies the server's bet levels in reverse: for the server array [10, 50, 100], betArry
        // becomes [100, 50, 10].
        this.betArry.Clear();
        for (int i = tInfo.betArry.Length - 1; i >= 0; i--)
        {
            this.betArry.Add(tInfo.betArry[i]);
        }
        // The odds buttons are rebuilt before SetOdds and the myOdds choice, because they index
        // betArry.
        CalculatePerfbe();
        // Replaces the default Ratio table with the server's twelve odds values.
        SetOdds(tInfo.gameOddsList);
        // A positive betCnt from the server wins. Otherwise the last betArry entry, which is the
        // server's first level, becomes the bet.
        if (tInfo.betCnt > 0)
        {
            myOdds = tInfo.betCnt;
        }
        else
        {
            myOdds = betArry[betArry.Count - 1];
        }

        // Writes each paytable value as Ratio[i] * myOdds; with Ratio[2] = 3 and a bet of 50 the
        // row shows 150. Both layouts need twelve paytable rows.
        for (int i = 0; i < Ratio.Length; i++)
        {
            cardTypeOdds[i].transform.Find("num").GetComponent<Text>().text = (Ratio[i] * myOdds) + string.Empty;
            cardTypeOddsS[i].transform.Find("num").GetComponent<Text>().text = (Ratio[i] * myOdds) + string.Empty;
        }
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        // The round number label is shown only for a nonzero gameUniqueId.
        roomP.transform.parent.gameObject.SetActive(tInfo.gameUniqueId == 0 ? false : true);
        roomP.text = tInfo.gameUniqueId.ToString();



        roomId.text = roomII.roomId.ToString();
        // With an empty member list the name, head and myMoney keep their previous values.
        if (roomI.memberlist.Length > 0)
        {
            myPlayer.mName = roomI.memberlist[0].name;
            myPlayer.mMoney = roomI.memberlist[0].jetton;
            myPlayer.mHead = roomI.memberlist[0].icon;
            textName.text = roomI.memberlist[0].name;
            myMoney = roomI.memberlist[0].jetton;
            // The head icon field must parse as an int, or int.Parse throws.
            headImg.sprite = UGUITools.GetHeadSprite(int.Parse(myPlayer.mHead));
        }

        textMoney.text = MoneyConvert.GetThousandsSeparator(myMoney);
        // Clears the input masks of both layouts; the restore branches turn them back on where a
        // result is pending.
        animMask.SetActive(false);
        animMaskS.SetActive(false);
        SetBounsNum((int)tInfo.localJackpotScore, (int)tInfo.onlineJackpotScore);
        SetBounsNumS((int)tInfo.localJackpotScore, (int)tInfo.onlineJackpotScore);
        // Hides the main layout's hold markers and card backgrounds (HideenCardHoldS works on
        // fiveHold), hides the hold buttons, and shows card backs before the round is restored.
        HideenCardHoldS(false);
        HiddenCardHold(false);
        HiddenCardMask(true);
        // Binds the odds buttons only when the local account is the player.
        ProcessOddsBtnEvent(true);
        ResetCardData();
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        // Stops coroutines that are still waiting to flip or show results from before the rebuild.
        StopAllCoroutines();
        // A reset table tells the card display to stop its five-card animation before the layout
        // is restored.
        if (tInfo.bIsReset)
        {
            UIGame30SitchFruits.GetInstance().StopFiveCardAnima();
        }
        // Runs last, so the restored round state overrides the defaults set above.
        ProcessPlayerLayout(tInfo, fivePStatus);
    }
    /// <summary>
    /// Restores the unsuffixed layout from the server's game status and the last stored messages.
    /// Each branch sets myOdds, myWinCoin and cardWinType where it finds them, so the S layout pass
    /// and later handlers see them.
    /// </summary>
    void ProcessPlayerLayout(JokerPokerProto.TableInfo roomInfo, JokerPokerProto.enGameState fivePStatus)
    {
        JokerPokerProto.SC_SUBS_HOLD_CARD delearCard = new JokerPokerProto.SC_SUBS_HOLD_CARD();
        JokerPokerProto.SC_SUBS_HOLD_CARD giveCard = new JokerPokerProto.SC_SUBS_HOLD_CARD();
        switch (fivePStatus)
        {
            // Init after a finished round: the last hold message still holds the previous final
            // hand, which is shown with its win state instead of face-down cards.
            case JokerPokerProto.enGameState.enGameState_Init:
                Debug.Log("此时游戏应该是在初始状态");
                if (roomInfo.mLastHoldMsg != string.Empty)
                {
                    SC_CMD_GAME_MESSAGE SGameM = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.mLastHoldMsg);
                    delearCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameM.body.privatedata);
                    // Without stored cards the idle card animation runs instead.
                    if (delearCard.cardList == null || delearCard.cardList.Length == 0)
                    {
                        Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                        UIGame30SitchFruits.GetInstance().StartAnimation();
                        return;
                    }
                    // The next deal must flip the cards face-down first, because they are now face
                    // up.
                    cardRot = true;
                    myOdds = delearCard.iBet;
                    myWinCoin = delearCard.iWinScore;
                    // Copies the cards so the array handed to the card display is separate from
                    // the message.
                    int[] cardNumS = new int[delearCard.cardList.Length];
                    for (int i = 0; i < delearCard.cardList.Length; i++)
                    {
                        cardNumS[i] = delearCard.cardList[i];
                    }
                    Debug.Log("当前卡牌的长度" + cardNumS.Length + "第一个：" + cardNumS[0] + "第二个" + cardNumS[1] + "最后一个" + cardNumS[4]);
                    roomP.transform.parent.gameObject.SetActive(delearCard.periode == 0 ? false : true);
                    roomP.text = delearCard.periode.ToString();
                    changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                    changeTitle.SetActive(false);
                    changeTitleS.SetActive(false);
                    HiddenCardHold(false);
                    // Hides the card backs so the restored faces are visible at once.
                    HiddenCardMask(false);
                    ProcessFiveCardBtnEven(false);
                    SetBounsNum((int)delearCard.localJackpotScore, (int)delearCard.onlineJackpotScore);
                    SetBounsNumS((int)delearCard.localJackpotScore, (int)delearCard.onlineJackpotScore);
                    UIGame30SitchFruits.GetInstance().GetGameNum(cardNumS);
                    // No flip runs on restore, so mCardR is cleared here to release coroutines
                    // waiting on CardRotateIsEnd.
                    mCardR = false;
                    // A non-empty gambleButton list marks a winning hand: the caption is shown and
                    // the winning cards are raised.
                    if (delearCard.gambleButton != null && delearCard.gambleButton.Length > 0)
                    {
                        Debug.Log("我赢钱了");
                        cardWinType = delearCard.winCardType;
                        ReciveRatioData();
                        FindTheSameNum(delearCard.cardList, delearCard.winCardList);
                        winCardType.SetActive(true);
                        winCardTypeS.SetActive(true);
                    }
                    else
                    {//我没赢钱
                        Debug.Log("我输钱了  HHHHHHHH" + mCardR);
                        // Greys all five cards once mCardR is false, which it already is, so the
                        // tint applies on the next frame check.
                        StartCoroutine(CardDataLossOrWin(false));
                    }

                    // The table stores winCardType starting from 1. A lost round has 0 and no row
                    // to zero.
                    if (delearCard.winCardType != 0)
                    {
                        cardTypeOdds[delearCard.winCardType - 1].transform.Find("num").GetComponent<Text>().text = "0";//进入gamble状态从原有牌型的数字改为0 
                        cardTypeOddsS[delearCard.winCardType - 1].transform.Find("num").GetComponent<Text>().text = "0";//进入gamble状态从原有牌型的数字改为0 
                    }

                }
                else//没有收到过卡牌消息的初始状态
                {
                    UIGame30SitchFruits.GetInstance().StartAnimation();
                }
                break;
            // Draw phase: the cards are dealt and the player is choosing holds.
            case JokerPokerProto.enGameState.enGameState_In_DRAW:
                mGameState = myGame.Gaming;
                JokerPokerProto.SC_SUBS_GAME_START gameStart = new JokerPokerProto.SC_SUBS_GAME_START();
                // The deal message supplies the bet and the round number. If it is absent, the
                // defaults of a new SC_SUBS_GAME_START are used.
                if (roomInfo.lastSubMessage != string.Empty)
                {
                    SC_CMD_GAME_MESSAGE gameMsg = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.lastSubMessage);
                    gameStart = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(gameMsg.body.privatedata);
                }
                // The card list comes from the draw scene, not the deal message, and is copied
                // into a five-entry array.
                JokerPokerProto.Draw_Scene draw = JsonUtility.FromJson<JokerPokerProto.Draw_Scene>(roomInfo.sceneInfo);

                // isDeal true makes the next deal/draw click send the hold list.
                isDeal = true;
                cardRot = true;
                myOdds = gameStart.iBet;
                int[] cardNum = new int[5];
                for (int i = 0; i < draw.cardList.Length; i++)
                {
                    cardNum[i] = draw.cardList[i];
                }
                Debug.Log("当前卡牌的长度" + cardNum.Length + "第一个：" + cardNum[0] + "第二个" + cardNum[1] + "最后一个" + cardNum[4]);

                changeTitle.SetActive(true);
                changeTitleS.SetActive(true);
                roomP.transform.parent.gameObject.SetActive(gameStart.periode == 0 ? false : true);
                roomP.text = gameStart.periode.ToString();
                changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
                HiddenCardHold(true);
                HiddenCardMask(false);
                // Bet changes stay locked and hold toggling is enabled, as after a live deal.
                ProcessOddsBtnEvent(false);
                ProcessFiveCardBtnEven(true);
                UIGame30SitchFruits.GetInstance().GetGameNum(cardNum);
                break;
            // Result phase: the hand is final, and the last sub-message tells whether it was
            // already saved.
            case JokerPokerProto.enGameState.enGameState_In_RESULT:
                if (roomInfo.lastSubMessage != string.Empty)
                {
                    SC_CMD_GAME_MESSAGE SGameM = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.lastSubMessage);
                    // The hold message carries the hand (delearCard), and the last sub-message
                    // (giveCard) carries the gamble buttons.
                    SC_CMD_GAME_MESSAGE SGameH = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.mLastHoldMsg);
                    delearCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameH.body.privatedata);
                    giveCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameM.body.privatedata);
                    if (delearCard.cardList == null || delearCard.cardList.Length == 0)
                    {
                        Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                        UIGame30SitchFruits.GetInstance().StartAnimation();
                        return;
                    }
                    cardRot = true;
                    myOdds = delearCard.iBet;
                    myWinCoin = delearCard.iWinScore;
                    int[] cardNumS = new int[delearCard.cardList.Length];
                    for (int i = 0; i < delearCard.cardList.Length; i++)
                    {
                        cardNumS[i] = delearCard.cardList[i];
                    }
                    Debug.Log("当前卡牌的长度" + cardNumS.Length + "第一个：" + cardNumS[0] + "第二个" + cardNumS[1] + "最后一个" + cardNumS[4]);
                    roomP.transform.parent.gameObject.SetActive(delearCard.periode == 0 ? false : true);
                    roomP.text = delearCard.periode.ToString();
                    changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                    changeTitle.SetActive(false);
                    changeTitleS.SetActive(false);
                    HiddenCardHold(false);
                    HiddenCardMask(false);
                    ProcessFiveCardBtnEven(false);
                    SetBounsNum((int)delearCard.localJackpotScore, (int)delearCard.onlineJackpotScore);
                    SetBounsNumS((int)delearCard.localJackpotScore, (int)delearCard.onlineJackpotScore);
                    UIGame30SitchFruits.GetInstance().GetGameNum(cardNumS);
                    mCardR = false;
                    // Only the player gets the input mask while the gamble or save choice is
                    // pending.
                    if (state == myState.mePlayer) { animMask.SetActive(true); animMaskS.SetActive(true); }

                    if (delearCard.gambleButton != null && delearCard.gambleButton.Length > 0)
                    {
                        Debug.Log("我赢钱了");
                        cardWinType = delearCard.winCardType;
                        ReciveRatioData();
                        FindTheSameNum(delearCard.cardList, delearCard.winCardList);
                        winCardType.SetActive(true);
                        // Gamble and save are offered only to the player.
                        if (state == myState.mePlayer)
                        {
                            btnGmable.gameObject.SetActive(true);
                            saveBtn.gameObject.SetActive(true);
                        }
                    }
                    else
                    {//我没赢钱
                        Debug.Log("我输钱了  HHHHHHHH" + mCardR);
                        animMask.SetActive(false);
                        StartCoroutine(CardDataLossOrWin(false));
                    }


                    // If the last message was a save reply, the win is already banked: buttons and
                    // mask are hidden and the won paytable row is set to 0.
                    if (SGameM.subcmd == (int)JokerPokerProto.command.SUBS_QUERY_SAVE_SCORE)
                    {
                        animMask.SetActive(false);
                        btnGmable.gameObject.SetActive(false);
                        saveBtn.gameObject.SetActive(false);
                        cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";//保存钱币后将我赢的剩余牌型赋值为0
                        cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";//保存钱币后将我赢的剩余牌型赋值为0

                    }
                    else
                    {
                        //文本数据 如果是保存了 我就用我自己的钱数 其实不一样 因为和服务器交互导致了一定延迟性
                        myMoney = delearCard.allPacketJetton;
                        // Otherwise the balance comes from the hold message, and the gamble
                        // buttons from giveCard are stored for the gamble page.
                        textMoney.text = MoneyConvert.GetThousandsSeparator(delearCard.allPacketJetton);
                        if (giveCard.gambleButton != null && giveCard.gambleButton.Length > 0)
                        {
                            myPlayer.gambleBtn = new List<int>();
                            for (int i = 0; i < giveCard.gambleButton.Length; i++)
                            {
                                myPlayer.gambleBtn.Add(giveCard.gambleButton[i]);
                            }
                        }
                    }
                }
                break;
            // Gamble phase: the gamble page is pushed if it is missing and restored from the scene
            // JSON, then the final hand is redrawn underneath it.
            case JokerPokerProto.enGameState.enGameState_In_GAMBOL:
                // Reuses an existing gamble page instead of pushing a second one.
                if (mGamble == null)
                {
                    mGamble = UGUITools.Push(UGUITools.S_GAME30_5JOKERGAMBLE, GameConfig.GAME_NAME_FiveJoker);
                }
                if (mGamble != null)
                {
                    UIGame30Gamble script = mGamble.GetComponent<UIGame30Gamble>();
                    script.InitReconnection(roomInfo.sceneInfo, myPlayer);
                }

                //数据显示
                SC_CMD_GAME_MESSAGE SGameG = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.mLastHoldMsg);
                // Like the other restore branches, an empty card list falls back to the idle
                // animation and skips the rest.
                delearCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameG.body.privatedata);
                if (delearCard.cardList == null || delearCard.cardList.Length == 0)
                {
                    Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                    UIGame30SitchFruits.GetInstance().StartAnimation();
                    return;
                }
                cardRot = true;
                myOdds = delearCard.iBet;
                myWinCoin = delearCard.iWinScore;
                int[] cardNumSG = new int[delearCard.cardList.Length];
                for (int i = 0; i < delearCard.cardList.Length; i++)
                {
                    cardNumSG[i] = delearCard.cardList[i];
                }
                roomP.transform.parent.gameObject.SetActive(delearCard.periode == 0 ? false : true);
                roomP.text = delearCard.periode.ToString();
                changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                changeTitle.SetActive(false);
                changeTitleS.SetActive(false);
                HiddenCardHold(false);
                HiddenCardMask(false);
                ProcessFiveCardBtnEven(false);
                SetBounsNum((int)delearCard.localJackpotScore, (int)delearCard.onlineJackpotScore);
                SetBounsNumS((int)delearCard.localJackpotScore, (int)delearCard.onlineJackpotScore);
                UIGame30SitchFruits.GetInstance().GetGameNum(cardNumSG);
                mCardR = false;
                // During a gamble only the caption and the winning cards are shown; gamble and
                // save buttons stay hidden because the page is already open.
                if (delearCard.gambleButton != null && delearCard.gambleButton.Length > 0)
                {
                    Debug.Log("我赢钱了");
                    cardWinType = delearCard.winCardType;
                    ReciveRatioData();
                    FindTheSameNum(delearCard.cardList, delearCard.winCardList);
                    winCardType.SetActive(true);
                }
                //数据显示
                animMask.SetActive(false);
                // The gamble page owns input now, so masks and buttons of both layouts are turned
                // off.
                btnGmable.gameObject.SetActive(false);
                saveBtn.gameObject.SetActive(false);
                animMaskS.SetActive(false);
                btnGmableS.gameObject.SetActive(false);
                saveBtnS.gameObject.SetActive(false);


                // Zeroes the won paytable row in both layouts. cardWinType must be at least 1 here
                // or the index is out of range.
                cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";//保存钱币后将我赢的剩余牌型赋值为0
                cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";//保存钱币后将我赢的剩余牌型赋值为0

                break;
        }
    }
    /// <summary>
    /// Shows or hides the per-card Button child of the unsuffixed cards.
    /// </summary>
    void HiddenCardHold(bool holdShow)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Button").gameObject.SetActive(holdShow);
        }
    }
    /// <summary>
    /// Despite the S suffix, works on the unsuffixed cards: toggles the ImageC hold marker and the
    /// card's own background image.
    /// </summary>
    void HideenCardHoldS(bool holdShow)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(holdShow);
            fiveHold[i].GetComponent<Image>().enabled = holdShow;
        }
    }
    /// <summary>
    /// Shows or hides the Card_back child of every unsuffixed card.
    /// </summary>
    void HiddenCardMask(bool maskShow)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Card_back").gameObject.SetActive(maskShow);
        }
    }
    /// <summary>
    /// Writes face sprites for cards that are not held; held cards keep their face. Code 66 uses
    /// bigCard[53], and any other code uses the bigCard formula.
    /// </summary>
    void ShowCardNum(int[] num)
    {
        if (num == null) { return; }
        for (int i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                if (num[i] == 66)
                {
                    Debug.Log("是大王派");
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[53];
                }
                else
                {
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[num[i] / 16 * 13 + (num[i] % 16)];
                }
            }

        }
    }
    /// <summary>
    /// Flips every card that is not held, one every 0.2 seconds. With isShow true the cards end
    /// face-down, their new faces are written after one second, and the coroutine runs again with
    /// isShow false to turn them up. mCardR is cleared only at the end of that last pass.
    /// </summary>
    IEnumerator FiveCardMask(bool isShow, int[] num)
    {
        for (int i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                int index = i;
                // The first half-turn angle depends on position: 125° for card 0 down to 54° for
                // card 4, which gives the fan its staggered look.
                int rotateAngle = 0;
                switch (i)
                {
                    case 4:
                        rotateAngle = 54;
                        break;
                    case 3:
                        rotateAngle = 70;
                        break;
                    case 2:
                        rotateAngle = 90;
                        break;
                    case 1:
                        rotateAngle = 110;
                        break;
                    case 0:
                        rotateAngle = 125;
                        break;
                }

                // First step: turn partway in 0.25 s. The completion handler then swaps the back's
                // visibility and finishes the turn to -180°.
                fiveHold[i].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, rotateAngle * -1, 0), 0.25f).SetEase(Ease.Linear)
     .OnComplete(() =>
     {
         // The children are pre-rotated by -180° so they face the viewer once the parent reaches
         // -180°.
         fiveHold[index].transform.Find("poker").localRotation = Quaternion.Euler(0, -180, 0);
         fiveHold[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, -180, 0);
         fiveHold[index].transform.Find("ImageA").localRotation = Quaternion.Euler(0, -180, 0);
         // The back is switched at the moment the card is edge-on, so the change cannot be seen.
         fiveHold[index].transform.Find("Card_back").gameObject.SetActive(isShow);
         fiveHold[index].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, -180, 0), 0.25f).SetEase(Ease.InSine).OnComplete(() =>
        {
            // After the second turn all rotations return to zero, so the next flip starts from a
            // neutral pose.
            fiveHold[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, 0, 0);
            fiveHold[index].transform.Find("poker").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
            fiveHold[index].transform.Find("ImageA").localRotation = Quaternion.Euler(0, 0, 0);
            fiveHold[index].transform.localRotation = Quaternion.Euler(0, 0, 0);
        });
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CARD_FLIPPING));

     });
                // The wait between cards only runs for flipped cards; held cards are skipped
                // without delay.
                yield return new WaitForSeconds(0.2f);
            }
        }
        // A face-down pass with at least one card to replace goes on to write faces and turn them
        // up. If all five are held, nothing is replaced.
        if (isShow && myCard.Count != 5)
        {
            Debug.Log("等待写入卡牌数字");
            yield return new WaitForSeconds(1);
            Debug.Log("写入卡牌数字");
            // New faces are written while the cards are face-down, one second after the last flip
            // started.
            UIGame30SitchFruits.GetInstance().GetGameNum(num);
            // The second pass gets null cards because the faces are already set.
            StartCoroutine(FiveCardMask(false, null));
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            // Releases ShowHoldBtn, GameOverAndWin and the CardDataLossOrWin coroutines that wait
            // on CardRotateIsEnd.
            mCardR = false;
            // With five jokers during a deal, holding all five is sent automatically, and the mask
            // stays on until the hold reply.
            if (judge5joker && isDeal)
            {
                Debug.Log("接收到开始消息后 判断是否有5JOKER 当前我hold的手牌为" + myCard.Count);
                //发送hold命令
                JokerPokerProto.CS_SUBS_HOLD_CARD sGamble = new JokerPokerProto.CS_SUBS_HOLD_CARD();
                // myCard becomes [0, 1, 2, 3, 4], the full hold list.
                myCard.Clear();
                for (int i = 0; i < 5; i++)
                {
                    myCard.Add(i);
                }
                // The hold list is sent as JSON under the game id "30".
                sGamble.holdCardIndexList = myCard.ToArray();
                string sParam2 = JsonUtility.ToJson(sGamble);
                UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_HOLD_CARD, sParam2);
                judge5joker = false;
            }
            else { animMask.SetActive(false); animMaskS.SetActive(false); }
        }
    }
    /// <summary>
    /// Condition for WaitUntil: true once mCardR is false, meaning the flip sequence has finished.
    /// </summary>
    bool CardRotateIsEnd()
    {
        return !mCardR;
    }
    /// <summary>
    /// Room data changed: both layouts are rebuilt, unsuffixed first.
    /// </summary>
    void HandleUpdateRoomDataEvent(int iEventID, System.Object args)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        UpdateRoomData();
        UpdateRoomDataS();
    }
    /// <summary>
    /// On room enter or reconnect, both layouts are rebuilt unless the reconnect reports the same
    /// nonzero logic sequence the client already has.
    /// </summary>
    void HandleRoomRevertEvent(int iEventId, object args)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body roomI = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        // Without a stored room-enter body there is nothing to rebuild from.
        if (roomI == null) return;
        ClientProto.FixRoomInfo roomII = roomI.roomInfo;
        JokerPokerProto.TableInfo tInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomII.fixRoomPrivate);

        if (roomI.isReconnect && tInfo.logicSeq != 0)
        {
            // Example: mLogicSeq 7 and a reconnect with logicSeq 7 keeps the current UI; 8, or a
            // logicSeq of 0, rebuilds.
            if (tInfo.logicSeq == mLogicSeq) return;
        }
        Debug.Log("断线重连");
        // Stops sounds of the old state before the rebuild.
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        UpdateRoomData();
        UpdateRoomDataS();

    }
    /// <summary>
    /// Updates the unsuffixed jackpot display and stores the totals for later replay by
    /// OnClickSkipBouns.
    /// </summary>
    void SetBounsNum(int localB, int onlineB)
    {
        JokerpotBoun.SerOnlineBouns(onlineB);
        JokerpotBoun.SerLocalBouns(localB);
        localStart = localB;
        onlineStart = onlineB;
    }
    /// <summary>
    /// Handles a game message in two passes: first the sequence check for the messages that carry
    /// logicSeq, then the handler for the command. args must be a Game30_EventArgs_GameMsg, or the
    /// cast throws.
    /// </summary>
    void HandleGameMessageEvent(int iEventID, System.Object args)
    {
        Game30_EventArgs_GameMsg gameMsg = (Game30_EventArgs_GameMsg)args;
        //必须要收到当前一系列的消息
        //此处对同一阶段的消息作处理
        bool bNeedRevertGame = false;
        // Start, hold, gamble select, gamble start and balance refresh carry logicSeq. Leave, GM,
        // save and jackpot replies are never checked.
        switch (gameMsg.iCmd)
        {
            //先判断序列包是否一致一致就处理 不一致就重连
            case (int)JokerPokerProto.command.SUBS_GAME_START:
                bNeedRevertGame = ProcessNeedRevertGame((int)gameMsg.mGameStart.logicSeq);
                break;
            case (int)JokerPokerProto.command.SUBS_HOLD_CARD:
                bNeedRevertGame = ProcessNeedRevertGame((int)gameMsg.mHoldCard.logicSeq);
                break;
            case (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_START:
                bNeedRevertGame = ProcessNeedRevertGame((int)gameMsg.mSelectStart.logicSeq);
                break;
            case (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT:
                bNeedRevertGame = ProcessNeedRevertGame((int)gameMsg.mSelect.logicSeq);
                break;
            // Closing the gamble window is handled without any sequence check.
            case (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                break;
            case (int)JokerPokerProto.command.SUBS_REFRESH_BALANCE:
                bNeedRevertGame = ProcessNeedRevertGame((int)gameMsg.mRefreshCoin.logicSeq);
                break;
            default:
                break;
        }
        // A detected gap has already requested a reconnect, and the reconnect rebuilds the table,
        // so this message is dropped.
        if (bNeedRevertGame) return;

        //此处对任何消息均作处理
        switch (gameMsg.iCmd)
        {
            // Routes each command to its handler; unknown commands are ignored.
            case (int)JokerPokerProto.command.SUBS_GAME_START:
                ProcessGameStart(gameMsg.mGameStart);
                break;
            case (int)JokerPokerProto.command.SUBS_HOLD_CARD:
                ProcessHoldCard(gameMsg.mHoldCard);
                break;
            case (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_START:
                ProcessGambleStart(gameMsg.mSelectStart);
                break;
            case (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT:
                ProcessGambleSelect(gameMsg.mSelect);
                break;
            case (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                ProcessGambleClose();
                break;
            case (int)JokerPokerProto.command.SUBS_LEAVE:
                ProcessBackLobbyEvent(gameMsg.mLeave);
                break;
            case (int)JokerPokerProto.command.SUBS_GM_MESSAGE:
                ProcessGmMessageEvent(gameMsg.mGmMessage);
                break;
            case (int)JokerPokerProto.command.SUBS_QUERY_SAVE_SCORE:
                ProvessSaveCore();
                break;
            case (int)JokerPokerProto.command.SUBS_REFRESH_BALANCE:
                ProcessRefreshBalanceEvent(gameMsg.mRefreshCoin);
                break;
            case (int)JokerPokerProto.command.SUBS_QUERY_JACKPOT:
                HandleResfershJokerpotEvent(gameMsg.mRefreshJackpot);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Deal reply: resets the table for a new round in both layouts, updates the bet, balance and
    /// paytable, and starts the flip coroutines. The hold buttons appear only after the unsuffixed
    /// flip sequence clears mCardR.
    /// </summary>
    void ProcessGameStart(JokerPokerProto.SC_SUBS_GAME_START gameStart)
    {
        Debug.Log("游戏开始++++接收第一次卡牌++++++++");
        // Kills running count-ups before the balance count to the new value starts.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(x => x.Kill());
            mCountJumpTweenLst.Clear();
        }
        // Both layouts show the bet the server accepted, which may differ from the locally
        // selected one.
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = gameStart.iBet.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = gameStart.iBet.ToString();
        mGameState = myGame.Gaming;
        isDeal = true;
        myWinCoin = 0;
        myOdds = gameStart.iBet;
        myMoney = gameStart.allPacketJetton;
        // Set before the flip coroutines start, so ShowHoldBtn waits for this round's flips.
        mCardR = true;
        BigBouns.gameObject.SetActive(false);
        btnGmable.gameObject.SetActive(false);
        changeTitle.SetActive(true);
        changeTitleS.SetActive(true);
        winCardType.SetActive(false);
        // Clears myCard, so every card flips in this round.
        ResetCardData();
        // Removes the grey tint of a losing hand from the previous round.
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            fiveHoldS[i].transform.Find("poker").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }

        HideenCardHoldS(false);
        // Locks the bet buttons until the round ends.
        ProcessOddsBtnEvent(false);
        ReciveRatioData();
        ProcessFiveCardBtnEven(true);
        // Animates every paytable value to Ratio[i] * myOdds in both layouts.
        ShowOdds();
        // The chip sound loops until OnlyWinTextJump stops it when its count finishes.
        if (state == myState.mePlayer) { LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CHIPS_FLY)); }
        // Counts the money label from its current text to the balance the server sent.
        OnlyWinTextJump(myMoney, textMoney, true, false, 0);
        roomP.transform.parent.gameObject.SetActive(gameStart.periode == 0 ? false : true);
        roomPS.transform.parent.gameObject.SetActive(gameStart.periode == 0 ? false : true);
        roomP.text = gameStart.periode.ToString();
        roomPS.text = gameStart.periode.ToString();
        // After a rebuild (cardRot false) the idle animation is stopped and the faces are written
        // now, so the single pass of FiveCardMask only turns them up.
        if (!cardRot)
        {
            UIGame30SitchFruits.GetInstance().StopFiveCardAnima();
            UIGame30SitchFruits.GetInstance().GetGameNum(gameStart.cardList);
        }

        // judge5joker ends true only if every card is 66; the first other card sets it false and
        // stops the loop. An empty list keeps the previous value.
        for (int i = 0; i < gameStart.cardList.Length; i++)
        {
            if (gameStart.cardList[i] == 66)
            {
                judge5joker = true;
            }
            else
            {
                judge5joker = false;
                break;
            }
        }

        // Both layouts flip in parallel, but only the unsuffixed coroutine writes faces and clears
        // mCardR.
        StartCoroutine(FiveCardMask(cardRot, gameStart.cardList));
        StartCoroutine(FiveCardMaskS(cardRot, gameStart.cardList));
        // Waits for the flips, then shows the hold buttons and the draw sprite.
        StartCoroutine(ShowHoldBtn());
        // From now on, each deal first flips the cards face-down.
        cardRot = true;
        SetBounsNum((int)gameStart.localJackpotScore, (int)gameStart.onlineJackpotScore);
        SetBounsNumS((int)gameStart.localJackpotScore, (int)gameStart.onlineJackpotScore);
        BigBounsS.gameObject.SetActive(false);
        btnGmableS.gameObject.SetActive(false);
        changeTitleS.SetActive(true);
        winCardTypeS.SetActive(false);
        // Clears myCard a second time, which is harmless because it is already empty.
        ResetCardDataS();
        // Restores the normal tint on the second layout's cards after the flip finishes.
        StartCoroutine(CardDataLossOrWinS(true));
        HideenCardHoldSS(false);
        ProcessOddsBtnEventS(false);
        ReciveRatioDataS();
        ProcessFiveCardBtnEvenS(true);
        OnlyWinTextJump(myMoney, textMoneyS, true, false, 0);
        roomPS.text = gameStart.periode.ToString();

    }
    /// <summary>
    /// Runs after a deal: once the flips end, the hold buttons of both layouts appear and the
    /// deal/draw button switches to the draw sprite.
    /// </summary>
    IEnumerator ShowHoldBtn()
    {
        // Waits for mCardR to be cleared by the end of FiveCardMask.
        yield return new WaitUntil(CardRotateIsEnd);
        HiddenCardHoldS(true);
        HiddenCardHold(true);
        dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
    }
    /// <summary>
    /// Hold reply: records the held cards, ends the draw phase, flips the unheld cards to their
    /// final faces, then shows either the win sequence or the grey loss tint. Gamble buttons are
    /// collected into myPlayer for a later gamble page.
    /// </summary>
    void ProcessHoldCard(JokerPokerProto.SC_SUBS_HOLD_CARD gameStart)
    {
        Debug.Log("接收第二次卡牌+++++同时游戏结束++++++++");
        //读取数据一回合赢了钱之后会进入gamble阶段，如果断线重连了就不能删除俩次赢钱的剩余钱，gamble选择失败才删除
        //由手牌也能判断出RESULT也能判断出到了 MAMBLE阶段
        myPlayer.gambleBtn = new List<int>();
        // Starts a fresh gamble button list so buttons from a previous round are not carried over.
        myPlayer.mMoney = gameStart.allPacketJetton;
        mGameState = myGame.GameEnd;
        //赋值 第一次的时候hold手牌
        if (gameStart.clientHoldSeq.Length > 0)
        {
            // Rebuilds myCard from the server's hold list, so held cards skip the flip and show
            // their hold marker in both layouts.
            myCard.Clear();
            for (int i = 0; i < gameStart.clientHoldSeq.Length; i++)
            {
                myCard.Add(gameStart.clientHoldSeq[i]);
                fiveHold[gameStart.clientHoldSeq[i]].transform.Find("ImageC").gameObject.SetActive(true);
                fiveHoldS[gameStart.clientHoldSeq[i]].transform.Find("ImageC").gameObject.SetActive(true);
            }
        }

        // isDeal false makes the next deal/draw click send a new deal.
        isDeal = false;
        changeTitle.SetActive(false);
        changeTitleS.SetActive(false);
        myOdds = gameStart.iBet;
        //同样执行动画
        mCardR = true;
        // mCardR was set true just above so the result coroutines wait for this flip.
        if (gameStart.gambleButton != null && gameStart.gambleButton.Length > 0)
        {
            for (int i = 0; i < gameStart.gambleButton.Length; i++)
            {
                myPlayer.gambleBtn.Add(gameStart.gambleButton[i]);
            }
        }
        // Unbinds hold toggling and re-enables bet changes for the next round.
        ProcessFiveCardBtnEven(false);
        ProcessOddsBtnEvent(true);
        HiddenCardHold(false);
        // Only unheld cards flip; with all five held, mCardR is cleared after half a second with
        // no flip.
        StartCoroutine(FiveCardMask(cardRot, gameStart.cardList));

        ProcessFiveCardBtnEvenS(false);
        ProcessOddsBtnEventS(true);
        HiddenCardHoldS(false);
        StartCoroutine(FiveCardMaskS(cardRot, gameStart.cardList));
        // A positive iWinScore counts as a win, whether or not gamble buttons are present.
        if (gameStart.iWinScore > 0)
        {
            myWinCoin = gameStart.iWinScore;
            Debug.Log("我赢钱了");
            // Stops jackpot polling while the win is shown; GameOverAndWin starts it again.
            CancelInvoke("SendJokerpotScore");
            cardWinType = gameStart.winCardType;
            // Both win sequences wait for the unsuffixed flip before showing anything.
            StartCoroutine(GameOverAndWin(gameStart));
            StartCoroutine(GameOverAndWinS(gameStart));
        }
        else
        {
            Debug.Log("我输钱了");
            // Loss: both layouts grey their cards once the flip finishes.
            StartCoroutine(CardDataLossOrWin(false));
            StartCoroutine(CardDataLossOrWinS(false));
        }

    }
    /// <summary>
    /// Win sequence for the unsuffixed layout: after the flip it shows the caption, raises the
    /// winning cards, runs a jackpot banner for 3 s and a big-win banner for 2 s when they apply,
    /// then offers save and gamble to the player and adds the win to myMoney.
    /// </summary>
    IEnumerator GameOverAndWin(JokerPokerProto.SC_SUBS_HOLD_CARD gameStart)
    {
        // Everything waits until the final faces are turned up.
        yield return new WaitUntil(CardRotateIsEnd);
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        Debug.Log("进入大奖奖励");
        ReciveRatioData();
        winCardType.SetActive(true);
        FindTheSameNum(gameStart.cardList, gameStart.winCardList);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_WIN));
        // A jackpot type of 0 means no jackpot. Types 1 and 2 pick bounsRew[0] and bounsRew[1].
        if (gameStart.winJackPotType != 0)
        {
            animaEnd = false;
            BigBouns.gameObject.SetActive(true);
            BigBouns.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[gameStart.winJackPotType - 1];
            Debug.Log("当前的跳跃动画已经结束: " + animaEnd);
            // Counts the money label up to myMoney plus the jackpot amount and starts the jackpot
            // digit animation.
            ShowBounsPage(gameStart.winJackPotType, gameStart.winJackPotScore, (int)gameStart.localJackpotScore, (int)gameStart.onlineJackpotScore);
            // The jackpot banner stays visible for three seconds.
            yield return new WaitForSeconds(3);
            Debug.Log("关闭当前大奖显示");
            BigBouns.gameObject.SetActive(false);
            // After the banner, only the display of the jackpot that was won drops to its new
            // total: type 1 online, type 2 local.
            switch (gameStart.winJackPotType)
            {
                case 1:
                    JokerpotBoun.SerOnlineBouns((int)gameStart.onlineJackpotScore);
                    JokerpotBounS.SerOnlineBouns((int)gameStart.onlineJackpotScore);
                    onlineStart = (int)gameStart.onlineJackpotScore;
                    break;
                case 2:
                    JokerpotBoun.SerLocalBouns((int)gameStart.localJackpotScore);
                    JokerpotBounS.SerLocalBouns((int)gameStart.localJackpotScore);
                    localStart = (int)gameStart.localJackpotScore;
                    break;
            }
        }
        // Restarts the jackpot polling cancelled in ProcessHoldCard.
        InvokeRepeating("SendJokerpotScore", 10, 10);
        // Win types 10 and above also get the big-win banner, which shows the hand win without the
        // jackpot: for 5,000 total with a 1,000 jackpot it shows 4,000.
        if (gameStart.winCardType >= 10)
        {
            winRayol.SetActive(true);
            winRayol.transform.Find("TextWin").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(gameStart.iWinScore - gameStart.winJackPotScore);
            yield return new WaitForSeconds(2);
            winRayol.SetActive(false);
        }
        Debug.Log("当前我的状态为：" + state);
        // Only the player gets the mask, the save button and, if offered, the gamble button. An
        // empty gambleButton list keeps gamble hidden.
        if (state == myState.mePlayer)
        {
            animMask.SetActive(true); animMaskS.SetActive(true);
            saveBtn.gameObject.SetActive(true);
            Debug.Log("打开 gmable和 save");
            if (gameStart.gambleButton != null && gameStart.gambleButton.Length > 0)//如果后台返回的call里面的数量为0时表示心跳超时了 那就不用打开gamble页面
            {
                btnGmable.gameObject.SetActive(true);
            }
            else
            {
                btnGmable.gameObject.SetActive(false);
            }
            // myMoney now includes the round's winnings, so the next money count starts from the
            // new total.
            myMoney = gameStart.iWinScore + myMoney;
            myPlayer.mMoney = myMoney;
        }
        Debug.Log("当前我总钱数为" + myMoney + "当前我赢得的钱为" + myWinCoin);

    }
    /// <summary>
    /// Compares each hand card with the winning cards. Matches are raised to y -15 with their
    /// background on; cards with no match are lowered to -26 and greyed. An empty winning list
    /// leaves every card unchanged.
    /// </summary>
    void FindTheSameNum(int[] num1, int[] num2)
    {
        for (int i = 0; i < num1.Length; i++)
        {
            for (int j = 0; j < num2.Length; j++)
            {
                if (num1[i] == num2[j])
                {
                    // Only the y position changes, so each card keeps its horizontal place.
                    fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -15);
                    fiveHold[i].GetComponent<Image>().enabled = true;
                    break;
                }
                else if (j == num2.Length - 1 && num1.Length < 6)
                {
                    // A card is marked losing only after the last winning card fails to match; the
                    // num1.Length < 6 check holds for any five-card hand.
                    fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -26);
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1f);
                }
            }
        }
    }
    /// <summary>
    /// Counts the money label toward myMoney plus the jackpot money, plays the sound for the
    /// jackpot type and starts the digit animation in both layouts. localS and onlineS are not
    /// used.
    /// </summary>
    void ShowBounsPage(int jp, long money, long localS, long onlineS)
    {
        // myMoney itself is not changed here; GameOverAndWin adds iWinScore later.
        OnlyWinTextJump(myMoney + money, textMoney, true, false, 0);
        Debug.Log("当前触发大奖的钱数为:+" + money);
        Debug.Log("当前我的钱为: " + myMoney);
        // Jackpot types 1 and 2 each have their own sound; other values only log.
        switch (jp)
        {
            case 1:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_Fulsh));
                StartCoroutine(winBigBouns.SetCurNum(money.ToString()));
                StartCoroutine(winBigBounsS.SetCurNum(money.ToString()));
                break;
            case 2:
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_Bouns));
                StartCoroutine(winBigBouns.SetCurNum(money.ToString()));
                StartCoroutine(winBigBounsS.SetCurNum(money.ToString()));
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + jp);
                break;
        }
    }
    /// <summary>
    /// Shows the last stored jackpot totals in the unsuffixed display.
    /// </summary>
    void OnClickSkipBouns()
    {
        Debug.Log("切换到横版了 当前的本地大奖为: " + localStart + " 在线大奖为：" + onlineStart);
        SetBounsNum(localStart, onlineStart);
    }
    /// <summary>
    /// Shows the win caption for cardWinType and highlights that paytable row once the round is
    /// over. A cardWinType of 0 changes nothing.
    /// </summary>
    void ReciveRatioData()
    {
        if (cardWinType != 0)
        {
            // txtType is indexed by the type itself, while paytable rows below use type - 1.
            winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            // Type 12 has a larger caption sprite and hides the frame behind it; every other type
            // uses 593x78 with the frame.
            if (cardWinType == 12)
            {
                winCardType.GetComponent<Image>().enabled = false;
                winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805, 212);
            }
            else
            {
                winCardType.GetComponent<Image>().enabled = true;
                winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(593, 78);
            }
            // The row is highlighted only when isDeal is false, so during a draw the outline and
            // marker are turned off.
            cardTypeOdds[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOdds[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }
    /// <summary>
    /// Gamble start reply: pushes the gamble page, hands it the start data, player snapshot and
    /// role, hides gamble and save, and zeroes the won paytable row because the win now moves into
    /// the gamble.
    /// </summary>
    void ProcessGambleStart(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START gameStart)
    {
        Debug.Log("接收Gamble开始+++++++++++++");
        //打开Gamble界面
        mGamble = UGUITools.Push(UGUITools.S_GAME30_5JOKERGAMBLE, GameConfig.GAME_NAME_FiveJoker);
        // If the page could not be pushed, nothing on the table changes.
        if (mGamble != null)
        {
            UIGame30Gamble script = mGamble.GetComponent<UIGame30Gamble>();
            // myPlayer must already hold the gamble buttons from the hold reply.
            script.InitData(gameStart, myPlayer, state);
            btnGmable.gameObject.SetActive(false);
            btnGmableS.gameObject.SetActive(false);
            saveBtn.gameObject.SetActive(false);
            saveBtnS.gameObject.SetActive(false);
            textMoney.text = MoneyConvert.GetThousandsSeparator(myMoney);//赋值为剩余总的钱 因为后续hold 胜利 失败的钱都是一个总和
            // The won row is zeroed; cardWinType must be at least 1 here.
            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";//进入gamble状态从原有牌型的数字改为0
            textMoneyS.text = MoneyConvert.GetThousandsSeparator(myMoney);//赋值为剩余总的钱 因为后续hold 胜利 失败的钱都是一个总和
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";//进入gamble状态从原有牌型的数字改为0
            animMask.SetActive(false);
            animMaskS.SetActive(false);
        }
    }
    /// <summary>
    /// Gamble result: remembers the amount and forwards the result to the open gamble page; without
    /// a page it is ignored.
    /// </summary>
    void ProcessGambleSelect(JokerPokerProto.SC_SUBS_GAMBLE_SELECT gameStart)
    {
        Debug.Log("接收Gamble选择的结果+++++++++++++");
        if (mGamble != null)
        {
            //设置结果
            UIGame30Gamble script = mGamble.GetComponent<UIGame30Gamble>();
            myGambleCount = gameStart.GambleAmount;
            script.ShowMyCard(gameStart);
        }
    }
    /// <summary>
    /// Closes the gamble page when the server says the gamble window ended.
    /// </summary>
    void ProcessGambleClose()
    {
        Debug.Log("接收Gamble关闭+++++++++++++");
        UGUITools.Pop(UGUITools.S_GAME30_5JOKERGAMBLE);
    }
    /// <summary>
    /// Save reply, handled in two steps. The first reply starts counting the won row down to 0 and
    /// the balance up to myMoney, and schedules another BtnSave when that count ends. The second
    /// reply, from that BtnSave or a second click, stops the count and writes the final values. The
    /// mask stays on between the two.
    /// </summary>
    void ProvessSaveCore()
    {
        Debug.Log("接收到保存钱币的消息");
        // Kills earlier count-ups so they do not fight with the new ones.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(x => x.Kill());
            mCountJumpTweenLst.Clear();
        }
        // Gamble is no longer offered once a save has started.
        btnGmable.gameObject.SetActive(false);
        btnGmableS.gameObject.SetActive(false);

        // isAnimScend false means this is the first save reply of the round.
        if (isAnimScend == false)
        {
            Debug.Log("第一次点击SAVE 保存钱数");
            if (state == myState.mePlayer) { LMMonoSingleton<SoundManager>.GetInstance().PlaySoundLoop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CHIPS_FLY)); }
            // Counts the won paytable row from its shown value down to 0 in the unsuffixed layout.
            OnlyWinTextJump(0, cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>(), true, false, 0);
            OnlyWinTextJump(myMoney, textMoney, true, false, 0);
            OnlyWinTextJump(0, cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>(), true, false, 0);
            // Both money counts use the same difference, so they take the same time; that duration
            // schedules the automatic second save.
            float animTime = OnlyWinTextJump(myMoney, textMoneyS, true, false, 0);
            // Started by name so that StopCoroutine("StopTextJump") in the second step can cancel
            // it.
            StartCoroutine("StopTextJump", animTime);
            isAnimScend = true;
        }
        else
        {
            // Second step: cancels the pending automatic save and sets every label to its final
            // value.
            Debug.Log("第二次点击SAVE 杀掉动画");
            // The count-ups themselves were already killed at the top of this method.
            StopCoroutine("StopTextJump");
            LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();
            isAnimScend = false;
            saveBtn.gameObject.SetActive(false);
            saveBtnS.gameObject.SetActive(false);
            textMoney.text = MoneyConvert.GetThousandsSeparator(myMoney);
            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
            textMoneyS.text = MoneyConvert.GetThousandsSeparator(myMoney);
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
        }
        // The mask follows the phase: on while the count runs, off after the second step.
        if (state == myState.mePlayer)
        {
            animMask.SetActive(isAnimScend);
            animMaskS.SetActive(isAnimScend);
        }
        
    }



    /// <summary>
    /// Waits for the save count to finish, then sends the second save request that finalises the
    /// display.
    /// </summary>
    IEnumerator StopTextJump(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("等待：" + time + "秒关闭遮罩");
        // The server answers with another save message, which ProvessSaveCore handles as the
        // second step.
        BtnSave();
    }
    /// <summary>
    /// Sets the balance to a value from outside, such as the gamble result or a refresh, and writes
    /// it straight into both money labels.
    /// </summary>
    public void SetMyMoney(long myWin)
    {
        // A running count-up would overwrite the label, so all of them are killed first.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(x => x.Kill());
            mCountJumpTweenLst.Clear();
        }
        myMoney = myWin;
        Debug.Log("gamble结束 我的钱为" + myWin);
        textMoney.text = MoneyConvert.GetThousandsSeparator(myMoney);
        textMoneyS.text = MoneyConvert.GetThousandsSeparator(myMoney);
    }
    /// <summary>
    /// Leave reply: shows the wait page. If the leaving player is the local account, it updates the
    /// coin total, switches from the game state to the home state and stores the reason text for
    /// the lobby.
    /// </summary>
    void ProcessBackLobbyEvent(SuperDragonProto.SC_SUBS_LEAVE gameStart)
    {
        Debug.Log("收到返回房间的消息");
        // The wait page stays pushed when result is false.
        UGUITools.Push(UGUITools.S_WAITPAGE, false);
        // A failed leave changes nothing else.
        if (gameStart.result == false)
        {
            return;
        }
        // Leave messages for other players only show the wait page.
        if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(gameStart.levelPlayerId) == 0)
        {//是自己
            // The coin total is updated only when jetton is above -999999999; lower values leave
            // the stored coins as they are.
            if (gameStart.jetton > -999999999L)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetMyCoin(gameStart.jetton);
            }

            // The state change happens only from CStateGame, so a second leave message does not
            // switch states again.
            if (com.CalriTia.StateMachine.CStateMachine.GetCurrentState() == "CStateGame")
            {
                com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = string.Empty;
                // An empty reason or "0" leaves the message blank.
                if (!string.IsNullOrEmpty(gameStart.reason) && gameStart.reason != "0")
                {
                    int iCode = 0;
                    // A numeric reason is looked up as localised text through enLanguage; any
                    // other text is shown as it is.
                    if (int.TryParse(gameStart.reason, out iCode))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)iCode);
                    }
                    else
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo = gameStart.reason;
                    }
                }
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().mBackLobbyInfo + ":");
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_SevenPoker.SevenPoker_GAME_OUT));
        }
    }
    /// <summary>
    /// GM test reply: shows the server's cards and win type in the test panel and clears the chosen
    /// cards.
    /// </summary>
    void ProcessGmMessageEvent(JokerPokerProto.SC_SUBS_GM_MESSAGE gameStart)
    {
        Debug.Log("接收GM的结果+++++++++++++");
        string NumBer = null;
        for (int i = 0; i < gameStart.keyCardList.Length; i++)
        {
            NumBer += " " + gameStart.keyCardList[i];
            if (gameStart.keyCardList[i] == 66)
            {
                reciveCard[i].sprite = smlCard[52];

            }
            else
            {
                // Uses the smlCard mapping: code 33 gives 2*13 + 1 - 1 = 26.
                reciveCard[i].sprite = smlCard[(gameStart.keyCardList[i] / 16) * 13 + (gameStart.keyCardList[i] % 16) - 1];
            }
        }
        // The caption uses txtType[cardType], the same table as the live win caption.
        winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[gameStart.cardType];
        winCardType.SetActive(true);
        // After a reply, the next picks start a new request.
        sendCard.Clear();
        reciveTxt.text = "RECIVE : /n" + NumBer;
        cardTypeTxt.text = "CardType : /n" + gameStart.cardType;
    }
    /// <summary>
    /// Tints every unsuffixed card after the flip: white for a win, grey (0.57) for a loss. It also
    /// resets the deal/draw button to the deal sprite.
    /// </summary>
    IEnumerator CardDataLossOrWin(bool isWin)
    {
        // Waits for the flip so the tint lands on the final faces.
        yield return new WaitUntil(CardRotateIsEnd);
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        Debug.Log("显示遮罩 hhhhhhhh " + isWin);
        // All five cards are tinted, held ones included.
        for (int i = 0; i < 5; i++)
        {
            if (isWin) fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            else fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1f);
        }

    }
    /// <summary>
    /// Jackpot poll reply: updates both jackpot displays and the stored totals.
    /// </summary>
    void HandleResfershJokerpotEvent(JokerPokerProto.SC_SUBS_QUERY_JACKPOT abc)
    {
        Debug.Log("接收到刷新jokerpot的协议");
        SetBounsNum((int)abc.localJackpotScore, (int)abc.onlineJackpotScore);
        SetBounsNumS((int)abc.localJackpotScore, (int)abc.onlineJackpotScore);
    }
    /// <summary>
    /// Balance refresh reply: closes the network page pushed by RefreshMyMoney and writes the new
    /// balance.
    /// </summary>
    void ProcessRefreshBalanceEvent(SuperDragonProto.SC_SUBS_REFRESH_BALANCE resBalance)
    {
        UGUITools.Pop(UGUITools.S_NETWORKPAGE);
        SetMyMoney(resBalance.allPacketJetton);
    }

    #endregion

    //odds

    void ShowOdds()
    {

        // Animates every paytable value from -1 up to Ratio[i] * myOdds in both layouts, with
        // thousands separators.
        for (int i = 0; i < Ratio.Length; i++)
        {
            ChangeTextCount(Ratio[i] * myOdds, cardTypeOdds[i].transform.Find("num").GetComponent<Text>(), false, true, null, -1);
            ChangeTextCount(Ratio[i] * myOdds, cardTypeOddsS[i].transform.Find("num").GetComponent<Text>(), false, true, null, -1);
        }

    }
    /// <summary>
    /// Copies odds into Ratio. The loop bound is 12 whichever way the condition goes, so a needs at
    /// least twelve entries.
    /// </summary>
    void SetOdds(SuperDragonProto.GameOddsUnit[] a)
    {
        for (int i = 0; i < (a.Length == 12 ? a.Length : 12); i++)
        {
            Ratio[i] = a[i].odds;
        }
    }
    //byBtnevent
    void BtnLobby()
    {
        // A player in the middle of a round only gets a tip and cannot leave. Audience members and
        // players between rounds get the leave confirmation.
        if (mGameState == myGame.Gaming && state == myState.mePlayer)
        {//当前玩家游戏进行中 弹PopTips提示框 1.规则  2.数值丢失

            GameObject dialog = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
            if (dialog != null)
            {
                UITipsPage script = dialog.GetComponent<UITipsPage>();
                if (script != null)
                {
                    string currentTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_5Poker.KEY_GAME5POKER_BACKTITLE);
                    script.OpenTipsPage(currentTips, 1f);
                }
            }
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_OUT));
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        ShowTuiChuBox();
    }
    /// <summary>
    /// Opens an OK/Cancel box; SendBackMsg receives the choice.
    /// </summary>
    void ShowTuiChuBox()
    {
        GameObject dialog = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        UIMessageBoxPage script = dialog.GetComponent<UIMessageBoxPage>();
        if (script != null)
        {
            string content = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE);
            string btnText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE);
            script.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, content, btnText, SendBackMsg);
        }
    }
    /// <summary>
    /// Closes the box. Only OK shows the network page, records this game in GameManager and sends
    /// the back-to-lobby request.
    /// </summary>
    void SendBackMsg(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (enBoxType.OK == eType)
        {
            UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_5Joker;
            LMMonoSingleton<GameManager>.GetInstance().gameID = "30";
            ClientProto.CS_CMD_ROOM_BACKLOBBY req = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            req.cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY;
            string Param = JsonUtility.ToJson(req);
            NetworkManager.Send(Param, false);
        }
    }

    /// <summary>
    /// Opens the bank page. Builds with a different app identifier, and Windows players, use the
    /// general bank page, which has a vertical variant when IsBankRequireRule is set; the default
    /// live app uses the Gartaro bank page.
    /// </summary>
    void OpenCashier()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("现金兑换");
        // Both conditions lead to the same branch; the standard build on any other platform takes
        // the else branch.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {//快速版+免安装版
            GameObject dialog = UGUITools.Push(UGUITools.S_BANKPAGE, false);
            if (dialog != null)
            {
                // IsBankRequireRule picks which component the pushed page is expected to have.
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical script = dialog.GetComponent<UIBankPageForVertical>();
                    if (script != null)
                    {
                        script.OpenBankPage(true, false, "30");
                    }
                }
                else
                {
                    UIBankPage script = dialog.GetComponent<UIBankPage>();
                    if (script != null)
                    {
                        script.OpenBankPage(true, false, "30");
                    }
                }
            }
        }
        else
        {//标准版
            GameObject dialog = UGUITools.Push(UGUITools.S_BANKPAGE_GARTARO, false);
            if (dialog != null)
            {
                UIBankGartaroPage script = dialog.GetComponent<UIBankGartaroPage>();
                if (script != null)
                {
                    script.OpenBankPage(true, false, "30");
                }
            }
        }
    }
    /// <summary>
    /// Replaces the odds buttons with one per bet level in each layout. Each button's index refers
    /// to betArry. Every other row, starting from the first, gets a faint 10% white background.
    /// </summary>
    void CalculatePerfbe()
    {
        // Destroys every generated button but keeps the hidden template, which is also a child of
        // the container.
        for (int i = 0; i < oddsContainer.transform.childCount; i++)
        {
            if (oddsContainer.transform.GetChild(i).gameObject != betOddsPerfbe) Destroy(oddsContainer.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < oddsContainerS.transform.childCount; i++)
        {
            if (oddsContainerS.transform.GetChild(i).gameObject != betOddsPerfbeS) Destroy(oddsContainerS.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < betArry.Count; i++)
        {
            GameObject odds = Instantiate(betOddsPerfbe);
            GameObject odds2 = Instantiate(betOddsPerfbeS);
            odds.transform.SetParent(oddsContainer.transform); odds.transform.localPosition = new Vector3(0, 0, 0); odds.transform.localScale = new Vector3(1, 1, 0); odds.SetActive(true);
            odds.transform.Find("Text").GetComponent<Text>().text = betArry[i].ToString(); odds.name = betArry[i].ToString();
            odds2.transform.SetParent(oddsContainerS.transform); odds2.transform.localPosition = new Vector3(0, 0, 0); odds2.transform.localScale = new Vector3(1, 1, 0); odds2.SetActive(true);
            odds2.transform.Find("Text").GetComponent<Text>().text = betArry[i].ToString(); odds2.name = betArry[i].ToString();
            // k is copied per iteration so each button selects its own betArry index.
            int k = i;
            odds.GetComponent<Button>().onClick.AddListener(() => BtnSelcetOdds(k));
            odds2.GetComponent<Button>().onClick.AddListener(() => BtnSelcetOddsS(k));
            if (i % 2 == 0)
            {
                odds.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                odds2.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                odds.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                odds2.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
            }
        }
    }
    /// <summary>
    /// Toggles the unsuffixed odds dropdown. Opening sizes it to 60 px per bet level, capped at
    /// 300; closing shrinks it to 0 and deactivates it when the tween completes.
    /// </summary>
    void BtnChangeOdds()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        if (!openOdd)
        {
            oddsScroll.SetActive(true);
            // Example: 4 levels give 240 px, and 6 levels give 360, which is capped to 300.
            int vHeight = Math.Ceiling((float)betArry.Count) * 60 > 300 ? 300 : (int)Math.Ceiling((float)betArry.Count) * 60;
            (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, vHeight), 0.2f, false);
            openOdd = true;
            changeOdds.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, 0), 0.2f, false).OnComplete(() =>
            {
                oddsScroll.SetActive(false);
            });
            changeOdds.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 0);
            openOdd = false;
        }
    }
    /// <summary>
    /// Selects betArry[num] as the bet, shows it in both layouts, then closes the dropdown: openOdd
    /// is forced true so BtnChangeOdds takes its closing branch.
    /// </summary>
    void BtnSelcetOdds(int num)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_coinend));
        myOdds = betArry[num];
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        openOdd = true;
        BtnChangeOdds();
    }
    /// <summary>
    /// Selects the last betArry entry, the server's first bet level, through both layouts' select
    /// handlers; each one closes its own dropdown.
    /// </summary>
    void BtnMaxOdds()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_coinend));
        BtnSelcetOdds(betArry.Count - 1);
        BtnSelcetOddsS(betArry.Count - 1);
    }
    /// <summary>
    /// Deal/draw button. Outside a round it sends a deal with myOdds; during the draw phase it
    /// sends the held indices. The mask stays on until a reply clears it.
    /// </summary>
    void BtnDealOrDraw()
    {
        // A deal needs a balance of at least the bet: with myMoney 40 and myOdds 50 only a tip is
        // shown. The check is skipped during the draw phase.
        if (!isDeal && myMoney < myOdds)
        {
            string currentTips = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_5Poker.KEY_GAME5POKER_BALANCENT);
            ShowTips(currentTips);
            return;
        }
        animMask.SetActive(true); animMaskS.SetActive(true);
        // Increments the local sequence so the reply, which carries the next value, passes
        // ProcessNeedRevertGame.
        mLogicSeq++;
        // isDeal false means no cards are dealt yet, so this click starts a round.
        if (!isDeal)
        {//发送游戏开始
            Debug.Log("发送游戏开始");
            if (openOdd) { (oddsScroll.transform as RectTransform).DOSizeDelta(new Vector2(143, 0), 0.2f, false); openOdd = false; }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_START));
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_BET));
            SuperDragonProto.CS_SUBS_GAME_START sGamble = new SuperDragonProto.CS_SUBS_GAME_START();
            sGamble.iBet = myOdds;
            string sParam = JsonUtility.ToJson(sGamble);
            UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAME_START, sParam);
        }
        else
        {//发送手牌选择
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
            JokerPokerProto.CS_SUBS_HOLD_CARD sGamble = new JokerPokerProto.CS_SUBS_HOLD_CARD();

            // Sends myCard as it is; an empty list holds nothing and replaces all five cards.
            sGamble.holdCardIndexList = myCard.ToArray();
            for (int i = 0; i < myCard.Count; i++)
            {
                Debug.Log("当前我Hold的牌为" + myCard[i]);
            }
            Debug.Log("一共Hold了" + myCard.Count);
            string sParam = JsonUtility.ToJson(sGamble);
            UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_HOLD_CARD, sParam);
        }
    }
    /// <summary>
    /// Asks the server for the current jackpot totals. MyStart and GameOverAndWin schedule it every
    /// 10 seconds, and the reply goes to HandleResfershJokerpotEvent.
    /// </summary>
    void SendJokerpotScore()
    {
        Debug.Log("发送查询jokerpot的消息");
        // The request reuses the deal message body with iBet 0 as its payload.
        SuperDragonProto.CS_SUBS_GAME_START jokerpotScore = new SuperDragonProto.CS_SUBS_GAME_START();
        jokerpotScore.iBet = 0;
        string sParam = JsonUtility.ToJson(jokerpotScore);
        //发送查询jokerpot大奖命令
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_QUERY_JACKPOT, sParam);
    }
    /// <summary>
    /// Asks the server to start a gamble with the round's winnings, sent as iBet after truncation
    /// to int.
    /// </summary>
    void BtnOpenGmable()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        SuperDragonProto.CS_SUBS_GAME_START sGamble = new SuperDragonProto.CS_SUBS_GAME_START();
        sGamble.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string sParam = JsonUtility.ToJson(sGamble);
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_START, sParam);
    }
    /// <summary>
    /// Sends the gamble close command with the round's winnings as iBet.
    /// </summary>
    void BtnCloseGmable()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        SuperDragonProto.CS_SUBS_GAME_START sGamble = new SuperDragonProto.CS_SUBS_GAME_START();
        sGamble.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string sParam = JsonUtility.ToJson(sGamble);
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, sParam);
    }
    /// <summary>
    /// Binds the odds buttons only for the player. Any other case, including binding for the
    /// audience, removes the listeners.
    /// </summary>
    void ProcessOddsBtnEvent(bool isBind)
    {
        if (isBind&&state== myState.mePlayer)
        {
            changeOdds.onClick.AddListener(BtnChangeOdds);
            maxOdds.onClick.AddListener(BtnMaxOdds);
        }
        else
        {
            changeOdds.onClick.RemoveListener(BtnChangeOdds);
            maxOdds.onClick.RemoveListener(BtnMaxOdds);
        }


    }
    /// <summary>
    /// Binds hold toggling on every unsuffixed card and its hold button for the player. Unbinding
    /// clears all their listeners, because the lambdas cannot be removed one by one.
    /// </summary>
    void ProcessFiveCardBtnEven(bool isBind)
    {
        for (int i = 0; i < fiveHold.Length; i++)
        {
            if (isBind && state == myState.mePlayer)
            {
                int k = i;
                fiveHold[i].onClick.AddListener(() => BtnShowHold(k));
                fiveHoldBtn[i].onClick.AddListener(() => BtnShowHold(k));
            }
            else
            {
                // Anything else on these buttons is cleared as well.
                fiveHold[i].onClick.RemoveAllListeners();
                fiveHoldBtn[i].onClick.RemoveAllListeners();
            }
        }
    }
    /// <summary>
    /// Toggles hold for card num in both layouts: held cards move up to y -10 with their marker and
    /// background shown and their hold button hidden; released cards move back to -26.
    /// </summary>
    void BtnShowHold(int num)
    {
        // myCard holds each index at most once, because this toggle removes it before it can be
        // added again.
        if (myCard.Contains(num))
        {
            myCard.Remove(num);
            fiveHold[num].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHold[num].GetComponent<Image>().enabled = false;
            fiveHold[num].transform.DOLocalMoveY(-26, 0.1f);
            fiveHoldS[num].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHoldS[num].GetComponent<Image>().enabled = false;
            fiveHoldS[num].transform.DOLocalMoveY(-26, 0.1f);
            Debug.Log("隐藏hold 放下卡牌");
            fiveHoldBtn[num].gameObject.SetActive(true);
            fiveHoldBtnS[num].gameObject.SetActive(true);
        }
        else
        {
            // Added in click order; the server receives the indices in that order.
            myCard.Add(num);
            fiveHold[num].transform.Find("ImageC").gameObject.SetActive(true);
            fiveHold[num].GetComponent<Image>().enabled = true;
            fiveHold[num].transform.DOLocalMoveY(-10, 0.1f);
            fiveHoldS[num].transform.Find("ImageC").gameObject.SetActive(true);
            fiveHoldS[num].GetComponent<Image>().enabled = true;
            fiveHoldS[num].transform.DOLocalMoveY(-10, 0.1f);
            Debug.Log("显示hold 抬起卡牌");
            fiveHoldBtn[num].gameObject.SetActive(false);
            fiveHoldBtnS[num].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Clears the holds and returns every unsuffixed card to y -26 with its marker and background
    /// off.
    /// </summary>
    void ResetCardData()
    {
        myCard.Clear();
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].GetComponent<RectTransform>().anchoredPosition.x, -26);
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHold[i].GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Sends the save request with the round's winnings. The reply runs ProvessSaveCore, which
    /// calls this again once to finalise.
    /// </summary>
    void BtnSave()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        SuperDragonProto.CS_SUBS_GAME_START sGamble = new SuperDragonProto.CS_SUBS_GAME_START();
        sGamble.iBet = (int)myWinCoin;
        Debug.Log("发送保存钱币的消息:" + myWinCoin);
        string sParam = JsonUtility.ToJson(sGamble);
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_QUERY_SAVE_SCORE, sParam);
    }


    /// <summary>
    /// Lets other scripts read the sequence the client expects.
    /// </summary>
    public int GetLogicSeq()
    {
        return mLogicSeq;
    }
    /// <summary>
    /// Accepts a message whose sequence equals mLogicSeq or is one or two ahead of it, and adopts
    /// it. Anything else sets mLogicSeq to -1, delays the next heartbeat by 2 seconds and sends a
    /// revert request. Example with mLogicSeq 5: 5, 6 and 7 pass, while 4 or 8 trigger a revert.
    /// </summary>
    private bool ProcessNeedRevertGame(int iLogicSeq)
    {
        Debug.LogError("ISEQ:" + iLogicSeq + ":" + mLogicSeq);
        //服务器每局从1开始只有收到保存消息才会重置
        if (mLogicSeq != iLogicSeq &&
            mLogicSeq != iLogicSeq - 1 &&
            mLogicSeq != iLogicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + iLogicSeq + ":" + mLogicSeq);
            // With -1 stored, the reconnect check in HandleRoomRevertEvent never matches, so the
            // next room data always rebuilds the table.
            mLogicSeq = -1;
            // Pushes the heartbeat 2 seconds out so it does not go out on top of the revert
            // request.
            NetworkManager.SetSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
            NetworkManager.SendRevertGame();
            return true;
        }
        else
        {
            // Adopting the sequence means the next message may again be up to two ahead.
            mLogicSeq = iLogicSeq;
        }
        return false;

    }

    /// <summary>
    /// 钱数加载效果
    /// </summary>
    /// <param name="targetCount">目标数值</param>
    /// <param name="targetText">要设置的文本</param>
    /// <param name="isAddLeftZero">前面是否添加零</param>
    /// <param name="isAddComma">是否添加千分位</param>
    /// <param name="updateText">设置文本的委托</param>
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText =null,long curCoin=0,bool isBet =false,float changeTime = 0.5f)
    {
        // Tweens a float from curCoin to targetCount over changeTime and writes each floored value
        // into targetText.
        mTablePotChange = DOTween.To(x =>
        {
            long temp = (long)Mathf.Floor(x);
            long temp2 = temp;
            // Displayed values are capped at 9,999,999,999 during the tween; the final text
            // written on completion is not capped.
            if (temp2 > 9999999999)
            {
                temp2 = 9999999999;
            }
            string sText = temp2.ToString();
            // Zero padding takes priority over the thousands separator: 123 becomes 000000123.
            if (isAddLeftZero)
            {
                sText = sText.PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                sText = MoneyConvert.GetThousandsSeparator(temp2);
            }
            targetText.text = sText;
            if (updateText != null)
            {
                updateText();
            }
        }, (float)curCoin, targetCount, changeTime).OnComplete(() =>
        {
            // When the tween completes, the exact target is written, because the floored steps may
            // stop short of it.
            mTablePotChange = null;
            if (isAddLeftZero)
            {
                targetText.text = targetCount.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                // With isBet, a positive target gets a leading "+", for example +1,500.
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

        });
    }


    /// <summary>
    /// 赢钱跳转动画
    /// </summary>
    public float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, float delayTime, float jumpTime = -1)
    {
        // Builds a digit-rolling count from the number in targetText to targetCount. Each decimal
        // place gets its own time slice in tempList, and the lowest three digits roll one unit per
        // 0.01 s. The total time is returned so callers can schedule follow-up work.
        float sTime = 0;
        long curCount = -1;
        //获得这个玩家所有item 的当前值
        string s = targetText.text;
        // Only the part after the last ':' is parsed, with commas removed. If it does not parse as
        // a number, nothing is animated and 0 is returned.
        string[] sArr = s.Split(':');
        //拿到当前的数字
        if (long.TryParse(sArr[sArr.Length - 1].Replace(",", string.Empty), out curCount))
        {
            //拿到差值
            long tempValue = curCount - targetCount > 0 ? (curCount - targetCount) : (targetCount - curCount);
            // tempValue is the absolute difference between the shown and target values.
            List<float> tempList = new List<float>();
            // Small differences count one unit per 0.01 s: a difference of 50 takes 0.5 s.
            if (tempValue < 100)
            {
                sTime = ((float)tempValue) / 100;
                tempList.Add(sTime);
            }
            else
            {
                // Splits the difference into slices. For 12345: 345 units take 3.45 s, then the
                // value becomes 1200, and 200 at the next place takes 2.0 s, then 100 takes 1.0 s,
                // for 6.45 s in total.
                while (tempValue > 0)
                {
                    // Takes the lowest three digits at the current place.
                    long tempF = tempValue % 1000;
                    // Below 100, those digits are merged with one thousand, so 1050 becomes a
                    // single slice of 10.5 s instead of a 0.5 s slice.
                    if (tempF < 100)
                    {
                        tempF = tempValue >= 1000 ? 1000 + tempF : 0;
                    }
                    sTime += (((float)tempF) / 100);
                    tempList.Add(((float)tempF) / 100);
                    // After the slice is subtracted the rest is a multiple of 1000; dividing by 10
                    // moves on to the next place.
                    tempValue -= tempF;
                    tempValue /= 10;
                }
            }

            if (tempList.Count <= 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();
                SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, null);
                return 0;
            }
            //当前总时间
            UnityEngine.MonoBehaviour.print("all time is " + sTime);
            // The list is created on first use and shared with every method that kills count-ups.
            if (mCountJumpTweenLst == null)
            {
                mCountJumpTweenLst = new List<Tween>();
            }
            // Captured by the tween callback and recomputed from scratch on every update.
            long nowCurCount = 0;
            // x runs from 0 to sTime at one unit per second.
            Tween tween = DOTween.To(x =>
            {
                float tempF = x;
                //算当前该到的总数
                if (tempF <= tempList[0])
                {
                    // Inside the first slice, x seconds equal x*100 units: 1.2 s shows 120.
                    nowCurCount = (long)(tempF * 100);
                }
                else
                {
                    tempF = tempF - tempList[0];
                    //加上第一个肯定永安到顶的数
                    nowCurCount = (long)(tempList[0] * 100);
                    // Later slices count at ten times the previous rate: slice 1 adds 1,000 per
                    // second and slice 2 adds 10,000.
                    int index = 1;
                    // Each finished slice adds its full share, and the slice in progress adds only
                    // the elapsed part.
                    while (tempF > 0 && index < tempList.Count)
                    {
                        float resTempF = tempList[index] - tempF;
                        if (resTempF > 0)
                        {
                            nowCurCount += (long)(tempF * Mathf.Pow(10f, index) * 100);
                        }
                        else
                        {
                            nowCurCount += (long)(tempList[index] * Mathf.Pow(10f, index) * 100);
                        }
                        tempF -= tempList[index];
                        index++;
                    }
                }
                //将目标值加上差值已获得当前价格
                //由大向小翻页
                if (curCount > targetCount)
                {
                    // When counting down, the progress is subtracted from the start value and
                    // never goes below the target.
                    nowCurCount = curCount - nowCurCount;
                    if (nowCurCount < targetCount)
                    {
                        nowCurCount = targetCount;
                    }
                }
                //由小向大翻页
                else if (curCount < targetCount)
                {
                    // When counting up, the progress is added and capped at the target.
                    nowCurCount = curCount + nowCurCount;
                    if (nowCurCount > targetCount)
                    {
                        nowCurCount = targetCount;
                    }
                }
                // Writes the progress with the chosen format; the ':' prefix is not restored
                // because leftStr is null.
                SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, null);

            }, 0f, sTime, sTime).SetDelay(delayTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                Debug.Log("进入重新设置：" + targetCount);
                //动画走完了 直接设置一下
                SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, null);
                LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();

                if (mGameState == myGame.GameEnd)
                {
                    Debug.Log("接收到第二次的卡牌消息中 如果我的钱数自动走完了 就在向服务器发送一次SAVE");
                }
            });
            // Registered so that later money updates can kill this count.
            mCountJumpTweenLst.Add(tween);
        }
        // 0 when the text did not parse, otherwise the slice total; with no difference it is also
        // 0.
        return sTime;
    }
    /// <summary>
    /// Formats targetCount (zero-padded to nine digits, comma-separated, or plain) and writes it,
    /// keeping any prefix passed in leftStr.
    /// </summary>
    private void SetTextFormat(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, string[] leftStr)
    {
        string sCoin = string.Empty;
        if (isAddLeftZero)
        {
            sCoin = targetCount.ToString().PadLeft(9, '0');
        }
        else if (isAddComma)
        {
            sCoin = MoneyConvert.GetThousandsSeparator(targetCount);
        }
        else
        {
            sCoin = targetCount.ToString();
        }

        // Callers in this class pass null, so the text is always replaced in full.
        if (leftStr != null && leftStr.Length > 0)
        {
            SetTargetTextLetfValue(leftStr, targetText, sCoin);
        }
        else
        {
            targetText.text = sCoin;
        }
    }
    /// <summary>
    /// Joins every part but the last, then appends ": " and the number. A single part means there
    /// is no prefix, so only the number is written.
    /// </summary>
    private void SetTargetTextLetfValue(string[] strs, Text targetText, string sCoin)
    {
        if (strs.Length != 1)
        {
            targetText.text = string.Empty;
            for (int i = 0; i < strs.Length - 1; i++)
            {
                targetText.text += strs[i];
            }
            targetText.text += ": " + sCoin;
        }
        else
        {
            targetText.text = sCoin;
        }
    }
    /// <summary>
    /// Plays the special clip for win types 8 to 12. Type 0 and any other value play nothing.
    /// </summary>
    internal void PlayOtherWinPlaySound(int winType)
    {
        if (winType == 0)
        {
            return;
        }
        Debug.Log("当前游戏类型为：" + winType);
        switch (winType)
        {
            case 8:
                PlayEffectSound(m4kAudioClip);
                break;
            case 10:
                PlayEffectSound(m5kAudioClip);
                break;
            case 9:
                PlayEffectSound(mStrFlushAudioClip);
                break;
            case 11:
                PlayEffectSound(mRoyalFlushAudioClip);
                break;
            case 12:
                PlayEffectSound(mHappyRoyalAudioClip);
                break;
        }
    }
    /// <summary>
    /// Pauses the background music when that option is on, then starts the clip.
    /// ControllerSoundAtUpdate resumes the music after the clip ends.
    /// </summary>
    void PlayEffectSound(AudioClip effectClip)
    {
        Debug.Log("当前音乐名称： " + effectClip.name);
        if (IsPlayBGEffectSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
        }
        mEffectAudioSource.clip = effectClip;
        mEffectAudioSource.Play();

    }
    /// <summary>
    /// Called every frame. While the option is on, the background music is paused during the effect
    /// clip and resumed after it; with the option off, the music is only kept playing.
    /// </summary>
    void ControllerSoundAtUpdate()
    { //游戏中的音效
        // Without an effect source there is nothing to coordinate.
        if (mEffectAudioSource == null)
        {
            return;
        }
        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PauseBG();
                }
            }
            else
            {
                if (!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
                }
            }
        }
        else
        {
            // With the option off, paused music is resumed on the next frame.
            if (!LMMonoSingleton<SoundManager>.GetInstance().IsBGPlaying())
            {
                LMMonoSingleton<SoundManager>.GetInstance().UnPauseBG();
            }
        }

    }

    /// <summary>
    /// Toggles mute on the effect clip source only and swaps the music icon in both layouts; the
    /// background music is not affected.
    /// </summary>
    void CloseOrOpenMusic()
    {
        musicD = !musicD;
        mEffectAudioSource.mute = musicD;
        if (musicD)
        {
            openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
            openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[1];
        }
        else
        {
            openBtnMusic.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
            openBtnMusicS.transform.Find("Image").GetComponent<Image>().sprite = musicImg[0];
        }
    }
    /// <summary>
    /// Shows the network page and asks the server for the current balance. The reply closes the
    /// page through ProcessRefreshBalanceEvent.
    /// </summary>
    void RefreshMyMoney()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        SuperDragonProto.CS_SUBS_GAME_START sGamble = new SuperDragonProto.CS_SUBS_GAME_START();
        // The request reuses the deal body and carries the round's winnings in iBet.
        sGamble.iBet = (int)myWinCoin;
        Debug.Log("发送刷新钱币的消息");
        string sParam = JsonUtility.ToJson(sGamble);
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_REFRESH_BALANCE, sParam);
    }
    /// <summary>
    /// Divides a coin total by the room type: 5000 with room type 5 gives 1000. A room type of 0
    /// would throw DivideByZeroException.
    /// </summary>
    long WriteCurCoin(long allCoin)
    {
        long curCoin = 0;
        curCoin = allCoin / curRoomType;
        return curCoin;
    }
    /// <summary>
    /// Pushes the tips page and shows strMsg for one second when the page has a UITipsPage
    /// component.
    /// </summary>
    public void ShowTips(string strMsg)
    {
        GameObject dialog = UGUITools.Push(UGUITools.S_TIPSPAGE, false);
        if (dialog != null)
        {
            UITipsPage script = dialog.GetComponent<UITipsPage>();
            if (script != null)
            {
                script.OpenTipsPage(strMsg, 1f);
            }
        }
    }

    /// <summary>
    /// Pushes the rule page for this game.
    /// </summary>
    private void OpenRule()
    {
        UGUITools.Push(UGUITools.S_GAME30_RULE, GameConfig.GAME_NAME_FiveJoker);
    }

    //new 横版

    void UpdateRoomDataS()
    {
        // Rebuilds the second layout from the same room-enter body. It runs after UpdateRoomData
        // because it relies on state, myOdds and myPlayer.mHead set there.
        ClientProto.SC_CMD_ROOM_ENTER_body roomI = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.FixRoomInfo roomII = roomI.roomInfo;

        JokerPokerProto.TableInfo tInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomII.fixRoomPrivate);
        JokerPokerProto.enGameState fivePStatus = tInfo.gameStatus;

        //以下这些代码是重新连接刷新 点击gamble的按钮需要的两个状态 对两个状态赋值分别是 ：保存的钱数 剩余gamble的次数
        if (tInfo.sceneInfo != string.Empty)
        {
            // A non-empty scene is read as a gamble scene in every game status, and its amount is
            // stored for the gamble page.
            JokerPokerProto.Gamble_Scene gamble = JsonUtility.FromJson<JokerPokerProto.Gamble_Scene>(tInfo.sceneInfo);
            myPlayer.mGambleAmount = gamble.GambleAmount;
        }
        //判断当前是游客还是玩家
        if (roomI.memberlist.Length != 0 && roomI.memberlist[0].id != LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
        {
            // Same audience test as UpdateRoomData, hiding the second layout's cashier, balance
            // and deal controls.
            Debug.Log("我是观众");
            cashierS.gameObject.SetActive(false);
            textMoneyS.transform.parent.gameObject.SetActive(false);
            dealOrDrwS.gameObject.SetActive(false);
            viewModeS.SetActive(true);
        }
        else
        {
            Debug.Log("我是玩家");
            viewModeS.SetActive(false);
        }
        winCardTypeS.SetActive(false);
        BigBounsS.gameObject.SetActive(false);
        winRayolS.SetActive(false);
        // Shows the myOdds value already chosen by UpdateRoomData.
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        roomPS.gameObject.SetActive(tInfo.gameUniqueId == 0 ? false : true);
        roomPS.text = tInfo.gameUniqueId.ToString();
        roomIdS.text = roomII.roomId.ToString();
        if (roomI.memberlist.Length > 0)
        {
            textNameS.text = roomI.memberlist[0].name;
            textMoneyS.text = MoneyConvert.GetThousandsSeparator(roomI.memberlist[0].jetton);
            // The head comes from myPlayer, which UpdateRoomData filled from the same member.
            headImgS.sprite = UGUITools.GetHeadSprite(int.Parse(myPlayer.mHead));
        }
        // Resets the second layout's hold markers, hold buttons, card backs, odds buttons and card
        // positions, like the unsuffixed reset.
        HideenCardHoldSS(false);
        HiddenCardHoldS(false);
        HiddenCardMaskS(true);
        ProcessOddsBtnEventS(true);
        ResetCardDataS();
        dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        // Restores the second layout's part of the round.
        ProcessPlayerLayoutS(tInfo, fivePStatus);
    }
    /// <summary>
    /// Second-layout counterpart of ProcessPlayerLayout. It touches mostly S widgets but also sets
    /// myOdds, myWinCoin, cardWinType and, in the result branch, myMoney.
    /// </summary>
    void ProcessPlayerLayoutS(JokerPokerProto.TableInfo roomInfo, JokerPokerProto.enGameState fivePStatus)
    {
        JokerPokerProto.SC_SUBS_HOLD_CARD delearCard = new JokerPokerProto.SC_SUBS_HOLD_CARD();
        switch (fivePStatus)
        {
            // Same Init restore as the unsuffixed layout, using the stored hold message.
            case JokerPokerProto.enGameState.enGameState_Init:
                if (roomInfo.mLastHoldMsg != string.Empty)
                {
                    SC_CMD_GAME_MESSAGE SGameM = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.mLastHoldMsg);
                    delearCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameM.body.privatedata);
                    if (delearCard.cardList == null || delearCard.cardList.Length == 0)
                    {
                        Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                        UIGame30SitchFruits.GetInstance().StartAnimation();
                        return;
                    }
                    cardRot = true;
                    myOdds = delearCard.iBet;
                    myWinCoin = delearCard.iWinScore;
                    int[] cardNumS = new int[delearCard.cardList.Length];
                    for (int i = 0; i < delearCard.cardList.Length; i++)
                    {
                        cardNumS[i] = delearCard.cardList[i];
                    }
                    Debug.Log("当前卡牌的长度" + cardNumS.Length + "第一个：" + cardNumS[0] + "第二个" + cardNumS[1] + "最后一个" + cardNumS[4]);
                    roomPS.gameObject.SetActive(delearCard.periode == 0 ? false : true);
                    roomPS.text = delearCard.periode.ToString();
                    changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                    changeTitleS.SetActive(false);
                    HiddenCardHoldS(false);
                    HiddenCardMaskS(false);
                    ProcessFiveCardBtnEvenS(false);
                    // The card display is fed the same cards again, so both layout passes give it
                    // the same hand.
                    UIGame30SitchFruits.GetInstance().GetGameNum(cardNumS);
                    if (delearCard.gambleButton != null && delearCard.gambleButton.Length > 0)
                    {
                        Debug.Log("我赢钱了");
                        cardWinType = delearCard.winCardType;
                        ReciveRatioDataS();
                        FindTheSameNumS(delearCard.cardList, delearCard.winCardList);
                        winCardTypeS.SetActive(true);
                    }
                    else
                    {//我没赢钱
                        Debug.Log("我输钱了  HHHHHHHH" + mCardR);
                        // Loss tint: this branch runs the unsuffixed tint coroutine rather than
                        // CardDataLossOrWinS.
                        StartCoroutine(CardDataLossOrWin(false));
                    }
                }
                else//没有收到过卡牌消息的初始状态
                {
                    UIGame30SitchFruits.GetInstance().StartAnimation();
                }
                break;
            // Draw restore. The cards come from the deal message here, while the unsuffixed pass
            // reads the draw scene.
            case JokerPokerProto.enGameState.enGameState_In_DRAW:
                JokerPokerProto.SC_SUBS_GAME_START gameStart = new JokerPokerProto.SC_SUBS_GAME_START();
                if (roomInfo.lastSubMessage != string.Empty)
                {
                    SC_CMD_GAME_MESSAGE gameMsg = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.lastSubMessage);
                    gameStart = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(gameMsg.body.privatedata);
                }
                changeTitleS.SetActive(true);
                HiddenCardHoldS(true);
                HiddenCardMaskS(false);
                ProcessOddsBtnEventS(false);
                ProcessFiveCardBtnEvenS(true);
                changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();

                roomPS.gameObject.SetActive(gameStart.periode == 0 ? false : true);
                roomPS.text = gameStart.periode.ToString();

                // Copies up to five cards into a fixed five-entry array before handing it to the
                // card display.
                int[] cardNum = new int[5];
                for (int i = 0; i < gameStart.cardList.Length; i++)
                {
                    cardNum[i] = gameStart.cardList[i];
                }
                UIGame30SitchFruits.GetInstance().GetGameNum(cardNum);
                dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
                break;
            // Result restore for the second layout. An empty stored hand returns without the idle
            // animation, which the unsuffixed pass already handles.
            case JokerPokerProto.enGameState.enGameState_In_RESULT:
                if (roomInfo.lastSubMessage != string.Empty)
                {
                    SC_CMD_GAME_MESSAGE SGameM = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.lastSubMessage);
                    SC_CMD_GAME_MESSAGE SGameH = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.mLastHoldMsg);
                    delearCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameH.body.privatedata);

                    if (delearCard.cardList == null || delearCard.cardList.Length == 0)
                    {
                        Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                        return;
                    }

                    changeTitleS.SetActive(false);
                    HiddenCardHoldS(false);
                    HiddenCardMaskS(false);
                    ProcessFiveCardBtnEvenS(false);
                    changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();

                    roomPS.gameObject.SetActive(delearCard.periode == 0 ? false : true);
                    roomPS.text = delearCard.periode.ToString();
                    int[] cardNumS = new int[delearCard.cardList.Length];
                    for (int i = 0; i < delearCard.cardList.Length; i++)
                    {
                        cardNumS[i] = delearCard.cardList[i];
                    }
                    Debug.Log("当前卡牌的长度" + cardNumS.Length + "第一个：" + cardNumS[0] + "第二个" + cardNumS[1] + "最后一个" + cardNumS[4]);
                    // A winning hand raises its cards and, for the player, offers gamble and save
                    // on this layout.
                    if (delearCard.gambleButton != null && delearCard.gambleButton.Length > 0)
                    {
                        Debug.Log("我赢钱了");
                        cardWinType = delearCard.winCardType;
                        ReciveRatioDataS();
                        FindTheSameNumS(delearCard.cardList, delearCard.winCardList);
                        winCardTypeS.SetActive(true);
                        if (state == myState.mePlayer)
                        {
                            btnGmableS.gameObject.SetActive(true);
                            saveBtnS.gameObject.SetActive(true);
                        }
                        else
                        {
                            btnGmableS.gameObject.SetActive(false);
                        }
                    }
                    else
                    {//我没赢钱
                        Debug.Log("我输钱了  SSSSSS" + mCardR);
                        animMaskS.SetActive(false);
                        StartCoroutine(CardDataLossOrWinS(false));
                    }


                    // A saved result hides the second layout's mask, gamble and save buttons.
                    if (SGameM.subcmd == (int)JokerPokerProto.command.SUBS_QUERY_SAVE_SCORE)
                    {
                        animMaskS.SetActive(false);
                        btnGmableS.gameObject.SetActive(false);
                        saveBtnS.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Otherwise the stored balance is shown without the pending win.
                        textMoneyS.text = MoneyConvert.GetThousandsSeparator(delearCard.allPacketJetton);
                        // Runs after UpdateRoomData set myMoney to the same balance, so the
                        // pending win ends up counted once on top of it. For a 10,000 balance and
                        // 500 won, myMoney becomes 10,500.
                        myMoney = delearCard.allPacketJetton + myWinCoin;
                    }
                }
                break;
            // Gamble restore: the page itself is handled by the unsuffixed pass; this one only
            // redraws the hand and caption.
            case JokerPokerProto.enGameState.enGameState_In_GAMBOL:
                SC_CMD_GAME_MESSAGE SGameG = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(roomInfo.mLastHoldMsg);
                delearCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(SGameG.body.privatedata);
                if (delearCard.cardList == null || delearCard.cardList.Length == 0)
                {
                    Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                    return;
                }
                changeTitleS.SetActive(false);
                HiddenCardHoldS(false);
                HiddenCardMaskS(false);
                ProcessFiveCardBtnEvenS(false);
                changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                roomPS.gameObject.SetActive(delearCard.periode == 0 ? false : true);
                roomPS.text = delearCard.periode.ToString();
                int[] cardNumSS = new int[delearCard.cardList.Length];
                for (int i = 0; i < delearCard.cardList.Length; i++)
                {
                    cardNumSS[i] = delearCard.cardList[i];
                }
                // The gamble phase implies a win, so the caption is shown without checking
                // gambleButton.
                Debug.Log("我赢钱了");
                cardWinType = delearCard.winCardType;
                ReciveRatioDataS();
                FindTheSameNumS(delearCard.cardList, delearCard.winCardList);
                winCardTypeS.SetActive(true);
                break;
        }

    }
    /// <summary>
    /// Shows or hides the Button child of the second layout's cards.
    /// </summary>
    void HiddenCardHoldS(bool holdShow)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("Button").gameObject.SetActive(holdShow);
        }
    }
    /// <summary>
    /// Toggles the ImageC hold marker and the background image of the second layout's cards.
    /// </summary>
    void HideenCardHoldSS(bool holdShow)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(holdShow);
            fiveHoldS[i].GetComponent<Image>().enabled = holdShow;
        }
    }
    /// <summary>
    /// Shows or hides the Card_back child of the second layout's cards.
    /// </summary>
    void HiddenCardMaskS(bool maskShow)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("Card_back").gameObject.SetActive(maskShow);
        }
    }
    /// <summary>
    /// Second-layout version of ShowCardNum: writes bigCard faces for cards that are not held, with
    /// the joker at index 53.
    /// </summary>
    void ShowCardNumS(int[] num)
    {
        if (num == null) { return; }
        for (int i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                if (num[i] == 66)
                {
                    Debug.Log("是大王派");
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[53];
                }
                else
                {
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[num[i] / 16 * 13 + (num[i] % 16)];
                }

            }

        }
    }
    /// <summary>
    /// Same flip as FiveCardMask on the second layout's cards. It writes no faces and does not
    /// touch mCardR, so it depends on the unsuffixed coroutine for both.
    /// </summary>
    IEnumerator FiveCardMaskS(bool isShow, int[] num)
    {
        for (int i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                int index = i;
                int rotateAngle = 0;
                switch (i)
                {
                    case 4:
                        rotateAngle = 54;
                        break;
                    case 3:
                        rotateAngle = 70;
                        break;
                    case 2:
                        rotateAngle = 90;
                        break;
                    case 1:
                        rotateAngle = 110;
                        break;
                    case 0:
                        rotateAngle = 125;
                        break;
                }

                fiveHoldS[i].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, rotateAngle * -1, 0), 0.25f).SetEase(Ease.Linear)
     .OnComplete(() =>
     {
         fiveHoldS[index].transform.Find("poker").localRotation = Quaternion.Euler(0, -180, 0);
         fiveHoldS[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, -180, 0);
         fiveHoldS[index].transform.Find("ImageA").localRotation = Quaternion.Euler(0, -180, 0);
         fiveHoldS[index].transform.Find("Card_back").gameObject.SetActive(isShow);
         fiveHoldS[index].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, -180, 0), 0.25f).SetEase(Ease.InSine).OnComplete(() =>
        {
            fiveHoldS[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, 0, 0);
            fiveHoldS[index].transform.Find("poker").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
            fiveHoldS[index].transform.Find("ImageA").localRotation = Quaternion.Euler(0, 0, 0);
            fiveHoldS[index].transform.localRotation = Quaternion.Euler(0, 0, 0);
        });
         LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CARD_FLIPPING));

     });
                yield return new WaitForSeconds(0.2f);
            }
        }
        // Face-down passes turn the cards up again after one second; this coroutine never clears
        // mCardR.
        if (isShow && myCard.Count != 5)
        {
            yield return new WaitForSeconds(1);
            StartCoroutine(FiveCardMaskS(false, null));
        }
    }
    /// <summary>
    /// Updates the second jackpot display and overwrites the stored totals shared with SetBounsNum.
    /// </summary>
    void SetBounsNumS(int localB, int onlineB)
    {
        JokerpotBounS.SerOnlineBouns(onlineB);
        JokerpotBounS.SerLocalBouns(localB);
        localStart = localB;
        onlineStart = onlineB;
    }
    /// <summary>
    /// Win sequence for the second layout. After the flip it shows the caption; if the round is
    /// still over when it resumes, it also runs the jackpot and big-win banners. Then it offers the
    /// save and gamble buttons to the player.
    /// </summary>
    IEnumerator GameOverAndWinS(JokerPokerProto.SC_SUBS_HOLD_CARD gameStart)
    {
        yield return new WaitUntil(CardRotateIsEnd);
        ReciveRatioDataS();
        winCardTypeS.SetActive(true);
        // A new deal that started while this waited sets isDeal true and skips the banners.
        if (isDeal == false)
        {
            dealOrDrwS.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
            FindTheSameNumS(gameStart.cardList, gameStart.winCardList);

            if (gameStart.winJackPotType != 0)
            {
                // animaEnd is reset here as in the unsuffixed sequence.
                animaEnd = false;
                BigBounsS.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                // ShowBounsPageS replaces this sprite right after with its own mapping of the
                // jackpot type.
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[gameStart.winJackPotType - 1];
                ShowBounsPageS(gameStart.winJackPotType, gameStart.winJackPotScore, (int)gameStart.localJackpotScore, (int)gameStart.onlineJackpotScore);
                // Counts the second layout's money toward myMoney plus the jackpot; myMoney itself
                // is not changed here.
                OnlyWinTextJump(myMoney + gameStart.winJackPotScore, textMoneyS, true, false, 0);
                yield return new WaitForSeconds(3f);
                BigBounsS.gameObject.SetActive(false);
            }
            if (gameStart.winCardType >= 10)
            {
                winRayolS.SetActive(true);
                winRayolS.transform.Find("TextWin").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(gameStart.iWinScore - gameStart.winJackPotScore);
                yield return new WaitForSeconds(2);
                winRayolS.SetActive(false);
            }
        }

        // The gamble button is shown first and then set from the gambleButton list, so an empty
        // list leaves it hidden.
        if (state == myState.mePlayer)
        {
            btnGmableS.gameObject.SetActive(true);
            saveBtnS.gameObject.SetActive(true);
            if (gameStart.gambleButton != null && gameStart.gambleButton.Length > 0)
            {
                btnGmableS.gameObject.SetActive(true);
            }
            else
            {
                btnGmableS.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Returns animaEnd for use as a wait condition.
    /// </summary>
    bool AnimaEnd()
    {
        return animaEnd;
    }
    /// <summary>
    /// Second-layout version of FindTheSameNum. Matching cards are raised to y -10, the same height
    /// as a held card here, rather than -15.
    /// </summary>
    void FindTheSameNumS(int[] num1, int[] num2)
    {
        for (int i = 0; i < num1.Length; i++)
        {
            for (int j = 0; j < num2.Length; j++)
            {
                if (num1[i] == num2[j])
                {
                    fiveHoldS[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -10);
                    fiveHoldS[i].GetComponent<Image>().enabled = true;
                    break;
                }
                else if (j == num2.Length - 1 && num1.Length < 6)
                {
                    fiveHoldS[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -26);
                    fiveHoldS[i].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1f);
                }
            }
        }
    }
    /// <summary>
    /// Picks the second layout's jackpot banner: type 1 uses bounsRew[1] and type 2 uses
    /// bounsRew[0]. Other types only log. money, localS and onlineS are not used.
    /// </summary>
    void ShowBounsPageS(int jp, long money, int localS, int onlineS)
    {
        switch (jp)
        {
            case 1:
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[1];
                break;
            case 2:
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[0];
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + jp);
                break;
        }
    }
    /// <summary>
    /// Shows the last stored jackpot totals in the second layout's display.
    /// </summary>
    void OnClickSkipBounsS()
    {
        SetBounsNumS(localStart, onlineStart);
    }
    /// <summary>
    /// Second-layout version of ReciveRatioData; its captions other than type 12 use a 1043x133
    /// size.
    /// </summary>
    void ReciveRatioDataS()
    {
        if (cardWinType != 0)
        {
            winCardTypeS.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            if (cardWinType == 12)
            {
                winCardTypeS.GetComponent<Image>().enabled = false;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805, 212);
            }
            else
            {
                winCardTypeS.GetComponent<Image>().enabled = true;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(1043, 133);
            }
            cardTypeOddsS[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }
    /// <summary>
    /// Tints every second-layout card after the flip, white for a win and grey for a loss, without
    /// changing the deal/draw sprite.
    /// </summary>
    IEnumerator CardDataLossOrWinS(bool isWin)
    {
        yield return new WaitUntil(CardRotateIsEnd);
        Debug.Log("显示遮罩 " + isWin);
        for (int i = 0; i < 5; i++)
        {
            if (isWin) fiveHoldS[i].transform.Find("poker").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            else fiveHoldS[i].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1f);
        }
    }
    /// <summary>
    /// Toggles the second layout's odds dropdown. Its height uses 90 px per level but is checked
    /// against 60 px per level and capped at 565.
    /// </summary>
    void BtnChangeOddsS()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        if (!openOdd)
        {
            oddsScrollS.SetActive(true);
            // Example: 6 levels give 360, under 565, so the height is 540; 10 levels give 600 and
            // are capped to 565.
            int vHeight = Math.Ceiling((float)betArry.Count) * 60 > 565 ? 565 : (int)Math.Ceiling((float)betArry.Count) * 90;
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200, vHeight), 0.2f, false);
            openOdd = true;
            changeOddsS.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200, 0), 0.2f, false).OnComplete(() =>
            {
                oddsScrollS.SetActive(false);
            });
            openOdd = false;
            changeOddsS.transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
    /// <summary>
    /// Selects betArry[num] as the bet in both layouts and closes the second layout's dropdown by
    /// forcing openOdd true first.
    /// </summary>
    void BtnSelcetOddsS(int num)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_coinend));
        myOdds = betArry[num];
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        openOdd = true;
        BtnChangeOddsS();
    }
    /// <summary>
    /// Selects the last bet level through both select handlers, then forces openOdd true and
    /// toggles the second dropdown once more.
    /// </summary>
    void BtnMaxOddsS()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_coinend));
        BtnSelcetOddsS(betArry.Count - 1);
        BtnSelcetOdds(betArry.Count - 1);

        // Both select calls have already left openOdd false, so this toggle runs the closing
        // branch on the second dropdown again.
        openOdd = true;
        BtnChangeOddsS();
    }
    /// <summary>
    /// Binds the second layout's odds buttons only for the player; any other call removes them.
    /// </summary>
    void ProcessOddsBtnEventS(bool isBind)
    {
        if (isBind && state == myState.mePlayer)
        {
            changeOddsS.onClick.AddListener(BtnChangeOddsS);
            maxOddsS.onClick.AddListener(BtnMaxOddsS);
        }
        else
        {
            changeOddsS.onClick.RemoveListener(BtnChangeOddsS);
            maxOddsS.onClick.RemoveListener(BtnMaxOddsS);
        }


    }
    /// <summary>
    /// Binds hold toggling on the second layout's cards and hold buttons for the player. Both
    /// layouts call the same BtnShowHold, so a hold set on either one appears on both.
    /// </summary>
    void ProcessFiveCardBtnEvenS(bool isBind)
    {
        for (int i = 0; i < fiveHoldS.Length; i++)
        {
            if (isBind && state == myState.mePlayer)
            {
                int k = i;
                // k keeps each lambda on its own card index.
                fiveHoldS[i].onClick.AddListener(() => BtnShowHold(k));
                fiveHoldBtnS[i].onClick.AddListener(() => BtnShowHold(k));
            }
            else
            {
                fiveHoldS[i].onClick.RemoveAllListeners();
                fiveHoldBtnS[i].onClick.RemoveAllListeners();
            }
        }
    }

    /// <summary>
    /// Resets the second layout's card positions and hold visuals.
    /// </summary>
    void ResetCardDataS()
    {
        // Clears the same myCard list as ResetCardData, so calling either one drops all holds.
        myCard.Clear();
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[i].GetComponent<RectTransform>().anchoredPosition.x, -26);
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHoldS[i].GetComponent<Image>().enabled = false;
        }
    }
}
