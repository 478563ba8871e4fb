/*
 * Drives one seat of a two-card table game. A seat is either empty, showing a sit button, or
 * occupied, showing an avatar, a name, a chip count, a bet badge, a dealer marker and a two-card
 * hand. InitChair or InitPlayerHead first sets the seat up. The round then runs through
 * ShowMoneyData for bets, MoveCard, PaizhuoziAnimation or RecyclingCard to bring cards into the
 * hand, RotHandCard to turn them face up, and ShowWinOrLoss for the result, and HiddenSieves
 * resets everything for the next round. The chip total is kept in curChairJeeton, which several of
 * these methods write and HiddenSieves reads back to restore the chip text, while card faces are
 * drawn through UIGame10Root.SpliceCard. Pressing the sit button sends an open-input-money request
 * and opens a buy-in page when the account holds at least the room minimum.
 */
using ClientProto;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// One instance sits on each seat; every reference below is wired in the inspector and used without
/// null checks, apart from a few in PaizhuoziAnimation.
/// </summary>
public class UIGame10Player : MonoBehaviour
{
    /// <summary>
    /// 坐下按钮
    /// </summary>
    [SerializeField]
    private GameObject imgSit;

    /// <summary>
    /// 庄家图片
    /// </summary>
    [SerializeField]
    private GameObject imgBander;

    /// <summary>
    /// 等待图片
    /// </summary>
    [SerializeField]
    private GameObject imgWait;

    /// <summary>
    /// 玩家信息
    /// </summary>
    [SerializeField]
    private GameObject grey;

    /// <summary>
    /// 玩家名称
    /// </summary>
    [SerializeField]
    private Text playerName;

    /// <summary>
    /// 玩家筹码
    /// </summary>
    [SerializeField]
    private Text playerJetton;

    /// <summary>
    /// 加入金币
    /// </summary>
    [SerializeField]
    private Text addCoinNum;

    /// <summary>
    /// 获胜时的筹码 没有了
    /// </summary>
    [SerializeField]
    private GameObject mCoin;

    /// <summary>
    /// 点数
    /// </summary>
    [SerializeField]
    private Image sieveNum;

    /// <summary>
    /// 点数图片
    /// </summary>
    [SerializeField]
    private Sprite[] sieveNums;

    /// <summary>
    /// 获胜提示
    /// </summary>
    [SerializeField]
    private GameObject win;

    /// <summary>
    /// Background and icon sprites picked by InitPlayerHead: indices 1, 2 and 3 style the local
    /// player's seat, and indices 0, 4 and 5 style other players' seats, so at least six entries
    /// are needed.
    /// </summary>
    [SerializeField]
    private Sprite[] coinBg;

    /// <summary>
    /// Arrow sprites for the result badge; only index 0 is read, on a win.
    /// </summary>
    [SerializeField]
    private Sprite[] arrows;

    /// <summary>
    /// 输赢
    /// </summary>
    [SerializeField]
    private GameObject winOrLoss;

    [SerializeField]
    private GameObject winOrLoss1;

    /// <summary>
    /// 牌的移动
    /// </summary>
    [SerializeField]
    private GameObject leftCard;

    /// <summary>
    /// 手里牌
    /// </summary>
    [SerializeField]
    private Image[] leftCardHand;

    /// <summary>
    /// 玩家牌的状态
    /// </summary>
    [SerializeField]
    private GameObject greyMask;

    /// <summary>
    /// 玩家转
    /// </summary>
    [SerializeField]
    private GameObject selfCircle;

    public delegate void RecycleCard();

    /// <summary>
    /// Callback that ChangeTextCount runs after every intermediate text update, for example to
    /// resize a badge as its number grows.
    /// </summary>
    public delegate void UpdateTextDelegate();

    #region 特效

    /// <summary>
    /// 播放牌的起源点
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;

    /// <summary>
    /// 座位号
    /// </summary>
    private int mChairID = -1;

    /// <summary>
    /// 自己的座位号
    /// </summary>
    private int mSelf;

    /// <summary>
    /// 房间ID
    /// </summary>
    private string mRoomID;

    /// <summary>
    /// Particle root that follows the left table card; child 0 bursts when the card arrives and
    /// child 1 trails it during the flight, and both children must carry a ParticleSystem.
    /// </summary>
    [SerializeField]
    private GameObject mPsRootGo1;

    [SerializeField]
    private GameObject mPsRootGo2;

    /// <summary>
    /// Start pose for both particle roots; the _v variants below are used instead when the seat is
    /// rotated about z (see PaizhuoziAnimation).
    /// </summary>
    [SerializeField]
    private Transform mRpStartTf;

    [SerializeField]
    private Transform mRpEndTf1;

    [SerializeField]
    private Transform mRpEndTf2;

    [SerializeField]
    private Transform mRpStartTf_v;

    [SerializeField]
    private Transform mRpEndTf1_v;

    [SerializeField]
    private Transform mRpEndTf2_v;

    /// <summary>
    /// Point that MoveCard starts the hand from before sliding it to its resting place.
    /// </summary>
    [SerializeField]
    private Transform centerCard;

    /// <summary>
    /// Left and right cards shown on the table during PaizhuoziAnimation before they fly into the
    /// hand; the _v pair holds the resting poses for rotated seats.
    /// </summary>
    [SerializeField]
    private Image mSurpriseCardImg;

    [SerializeField]
    private Image mSurpriseCardImg1;

    [SerializeField]
    private Image mSurpriseCardImg_v;

    [SerializeField]
    private Image mSurpriseCardImg1_v;

    /// <summary>
    /// Table card resting positions captured in Start, so PaizhuoziAnimation can put the cards back
    /// after the previous round moved them into the hand.
    /// </summary>
    private Vector3 mCurTbCardL;

    private Vector3 mCurTbCardR;

    private Vector3 mCurTbCardL_v;

    private Vector3 mCurTbCardR_v;

    #endregion

    /// <summary>
    /// mScreenCard左滑垛子牌
    /// mScreenCard1右滑垛子牌
    /// </summary>
    [SerializeField]
    private GameObject[] screenCard;

    /// <summary>
    /// Reference transforms whose local positions RestoreSCard copies back onto screenCard after
    /// RecyclingCard moved them.
    /// </summary>
    [SerializeField]
    private Transform[] serCard;

    //左牌填充点
    private Vector3 handCardL = new Vector3(-114f, 21f, 0f);

    //右牌填充点
    private Vector3 handCardR = new Vector3(-74.3f, 21, 0f);

    /// <summary>
    /// 垛子牌开始点
    /// </summary>
    private Vector3 screenCard1 = new Vector3(-46, -210, 0f);

    //垛子牌开始点
    private Vector3 screenCard2 = new Vector3(75, 210, 0f);

    private enSceneStatus CurSceneStaus;

    /// <summary>
    /// Backing field for mName; InitChair clears it directly to an empty string.
    /// </summary>
    private string myName;

    /// <summary>
    /// 玩家名字
    /// </summary>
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

    /// <summary>
    /// Last known chip total of the seat; it is written by InitPlayerHead, AddChips, InitChair and
    /// ShowWinOrLoss, and HiddenSieves shows it again.
    /// </summary>
    private long curChairJeeton;

    /// <summary>
    /// Holds the most recent tween started by ChangeTextCount and is set back to null when that
    /// tween completes.
    /// </summary>
    private Tweener mTablePotChange;

    public long curJetton
    {
        get { return this.curChairJeeton; }
    }

    /// <summary>
    /// Captures the starting poses once. This must happen before the first PaizhuoziAnimation,
    /// which restores the table cards to these positions.
    /// </summary>
    private void Start()
    {
        mCurTbCardL = mSurpriseCardImg.transform.localPosition;

        mCurTbCardR = mSurpriseCardImg1.transform.localPosition;

        mCurTbCardL_v = mSurpriseCardImg_v.transform.localPosition;

        mCurTbCardR_v = mSurpriseCardImg1_v.transform.localPosition;

        // The dealer marker's local position is pinned to this value by Update.
        banderPos = imgBander.transform.localPosition;
    }

    private Vector3 banderPos = Vector3.zero;

    /// <summary>
    /// Runs every frame and snaps the dealer marker back to the position captured in Start, so any
    /// move applied to it by other code lasts at most one frame.
    /// </summary>
    private void Update()
    {
        if(imgBander.transform.localPosition != banderPos)
        {
            imgBander.transform.localPosition = banderPos;
        }
    }

    /// <summary>
    /// The listener is added here and removed in OnDisable, so turning the seat off and on again
    /// does not register SitDown twice.
    /// </summary>
    private void OnEnable()
    {
        imgSit.GetComponent<Button>().onClick.AddListener(SitDown);
    }

    private void OnDisable()
    {
        imgSit.GetComponent<Button>().onClick.RemoveListener(SitDown);
    }

    /// <summary>
    /// Drops the avatar sprite reference when the seat is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        grey.GetComponent<Image>().sprite = null;
    }

    /// <summary>
    /// 初始化玩家信息
    /// </summary>
    /// <param name="memberInfo">Member info.</param>
    /// <param name="self">If set to <c>true</c> self.</param>
    public void InitPlayerHead(RoomMember memberInfo, bool self)
    {
        // Makes the player panel visible before it is filled in.
        grey.SetActive(true);

        string strIcon = memberInfo.icon;

        int iconVa = 0;

        // A null or empty icon string falls back to head sprite 0; any other value goes to
        // Int32.Parse, which throws a FormatException on text that is not a whole number.
        if (strIcon == null || (strIcon != null && strIcon.Length == 0))
        {
            iconVa = 0;
        }
        else
        {
            iconVa = Int32.Parse(strIcon);
        }
        grey.GetComponent<Image>().sprite = UGUITools.GetHeadSprite(iconVa);

        playerName.text = memberInfo.name;//  玩家名称

        mName = memberInfo.name;//           玩家的名字


        // Clears the sit button, the dealer marker, the result badges, the bet badge and the win
        // prompt left over from the seat's previous state.
        HiddenOtherData();

        // The chip total is both stored and shown, so HiddenSieves can restore this value later.
        curChairJeeton = memberInfo.jetton;

        playerJetton.text = MoneyConvert.GetThousandsSeparator(memberInfo.jetton);//  玩家带入的钱

        // The local player's seat is styled with coinBg 1, 2 and 3 and gets the selfCircle
        // highlight; every other seat uses coinBg 0, 4 and 5.
        if (self)
        {//自己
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
    /// 下注加筹码
    /// </summary>
    /// <param name="coin"></param>
    public void AddChips(long coin)
    {
        // The argument replaces the stored total instead of being added to it, so callers pass the
        // new chip count. For example, AddChips(5000) stores 5000 whatever the seat held before.
        curChairJeeton = coin;

        playerJetton.text = MoneyConvert.GetThousandsSeparator(coin);
    }

    /// <summary>
    /// 隐藏其他信息
    /// </summary>
    private void HiddenOtherData()
    {
        imgSit.SetActive(false);

        imgBander.SetActive(false);//     庄家图片

        winOrLoss.SetActive(false);

        winOrLoss1.SetActive(false);

        grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);

        win.SetActive(false);
    }

    /// <summary>
    /// 获取正在玩的玩家
    /// </summary>
    public void HiddenOtherSit(bool show)
    {
        // Sets the sit button to the given state; show = true makes it visible.
        imgSit.SetActive(show);
    }

    /// <summary>
    /// 没有玩家 初始化座位
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="chairId"></param>
    public void InitChair(string roomId, int chairId)
    {
        // Resets the seat to its empty look and clears its name, chip total and avatar.
        grey.SetActive(false);

        winOrLoss.SetActive(false);

        winOrLoss1.SetActive(false);

        grey.GetComponent<Image>().sprite = null;//      没有玩家     不显示头像

        playerName.text = string.Empty;//        没有玩家       不显示玩家名

        curChairJeeton = 0;

        mRoomID = roomId;

        // Stores the seat number plus one. SitDown subtracts one again for sitNum but passes the
        // stored value unchanged to the buy-in page; for example, chairId 0 gives mChairID 1 and
        // sitNum 0.
        mChairID = chairId + 1;

        myName = string.Empty;//         玩家名字隐藏

        // Stops both particle children of the first root only, then hides the two table cards.
        mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();

        mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示玩家下注信息
    /// </summary>
    /// <param name="show"></param>
    /// <param name="bet"></param>
    /// <param name="jetton"></param>
    /// <param name="anim"></param>
    public void ShowMoneyData(bool show, long bet, long jetton, bool anim = true)
    {
        // The bet badge is shown or hidden according to show before any number is written to it.
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(show);

        long curCoin = jetton;

        if (anim)
        {
            // Start and end are both jetton, so the chip text does not count up; it is only
            // rewritten over the default 0.5 seconds.
            ChangeTextCount(curCoin, playerJetton, false, true, null, jetton);
            // The bet counts up from 0 to bet. After each step the callback sizes the badge
            // background to the text width plus 50 and puts the icon 5 units inside its left edge;
            // for a text 70 wide the background becomes 120 wide and the icon sits at x = -60 + 5
            // = -55.
            ChangeTextCount(bet, addCoinNum, false, true, delegate
            {
                float textWidth = addCoinNum.preferredWidth;

                addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 50, 26);

                addCoinNum.transform.parent.Find("Image").localPosition = new Vector3(-(textWidth + 50) / 2.0f + 5, 0, 0);

            }, 0L);
        }
        else
        {
            // Without animation both numbers are written at once, and the badge is not resized.
            playerJetton.text = MoneyConvert.GetThousandsSeparator(curCoin);

            addCoinNum.text = MoneyConvert.GetThousandsSeparator(bet);
        }
    }

    /// <summary>
    /// 显示庄家标志
    /// </summary>
    /// <param name="show"></param>
    public void ShowBander(bool show)
    {
        imgBander.SetActive(show);
    }

    /// <summary>
    /// 查找庄家显示
    /// </summary>
    /// <returns></returns>
    public Transform FindActiveDTransform()
    {
        // Returns the dealer marker only while it is active on its own; a hidden marker gives
        // null.
        if (imgBander.gameObject.activeSelf)
        {
            return imgBander.transform;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// For the dealer seat, this shows the marker and records its first world position as mInitPos
    /// (only while mInitPos is still zero). It places the marker at oldDTra when one is given,
    /// otherwise at mInitPos, and returns a zero-length move back to mInitPos; for any other seat
    /// it hides the marker and returns null.
    /// </summary>
    public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)
    {
        if (isDPlayer)
        {
            imgBander.gameObject.SetActive(true);

            if (mInitPos == Vector3.zero)
            {//动画的开始位置
                mInitPos = imgBander.transform.position;
            }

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
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0f);
            }
            else
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0f);
            }
        }
        imgBander.gameObject.SetActive(false);
        return null;
    }

    /// <summary>
    /// 显示等待
    /// </summary>
    /// <param name="show"></param>
    public void ShowWait(bool show)
    {
        // Shows or hides the wait image together with the first two children of greyMask, so
        // greyMask needs at least two children.
        imgWait.SetActive(show);

        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 显示点数
    /// </summary>
    /// <param name="Num">Number.</param>
    public void ShowSieveAni(int[] Num)
    {
        // A null array leaves the card faces and the point unchanged; RotHandCard relies on this
        // when it is called without values.
        if (Num == null)
        {
            return;
        }
        // Only the first two entries are read, so Num needs at least two values.
        UIGame10Root.GetInstance().SpliceCard(leftCard.transform.GetChild(0).GetComponent<Image>(), Num[0]);

        UIGame10Root.GetInstance().SpliceCard(leftCard.transform.GetChild(1).GetComponent<Image>(), Num[1]);

        // The point is the last digit of the sum of the units and tens digits of both values;
        // higher digits are ignored. For example, Num = {23, 45} gives 3 + 2 + 5 + 4 = 14, which
        // selects sieveNums[4], so sieveNums needs ten entries for indices 0 to 9.
        int digitSum = Num[0] % 10 + Num[0] / 10 % 10 + Num[1] % 10 + Num[1] / 10 % 10;
        if (digitSum > 9)
        {
            sieveNum.sprite = sieveNums[digitSum % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[digitSum];
        }
    }

    /// <summary>
    /// 赢了多少 输了多少 剩余金币
    /// </summary>
    /// <param name="isWin"></param>
    /// <param name="winCoin"></param>
    /// <param name="lossCoin"></param>
    /// <param name="rema"></param>
    /// <param name="bet"></param>
    public void ShowWinOrLoss(bool isWin, long winCoin, long lossCoin, long rema, long bet)
    {
        // The new chip total is stored in every case, but only a win changes the display here;
        // after a loss the stored total appears once HiddenSieves runs.
        mCoin.SetActive(false);

        curChairJeeton = rema;

        if (isWin)
        {
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];

            // The chip counter starts from rema - winCoin, so it rolls up from the total before
            // the win. For example, rema 12000 and winCoin 2000 count from 10000 to 12000.
            StartCoroutine(ShowBet(true, winCoin, rema, bet, rema - winCoin));

            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, then shows the result badge with winCoin, sizes its background with the
    /// same width-plus-50 rule as the bet badge, and floats it to local y 34 over one second.
    /// </summary>
    private IEnumerator ShowBet(bool show, long winCoin, long rema,long bet, long curCoin = 0)
    {
        yield return new WaitForSeconds(0.1f);

        win.SetActive(false);

        winOrLoss.SetActive(show);

        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(winCoin);

        float textWidth = winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;

        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 50, 26);

        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(textWidth + 50) / 2.0f + 5, 0, 0);

        // The chip counter only starts once the badge has finished moving; with no winnings the
        // badge still moves but the chip text is left as it is.
        if (winCoin > 0)
        {
            winOrLoss.transform.DOLocalMoveY(34, 1f).OnComplete(delegate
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
    /// 水晶球赢牌提示
    /// </summary>
    /// <param name="wins"></param>
    public void ShowWin(bool wins)
    {
        // The win prompt is hidden again 1.5 seconds later whatever wins was, unless HiddenSieves
        // stops the coroutine first.
        win.SetActive(wins);

        StartCoroutine(Hadelen());
    }

    private IEnumerator Hadelen()
    {
        yield return new WaitForSeconds(1.5f);

        win.SetActive(false);
    }

    /// <summary>
    /// 坐下
    /// </summary>
    private void SitDown()
    {
        // The open-input-money request and the click sound happen before the coin check, so they
        // run even when the player cannot afford the seat.
        SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;

        CS_OPEN_INPUT_MONEY openInputMoneyObj = new CS_OPEN_INPUT_MONEY()
        {
            cmd = (int)ClientProto.command.CMD_OPEN_INPUT_MONEY,
            gameid = roomInfo.gameid,
            sitNum = mChairID - 1
        };

        string openInputMoneyStr = JsonUtility.ToJson(openInputMoneyObj);

        NetworkManager.Send(openInputMoneyStr, false);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));

        // The room's minimum buy-in is read from a JSON string kept inside the room-enter data.
        AduQProto.FixRoomTexasInfo fixRoomInfo = JsonUtility.FromJson<AduQProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);

        // Compares the account's coin balance with the room minimum: a smaller balance only shows
        // a tip, while an equal or larger one opens the buy-in page.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixRoomInfo.minGold)
        {
            Debug.Log("钱数太少坐不下去");

            UIGame10Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
        }
        else
        {
            // Records this seat as the local player's chosen seat.
            mSelf = mChairID;

            Debug.Log("坐下:" + mChairID);

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

            // If the page cannot be pushed or lacks the buy-in component, nothing further happens.
            GameObject pageObj = UGUITools.Push(UGUITools.S_GAME10_UIBDBUY, GameConfig.GAME_NAME_BANDARDADU);

            if (pageObj != null)
            {
                UIBdADQBuyPage page = pageObj.GetComponent<UIBdADQBuyPage>();

                if (page != null)
                {
                    AccountBaseInfo userinfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

                    // Passes the account balance, the room minimum, the room id and the one-based
                    // seat number to the buy-in page.
                    page.OpenTakeCoinPage(userinfo.coin, fixRoomInfo.minGold, 0, mRoomID, mChairID, false);
                }
            }
        }
    }

    /// <summary>
    /// 梭哈下注界面
    /// </summary>
    /// <param name="minCoin"></param>
    /// <param name="maxCoin"></param>
    /// <param name="tableCoin"></param>
    /// <param name="index"></param>
    public void ShowStakes(int minCoin, int maxCoin, long tableCoin, int index)
    {
        // Opens the stakes page and forwards the four values unchanged; nothing happens if the
        // page or its component is missing.
        GameObject pageObj = UGUITools.Push(UGUITools.S_GAME10_UIBDSTAKES, GameConfig.GAME_NAME_BANDARDADU);

        if (pageObj != null)
        {
            UIBandarADQStakesPage page = pageObj.GetComponent<UIBandarADQStakesPage>();

            if (page != null)
            {
                page.OpenStakes(minCoin, maxCoin, tableCoin, index);
            }
        }
    }

    #region 下注之后的一系列操作-隐藏点数

    /// <summary>
    /// 隐藏点
    /// </summary>
    public void HiddenSieves()
    {
        // Cancels coroutines started on this component, such as a pending ShowBet or the delayed
        // hide from ShowWin, so they cannot show stale results after the reset; DOTween tweens are
        // not stopped here.
        StopAllCoroutines();

        // Rewrites the chip text from the stored total, replacing whatever a count-up had reached.
        playerJetton.text = MoneyConvert.GetThousandsSeparator(curChairJeeton);

        greyMask.SetActive(false);

        mCoin.SetActive(false);//                                    收回筹码

        win.SetActive(false);//                                      获胜提示
         
        sieveNum.gameObject.SetActive(false);//                      初始点数隐藏

        winOrLoss.SetActive(false);//                                赢或者输了给用户提示

        winOrLoss1.SetActive(false);

        addCoinNum.transform.parent.gameObject.SetActive(false);//   加入金币

        imgWait.SetActive(false);

        mSurpriseCardImg.gameObject.SetActive(false);//幸运牌

        mSurpriseCardImg1.gameObject.SetActive(false);//幸运牌

        mPsRootGo1.SetActive(false);

        mPsRootGo2.SetActive(false);

        leftCard.SetActive(false);

        // Both hand cards go back to zero rotation with their backs showing, which is the starting
        // state RotHandCard expects before it flips them.
        leftCardHand[0].transform.localRotation = Quaternion.Euler(Vector3.zero);

        leftCardHand[0].gameObject.SetActive(true);

        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(true);

        leftCardHand[1].transform.localRotation = Quaternion.Euler(Vector3.zero);

        leftCardHand[1].gameObject.SetActive(true);

        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(true);

        // Moves the recycle cards back to their reference positions at full scale, ready for the
        // next RecyclingCard.
        RestoreSCard();
    }

    /// <summary>
    /// 隐藏或者显示遮罩
    /// </summary>
    /// <param name="show"></param>
    public void HiddenMask(bool show)
    {
        // Shows or hides the whole mask, unlike ShowWait, which only toggles two of its children.
        greyMask.SetActive(show);
    }

    #endregion

    #region 改变金币数量

    /// <summary>
    /// 改变金币数字
    /// </summary>
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText = null, long curCoin = 0, bool isBet = false, float changeTime = 0.5f)
    {    
        // Tweens a float from curCoin to targetCount over changeTime. Each step floors the value,
        // caps it at 9999999999 and formats it; the completion handler then writes the exact long,
        // because a float cannot hold every large whole number exactly.
        mTablePotChange = DOTween.To((value) =>
        {
            long targetTemp = (long)Mathf.Floor(value);

            if (targetTemp > 9999999999)
            {//限制数字长度
                targetTemp = 9999999999;
            }

            string str = targetTemp.ToString();

            // Zero-padding takes priority over comma formatting; for example, 1234 with
            // isAddLeftZero becomes "000001234".
            if (isAddLeftZero)
            {
                str = str.PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                str = MoneyConvert.GetThousandsSeparator(targetTemp);
            }

            targetText.text = str;

            // Runs after the text is set, so a callback that measures preferredWidth sees the new
            // number.
            if (updateText != null)
            {
                updateText();
            }
        }, curCoin, targetCount, changeTime).OnComplete(delegate
        {
            mTablePotChange = null;

            if (isAddLeftZero)
            {
                targetText.text = targetCount.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                // The "+" sign appears only in the final text, and only for bets above zero; the
                // frames in between show the number without it.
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

    #endregion

    /// <summary>
    /// 下注之后的一系列操作-移动扑克牌
    /// </summary>
    public void MoveCard()
    {
        Debug.Log("游戏开始运行");

        // Puts the hand at the centre card's local position and slides it to the local origin in
        // 0.3 seconds.
        leftCard.transform.localPosition = centerCard.localPosition;

        leftCard.SetActive(true);

        leftCard.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f);
    }

    /// <summary>
    /// 下注之后的一系列操作-桌子上的扑克牌飞
    /// </summary>
    public IEnumerator PaizhuoziAnimation(int[] cardCount)
    {
        // Coroutine for one deal. It resets the table cards, sets the hand faces and the point,
        // flies particle trails to the table for 0.3 seconds, then bursts and reveals the table
        // cards. After a further 1 second the cards move into the hand over 0.5 seconds, and 1
        // second later the hand is shown face up, about 2.7 seconds in all when the particle roots
        // are set.
        if (mPsRootGo1 != null && mPsRootGo2 != null)
        {
            mPsRootGo1.SetActive(false);

            mPsRootGo2.SetActive(false);
        }

        if (mSurpriseCardImg != null)
        {
            mSurpriseCardImg.gameObject.SetActive(false);

            // A positive z component in the seat's local rotation quaternion marks a seat rotated
            // about z. Such seats use the _v resting positions and a forced 90-degree z angle.
            if (gameObject.transform.localRotation.z > 0)
            {
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf1.rotation.x, mRpEndTf1.rotation.y, 90));

                mSurpriseCardImg.transform.localPosition = mCurTbCardL_v;
            }
            else
            {
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mRpEndTf1.rotation.eulerAngles);

                mSurpriseCardImg.transform.localPosition = mCurTbCardL;
            }

            mSurpriseCardImg1.gameObject.SetActive(false);

            if (gameObject.transform.localRotation.z > 0)
            {
                mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf2.rotation.x, mRpEndTf2.rotation.y, 90));

                mSurpriseCardImg1.transform.localPosition = mCurTbCardR_v;
            }
            else
            {
                mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(mRpEndTf2.rotation.eulerAngles);

                mSurpriseCardImg1.transform.localPosition = mCurTbCardR;
            }
        }

        leftCard.SetActive(false);

        // cardCount must hold at least two values; unlike ShowSieveAni there is no null check, so
        // a null array throws here.
        for (int i = 0; i < 2; i++)
        {
            Image img = leftCard.transform.GetChild(i).GetComponent<Image>();

            UIGame10Root.GetInstance().SpliceCard(img, cardCount[i]);// 设置生成的牌的点数
        }

        //获取玩家的牌点的和
        int digitSum = cardCount[0] % 10 + cardCount[0] / 10 % 10 + cardCount[1] % 10 + cardCount[1] / 10 % 10;
        // Same last-digit point rule as ShowSieveAni, applied to the dealt values.
        if (digitSum > 9)
        {
            sieveNum.sprite = sieveNums[digitSum % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[digitSum];
        }

        if (mPsRootGo1 != null)
        {
            if (gameObject.transform.localRotation.z > 0)//如果是竖屏显示型的
            {
                mPsRootGo1.transform.localPosition = mRpStartTf_v.localPosition;

                mPsRootGo1.transform.localRotation = Quaternion.Euler(mRpStartTf_v.localRotation.eulerAngles.x, 0.0f, 0.0f);

                mPsRootGo1.transform.localScale = mRpEndTf1_v.localScale;
            }
            else
            {
                mPsRootGo1.transform.localPosition = mRpStartTf.localPosition;

                mPsRootGo1.transform.localRotation = Quaternion.Euler(mRpStartTf.localRotation.eulerAngles.x, 0.0f, 0.0f);

                mPsRootGo1.transform.localScale = mRpEndTf1.localScale;
            }

            // Each root is activated, then both its children are stopped, so nothing is playing
            // before the trail starts.
            mPsRootGo1.SetActive(true);

            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();

            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

            if (gameObject.transform.localRotation.z > 0)//如果是竖屏显示型的
            {
                mPsRootGo2.transform.localPosition = mRpStartTf_v.localPosition;

                mPsRootGo2.transform.localRotation = Quaternion.Euler(mRpStartTf_v.localRotation.eulerAngles.x, 0.0f, 0.0f);

                mPsRootGo2.transform.localScale = mRpEndTf2_v.localScale;
            }
            else
            {
                mPsRootGo2.transform.localPosition = mRpStartTf.localPosition;

                mPsRootGo2.transform.localRotation = Quaternion.Euler(mRpStartTf.localRotation.eulerAngles.x, 0.0f, 0.0f);

                mPsRootGo2.transform.localScale = mRpEndTf2.localScale;
            }


            mPsRootGo2.SetActive(true);

            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();

            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

            // The trail (child 1) plays during the 0.3-second flight to the end pose; the burst
            // (child 0) waits until arrival.
            mPsRootGo1.transform.GetChild(1).gameObject.SetActive(true);

            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

            mPsRootGo2.transform.GetChild(1).gameObject.SetActive(true);

            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

            // Rotated seats fly to the _v end transforms, and other seats fly to the plain ones.
            if (gameObject.transform.localRotation.z > 0)//如果是竖屏显示型的
            {
                mPsRootGo1.transform.DOMove(mRpEndTf1_v.position, 0.3f);

                mPsRootGo1.transform.DOLocalRotate(mRpEndTf1_v.localRotation.eulerAngles, 0.3f);

                mPsRootGo1.transform.DOScale(new Vector3(mRpEndTf1_v.localScale.x * 1f, mRpEndTf1_v.localScale.y * 1f, mRpEndTf1_v.localScale.z * 1f), 0.15f).SetDelay(0.3f);
            }
            else
            {
                mPsRootGo1.transform.DOMove(mRpEndTf1.position, 0.3f);

                mPsRootGo1.transform.DOLocalRotate(mRpEndTf1.localRotation.eulerAngles, 0.3f);

                mPsRootGo1.transform.DOScale(new Vector3(mRpEndTf1.localScale.x * 1f, mRpEndTf1.localScale.y * 1f, mRpEndTf1.localScale.z * 1f), 0.15f).SetDelay(0.3f);
            }

            if (gameObject.transform.localRotation.z > 0)//如果是竖屏显示型的
            {
                mPsRootGo2.transform.DOMove(mRpEndTf2_v.position, 0.3f);

                mPsRootGo2.transform.DOLocalRotate(mRpEndTf2_v.localRotation.eulerAngles, 0.3f);

                mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2_v.localScale.x * 1f, mRpEndTf2_v.localScale.y * 1f, mRpEndTf2_v.localScale.z * 1f), 0.15f).SetDelay(0.3f);
            }
            else
            {
                mPsRootGo2.transform.DOMove(mRpEndTf2.position, 0.3f);

                mPsRootGo2.transform.DOLocalRotate(mRpEndTf2.localRotation.eulerAngles, 0.3f);

                mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2.localScale.x * 1f, mRpEndTf2.localScale.y * 1f, mRpEndTf2.localScale.z * 1f), 0.15f).SetDelay(0.3f);
            }

            // This wait matches the 0.3-second flight, so the burst starts where the trail ends.
            yield return new WaitForSeconds(0.3f);

            mPsRootGo1.transform.GetChild(0).gameObject.SetActive(true);

            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

            mPsRootGo2.transform.GetChild(0).gameObject.SetActive(true);

            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

            // The trail is stopped 0.1 seconds into the burst, and the table cards appear at that
            // same moment.
            yield return new WaitForSeconds(0.1f);

            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

            mPsRootGo1.transform.GetChild(1).gameObject.SetActive(false);

            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

            mPsRootGo2.transform.GetChild(1).gameObject.SetActive(false);

            if (mSurpriseCardImg != null)
            {
                UIGame10Root.GetInstance().SpliceCard(mSurpriseCardImg, cardCount[0]);

                mSurpriseCardImg.gameObject.SetActive(true);

                UIGame10Root.GetInstance().SpliceCard(mSurpriseCardImg1, cardCount[1]);

                mSurpriseCardImg1.gameObject.SetActive(true);
            }

            // The burst runs for 0.3 seconds and is then stopped and hidden.
            yield return new WaitForSeconds(0.3f);

            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();

            mPsRootGo1.transform.GetChild(0).gameObject.SetActive(false);

            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();

            mPsRootGo2.transform.GetChild(0).gameObject.SetActive(false);
        }

        // Keeps the revealed table cards in view for one second before they fly into the hand.
        yield return new WaitForSeconds(1f);

        // Each table card moves to its hand fill point and takes on the scale and rotation of the
        // matching hand card, so the swap in HiddenTableCard and HiddenCard is not noticeable.
        mSurpriseCardImg.transform.DOLocalMove(handCardL, 0.5f);

        mSurpriseCardImg.transform.DOScale(leftCardHand[0].transform.localScale, 0.5f);

        mSurpriseCardImg.transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);


        mSurpriseCardImg1.transform.DOLocalMove(handCardR, 0.5f);

        mSurpriseCardImg1.transform.DOScale(leftCardHand[1].transform.localScale, 0.5f);

        mSurpriseCardImg1.transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f);

        yield return new WaitForSeconds(1f);

        // Hides the table cards, which also shows the point, then shows the hand with both backs
        // hidden, that is face up.
        HiddenTableCard(false);

        HiddenCard(true, false, false);
    }

    /// <summary>
    /// 隐藏桌面上的牌
    /// </summary>
    /// <param name="show"></param>
    /// <param name="bg"></param>
    private void HiddenTableCard(bool show, bool bg = false)
    {
        // The point is shown in every case, whatever show is.
        sieveNum.gameObject.SetActive(true);

        mSurpriseCardImg.gameObject.SetActive(show);

        mSurpriseCardImg1.gameObject.SetActive(show);

        // Returns early if the left table card has no card back child; otherwise both table cards'
        // backs are set to bg, so the right card must have the same child.
        if (mSurpriseCardImg.transform.Find("BigDragCardBack") == null)
        {
            return;
        }

        mSurpriseCardImg.transform.Find("BigDragCardBack").gameObject.SetActive(bg);

        mSurpriseCardImg1.transform.Find("BigDragCardBack").gameObject.SetActive(bg);
    }

    /// <summary>
    /// 隐藏手里的牌
    /// </summary>
    /// <param name="show"></param>
    /// <param name="bgL"></param>
    /// <param name="bgR"></param>
    public void HiddenCard(bool show, bool bgL, bool bgR)
    {
        // Shows or hides the hand and sets each card back on its own; passing false for a card
        // back leaves that card face up.
        leftCard.SetActive(show);

        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(bgL);

        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(bgR);
    }

    /// <summary>
    /// 回收卡牌
    /// </summary>
    /// <param name="num"></param>
    public void RecyclingCard(int[] num)//接受点数
    {
        // Fills the two recycle cards with num[0] and num[1], so num needs at least two values,
        // then flies them to the hand fill points while shrinking them to 0.3.
        Debug.Log("回收卡牌");

        for (int i = 0; i < 2; i++)
        {
            UIGame10Root.GetInstance().SpliceCard(screenCard[i].GetComponent<Image>(), num[i]);
        }

        screenCard[0].SetActive(true);

        screenCard[1].SetActive(true);

        screenCard[0].transform.DOLocalMove(handCardL, 0.5f);

        screenCard[0].transform.DOScale(new Vector3(0.3f,0.3f,0), 0.5f);

        screenCard[0].transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);

        screenCard[1].transform.DOLocalMove(handCardR, 0.5f);

        screenCard[1].transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.5f);

        // All three tweens last 0.5 seconds, so the completion of the right card's rotation marks
        // the end of the whole move. The recycle cards are then hidden and the hand takes their
        // faces, face up.
        screenCard[1].transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f).OnComplete(delegate
        {
            screenCard[0].SetActive(false);

            screenCard[1].SetActive(false);

            SetCardNum(num);//--------------------------------------------设置点数--------------------------------

            HiddenCard(true, false, false);
        });
    }

    /// <summary>
    /// 恢复起初的位置
    /// </summary>
    private void RestoreSCard()
    {
        // Puts both recycle cards back at full scale and at the serCard reference positions; their
        // rotation is not reset here.
        screenCard[0].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        screenCard[0].GetComponent<RectTransform>().localPosition = serCard[0].localPosition;


        screenCard[1].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        screenCard[1].GetComponent<RectTransform>().localPosition = serCard[1].localPosition;
    }

    /// <summary>
    /// 翻牌
    /// </summary>
    /// <param name="Num"></param>
    public void RotHandCard(int[] Num = null)
    {
        // When Num is null, ShowSieveAni changes nothing and the flip runs with the faces already
        // set.
        ShowSieveAni(Num);

        leftCard.SetActive(true);

        sieveNum.gameObject.SetActive(true);

        // Flips the left card and then the right card, each in two 0.2-second quarter turns about
        // y, 0.8 seconds in all. Each card back is hidden at the 90-degree point, where the card
        // is edge-on, so the face swap is not seen.
        Sequence cs = DOTween.Sequence();

        cs.Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(delegate {

            leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(false);
        }));

        cs.Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));


        cs.Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(delegate {

            leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(false);

        })); ;

        cs.Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f));
    }

    /// <summary>
    /// 显示卡牌点数
    /// </summary>
    public void ShowCardEnd()
    {
        // Only shows the point; the card faces must already be set by another call.
        sieveNum.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置点数
    /// </summary>
    /// <param name="num"></param>
    public void SetCardNum( int[] num)
    {
        // Sets both hand card faces from num[0] and num[1] without changing the point display.
        for (int i = 0; i < 2; i++)
        {
            UIGame10Root.GetInstance().SpliceCard(leftCardHand[i].GetComponent<Image>(), num[i]);
        }
    }
}
