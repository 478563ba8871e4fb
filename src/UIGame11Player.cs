/*
 * Drives one seat's display at a card table and lets the local user claim an empty seat. InitChair
 * records the room and seat and clears the seat, and InitPlayerHead then fills in the occupant's
 * head, name and chips. During a round, ShowMoneyData, SetCard, ShowCard and ShowSieveAni update
 * bets, cards and the points badge. ShowWinOrLoss starts the delayed ShowBet coroutine, which
 * counts the chip text up or down through ChangeTextCount, and HiddenSieves clears all of this for
 * the next round. curChairJeeton holds the seat's last known chip total across these calls, and
 * the seat button routes to SitDown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIGame11Player : MonoBehaviour {
    [SerializeField]
    private GameObject imgSit;                      //坐下按钮
    [SerializeField]
    private GameObject imgBander;                   //庄家图片
    [SerializeField]
    private GameObject imgWait;                     //等待图片
    [SerializeField]
    private GameObject grey;                        //头像
    [SerializeField]
    private Text playerName;                        //玩家名字
    [SerializeField]
    private Text playerJetton;                      //玩家筹码
    [SerializeField]
    private Text addCoinNum;                        //下注数
    [SerializeField]
    private GameObject mCoin;                        //筛子里金币
    [SerializeField]
    private Image sieveNum;                         //筛子数字
    [SerializeField]
    private Image sieveNum10;                       //个位数为0的时候
    [SerializeField]
    private GameObject threeA;                      //一一一
    [SerializeField]
    private GameObject threeKong;                   //十十十
    [SerializeField]
    private Sprite[] sieveNums;                     //筛子数字源
    [SerializeField]
    private GameObject win;                         //赢家胜利
    [SerializeField]
    private Sprite[] coinBg;                        //龙虎金币背景
    [SerializeField]
    private Sprite[] arrows;
    [SerializeField]
    private GameObject winOrLoss;                   //赢的钱数
    [SerializeField]
    private GameObject winOrLoss1;                  //外框
    [SerializeField]
    private GameObject leftCard;                    //左边牌
    [SerializeField]
    private GameObject greyMask;                    //遮罩
    [SerializeField]
    private GameObject selfCircle;                  //自己的圈圈

    /// <summary>
    /// Index of the next card slot under leftCard that SetCard fills; it cycles 0, 1, 2 and wraps
    /// back to 0.
    /// </summary>
    private int cardNum;                            //牌的张数
    /// <summary>
    /// Stored one-based (chairId + 1) by InitChair; -1 until then.
    /// </summary>
    private int mChairID = -1;                      //座椅号
    private string mRoomID;                         //房间ID
    private string myName;                          //自己的名字
    /// <summary>
    /// Last known chip total; set by InitPlayerHead, AddChips and ShowWinOrLoss, zeroed by
    /// InitChair, and redrawn by HiddenSieves.
    /// </summary>
    private long curChairJeeton = 0;                //当前座椅玩家的筹码数
    private Tweener mTablePotChange;
    /// <summary>
    /// World position of the banker image, captured on its first activation in SetDPlayer;
    /// Vector3.zero means not captured yet.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;        //初始值的位置
    /// <summary>
    /// Local position of the banker image, captured in Start; Update pins the image back to it.
    /// </summary>
    private Vector3 banderPos = Vector3.zero;

    public string mName
    {
        get
        {
            return myName;
        }
        set
        {
            myName = value;
        }
    }

    public long curJetton
    {
        get
        {
            return curChairJeeton;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Must run before Update uses banderPos; otherwise Update would pin the image to the
        // origin.
        banderPos = imgBander.transform.localPosition;
    }

    void Update()
    {
        // Any change to the banker image's local position, including the position SetDPlayer
        // writes, is reverted on the next frame.
        if (imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so repeated enable/disable cycles never stack
        // duplicate SitDown handlers.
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

    /// <summary>
    /// 初始化座位上玩家
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="self"></param>
    public void InitPlayerHead(ClientProto.RoomMember memberInfo, bool self)
    {
        grey.SetActive(true);
        //获取头像
        string icon = memberInfo.icon;
        int iconvalue = 0;
        // A null or empty icon falls back to head 0; any other value must parse as an integer, or
        // int.Parse throws FormatException.
        if (icon == null || icon != null && icon.Length == 0)
        {
            iconvalue = 0;
        }
        else
        {
            iconvalue = int.Parse(icon);
        }

        grey.GetComponent<Image>().sprite = UGUITools.GetHeadSprite(iconvalue);
        playerName.text = memberInfo.name;        //座椅上玩家名字
        myName = memberInfo.name;
        // Hides the sit button, banker image and result panels so a newly seated player starts
        // with a clean seat.
        HiddenOtherData();
        curChairJeeton = memberInfo.jetton;
        playerJetton.text =  MoneyConvert.GetThousandsSeparator( memberInfo.jetton);   //座椅上玩家筹码

        // Self and other seats use different coinBg sprites (indices 1, 2, 1, 3 versus 0, 4, 0,
        // 5), so coinBg needs at least six entries.
        if (self)
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[2];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[1];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[3];
            selfCircle.SetActive(true);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[1];
        }
        else
        {
            grey.transform.Find("ImgMoney").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImgMoney/Image").GetComponent<Image>().sprite = coinBg[4];
            grey.transform.Find("ImageAddCoin/ImageBg").GetComponent<Image>().sprite = coinBg[0];
            grey.transform.Find("ImageAddCoin/Image").GetComponent<Image>().sprite = coinBg[5];
            selfCircle.SetActive(false);
            winOrLoss.transform.Find("ImageBg").GetComponent<Image>().sprite = coinBg[0];
        }
    }

    /// <summary>
    /// 添加筹码
    /// </summary>
    /// <param name="coin"></param>
    public void AddChips(long coin)
    {
        curChairJeeton = coin;
        playerJetton.text = MoneyConvert.GetThousandsSeparator(coin);
    }

    /// <summary>
    /// 隐藏的时候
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
    /// 隐藏座椅是否显示
    /// </summary>
    /// <param name="show"></param>
    public void HiddenOtherSit(bool show)
    {
        imgSit.SetActive(show);
    }

    /// <summary>
    /// 初始化桌子上面座椅
    /// </summary>
    /// <param name="chairId"></param>
    /// <param name="roomId"></param>
    public void InitChair(string roomId,int chairId)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        curChairJeeton = 0;
        mRoomID = roomId;
        // Example: chairId 0 is stored as 1, and SitDown sends 1 - 1 = 0 to the server but passes
        // 1 to the buy page.
        mChairID = chairId + 1;
        myName = string.Empty;
    }

    public delegate void UpdateTextDelegate();
    /// <summary>
    /// 显示座椅上玩家的筹码跟下注
    /// </summary>
    /// <param name="show"></param>
    public void ShowMoneyData(bool show, long bet, long jetton,bool anim = true,bool isEnd = false)
    {
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(show);
        long tablePoint = jetton;
        if (anim)
        {
            ChangeTextCount(tablePoint, playerJetton, false, true, null, jetton);
            ChangeTextCount(bet, addCoinNum, false, true, () =>
            {
                // Runs on every tween step so the bet background grows with the text: width = text
                // width + 50, and the icon sits 5 units inside its left edge.
                float x = addCoinNum.preferredWidth;
                addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(x + 50, 26);
                addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(x + 50) / 2 + 5, 0, 0);

            });
        }
        else
        {
            // Without animation the texts jump straight to their final values, with no '+' prefix
            // and no background resize.
            playerJetton.text = MoneyConvert.GetThousandsSeparator(tablePoint);
            addCoinNum.text = MoneyConvert.GetThousandsSeparator(bet);
        }
    }

    /// <summary>
    /// 庄闲显示
    /// </summary>
    /// <param name="show"></param>
    public void ShowBander(bool show)
    {
        imgBander.SetActive(show);
    }

    /// <summary>
    /// 找到当前激活d位置
    /// </summary>
    /// <returns></returns>
    public Transform FindActiveDTransform()
    {
        if (imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }

        return null;
    }

    /// <summary>
    /// 设置庄家显示
    /// </summary>
    /// <param name="isDPlayer"></param>
    /// <param name="oldDTra"></param>
    public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)   //isImmediately，true时不播动画    
    {
        if (isDPlayer)
        {
            imgBander.gameObject.SetActive(true);
            // The first activation records where the banker image sits by default, in world space.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = imgBander.transform.position;
            }

            // The image starts at the previous banker position when one is given, then tweens to
            // its own default position.
            if (oldDTra != null)
            {
                imgBander.transform.position = oldDTra.position;
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }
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
            // Hiding the image returns null instead of a tween, so callers must null-check before
            // chaining.
            imgBander.gameObject.SetActive(false);
        }
        return null;
    }

    /// <summary>
    /// 显示等待
    /// </summary>
    /// <param name="show"></param>
    public void ShowWait(bool show)
    {
        imgWait.SetActive(show);
        // Only the first two children of greyMask are toggled, so greyMask needs at least two
        // children.
        for (int i = 0; i < 2; i++)
        {

            greyMask.transform.GetChild(i).gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 设置牌的设置
    /// </summary>
    /// <param name="cardN"></param>
    public void SetCard(int cardN)
    {
        // Writes into the current slot before advancing. Example: three calls fill slots 0, 1 and
        // 2, and a fourth call overwrites slot 0.
        leftCard.transform.GetChild(cardNum).GetComponent<Image>().sprite = UIGame11Root.GetInstance().GetPokerSprite(cardN);

        if (cardNum >= 2)
        {
            cardNum = 0;
        }
        else
        {
            cardNum = cardNum + 1;
        }
    }

    /// <summary>
    /// 显示牌
    /// </summary>
    public void ShowCard(int num)
    {
        // Reveals card num by hiding its back image; HiddenSieves turns the backs on again.
        leftCard.transform.GetChild(num).Find("BigDragCardBack").gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 显示点数
    /// </summary>
    /// <param name="Num"></param>
    public void ShowSieveAni(int[] Num)
    {
        // Each card value is capped at 10, so every value of 10 or more counts as 10.
        int one = GetPokerNum(Num[0]) >= 10 ? 10 : GetPokerNum(Num[0]);
        int two = GetPokerNum(Num[1]) >= 10 ? 10 : GetPokerNum(Num[1]);
        int three = GetPokerNum(Num[2]) >= 10 ? 10 : GetPokerNum(Num[2]);
        Debug.Log("第一个数" + one + "第二个数" + two + "第三个数" + three);
        // Example: cards worth 5, 7 and 9 sum to 21, which is shown as sieveNums[1]; cards worth
        // 4, 6 and 10 sum to 20, which shows sieveNum10 because the last digit is 0.
        int sum = one + two + three;
        // Three capped tens and three ones have their own images and are checked before the sum
        // rules.
        if (one >= 10 && two >= 10 && three >= 10)
        {
            threeKong.SetActive(true);
        }
        else if (one == 1 && two == 1 && three == 1)
        {
            threeA.SetActive(true);
        }
        else if (sum >= 10)
        {
            if (sum % 10 == 0)
            {
                sieveNum10.gameObject.SetActive(true);
            }
            else
            {
                sieveNum.sprite = sieveNums[sum % 10];
                sieveNum.gameObject.SetActive(true);
            }
        }
        else
        {
            // A sum under 10 indexes sieveNums directly, so sieveNums needs entries 0 through 9.
            sieveNum.sprite = sieveNums[sum];
            sieveNum.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 赢金币
    /// </summary>
    public void ShowWinOrLoss(bool isWin, long winCoin, long lossCoin, long rema, long bet)
    {
        // curChairJeeton is updated right away, but the visible result waits 1.5 s inside ShowBet.
        mCoin.SetActive(false);

        curChairJeeton = rema;

        if (isWin)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            // The count starts from the pre-result amount. Example: rema 1000 and winCoin 200
            // count from 800 up to 1000.
            StartCoroutine(ShowBet(true, winCoin, rema, bet, rema - winCoin));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            // Example: rema 600 and lossCoin 400 count from 1000 down to 600.
            StartCoroutine(ShowBet(true, lossCoin, rema, bet, rema + lossCoin));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    /// <summary>
    /// 显示赢的钱
    /// </summary>
    /// <param name="show"></param>
    /// <param name="bet"></param>
    IEnumerator ShowBet(bool show, long winCoin, long rema, long bet, long curCoin = 0)
    {
        // The delay lets the win image from ShowWin show first; that image is hidden here.
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
        winOrLoss.SetActive(show);
        winOrLoss1.SetActive(show);
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(winCoin);
        float x = winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        // Sizes the background to the amount text: a text width of 100 gives width 150 and puts
        // the arrow at -70.
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(x + 50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(x + 50) / 2 + 5, 0, 0);
        // Starts the frame at 30% scale and the panel at a fixed low point, then grows the frame
        // to full size and raises the panel to y 34 over one second.
        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78f, 0);
        winOrLoss1.transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        // The chip text counts only after a positive amount or with no bet; a zero amount with a
        // bet only moves the panel.
        if (winCoin > 0 || bet == 0)
        {
            winOrLoss.transform.DOLocalMoveY(34, 1f).OnComplete(() =>
            {
                ChangeTextCount(rema, playerJetton, false, true, null, curCoin);
            });
        }
        else
        {
            winOrLoss.transform.DOLocalMoveY(34, 1f);
        }
    }

    /// <summary>
    /// 显示赢家
    /// </summary>
    /// <param name="wins"></param>
    public void ShowWin(bool wins)
    {
        win.SetActive(wins);
        // The win image hides itself after 1.5 s unless HiddenSieves stops the coroutine first.
        StartCoroutine(Hadelen());
    }

    /// <summary>
    /// 隐藏赢的图片
    /// </summary>
    /// <returns></returns>
    IEnumerator Hadelen()
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);
    }

    /// <summary>
    /// 坐下
    /// </summary>
    private void SitDown()
    {
        // The open-input-money request is sent with the zero-based seat before the coin check, so
        // it goes out even when the check below stops the sit-down.
        ClientProto.SC_CMD_ROOM_ENTER_body mRoomData = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        ClientProto.CS_OPEN_INPUT_MONEY req = new ClientProto.CS_OPEN_INPUT_MONEY
        {
            cmd = (int)ClientProto.command.CMD_OPEN_INPUT_MONEY,
            gameid = mRoomData.gameid,
            sitNum = mChairID - 1
        };

        string json = JsonUtility.ToJson(req);
        NetworkManager.Send(json, false);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));

        // Room limits come from a JSON string inside the room-enter data; minGold is both the
        // sit-down threshold and a buy-page argument.
        DaduProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<DaduProto.FixRoomTexasInfo>(mRoomData.roomInfo.fixRoomPrivate);
        //是否钱数太低
        if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < texasInfo.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame11Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The buy page receives the one-based mChairID and the room id stored by InitChair.
        GameObject buyPage = UGUITools.Push(UGUITools.S_GAME11_UIBDSKBUY, GameConfig.GAME_NAME_BANDARDADU);
        if (buyPage != null)
        {
            UIBandarSaKongBuyPage page = buyPage.GetComponent<UIBandarSaKongBuyPage>();
            if (page != null)
            {
                ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                page.OpenTakeCoinPage(accountInfo.coin, texasInfo.minGold, texasInfo.bandarBuyIn, mRoomID, mChairID, false);
            }
        }
    }

    /// <summary>
    /// 筹码
    /// </summary>
    /// <param name="minCoin"></param>
    public void ShowStakes(int minCoin, int maxCoin, long tableCoin, int index)
    {
        GameObject stakesPage = UGUITools.Push(UGUITools.S_GAME11_UIBDSKSTAKES, GameConfig.GAME_NAME_BANDARDADU);
        if (stakesPage != null)
        {
            UIBandarSaKongStakesPage page = stakesPage.GetComponent<UIBandarSaKongStakesPage>();
            if (page != null)
            {
                page.OpenStakes(minCoin, maxCoin, tableCoin, index);
            }
        }
    }

    /// <summary>
    /// 隐藏骰子
    /// </summary>
    public void HiddenSieves()
    {
        // Stops pending ShowBet and Hadelen coroutines so they cannot re-show result panels after
        // this reset.
        StopAllCoroutines();
        // Drops any partly counted chip text back to the stored total.
        playerJetton.text = MoneyConvert.GetThousandsSeparator(curChairJeeton);
        greyMask.SetActive(false);
        mCoin.SetActive(false);
        win.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        sieveNum10.gameObject.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        leftCard.SetActive(false);
        threeA.SetActive(false);
        threeKong.SetActive(false);
        // Puts the back image on each of the three card slots so they start face down next round.
        for (int i = 0; i < 3; i++)
        { 
            leftCard.transform.GetChild(i).Find("BigDragCardBack").gameObject.SetActive(true);
        }
    }

    public void HiddenMask(bool show)
    {
        greyMask.SetActive(show);
    }

    /// <summary>
    /// 筹码变化
    /// </summary>
    /// <param name="targetCount"></param>
    /// <param name="targetText"></param>
    /// <param name="isAddLeftZero"></param>
    /// <param name="isAddComma"></param>
    /// <param name="updateText"></param>
    /// <param name="curCoin"></param>
    /// <param name="isBet"></param>
    /// <param name="changeTime"></param>
    public void ChangeTextCount(long targetCount, Text targetText,
        bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText = null, long curCoin = 0,bool isBet = false, float changeTime = 0.5f)
    {
        // DOTween steps a float from curCoin to targetCount over changeTime seconds. Each step
        // floors the value, caps it at 9999999999 and formats it. A nine-digit zero-padded format
        // takes precedence over the comma format. The tween is kept in mTablePotChange until it
        // completes.
        mTablePotChange = DOTween.To((value) =>
        {
            var temp = (long)Mathf.Floor(value);
            var tempTarget = temp;
            if (tempTarget > 9999999999)
                tempTarget = 9999999999;

            string tempStr = tempTarget.ToString();
            
            if (isAddLeftZero)
                tempStr = tempStr.PadLeft(9, '0');
            else if (isAddComma)
            {
                tempStr = MoneyConvert.GetThousandsSeparator(tempTarget);
            }

            targetText.text = tempStr;
            // The optional callback runs after every text change, for example so ShowMoneyData can
            // resize the bet background.
            if (updateText != null) updateText();
        }, curCoin, targetCount, changeTime).OnComplete(delegate
        {
            mTablePotChange = null;

            // The completion handler rewrites the exact long target, because the float steps can
            // lose precision on large amounts. Example: with isBet true and a target of 500, the
            // final text is "+" followed by the formatted 500.
            if (isAddLeftZero)
                targetText.text = targetCount.ToString().PadLeft(9, '0');
            else if (isAddComma)
            {
                if (isBet && targetCount > 0)//添加加注额
                {
                    targetText.text = "+" + MoneyConvert.GetThousandsSeparator(targetCount);
                }          
                else
                {
                    targetText.text = MoneyConvert.GetThousandsSeparator(targetCount);
                }   
            }
            else
                targetText.text = targetCount.ToString();
        });
    }

    /// <summary>
    /// 发牌开始的时候
    /// </summary>
    public void MoveCard()
    {
        Debug.Log("游戏开始运行");
        leftCard.SetActive(true);
    }

    /// <summary>
    /// Maps server card ids to values 1–13 across four blocks: 1–13, 17–29 (minus 16), 33–45 (minus
    /// 32) and 49–61 (minus 48). Example: 20 gives 4 and 45 gives 13. Any other id is logged and
    /// returns -1.
    /// </summary>
    int GetPokerNum(int iServerPokerID)
    {
        int localPokerNum = 0;
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            localPokerNum = iServerPokerID;
            return localPokerNum;
        }
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            localPokerNum = iServerPokerID - 16;
            return localPokerNum;
        }
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            localPokerNum = iServerPokerID - 32;
            return localPokerNum;
        }
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            localPokerNum = iServerPokerID - 48;
            return localPokerNum;
        }
        else
        {
            Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
            return -1;
        }
    }
}
