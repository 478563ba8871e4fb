/*
 * Runs the gamble screen of game "30": the player stakes the current amount on a small or big
 * card, optionally halving or doubling the stake first. Most widgets exist twice, a horizontal set
 * and an S-suffixed vertical set, so every state change writes both. InitData or InitReconnection
 * seeds the stake (myWinCoin), the coins left outside it (myMoney) and the halve/double buttons.
 * OnClickSmall or OnClickBig sends the choice tagged with betType, and ShowMyCard applies the
 * server's reply by flipping the card, refreshing history and money, and re-evaluating the
 * buttons. Leaving goes through OnClickBack, or CloseGamble when the reply ends play; both send
 * SUBS_GAMBLE_SELECT_CLOSE_WINDOW with the stake.
 */
using ClientProto;
using DG.Tweening;
using JokerPokerProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame30Gamble : MonoBehaviour {

    [SerializeField] private Button btnSmall;

    [SerializeField] private Button btnBig;

    [SerializeField] private Button btnBack;

    [SerializeField] private Button btnHalfBet;

    [SerializeField] private Button btnDoubleBet;

    [SerializeField] private Button btnBackLobby;

    /// <summary>
    /// Small card sprites for the history row; a card value v maps to index (v / 16) * 13 + v % 16
    /// - 1, and value 66 uses index 52.
    /// </summary>
    [SerializeField] private Sprite[] imgCard;

    /// <summary>
    /// Two-entry button background set: index 0 is the idle look and index 1 the selected look for
    /// the halve and double buttons.
    /// </summary>
    [SerializeField] private Sprite[] circle;

    /// <summary>
    /// History slots, filled newest first by ShowHistoryCard; their count caps how many past cards
    /// are shown.
    /// </summary>
    [SerializeField] private Image[] imgHisCard;

    [SerializeField] private Image imgHead;

    [SerializeField] private Text txtName;

    [SerializeField] private Text txtCoin;

    [SerializeField] private Text txtGambleAmount;

    [SerializeField] private Text txtCumulative;

    [SerializeField] private GameObject myCard;

    [SerializeField] private GameObject myWin;

    [SerializeField] private GameObject myLoss;

    [SerializeField] private GameObject mask;

    [SerializeField] private GameObject viewmode;

    [SerializeField] private Transform betPos;

    /// <summary>
    /// Stake mode sent with every small/big choice; the halve and double handlers switch it, and a
    /// win in ShowMyCard puts it back to Normal.
    /// </summary>
    private enGambleBetType betType;

    [SerializeField] private GameObject horizontalRoot;

    [SerializeField] private GameObject verticalRoot;

    /// <summary>
    /// Scratch list in ShowMyCard: filled from the reply's gambleButton, tested, then cleared in
    /// the same call, so it holds nothing between replies.
    /// </summary>
    private List<int> myBtnState = new List<int>();

    /// <summary>
    /// True while halving is selected; halfState and doubleState are kept mutually exclusive by the
    /// two click handlers.
    /// </summary>
    private bool halfState;

    private bool doubleState;

    /// <summary>
    /// Current stake as last reported by the server (GambleAmount); it is the amount sent back on
    /// leaving and the base for the halve and double previews.
    /// </summary>
    private long myWinCoin = 0;

    /// <summary>
    /// Coins outside the stake: the player's total minus GambleAmount.
    /// </summary>
    private long myMoney = 0;

    private bool isBig;

    /// <summary>
    /// Half-only mode, set when the allowed button codes contain neither 3 nor 1; small and big
    /// then stay unclickable until halving is selected.
    /// </summary>
    private bool isHalfBtn = false; // 是否只能下半倍押注
    #region 横版

    /// <summary>
    /// Last reported gambolWin; OnClickBack only runs the money animation when it is above zero.
    /// </summary>
    private long gambolWin = 0;

    /// <summary>
    /// Last reported allPacketJetton, the coin total that OnClickBack and SkipAnima show once the
    /// stake is returned.
    /// </summary>
    private long allJetton = 0;

    /// <summary>
    /// The pending SendBackBet coroutine, kept so SkipAnima can stop it and start a shorter one.
    /// </summary>
    IEnumerator sendBack;

    /// <summary>
    /// True only while OnClickBack's money animation is waiting to send, which is the only time
    /// SkipAnima acts.
    /// </summary>
    bool isSend = false;

    #endregion

    #region 竖版

    [SerializeField] private Button btnSmallS;

    [SerializeField] private Button btnBigS;

    [SerializeField] private Button btnBackS;

    [SerializeField] private Button btnHalfBetS;

    [SerializeField] private Button btnDoubleBetS;

    [SerializeField] private Button btnBackLobbyS;

    [SerializeField] private Image imgHeadS;

    [SerializeField] private Image[] imgHisCardS;

    [SerializeField] private Text txtNameS;

    [SerializeField] private Text txtCoinS;

    [SerializeField] private Text txtGambleAmountS;

    [SerializeField] private Text txtCumulativeS;

    [SerializeField] private GameObject myCardS;

    [SerializeField] private GameObject myWinS;

    [SerializeField] private GameObject myLossS;

    [SerializeField] private GameObject maskS;

    [SerializeField] private GameObject viewmodeS;

    [SerializeField] private Transform betPosS;

    #endregion

    private void Awake() {

    }

    // Use this for initialization
    private void Start() {
      
    }

    // Update is called once per frame
    private void Update() {
        // Both roots stay active; the unused layout is flattened to zero height each frame instead
        // of being disabled, so its texts and listeners still update.
        if (Screen.width > Screen.height) {
            horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        } else {
            horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    private void OnEnable() {
        // Small, big, back, mask and lobby listeners are added here; the halve and double
        // listeners are added later by SetGambleHalfDoubleBtnData and ShowMyCard, but all are
        // removed in OnDisable.
        btnSmall.onClick.AddListener(OnClickSmall);
        btnBig.onClick.AddListener(OnClickBig);
        myWin.GetComponent<Button>().onClick.AddListener(CloseWinPage);
        btnBack.onClick.AddListener(OnClickBack);
        btnBackS.onClick.AddListener(OnClickBack);
        mask.GetComponent<Button>().onClick.AddListener(SkipAnima);
        maskS.GetComponent<Button>().onClick.AddListener(SkipAnima);

        //竖版
        myWinS.GetComponent<Button>().onClick.AddListener(CloseWinPage);
        btnSmallS.onClick.AddListener(OnClickSmall);
        btnBigS.onClick.AddListener(OnClickBig);

        btnBackLobby.onClick.AddListener(BtnLobby);
        btnBackLobbyS.onClick.AddListener(BtnLobby);

        //判断是否是观战者
        if (UIGame30Root.GetInstance() != null) {
            // Spectators keep small and big visible but have their Button components disabled, so
            // they can watch but not choose; the halve, double and back buttons are hidden and the
            // lobby button shown.
            if (UIGame30Root.GetInstance().state == UIGame30Root.myState.meAudience) {
                viewmode.gameObject.SetActive(true);
                btnBackLobby.gameObject.SetActive(true);
                viewmodeS.gameObject.SetActive(true);
                btnBackLobbyS.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(false);
                btnHalfBet.gameObject.SetActive(false);
                btnDoubleBet.gameObject.SetActive(false);
                btnBackS.gameObject.SetActive(false);
                btnHalfBetS.gameObject.SetActive(false);
                btnDoubleBetS.gameObject.SetActive(false);

                // Disabling the Button component rather than the GameObject keeps the cards drawn
                // while blocking clicks.
                btnSmall.GetComponent<Button>().enabled = false;
                btnBig.GetComponent<Button>().enabled = false;
                btnSmallS.GetComponent<Button>().enabled = false;
                btnBigS.GetComponent<Button>().enabled = false;
            } else {
                viewmode.gameObject.SetActive(false);
                btnBackLobby.gameObject.SetActive(false);

                viewmodeS.gameObject.SetActive(false);
                btnBackLobbyS.gameObject.SetActive(false);
                btnBack.gameObject.SetActive(true);
                btnHalfBet.gameObject.SetActive(true);
                btnDoubleBet.gameObject.SetActive(true);
                btnBackS.gameObject.SetActive(true);
                btnHalfBetS.gameObject.SetActive(true);
                btnDoubleBetS.gameObject.SetActive(true);
            }
        }
    }

    private void OnDisable() {
        btnSmall.onClick.RemoveListener(OnClickSmall);
        btnBig.onClick.RemoveListener(OnClickBig);
        btnBack.onClick.RemoveListener(OnClickBack);
        btnHalfBet.onClick.RemoveListener(OnClikcHalfBet);
        btnDoubleBet.onClick.RemoveListener(OnClickDoubleBet);
        myWin.GetComponent<Button>().onClick.RemoveListener(CloseWinPage);

        myWinS.GetComponent<Button>().onClick.RemoveListener(CloseWinPage);
        btnSmallS.onClick.RemoveListener(OnClickSmall);
        btnBigS.onClick.RemoveListener(OnClickBig);
        btnBackS.onClick.RemoveListener(OnClickBack);
        btnHalfBetS.onClick.RemoveListener(OnClikcHalfBet);
        btnDoubleBetS.onClick.RemoveListener(OnClickDoubleBet);
        btnBackLobby.onClick.RemoveListener(BtnLobby);
        btnBackLobbyS.onClick.RemoveListener(BtnLobby);

        mask.GetComponent<Button>().onClick.RemoveListener(SkipAnima);
        maskS.GetComponent<Button>().onClick.RemoveListener(SkipAnima);
    }

    private void OnDestroy() {

    }

    private void BtnLobby() {
        // The tip text is shown only if the tips page and its UITipsPage component exist; the
        // confirm box is opened either way.
        GameObject test = UGUITools.Push(UGUITools.S_TIPSPAGE);
        if (test != null) {
            UITipsPage cs = test.GetComponent<UITipsPage>();
            if (cs != null) {
                string strShow = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_5Poker.KEY_GAME5POKER_BACKTITLE);
                cs.OpenTipsPage(strShow, 1.0f);
            }
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_GAME_OUT));
        // The wait page is popped before the confirmation box is pushed.
        UGUITools.Pop(UGUITools.S_WAITPAGE);
        ShowTuiChuBox();
    }

    private void ShowTuiChuBox() {
        GameObject test = UGUITools.Push(UGUITools.S_MESSAGEBOX);
        // No null check on the pushed page, so UGUITools.Push must return an object here or this
        // line throws.
        UIMessageBoxPage cs = test.GetComponent<UIMessageBoxPage>();
        if (cs != null) {
            cs.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                              LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_NOTICE_TITLE),
                              LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_BACKPAGE_BACK_MAKESURE),
                              SendBackMsg);
        }
    }

    /// <summary>
    /// Callback for the leave confirmation; any button closes the box, and only OK starts the
    /// return to the lobby.
    /// </summary>
    private void SendBackMsg(enBoxType eType) {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        //往回走，发线程，置游戏标志
        if (eType == enBoxType.OK) {
            // The network page is pushed and the game function and id are recorded on GameManager
            // before the back-lobby request goes out.
            UGUITools.Push(UGUITools.S_NETWORKPAGE);
            LMMonoSingleton<GameManager>.GetInstance().func = enFunc.enFunc_5Joker;
            LMMonoSingleton<GameManager>.GetInstance().gameID = "30";
            ClientProto.CS_CMD_ROOM_BACKLOBBY Msg = new CS_CMD_ROOM_BACKLOBBY
            {
                cmd = (int)ClientProto.command.CMD_ROOM_BACKLOBBY
            };
            string strJson = JsonUtility.ToJson(Msg);
            NetworkManager.Send(strJson);
        }
    }

    /// <summary>
    /// Seeds the screen when a gamble round starts: the stake comes from gameStart, the rest from
    /// the player's data. The coin labels show mMoney minus GambleAmount, e.g. 5,000 total with a
    /// 1,000 stake shows 4,000, and the cumulative win starts at "0".
    /// </summary>
    public void InitData(JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START gameStart, UIGame30Root.playData play, UIGame30Root.myState state) {
        //赋初值
        betType = enGambleBetType.enGambleBetType_Normal;
        myWinCoin = gameStart.GambleAmount;
        myMoney = play.mMoney - gameStart.GambleAmount;

        txtName.text = play.mName;
        txtCoin.text = MoneyConvert.GetThousandsSeparator(play.mMoney - gameStart.GambleAmount);
        // mHead must be an integer string, or int.Parse throws before the vertical labels are
        // filled.
        imgHead.sprite = UGUITools.GetHeadSprite(int.Parse(play.mHead));
        // Also writes both stake labels and repositions them; the explicit vertical write below
        // sets the same text.
        JudgeCurBetPos(gameStart.GambleAmount);
        txtCumulative.text = "0";

        txtNameS.text = play.mName;
        txtCoinS.text = MoneyConvert.GetThousandsSeparator(play.mMoney - gameStart.GambleAmount);
        imgHeadS.sprite = UGUITools.GetHeadSprite(int.Parse(play.mHead));
        txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(gameStart.GambleAmount);
        txtCumulativeS.text = "0";

        ShowHistoryCard(gameStart.cardHistory);
        ShowHistoryCardS(gameStart.cardHistory);
        UnityEngine.Debug.Log(play.gambleBtn.Count + " : 222222222222222");
        // Chooses which of halve and double are available and attaches their listeners; see
        // SetGambleHalfDoubleBtnData for the three cases.
        SetGambleHalfDoubleBtnData(play.gambleBtn);

        //是观战者的话，金币置空
        if (state == UIGame30Root.myState.meAudience) {
            txtCoin.transform.parent.gameObject.SetActive(false);
            txtCoinS.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the screen after a reconnect from a JSON Gamble_Scene instead of a start message;
    /// unlike InitData it shows the saved cumulative win (GambleWin) rather than "0".
    /// </summary>
    public void InitReconnection(string gameStart, UIGame30Root.playData play) {
        Gamble_Scene data = JsonUtility.FromJson<Gamble_Scene>(gameStart);
        myWinCoin = data.GambleAmount;
        myMoney = play.mMoney - data.GambleAmount;
        betType = enGambleBetType.enGambleBetType_Normal;
        txtName.text = play.mName;
        imgHead.sprite = UGUITools.GetHeadSprite(int.Parse(play.mHead));
        JudgeCurBetPos(data.GambleAmount);
        txtCumulative.text = MoneyConvert.GetThousandsSeparator(data.GambleWin);
        txtCoin.text = MoneyConvert.GetThousandsSeparator(myMoney);

        txtNameS.text = play.mName;
        imgHeadS.sprite = UGUITools.GetHeadSprite(int.Parse(play.mHead));
        txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(data.GambleAmount);
        txtCumulativeS.text = MoneyConvert.GetThousandsSeparator(data.GambleWin);
        txtCoinS.text = MoneyConvert.GetThousandsSeparator(myMoney);

        // The scene carries the button codes as an array, copied into a list because
        // SetGambleHalfDoubleBtnData takes a List<int>.
        List<int> btnG = new List<int>();
        for (int i = 0; i < data.gambleButton.Length; i++) {
            btnG.Add(data.gambleButton[i]);
        }
        SetGambleHalfDoubleBtnData(btnG);
        ShowHistoryCard(data.cardColorHistory);
        ShowHistoryCardS(data.cardColorHistory);
    }
    /// <summary>
    /// Applies the server's result for a small/big choice: shows the drawn card, flips it, updates
    /// history and money, and on a win prepares the next round.
    /// </summary>
    public void ShowMyCard(SC_SUBS_GAMBLE_SELECT gameStart) {
        int value = gameStart.cardValue;
        mask.SetActive(false);

        // Value 66 has its own sprite at index 53; other values map as (value / 16) * 13 + value %
        // 16, e.g. 35 gives 2 * 13 + 3 = 29. This large-card mapping has no -1, unlike the history
        // mapping.
        if (value == 66) {
            Debug.Log("是大王牌");
            this.myCard.transform.Find("0").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[53];
            this.myCardS.transform.Find("0").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[53];
        } else {
            this.myCard.transform.Find("0").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[(value / 16) * 13 + value % 16];
            this.myCardS.transform.Find("0").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[(value / 16) * 13 + value % 16];
        }

        // myMoney is recomputed from the server's total before any label uses it, so the halve and
        // double previews start from the new balance.
        myMoney = gameStart.allPacketJetton - gameStart.GambleAmount;

        Debug.Log("当前我的钱为" + myMoney + "我带进来的钱为" + myWinCoin + "我赢得钱为" + gameStart.curWin + "当前我选择的类型为" + (int)betType);
        //增加判断(赢还是输)
        HorRotationCard(false, gameStart.curWin);
        // When no further play is allowed both masks stay up, blocking input until CloseGamble
        // runs.
        mask.SetActive(!gameStart.bPlayNext);
        maskS.SetActive(!gameStart.bPlayNext);

        ShowHistoryCard(gameStart.cardHistory);
        ShowHistoryCardS(gameStart.cardHistory);

        myWinCoin = gameStart.GambleAmount;
        gambolWin = gameStart.gambolWin;
        allJetton = gameStart.allPacketJetton;
        UIGame30Root.GetInstance().SetMyMoney(gameStart.allPacketJetton);
        // On a win the halve and double choice and highlights are reset, so the buttons match the
        // next choice.
        if (gameStart.curWin > 0) {
            betType = enGambleBetType.enGambleBetType_Normal;
            halfState = false;
            doubleState = false;
            ShowDoubleBtn(false);
            ShowHaldBtn(false);

            ShowDoubleBtnS(false);
            ShowHaldBtnS(false);

            txtCumulative.text = MoneyConvert.GetThousandsSeparator(gameStart.curWin);
            txtCumulativeS.text = MoneyConvert.GetThousandsSeparator(gameStart.curWin);

            JudgeCurBetPos(gameStart.GambleAmount);
            txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(gameStart.GambleAmount);

            txtCoin.text = MoneyConvert.GetThousandsSeparator(myMoney);
            txtCoinS.text = MoneyConvert.GetThousandsSeparator(myMoney);

            //赢
            if (gameStart.gambleButton != null) {
                if (gameStart.gambleButton.Length > 0) {
                    for (int i = 0; i < gameStart.gambleButton.Length; i++) {
                        myBtnState.Add(gameStart.gambleButton[i]);
                    }
                    if (myBtnState.Contains(3)) {
                        Debug.Log("能下双倍赌注");
                        // Leaving half-only mode re-enables small and big, except for spectators,
                        // who keep them disabled.
                        if (isHalfBtn && UIGame30Root.GetInstance().state != UIGame30Root.myState.meAudience) {
                            btnSmall.GetComponent<Button>().enabled = true;
                            btnSmallS.GetComponent<Button>().enabled = true;
                            btnBig.GetComponent<Button>().enabled = true;
                            btnBigS.GetComponent<Button>().enabled = true;
                        }
                        isHalfBtn = false;
                        btnDoubleBet.GetComponent<Button>().enabled = true;
                        btnDoubleBetS.GetComponent<Button>().enabled = true;
                        // Removing before adding keeps exactly one OnClickDoubleBet registration
                        // however many wins arrive.
                        btnDoubleBet.onClick.RemoveListener(OnClickDoubleBet);
                        btnDoubleBetS.onClick.RemoveListener(OnClickDoubleBet);
                        btnDoubleBet.onClick.AddListener(OnClickDoubleBet);
                        btnDoubleBetS.onClick.AddListener(OnClickDoubleBet);
                    } else if (myBtnState.Contains(1)) {
                        btnDoubleBet.GetComponent<Button>().enabled = false;
                        btnDoubleBetS.GetComponent<Button>().enabled = false;
                        Debug.Log("不能下双倍赌注111111111");
                    } else {
                        isHalfBtn = true;
                        btnDoubleBet.GetComponent<Button>().enabled = false;
                        btnDoubleBetS.GetComponent<Button>().enabled = false;
                        btnSmall.GetComponent<Button>().enabled = false;
                        btnSmallS.GetComponent<Button>().enabled = false;
                        btnBig.GetComponent<Button>().enabled = false;
                        btnBigS.GetComponent<Button>().enabled = false;
                        Debug.Log("只能下半倍押注");
                    }
                    myBtnState.Clear();
                }
            }
        }
        if (!gameStart.bPlayNext) {
            // Invoke finds CloseGamble by its name string, so renaming that method silently stops
            // the automatic close.
            Invoke("CloseGamble", 2.0f);
        }

    }

    /// <summary>
    /// Dismisses the win overlay on tap and flips the card back with show true, reactivating its
    /// "1" child.
    /// </summary>
    private void CloseWinPage() {
        myWin.SetActive(false);
        myWinS.SetActive(false);
        HorRotationCard(true, 0);
    }

    /// <summary>
    /// Sends the close-window request when the server ends play; iBet is an int, so the stake only
    /// arrives unchanged if it fits in int range.
    /// </summary>
    private void CloseGamble() {
        SuperDragonProto.CS_SUBS_GAME_START msg = new SuperDragonProto.CS_SUBS_GAME_START {
            iBet = (int) myWinCoin
        };
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string strJson = JsonUtility.ToJson(msg);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, strJson);
    }

    /// <summary>
    /// In half-only mode a choice is refused until halving is selected, even though the Button
    /// components are also disabled then.
    /// </summary>
    private void OnClickSmall() {

        if (isHalfBtn && !halfState) {
            Debug.Log("必须只能下半注");
            return;
        }

        JokerPokerProto.CS_SUBS_GAMBLE_SELECT msg = new JokerPokerProto.CS_SUBS_GAMBLE_SELECT();
        isBig = false;
        msg.IsBig = isBig;
        msg.gambleBetType = (int)betType;
        string strJson = JsonUtility.ToJson(msg);
        Debug.Log("发送小的 当前type为" + betType);
        //可以翻牌
        mask.SetActive(true);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT, strJson);
    }

    private void OnClickBig() {

        if (isHalfBtn && !halfState) {
            Debug.Log("必须只能下半注");
            return;
        }

        JokerPokerProto.CS_SUBS_GAMBLE_SELECT msg = new JokerPokerProto.CS_SUBS_GAMBLE_SELECT();
        isBig = true;
        msg.IsBig = isBig;
        msg.gambleBetType = (int)betType;
        string strJson = JsonUtility.ToJson(msg);
        Debug.Log("发送大的 当前type为" + betType);
        //可以翻牌
        mask.SetActive(true);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT, strJson);
    }

    /// <summary>
    /// Toggles halving. Selecting it previews half the stake with integer division and returns the
    /// rest to the coin label: with myWinCoin 101 the stake shows 50 and the coins show myMoney +
    /// 51. Deselecting restores the full stake and myMoney.
    /// </summary>
    private void OnClikcHalfBet() {
        if (halfState == false) {
            betType = enGambleBetType.enGambleBetType_Half;

            ShowHaldBtn(!halfState);
            ShowHaldBtnS(!halfState);
            halfState = !halfState;
            JudgeCurBetPos(myWinCoin / 2);
            txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(myWinCoin / 2);
            txtCoin.text = MoneyConvert.GetThousandsSeparator(myMoney + (myWinCoin - myWinCoin / 2));
            txtCoinS.text = MoneyConvert.GetThousandsSeparator(myMoney + (myWinCoin - myWinCoin / 2));
        } else {
            betType = enGambleBetType.enGambleBetType_Normal;
            halfState = false;
            ShowHaldBtn(false);
            ShowHaldBtnS(false);
            JudgeCurBetPos(myWinCoin);
            txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(myWinCoin);

            txtCoin.text = MoneyConvert.GetThousandsSeparator(myMoney);
            txtCoinS.text = MoneyConvert.GetThousandsSeparator(myMoney);
        }
        // Halving and doubling are exclusive, so any halve click clears the double selection.
        doubleState = false;
        ShowDoubleBtn(false);
        ShowDoubleBtnS(false);
        // In half-only mode small and big become clickable exactly while halving is selected.
        if (isHalfBtn) {
            btnSmall.GetComponent<Button>().enabled = halfState;
            btnSmallS.GetComponent<Button>().enabled = halfState;
            btnBig.GetComponent<Button>().enabled = halfState;
            btnBigS.GetComponent<Button>().enabled = halfState;
        }
    }

    /// <summary>
    /// Toggles doubling. Selecting it previews twice the stake and takes one extra stake from the
    /// coins, e.g. myWinCoin 101 shows 202 staked and myMoney - 101 coins; deselecting restores
    /// both. Any double click clears halving.
    /// </summary>
    private void OnClickDoubleBet() {
        if (doubleState == false) {
            betType = enGambleBetType.enGambleBetType_Double;
            doubleState = true;
            ShowDoubleBtn(true);
            ShowDoubleBtnS(true);
            JudgeCurBetPos(myWinCoin * 2);
            txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(myWinCoin * 2);

            txtCoin.text = MoneyConvert.GetThousandsSeparator(myMoney - myWinCoin);
            txtCoinS.text = MoneyConvert.GetThousandsSeparator(myMoney - myWinCoin);
        } else {
            betType = enGambleBetType.enGambleBetType_Normal;
            doubleState = false;
            ShowDoubleBtn(false);
            ShowDoubleBtnS(false);
            JudgeCurBetPos(myWinCoin);
            txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(myWinCoin);

            txtCoin.text = MoneyConvert.GetThousandsSeparator(myMoney);
            txtCoinS.text = MoneyConvert.GetThousandsSeparator(myMoney);
        }
        halfState = false;
        ShowHaldBtn(false);
        ShowHaldBtnS(false);
    }

    /// <summary>
    /// Paints the halve button selected (circle[1], yellow text) or idle (circle[0], grey text); it
    /// needs children named "TextHalf" and "TextBet".
    /// </summary>
    private void ShowHaldBtn(bool isShow) {
        if (isShow) {
            btnHalfBet.GetComponent<Image>().sprite = circle[1];
            btnHalfBet.transform.Find("TextHalf").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnHalfBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        } else {
            btnHalfBet.GetComponent<Image>().sprite = circle[0];
            btnHalfBet.transform.Find("TextHalf").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnHalfBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    /// <summary>
    /// Same as ShowHaldBtn for the double button, whose children are "TextDou" and "TextBet".
    /// </summary>
    private void ShowDoubleBtn(bool isShow) {
        if (isShow) {
            btnDoubleBet.GetComponent<Image>().sprite = circle[1];
            btnDoubleBet.transform.Find("TextDou").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnDoubleBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        } else {
            btnDoubleBet.GetComponent<Image>().sprite = circle[0];
            btnDoubleBet.transform.Find("TextDou").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnDoubleBet.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    /// <summary>
    /// Raises both masks so the player can only tap through to SkipAnima. With a win pending, the
    /// stake labels count down to 0 and the coin labels up to allJetton, and the request is sent 1
    /// second after the returned animation time; otherwise it is sent after 0.1 seconds.
    /// </summary>
    private void OnClickBack() {
        mask.SetActive(true);
        maskS.SetActive(true);
        if (gambolWin > 0) {
            //退出的金币为便利加起来的
            isSend = true;
            UIGame30Root.GetInstance().OnlyWinTextJump(0, txtGambleAmount, true, false, 0.0f);
            UIGame30Root.GetInstance().OnlyWinTextJump(0, txtGambleAmountS, true, false, 0.0f);
            UIGame30Root.GetInstance().OnlyWinTextJump(allJetton, txtCoin, true, false, 0.0f);
            float time = UIGame30Root.GetInstance().OnlyWinTextJump(allJetton, txtCoinS, true, false, 0.0f);
            sendBack = SendBackBet(1 + time);
        } else {
            sendBack = SendBackBet(0.1f);
        }
        StartCoroutine(sendBack);
    }

    /// <summary>
    /// A mask tap during the leave animation cancels the pending send, sets the final values at
    /// once and sends after 0.3 seconds; outside that window the tap does nothing.
    /// </summary>
    void SkipAnima() {
        if (isSend) {
            isSend = false;
            if (sendBack != null) {
                StopCoroutine(sendBack);
            }
            txtCumulative.text = (0).ToString();
            txtCumulativeS.text = (0).ToString();
            txtCoin.text = allJetton.ToString();
            txtCoinS.text = allJetton.ToString();
            sendBack = SendBackBet(0.3f);
            StartCoroutine(sendBack);
        }
    }

    /// <summary>
    /// Waits, then sends the same close-window request as CloseGamble with the current stake;
    /// clearing isSend first ends the window in which SkipAnima can act.
    /// </summary>
    private IEnumerator SendBackBet(float time) {
        yield return new WaitForSeconds(time);
        isSend = false;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CLICK));
        SuperDragonProto.CS_SUBS_GAME_START nullMsg = new SuperDragonProto.CS_SUBS_GAME_START();
        nullMsg.iBet = (int)myWinCoin;
        Debug.Log("退出GAMBLE  " + myWinCoin);
        string reqMsg = JsonUtility.ToJson(nullMsg);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "30", (int)JokerPokerProto.command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, reqMsg);
    }

    /// <summary>
    /// Shows the card history newest first: all slots are hidden, then slot i takes the i-th card
    /// from the end. With history [a, b, c] and two slots, slot 0 shows c and slot 1 shows b.
    /// cardHis must not be null, since its Length is read.
    /// </summary>
    private void ShowHistoryCard(int[] cardHis) {
        for (int i = 0; i < imgHisCard.Length; i++) {
            imgHisCard[i].gameObject.SetActive(false);
        }
        if (cardHis.Length == 0) {
            return;
        }
        for (int i = 0; i < cardHis.Length && i < imgHisCard.Length; i++) {
            imgHisCard[i].gameObject.SetActive(true);
            if (cardHis[cardHis.Length - 1 - i] == 66) {
                Debug.Log("是大王牌");
                imgHisCard[i].sprite = imgCard[52];
            } else {
                // The small sprite set is offset by one from the large one, e.g. value 35 gives 2
                // * 13 + 3 - 1 = 28.
                imgHisCard[i].sprite = imgCard[(cardHis[cardHis.Length - 1 - i] / 16) * 13 + cardHis[cardHis.Length - 1 - i] % 16 - 1];
            }
        }
    }

    /// <summary>
    /// Sets the halve/double state from the allowed codes: code 3 enables both and attaches both
    /// listeners; code 1 attaches halve only and disables double; anything else enters half-only
    /// mode. A null list changes nothing.
    /// </summary>
    private void SetGambleHalfDoubleBtnData(List<int> gambleBtn) {
        if (gambleBtn != null) {
            if (gambleBtn.Contains(3)) {
                Debug.Log("能下双倍赌注");
                isHalfBtn = false;
                btnHalfBet.onClick.AddListener(OnClikcHalfBet);
                btnHalfBetS.onClick.AddListener(OnClikcHalfBet);
                btnDoubleBet.onClick.AddListener(OnClickDoubleBet);
                btnDoubleBetS.onClick.AddListener(OnClickDoubleBet);
            } else if (gambleBtn.Contains(1)) {
                btnDoubleBet.GetComponent<Button>().enabled = false;
                btnDoubleBetS.GetComponent<Button>().enabled = false;
                btnHalfBet.onClick.AddListener(OnClikcHalfBet);
                btnHalfBetS.onClick.AddListener(OnClikcHalfBet);
                isHalfBtn = false;
                Debug.Log("不能下双倍赌注111111111");
            } else {
                isHalfBtn = true;
                btnDoubleBet.GetComponent<Button>().enabled = false;
                btnDoubleBetS.GetComponent<Button>().enabled = false;
                btnSmall.GetComponent<Button>().enabled = false;
                btnSmallS.GetComponent<Button>().enabled = false;
                btnBig.GetComponent<Button>().enabled = false;
                btnBigS.GetComponent<Button>().enabled = false;
                btnHalfBet.onClick.AddListener(OnClikcHalfBet);
                btnHalfBetS.onClick.AddListener(OnClikcHalfBet);
            }

        }
    }

    /// <summary>
    /// Writes the stake to both labels and shifts them and the stake markers by the formatted text
    /// length, all in integer arithmetic. For a 9-character string the horizontal label sits at (9
    /// * 25 + 90) / 4 - 18 = 60, the vertical at 70, and the markers at -96 and -207.
    /// </summary>
    private void JudgeCurBetPos(long money) {
        int iLen = MoneyConvert.GetThousandsSeparator(money).Length;

        Debug.Log("当前长度为：" + iLen);
        txtGambleAmount.text = MoneyConvert.GetThousandsSeparator(money);
        txtGambleAmountS.text = MoneyConvert.GetThousandsSeparator(money);
        txtGambleAmount.GetComponent<RectTransform>().anchoredPosition = new Vector2((iLen * 25 + 90) / 4 - 18, 6);
        txtGambleAmountS.GetComponent<RectTransform>().anchoredPosition = new Vector2((iLen * 25 + 90) / 4 - 8, 10);

        //横版
        betPos.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(iLen * 25 / 4) - 40, 0);
        //竖版
        betPosS.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(iLen * 25 / 2) - 95, 0);
    }

    /// <summary>
    /// Turns the card edge-on in 0.1 seconds, swaps the visibility of its "1" child while it is
    /// invisible, then turns it back. Only the horizontal chain's finish shows the win or loss
    /// overlay, but it sets both layouts' overlays.
    /// </summary>
    private void HorRotationCard(bool show, long curW) {
        myCard.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f).OnComplete(
            () => {
                myCard.transform.Find("1").gameObject.SetActive(show);
                myCard.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).OnComplete(
                    () => {
                        if (!show) {
                            if (curW <= 0) {
                                myLoss.SetActive(true);
                                myLossS.SetActive(true);
                            } else {
                                myWin.SetActive(true);
                                myWinS.SetActive(true);
                            }
                        }
                    });
            });

        myCardS.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f).OnComplete(
            () => {
                myCardS.transform.Find("1").gameObject.SetActive(show);
                myCardS.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).OnComplete(
                    () => {
                    });
            });
    }

    #region 竖版
    /// <summary>
    /// Vertical copy of ShowHaldBtn, using the same circle sprites and child names.
    /// </summary>
    private void ShowHaldBtnS(bool isShow) {
        if (isShow) {
            btnHalfBetS.GetComponent<Image>().sprite = circle[1];
            btnHalfBetS.transform.Find("TextHalf").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnHalfBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        } else {
            btnHalfBetS.GetComponent<Image>().sprite = circle[0];
            btnHalfBetS.transform.Find("TextHalf").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnHalfBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    /// <summary>
    /// Vertical copy of ShowDoubleBtn.
    /// </summary>
    private void ShowDoubleBtnS(bool isShow) {
        if (isShow) {
            btnDoubleBetS.GetComponent<Image>().sprite = circle[1];
            btnDoubleBetS.transform.Find("TextDou").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
            btnDoubleBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(1f, 0.98f, 0f, 1f);
        } else {
            btnDoubleBetS.GetComponent<Image>().sprite = circle[0];
            btnDoubleBetS.transform.Find("TextDou").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
            btnDoubleBetS.transform.Find("TextBet").GetComponent<Text>().color = new Color(0.49f, 0.49f, 0.49f, 1f);
        }
    }

    /// <summary>
    /// Vertical copy of ShowHistoryCard; it fills imgHisCardS but takes its sprites from the shared
    /// imgCard set.
    /// </summary>
    private void ShowHistoryCardS(int[] cardHis) {
        for (int i = 0; i < imgHisCardS.Length; i++) {
            imgHisCardS[i].gameObject.SetActive(false);
        }
        if (cardHis.Length == 0) {
            return;
        }
        for (int i = 0; i < cardHis.Length && i < imgHisCardS.Length; i++) {
            imgHisCardS[i].gameObject.SetActive(true);
            if (cardHis[cardHis.Length - 1 - i] == 66) {
                Debug.Log("是大王牌");
                imgHisCardS[i].sprite = imgCard[52];
            } else {
                imgHisCardS[i].sprite = imgCard[(cardHis[cardHis.Length - 1 - i] / 16) * 13 + cardHis[cardHis.Length - 1 - i] % 16 - 1];
            }
        }
    }
    #endregion

}
