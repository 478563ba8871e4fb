/*
 * Presents one seat at the table. InitChair resets it to an empty numbered chair, InitPlayerHead
 * fills it with a member's avatar, name and balance, and later calls show the bet, the banker
 * marker, the dice roll and the win or loss result, with counting numbers animated through
 * ChangeTextCount. Clicking the empty seat sends an open-input request and, if the account holds
 * enough coin for the room, opens the buy-in page. The seat keeps its balance in curChairJeeton,
 * which result and chip calls update and HiddenSieves writes back to the label when a round's
 * effects are cleared.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGame8Player : MonoBehaviour
{
    [SerializeField]
    private GameObject imgSit;
    [SerializeField]
    private GameObject imgBander;
    [SerializeField]
    private Image sitNum;
    [SerializeField]
    private Sprite[] sitNums;
    [SerializeField]
    private GameObject imgWait;
    [SerializeField]
    private GameObject grey;
    [SerializeField]
    private Text playerName;
    [SerializeField]
    private Text playerJetton;
    [SerializeField]
    private Text addCoinNum;
    [SerializeField]
    private GameObject mCoin;
    [SerializeField]
    private Image sieveNum;
    [SerializeField]
    private Sprite[] sieveNums;
    [SerializeField]
    private GameObject win;
    [SerializeField]
    private Sprite[] coinBg;
    [SerializeField]
    private Sprite[] arrows;
    [SerializeField]
    private GameObject winOrLoss;
    [SerializeField]
    private GameObject winOrLoss1;
    [SerializeField]
    private GameObject leftDice;
    [SerializeField]
    private GameObject greyMask;
    [SerializeField]
    private GameObject selfCircle;
    private Tween chipTween = null;  // 筹码的tween
    private int mSelf = 0;
    private string mRoomID;
    private string myName;
    //庄玩家的显示位置
    private Vector3 banderPos = Vector3.zero;
    /// <summary>
    /// 初始化位置。
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;
    /// <summary>
    /// 座位id。
    /// </summary>
    private int mChairID = -1;
    /// <summary>
    /// Last balance known for the seat; InitChair zeroes it and HiddenSieves restores the label
    /// from it after cancelling animations.
    /// </summary>
    private long curChairJeeton = 0;
    public bool isBander = false;
    /// <summary>
    /// Holds the most recent counting tween and is cleared when that tween completes; each
    /// ChangeTextCount call replaces it.
    /// </summary>
    private Tweener mTablePotChange;
    public delegate void UpdateTextDelegate();
    #region <<属性>>
    /// <summary>
    /// 玩家名字。
    /// </summary>
    public string mName
    {
        get { return myName; }
        set { myName = value; }
    }
    public long curJetton
    {
        get { return curChairJeeton; }
    }
    #endregion
    #region <<Unity 生命周期>>
    void Start()
    {
        //初始化庄玩家的位置
        banderPos = imgBander.transform.localPosition;
    }
    /// <summary>
    /// Because the marker is pinned every frame, any change to its local position made elsewhere is
    /// undone on the next frame.
    /// </summary>
    void Update()
    {
        //保持位置不动
        if (imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }
    /// <summary>
    /// Adds the SitDown listener on each enable while OnDisable removes it, so repeated enable
    /// cycles do not stack handlers.
    /// </summary>
    void OnEnable()
    {
        imgSit.GetComponent<Button>().onClick.AddListener(SitDown);
    }

    void OnDisable()
    {
        imgSit.GetComponent<Button>().onClick.RemoveListener(SitDown);
    }

    void OnDestroy()
    {
        grey.GetComponent<Image>().sprite = null;
    }
    #endregion
    /// <summary>
    /// 初始化玩家头像--头像出现在圆圈上
    /// </summary>
    public void InitPlayerHead(ClientProto.RoomMember memberInfo, bool self, bool isbander)
    {
        //Grey开启
        grey.SetActive(true);
        //头像 
        var iconIndex = memberInfo.icon;
        // A missing or empty icon string means avatar 0; otherwise the string must be numeric,
        // since int.Parse throws on anything else.
        var iconInt = 0;
        if (iconIndex == null || (iconIndex != null && iconIndex.Length == 0))
        {
            iconInt = 0;
        }
        else
        {
            iconInt = int.Parse(iconIndex);
        }
        //Grey UI头像改变
        grey.GetComponent<Image>().sprite = UGUITools.GetHeadSprite(iconInt);
        isBander = isbander;

        //玩家名字
        playerName.text = memberInfo.name;
        myName = memberInfo.name;
        //隐藏其他数据
        HiddenOtherData();
        //当前钱数
        this.curChairJeeton = memberInfo.jetton;
        this.playerJetton.text = MoneyConvert.GetThousandsSeparator(memberInfo.jetton);
        //判断是否是自己
        if (self)
        {
            //是自己
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[1];
            // Self and other seats use different coinBg entries (1, 2, 3 versus 0, 4, 5), so the
            // array must hold at least six sprites.
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[2];
            this.grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[1];
            this.grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[3];
            this.selfCircle.SetActive(true);
            this.winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[1];
        }
        else
        {
            //不是自己
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[4];
            this.grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[0];
            this.grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[5];
            this.selfCircle.SetActive(false);
            this.winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[0];
        }

    }
    /// <summary>
    /// 加注
    /// </summary>
    public void AddChips(long coin)
    {
        // Sets the balance at once, with no animation and no change to the bet label.
        this.curChairJeeton = coin;
        this.playerJetton.text = MoneyConvert.GetThousandsSeparator(coin);
    }
    /// <summary>
    /// 隐藏其他数据
    /// </summary>
    private void HiddenOtherData()
    {
        imgSit.SetActive(false);
        imgBander.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
        win.SetActive(false);
    }
    /// <summary>
    /// 控制其他玩家的坐下位置
    /// </summary>
    public void HiddenOtherSit(bool show)
    {
        imgSit.SetActive(show);
    }
    /// <summary>
    /// 初始化椅子
    /// </summary>
    public void InitChair(string roomId, int chairId)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        //显示1-9
        this.sitNum.sprite = this.sitNums[chairId];
        curChairJeeton = 0;
        isBander = false;
        mRoomID = roomId;
        // chairId is zero-based for sitNums but stored one-based here, and SitDown subtracts one
        // again for the server, e.g. chairId 0 shows sitNums[0], stores 1 and sends sitNum 0.
        mChairID = chairId + 1;
        myName = string.Empty;
    }
    /// <summary>
    /// 显示下注金额及玩家当前金额
    /// </summary>
    public void ShowMoneyData(bool show, long bet, long jetton, bool anim = true, bool isEnd = false)
    {
        // The bet label's parent toggles with show, but the texts are updated either way.
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(show);
        long tmpCoin = 0;
        tmpCoin = jetton;
        if (anim)
        {
            // The balance tween starts and ends at jetton, so it only rewrites the label with
            // separators; the bet label counts up from 0 to bet while its callback sizes the
            // background to text width plus 50 and keeps the coin icon 5 units inside its left
            // edge.
            ChangeTextCount(tmpCoin, this.playerJetton, false, true, null, jetton, false, 0.5f);
            ChangeTextCount(bet, this.addCoinNum, false, true, delegate
            {
                var tmpWidth = addCoinNum.preferredWidth;
                addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(tmpWidth + 50, 26);
                addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(tmpWidth + 50) / 2f + 5, 0, 0);
            }, 0, false, 0.5f);

        }
        else
        {
            // Without animation both labels are set at once and the bet background keeps its
            // previous size.
            playerJetton.text = MoneyConvert.GetThousandsSeparator(tmpCoin);
            addCoinNum.text = MoneyConvert.GetThousandsSeparator(bet);
        }


    }
    /// <summary>
    /// 显示庄家标志
    /// </summary>
    public void ShowBander(bool show)
    {
        imgBander.SetActive(show);
    }
    /// <summary>
    /// 查找当前活动的庄家位置
    /// </summary>
    public Transform FindActiveDTransform()
    {
        // Returns null while the marker is hidden, and SetDPlayer treats a null old transform as
        // starting from its own saved position.
        if (imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        return null;
    }
    /// <summary>
    /// 设置庄家玩家
    /// </summary>
    public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)
    {
        if (isDPlayer)
        {
            imgBander.gameObject.SetActive(true);
            //庄玩家转到自己的图标位置--
            if (mInitPos == Vector3.zero)
            {
                // Vector3.zero serves as the not-yet-captured value, so the first call records the
                // marker's world position as its home; a home exactly at the origin is captured
                // again on each call.
                mInitPos = imgBander.transform.position;
            }
            // The marker is placed at the previous banker's position, or at home when none is
            // given, and the returned zero-duration DOMove sets it to home.
            if (oldDTra != null)
            {
                imgBander.transform.position = oldDTra.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
            //判断立刻执行还是进入战斗后过场修改
            if (isImmediately)
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
            }
            else
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
            }
        }
        else
        {
            // Hiding returns null, so callers must check before chaining on the tween.
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }
    /// <summary>
    /// 显示等待状态
    /// </summary>
    public void ShowWait(bool show)
    {
        imgWait.SetActive(show);
        // Toggles the first two children of greyMask, which must have at least two.
        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(show);
        }
    }
    /// <summary>
    /// 筛子数据判断--涉及到显示，筛子转动
    /// </summary>
    public void ShowSieveAni(bool show = false, int leftSieve = 0, int ritSieve = 0)
    {
        // Both animators get Point 7 first; when leftSieve is 0 the method stops there, leaving
        // only that state and the total digit hidden.
        leftDice.SetActive(true);
        leftDice.transform.Find("SieveOne").GetComponent<Animator>().SetInteger("Point", 7);
        leftDice.transform.Find("SieveOne (1)").GetComponent<Animator>().SetInteger("Point", 7);
        Debug.Log("进入筛子转动状态了");
        sieveNum.gameObject.SetActive(false);
        if (leftSieve != 0)
        {
            Debug.Log("左筛子的值为" + leftSieve + "右筛子为" + ritSieve);
            Animator leftAnim = leftDice.transform.Find("SieveOne").GetComponent<Animator>();
            leftAnim.SetInteger("Point", leftSieve);
            Animator rightAnim = leftDice.transform.Find("SieveOne (1)").GetComponent<Animator>();
            rightAnim.SetInteger("Point", ritSieve);
            //展示动作
            if (show)
            {
                // Animated rolls show the total later through ShowDiceNum; otherwise both dice
                // jump to state 1 and the total is shown in this same call using the same rules.
                StartCoroutine(ShowDiceNum(leftAnim, rightAnim, leftSieve, ritSieve));
            }
            else
            {
                //如果是断线重连，就跳过显示筛子的动作,状态1是定住的图片
                leftAnim.Play(1);
                rightAnim.Play(1);
                // Totals of 10 or more keep only the last digit, e.g. 4 and 6 give sprite 0 and 5
                // and 6 give 1, while a double six shows SieveNum66 instead; smaller totals index
                // sieveNums directly, so it needs ten sprites for 0 to 9.
                if (leftSieve + ritSieve >= 10)
                {
					if ((leftSieve == 6 && ritSieve == 6))
					{
                        //左右都等于6展示那个会额外送钱的图片
                        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(true);
                    }
					else
					{
                        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
                        sieveNum.gameObject.SetActive(true);
                        //筛子结果数减10，数字图片显示结果数
                        var calculate = (leftSieve + ritSieve) % 10;
                        sieveNum.sprite = sieveNums[calculate];
                    }
                   
                }
                else
                {
                    sieveNum.gameObject.SetActive(true);
                    sieveNum.sprite = sieveNums[leftSieve + ritSieve];
                }
                
            }

        }

    }
    /// <summary>
    /// 筛子显示隔2.2秒出来结果和数字动画
    /// </summary>
    private IEnumerator ShowDiceNum(Animator dice1, Animator dice2, int leftSieve, int ritSieve)
    {
        // Applies the same digit and double-six rules as ShowSieveAni; HiddenSieves stops it if
        // the round is cleared before the wait ends.
        yield return new WaitForSeconds(2.2f);
        //process dieNumber
        if (leftSieve + ritSieve >= 10)
        {
			if ((leftSieve == 6 && ritSieve == 6))
			{
                sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(true);
            }
			else
			{
                sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
                sieveNum.gameObject.SetActive(true);
                //筛子结果数减10，数字图片显示结果数
                var calculate1 = (leftSieve + ritSieve) % 10;
                sieveNum.sprite = sieveNums[calculate1];
            }

        }
        else
        {
            sieveNum.gameObject.SetActive(true);
            sieveNum.sprite = sieveNums[leftSieve + ritSieve];
        }

    }
    /// <summary>
    /// 输赢展示--根据筛子展示结果
    /// </summary>
    public void ShowWinOrLoss(bool isWin, long winCoin, long lossCoin, long rema, long bet)
    {
        mCoin.SetActive(false);
        // The stored balance becomes rema at once, while the label catches up later through
        // ShowBet.
        curChairJeeton = rema;
        if (isWin)
        {
            this.winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            // The count starts from the balance before the result: a win with rema 1500 and
            // winCoin 500 counts up from 1000, and a loss with rema 800 and lossCoin 200 counts
            // down from 1000.
            StartCoroutine(ShowBet(true, winCoin, rema, bet, rema - winCoin));
            this.winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            this.winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            StartCoroutine(ShowBet(true, lossCoin, rema, bet, rema + lossCoin));
            this.winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }
    /// <summary>
    /// 等1.5秒出来输赢结果动画展示
    /// </summary>
    private IEnumerator ShowBet(bool show, long winCoin, long rema, long bet, long curCoin = 0)
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
        winOrLoss.SetActive(show);
        winOrLoss1.SetActive(show);
        // winCoin carries the won or lost amount; the direction is given by the arrow sprite and
        // text colour chosen in ShowWinOrLoss.
        this.winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(winCoin);
        // The text's preferred width, kept in a variable named height, sizes the background to
        // width plus 50 with the arrow 5 units inside its left edge, e.g. width 100 gives a
        // 150-wide background and the arrow at x -70.
        var height = this.winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        //调整字体位置
        this.winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(height + 50, 26);
        this.winOrLoss.transform.Find("Image").localPosition = new Vector3(-(height + 50) / 2f + 5, 0, 0);

        // The result label is reset to a fixed start point and the effect to 0.3 scale before each
        // show, so each round replays from the same state.
        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78f, 0);
        winOrLoss1.transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        // The balance counts only when there is an amount or no bet; a zero result on a non-zero
        // bet plays the rise and scale effect without touching the label.
        if(winCoin > 0  || bet == 0)
        {
            //有数字，从钱从金额变化
            winOrLoss.transform.DOLocalMoveY(34, 1f).OnComplete(() =>
            {
                ChangeTextCount(rema, this.playerJetton, false, true, null, curCoin, false, 0.5f);
            });
        }
        else
        {
            //没有钱的只有特效
            winOrLoss.transform.DOLocalMoveY(34, 1f);
        }
        

    }
    /// <summary>
    /// 显示赢钱
    /// </summary>
    public void ShowWin(bool wins)
    {
        win.SetActive(wins);

    }
    /// <summary>
    /// 坐下点击
    /// </summary>
    private void SitDown()
    {
        // The open-input request is sent before the coin check, so the server hears of the click
        // even when the seat cannot be afforded.
        ClientProto.SC_CMD_ROOM_ENTER_body tTableInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        //发送开启输入点击状态
        ClientProto.CS_OPEN_INPUT_MONEY tOpenInput = new ClientProto.CS_OPEN_INPUT_MONEY
        {
            cmd = (int)ClientProto.command.CMD_OPEN_INPUT_MONEY,
            gameid = tTableInfo.gameid,
            sitNum = mChairID - 1,
        };
        //发送点击状态
        string tOpenInputJson = JsonUtility.ToJson(tOpenInput);
        NetworkManager.Send(tOpenInputJson, false);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // fixRoomPrivate is a JSON string holding the room's minimum gold and banker buy-in.
        var fixRoomPrivate = tTableInfo.roomInfo.fixRoomPrivate;
        DaduProto.FixRoomTexasInfo texasInfo =
                    UnityEngine.JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(fixRoomPrivate);
        // Compares the account's whole coin, not a seat balance, against the room minimum; too
        // little shows a tip and returns before the buy-in page opens.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < texasInfo.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame8Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        mSelf = mChairID;
        Debug.Log("坐下:" + mChairID);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        var uiDT = UGUITools.Push(UGUITools.S_GAME8_UIBDDADUBUY, GameConfig.GAME_NAME_BANDARDADU);
        if (uiDT != null)
        {
            var mUIBandarDaDuBuyPage = uiDT.GetComponent<UIBdDaDuBuyPage>();
            if (mUIBandarDaDuBuyPage != null)
            {
                ClientProto.AccountBaseInfo gameUserData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                // The buy-in page gets the one-based chair id, unlike the zero-based sitNum sent
                // above.
                mUIBandarDaDuBuyPage.OpenTakeCoinPage(gameUserData.coin, texasInfo.minGold, texasInfo.bandarBuyIn, mRoomID, this.mChairID, false);
            }
        }
    }
    /// <summary>
    /// 进入押注部分
    /// </summary>
    public void ShowStakes(int minCoin, int maxCoin, long tableCoin, int index)
    {
        // Passes the limits and table coin to the stakes page; nothing happens if the page cannot
        // be pushed or lacks the component.
        var uiDT = UGUITools.Push(UGUITools.S_GAME8_UIBDDADUSTAKES, GameConfig.GAME_NAME_BANDARDADU);
        if (uiDT != null)
        {
            var mUIBandarStakesPage = uiDT.GetComponent<UIBandarStakesPage>();
            if (mUIBandarStakesPage != null)
            {
                mUIBandarStakesPage.OpenStakes(minCoin, maxCoin, tableCoin, index);
            }
        }
    }
    public void HiddenSieves()
    {
        // Stopping every coroutine cancels pending dice and result reveals so nothing appears
        // after the round is cleared; the balance label is then reset from curChairJeeton.
        StopAllCoroutines();
        playerJetton.text = MoneyConvert.GetThousandsSeparator(curChairJeeton);
        greyMask.SetActive(false);
        leftDice.SetActive(false);
        win.SetActive(false);
        mCoin.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        sieveNum.transform.parent.Find("SieveNum66").gameObject.SetActive(false);
    }
    //隐藏灰色遮罩
    public void HiddenMask(bool show)
    {
        greyMask.SetActive(show);
    }
    /// <summary>
    /// 目标数值变化
    /// </summary>
    /// <param name="targetCount">目标数量</param>
    /// <param name="targetText">目标文本</param>
    /// <param name="isAddLeftZero">是否添0</param>
    /// <param name="isAddComma">是否添加切割号</param>
    /// <param name="updateText">更新文本，用此参数更改需要即时变化的东西</param>
    /// <param name="changeTime">改变的时间</param>
    /// <param name="isBet">判断是不是下注</param>
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero,
        bool isAddComma, UpdateTextDelegate updateText = null, long curCoin = 0, bool isBet = false,float changeTime = 0.5f)
    {
        // Tweens a float from curCoin to targetCount over changeTime; each step floors the value,
        // caps it at 9999999999 and formats it, with nine-digit zero padding taking precedence
        // over thousands separators, then runs updateText so dependent layout follows.
        mTablePotChange = DOTween.To((value) =>
        {
            long beforeValue = (long)(Mathf.Floor(value));  //向下取整
            long curPlayerPot = beforeValue;
            if (curPlayerPot > 9999999999)
            {
                curPlayerPot = 9999999999;
            }
            string tmpValue = curPlayerPot.ToString();
            if (isAddLeftZero)
            {
                tmpValue = tmpValue.PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                tmpValue = MoneyConvert.GetThousandsSeparator(curPlayerPot);
            }
            targetText.text = tmpValue;
            if (updateText != null) updateText();
        }, curCoin, targetCount, changeTime).OnComplete(() =>
        {
            mTablePotChange = null;
            // Completion writes the exact target rather than the last floored step, and in
            // separator mode prefixes a plus sign only for a positive bet amount, e.g. 2500
            // becomes a plus followed by its separated form.
            if (isAddLeftZero)
            {
                targetText.text = targetCount.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                if(isBet && targetCount > 0)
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
}
