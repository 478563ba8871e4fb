/*
 * Drives one seat of a card table: avatar, name, chip balance, bet label, dealer marker, win or
 * loss popup, and the animations that reveal, flip and discard the seat's two cards. InitChair
 * empties the seat and InitPlayerHead fills it. The round methods (MoveCard, PaizhuoziAnimation or
 * RotHandCard, RecyclingCard, ShowWinOrLoss) are called from outside, and HiddenSieves puts the
 * seat back for the next round. The cached chip count curChairJeeton is what HiddenSieves restores
 * the balance text to, and ChangeTextCount rolls numbers over time with DOTween. Card faces and
 * the points digit come from two-element value arrays through UIGame9Root.SpliceCard and the
 * sieveNums sprites.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class UIGame9Player : MonoBehaviour
{
    [SerializeField]
    private GameObject imgSit;
    [SerializeField]
    private GameObject imgBander;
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
    /// <summary>
    /// Indexed by the points total reduced to one digit, so it needs at least ten sprites, indices
    /// 0 to 9.
    /// </summary>
    [SerializeField]
    private Sprite[] sieveNums;
    [SerializeField]
    private GameObject win;
    /// <summary>
    /// InitPlayerHead reads indices 0 to 5: 1, 2 and 3 for the local player's seat, and 0, 4 and 5
    /// for other seats.
    /// </summary>
    [SerializeField]
    private Sprite[] coinBg;
    /// <summary>
    /// Index 0 is the win arrow and index 1 the loss arrow.
    /// </summary>
    [SerializeField]
    private Sprite[] arrows;
    [SerializeField]
    private GameObject winOrLoss;
    [SerializeField]
    private GameObject winOrLoss1;
    [SerializeField]
    private GameObject leftCard;
    [SerializeField]
    private Image[] leftCardHand;
    /// <summary>
    /// ShowWait toggles its first two children, while HiddenMask and HiddenSieves toggle the object
    /// itself.
    /// </summary>
    [SerializeField]
    private GameObject greyMask;
    [SerializeField]
    private GameObject selfCircle;
    private int mSelf;
    private string mRoomID;
    #region 筹码与开牌
    /// <summary>
    /// Particle roots for the reveal; each needs two ParticleSystem children, which
    /// PaizhuoziAnimation plays in a fixed order.
    /// </summary>
    [SerializeField]
    private GameObject mPsRootGo1;
    [SerializeField]
    private GameObject mPsRootGo2;
    /// <summary>
    /// Start and end transforms for the particle flights; the _v set is used when the seat is
    /// rotated about z, as tested in PaizhuoziAnimation.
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
    

    [SerializeField]
    private Transform centerCard;
    #endregion

    /// <summary>
    /// Face-up cards shown on the table during the reveal before they fly to the hand.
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
    /// Discard cards animated by RecyclingCard; serCard holds their resting positions, which
    /// RestoreSCard puts back.
    /// </summary>
    [SerializeField]
    private GameObject[] screenCard;
    [SerializeField]
    private Transform[] serCard;
 
    
    /// <summary>
    /// World position the dealer marker tweens to; it is filled on the first SetDPlayer(true) while
    /// it is still Vector3.zero.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;
    /// <summary>
    /// One-based seat number set by InitChair; it stays -1 until then.
    /// </summary>
    private int mChairID = -1;
    /// <summary>
    /// Local targets where revealed and discarded cards land over the hand.
    /// </summary>
    private Vector3 handCardL = new Vector3(-114f, 21f, 0f);
    private Vector3 handCardR = new Vector3(-74.3f, 21f, 0f);
    private Vector3 screenCard1 = new Vector3(-46f, -210f, 0f);
    private Vector3 screenCard2 = new Vector3(75f, 210f, 0f);
    /// <summary>
    /// Cached in Start; Update pins the marker to it.
    /// </summary>
    private Vector3 banderPos = Vector3.zero;
    /// <summary>
    /// Start positions of the two table cards, restored at the start of each reveal.
    /// </summary>
    private Vector3 mCurTbCardL;
    private Vector3 mCurTbCardR;
    private Vector3 mCurTbCardL_v;
    private Vector3 mCurTbCardR_v;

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
    /// Last known chip count, set by InitPlayerHead, AddChips and ShowWinOrLoss and zeroed by
    /// InitChair.
    /// </summary>
    public long curJetton
    {
        get
        {
            return curChairJeeton;
        }
    }
    private string myName;
    private long curChairJeeton;
    /// <summary>
    /// Caches the initial local positions before any animation moves these objects.
    /// </summary>
    private void Start()
    {
        mCurTbCardL = mSurpriseCardImg.transform.localPosition;
        mCurTbCardR = mSurpriseCardImg1.transform.localPosition;
        mCurTbCardL_v = mSurpriseCardImg.transform.localPosition;
        mCurTbCardR_v = mSurpriseCardImg1.transform.localPosition;
         banderPos = this.imgBander.transform.localPosition;
    }

    private void Update()
    {
        // Runs every frame and snaps the dealer marker back to its cached local position, so any
        // move made elsewhere, including through SetDPlayer, is undone by the next frame.
        if (this.imgBander.transform.localPosition != this.banderPos)
        {
            this.imgBander.transform.localPosition = this.banderPos;
        }
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable so repeated enable cycles leave a single listener.
        this.imgSit.GetComponent<Button>().onClick.AddListener(this.SitDown);
    }

    private void OnDisable()
    {
        this.imgSit.GetComponent<Button>().onClick.RemoveListener(this.SitDown);
    }

    private void OnDestroy()
    {
        // Releases the avatar sprite reference when the seat is destroyed.
        this.grey.GetComponent<Image>().sprite = null;
    }

    /// <summary>
    /// 加载头像
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="self"></param>
    public void InitPlayerHead(ClientProto.RoomMember memberInfo, bool self)
    {
        // Fills an occupied seat. The avatar index comes from the icon string: null or empty gives
        // 0, and anything else goes through int.Parse, which throws FormatException on non-numeric
        // text.
        grey.SetActive(true);
        string icon = memberInfo.icon;
        int iconInt = 0;

        if ((icon == null) || (icon != null) &&  icon.Length == 0)
        {
            iconInt = 0;
        }
        else
        {
            iconInt = int.Parse(icon);
        }      

        grey.GetComponent<Image>().sprite = UGUITools.GetHeadSprite(iconInt);

        playerName.text = memberInfo.name;
        myName = memberInfo.name;
        // Hides the seat button, marker, both popups, bet label and win banner before the balance
        // is written.
        HiddenOtherData();
        curChairJeeton = memberInfo.jetton;
        playerJetton.text = MoneyConvert.GetThousandsSeparator(memberInfo.jetton);
        // The local player's seat gets the self variants of the coin backgrounds and the highlight
        // circle; other seats get the default variants.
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
    /// Replaces the cached count rather than adding to it, and shows it without animation.
    /// </summary>
    public void AddChips(long coin)
    {
        curChairJeeton = coin;
        playerJetton.text = MoneyConvert.GetThousandsSeparator(coin);
    }

    private void HiddenOtherData()
    {
        imgSit.SetActive(false);
        imgBander.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(false);
        win.SetActive(false);
    }

    public void HiddenOtherSit(bool show)
    {
        imgSit.SetActive(show);
    }

    /// <summary>
    /// Empties the seat: it hides the avatar and popups, clears the name and cached chips, and
    /// stops the two particle children of mPsRootGo1. chairId is stored plus one, so index 0
    /// becomes seat 1, and SitDown subtracts it again for the server.
    /// </summary>
    public void InitChair(string roomId, int chairId)
    {
        grey.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        grey.GetComponent<Image>().sprite = null;
        playerName.text = string.Empty;
        curChairJeeton = 0;
        mRoomID = roomId;
        mChairID = chairId + 1;
        myName = string.Empty;
        mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
        mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the bet label and updates balance and bet. With anim, the balance tween runs
    /// from jetton to jetton, so it lands without visible counting, and the bet counts up from 0
    /// over 0.5 s.
    /// </summary>
    public void ShowMoneyData(bool show, long bet, long jetton,bool anim = true,bool isEnd = false)
    {
        //加载筹码钱数
        grey.transform.Find("ImageAddCoin").gameObject.SetActive(show);

        long targetNum = 0;
        targetNum = jetton;
        if (anim)
        {
            ChangeTextCount(targetNum, playerJetton, false, true, null, jetton);

                // Each step resizes the bet background to the text width plus 50 by 26 and pins
                // the icon 5 units inside its left edge; a 100-wide text gives a 150-wide
                // background and the icon at x = -70.
                ChangeTextCount(bet, addCoinNum, false, true, () =>
                {
                    float x = addCoinNum.preferredWidth;
                    addCoinNum.transform.parent.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(x + 50, 26);
                    addCoinNum.transform.parent.transform.Find("Image").localPosition = new Vector3(-(x + 50) / 2 + 5, 0, 0);
                }, 0, false, 0.5f);
           
        }
        else
        {
            // Without animation both labels are written at once.
            playerJetton.text = MoneyConvert.GetThousandsSeparator(targetNum);
            addCoinNum.text = MoneyConvert.GetThousandsSeparator(bet);            
        }       
        
    }

    public void ShowBander(bool show)
    {
        imgBander.SetActive(show);
    }

    /// <summary>
    /// Returns the marker only while it is active, else null; the result fits SetDPlayer's oldDTra
    /// parameter.
    /// </summary>
    public Transform FindActiveDTransform()
    {
        if (this.imgBander.gameObject.activeSelf)
        {
            return this.imgBander.transform;
        }
        return null;
    }

    /// <summary>
    /// Shows or hides this seat's dealer marker and returns its tween, or null when hidden. The
    /// marker is first placed at oldDTra's world position, or at mInitPos when oldDTra is null,
    /// then tweened to mInitPos.
    /// </summary>
    public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)
    {
        if (isDPlayer)
        {
            imgBander.gameObject.SetActive(isDPlayer);
            // Cached only while still zero, so a marker whose start is exactly the world origin is
            // read again on every call.
            if (mInitPos == Vector3.zero)
            {
                this.mInitPos = this.imgBander.transform.position;
            }
            if (oldDTra != null)
            {               
                imgBander.transform.position = (oldDTra.position);
            }
            else
            {
                imgBander.transform.position = mInitPos;
            }

            if (isImmediately)
            {
                // Duration 0, so the marker reaches mInitPos on DOTween's next update; the Tween
                // is returned for the caller to chain or wait on.
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
            }
            else
            {
                return imgBander.GetComponent<RectTransform>().DOMove(mInitPos, 0);
            }
        }
        else
        {
            imgBander.gameObject.SetActive(false);
            return null;
        }
    }

    /// <summary>
    /// 等待开牌
    /// </summary>
    /// <param name="show"></param>
    public void ShowWait(bool show)
    {
        // Shows the wait marker and the first two children of greyMask, which must have at least
        // two children; greyMask's own active state is left to HiddenMask.
        imgWait.SetActive(show);
        for (int i = 0; i < 2; i++)
        {
            greyMask.transform.GetChild(i).gameObject.SetActive(show);
        }              
    }

    /// <summary>
    /// 播放筛子动画
    /// </summary>
    /// <param name="Num">点数编号</param>
    public void ShowSieveAni(int[] Num = null)
    {
        // Null leaves cards and points unchanged. Otherwise the first two values set the two card
        // faces and the points sprite.
        if (Num == null)
        {
            return;
        }
        UIGame9Root.GetInstance().SpliceCard(leftCard.transform.GetChild(0).GetComponent<Image>(), Num[0]);
        UIGame9Root.GetInstance().SpliceCard(leftCard.transform.GetChild(1).GetComponent<Image>(), Num[1]);

        // Adds the ones and tens digits of both values and keeps the last digit: {23, 45} gives 3
        // + 2 + 5 + 4 = 14, shown with sieveNums[4]; {12, 30} gives 6, used as is.
        int tol = (Num[0] % 10 + Num[0] / 10 % 10 + Num[1] % 10 + Num[1] / 10 % 10);
        if (tol > 9)
        {
            sieveNum.sprite = sieveNums[tol % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[tol];
        }

    }

    /// <summary>
    /// 胜利与失败
    /// </summary>
    /// <param name="winCoin"></param>
    /// <param name="lossCoin"></param>
    /// <param name="bet"></param>
    /// <param name="isWin"></param>
    public void ShowWinOrLoss(bool isWin, long winCoin, long lossCoin,long rema,long bet)
    {
        // Hides the coin icon, records rema as the new cached balance, and picks the arrow and
        // text colour. It then starts ShowBet with the balance from before the result as the
        // counting start.
        mCoin.SetActive(false);
        curChairJeeton = rema;
        if (isWin)
        {            
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[0];
            // The win start is rema - winCoin: rema 1500 and winCoin 500 roll the balance from
            // 1000 up to 1500.
            StartCoroutine(ShowBet(true, winCoin,rema,bet, rema - winCoin));
            // Set right after StartCoroutine; ShowBet's 1.5 s wait means the colour is in place
            // before the text shows.
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.green;
        }
        else
        {            
            winOrLoss.transform.Find("Image").GetComponent<Image>().sprite = arrows[1];
            // The loss start is rema + lossCoin: rema 800 and lossCoin 200 roll the balance from
            // 1000 down to 800.
            StartCoroutine(ShowBet(true, lossCoin,rema,bet, rema + lossCoin));
            winOrLoss.transform.Find("Text").GetComponent<Text>().color = Color.red;
        }
    }

    IEnumerator ShowBet(bool show,long winCoin, long rema, long bet,long curCoin = 0)
    {
        // Waits 1.5 s, the same delay Hadelen uses, so the win banner is gone when the amount
        // popup appears.
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);        
        winOrLoss.SetActive(show);
        winOrLoss1.SetActive(show);
        // Writes the amount and sizes its background as in ShowMoneyData: text width plus 50 by
        // 26, with the icon 5 units from the left edge.
        winOrLoss.transform.Find("Text").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(winCoin);
        float x = winOrLoss.transform.Find("Text").GetComponent<Text>().preferredWidth;
        winOrLoss.transform.Find("ImageBg").GetComponent<RectTransform>().sizeDelta = new Vector2(x + 50, 26);
        winOrLoss.transform.Find("Image").localPosition = new Vector3(-(x + 50) / 2 + 5, 0, 0);
        // The popup starts at scale 0.3 and y = -78, then over 1 s grows to full size and rises to
        // y = 34.
        winOrLoss1.GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
        winOrLoss.GetComponent<RectTransform>().localPosition = new Vector3(6.7f, -78f, 0f);
        winOrLoss1.transform.DOScale(new Vector3(1,1,1),1);
        // The balance counts from curCoin to rema only when winCoin is positive or no bet was
        // placed; otherwise the popup moves and the balance text stays as it was.
        if (winCoin > 0 || bet == 0)
            winOrLoss.transform.DOLocalMoveY(34f, 1).OnComplete(() =>
            {
                ChangeTextCount(rema, playerJetton, false, true, null,curCoin);
            });
        else
            winOrLoss.transform.DOLocalMoveY(34f, 1);
    }

    /// <summary>
    /// Shows or hides the win banner, and in both cases Hadelen hides it again 1.5 s later.
    /// </summary>
    public void ShowWin(bool wins)
    {
        win.SetActive(wins);
        StartCoroutine(Hadelen());
    }

    IEnumerator Hadelen()
    {
        yield return new WaitForSeconds(1.5f);
        win.SetActive(false);        
    }

    /// <summary>
    /// Click handler of the seat button. It sends the open-input-money command with the zero-based
    /// seat index and plays the click sound, then reads the room's private settings from
    /// roomInfo.fixRoomPrivate.
    /// </summary>
    private void SitDown()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body bodyEnter = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
        
        ClientProto.CS_OPEN_INPUT_MONEY openMoney = new ClientProto.CS_OPEN_INPUT_MONEY()
        {
            cmd = (int)ClientProto.command.CMD_OPEN_INPUT_MONEY,
            gameid = bodyEnter.gameid,
            sitNum = mChairID - 1
        };
        string sr = JsonUtility.ToJson(openMoney);
        NetworkManager.Send(sr, false);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));    

        // The minimum check comes after the request has been sent; below minGold the method shows
        // the tip and stops before opening the buy page.
        BandarQProto.FixRoomTexasInfo room = JsonUtility.FromJson<BandarQProto.FixRoomTexasInfo>(bodyEnter.roomInfo.fixRoomPrivate);
        if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < room.minGold)
        {
            Debug.Log("钱数太少坐不下去");
            UIGame9Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        mSelf = mChairID;

        Debug.Log("坐下:" + mChairID);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Opens the buy-in page with the account balance, room minimum, bandarBuyIn, room id and
        // one-based seat; if the push or the component lookup gives null, nothing opens.
        GameObject page = UGUITools.Push(UGUITools.S_GAME9_UIBDQBUY, GameConfig.GAME_NAME_BANDARDADU);
        if (page != null)
        {
            UIBdQBuyPage takeCoin = page.GetComponent<UIBdQBuyPage>();
            if (takeCoin != null)
            {
                ClientProto.AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

                 takeCoin.OpenTakeCoinPage(info.coin, room.minGold,  room.bandarBuyIn, mRoomID, mChairID, false);
            }

        }
    }

    /// <summary>
    /// Opens the stakes page and passes the limits, table coin and index straight through; nothing
    /// opens if the page or its component is missing.
    /// </summary>
    public void ShowStakes(int minCoin, int maxCoin, long tableCoin,int index)
    {
        GameObject page = UGUITools.Push(UGUITools.S_GAME9_UIBDQSTAKES, GameConfig.GAME_NAME_BANDARDADU);
        if (page != null)
        {
            UIBandarQStakesPage stakes = page.GetComponent<UIBandarQStakesPage>();
            if (stakes != null)
            {
                stakes.OpenStakes(minCoin, maxCoin,tableCoin,index);
            }
        }
    }

    /// <summary>
    /// 隐藏筛子
    /// </summary>
    public void HiddenSieves()
    {
        // Resets the seat between rounds. StopAllCoroutines cancels coroutines started on this
        // component, such as a pending ShowBet or Hadelen, before the balance text is rewritten
        // from the cached count.
        StopAllCoroutines();
        playerJetton.text = MoneyConvert.GetThousandsSeparator(curChairJeeton);
        greyMask.SetActive(false);
        mCoin.SetActive(false);
        win.SetActive(false);
        sieveNum.gameObject.SetActive(false);
        winOrLoss.SetActive(false);
        winOrLoss1.SetActive(false);
        addCoinNum.transform.parent.gameObject.SetActive(false);
        imgWait.SetActive(false);
        mSurpriseCardImg.gameObject.SetActive(false);
        mSurpriseCardImg1.gameObject.SetActive(false);
        mPsRootGo1.SetActive(false);
        mPsRootGo2.SetActive(false);
        leftCard.SetActive(false);
        // Hand cards go back to zero rotation with their backs shown, so RotHandCard can flip them
        // from 0 to 180 degrees again.
        leftCardHand[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[0].gameObject.SetActive(true);
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        leftCardHand[1].transform.localRotation = Quaternion.Euler(Vector3.zero);
        leftCardHand[1].gameObject.SetActive(true);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(true);
        // Returns the discard cards to rest after RecyclingCard left them shrunk at the hand.
        RestoreSCard();
    }

    /// <summary>
    /// 遮罩层
    /// </summary>
    /// <param name="show"></param>
    public void HiddenMask(bool show)
    {
        // Toggles the whole mask, including the children that ShowWait controls.
        greyMask.SetActive(show);
    }
    /// <summary>
    /// 金币变动
    /// </summary>
    /// <param name="targetCount"></param>
    /// <param name="targetText"></param>
    /// <param name="isAddLeftZero"></param>
    /// <param name="isAddComma"></param>
    /// <param name="updateText"></param>
    /// <param name="curCoin"></param>
    /// <param name="isBet"></param>
    public void ChangeTextCount(long targetCount, Text targetText, bool isAddLeftZero, bool isAddComma, UpdateTextDelegate updateText = null,long curCoin = 0,bool isBet = false, float changeTime = 0.5f)
    {
        // Counts a label from curCoin to targetCount over changeTime with a float tween. Each step
        // floors the value, caps it at 9999999999 and formats it: nine-digit zero padding takes
        // precedence over thousand separators, which take precedence over plain digits. updateText
        // runs after every step. Example: curCoin 1000, target 1500, step value 1249.7 prints 1249
        // with separators.
        mTablePotChange = DOTween.To(delegate (float value)
        {
            // A float holds integers exactly only up to 16,777,216, so large balances can show
            // rounded in-between values; the completion step writes the exact long.
            long floorValue = (long)(Mathf.Floor(value));
            long longValue = floorValue;
            if (longValue > 9999999999)
            {
                longValue = 9999999999;
            }

            string strCount = longValue.ToString();

            if (isAddLeftZero)
            {
                // PadLeft only lengthens: 42 becomes 000000042, and a ten-digit value stays ten
                // digits.
                strCount = strCount.PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                strCount = (MoneyConvert.GetThousandsSeparator(longValue));
            }

            targetText.text = strCount;
            if (updateText != null)
            {
                updateText();
            }
        }, curCoin, targetCount, changeTime).OnComplete(() =>
        {
            // The final text uses targetCount itself rather than the capped value, and it gets a
            // leading + only when isBet, comma formatting and a positive target all apply.
            mTablePotChange = null;
            if (isAddLeftZero)
            {
                targetText.text = targetCount.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                if (isBet && targetCount > 0)
                {
                    targetText.text ="+"+ MoneyConvert.GetThousandsSeparator(targetCount);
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

    public delegate void RecycleCard();

    /// <summary>
    /// Holds the most recent tween from ChangeTextCount and is cleared when that tween completes; a
    /// second call overwrites it, as ShowMoneyData does.
    /// </summary>
    private Tweener mTablePotChange;
    /// <summary>
    /// Called after every counting step, for example to resize a background to the new text.
    /// </summary>
    public delegate void UpdateTextDelegate();

    /// <summary>
    /// 游戏开始动画执行
    /// </summary>
    public void MoveCard()
    {
        Debug.Log("游戏开始运行");
        // Starts the seat's cards at the table centre's local position and slides them to their
        // own origin in 0.3 s.
        leftCard.transform.localPosition = centerCard.localPosition;
        leftCard.SetActive(true);
        leftCard.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.3f);
    }
    /// <summary>
    /// 开牌动画
    /// </summary>
    /// <param name="cardCount"></param>
    /// <returns></returns>
    public IEnumerator PaizhuoziAnimation(int[] cardCount)
    {
        // Reveal sequence of about 2.7 s of waits. The table cards are reset, particles fly from
        // the start to the end transforms, and the faces appear. Then the cards fly to the hand,
        // and the hand shows face up. cardCount needs at least two values.
        if (mPsRootGo1 != null && mPsRootGo2 != null)
        {
            mPsRootGo1.SetActive(false);
            mPsRootGo2.SetActive(false);
        }

        if (mSurpriseCardImg != null)
        {
            mSurpriseCardImg.gameObject.SetActive(false);
            // Compares the z component of the quaternion, not an angle in degrees; a positive
            // value selects the _v positions and transforms for a seat rotated about z. The same
            // test repeats below.
            if (gameObject.transform.localRotation.z > 0 )            
            {
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf1.rotation.x, mRpEndTf1.rotation.y, 90f));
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
                mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(new Vector3(mRpEndTf2.rotation.x, mRpEndTf2.rotation.y, 90f));
                mSurpriseCardImg1.transform.localPosition = mCurTbCardR_v;
            }
            else
            {
                mSurpriseCardImg1.rectTransform.rotation = Quaternion.Euler(mRpEndTf2.rotation.eulerAngles);
                mSurpriseCardImg1.transform.localPosition = mCurTbCardR;
            }
        }

        // The hand is hidden and loaded with the values now, so it is ready when it is shown face
        // up at the end.
        leftCard.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            Image img = leftCard.transform.GetChild(i).GetComponent<Image>();
            UIGame9Root.GetInstance().SpliceCard(img, cardCount[i]);
        }
        //翻出对应的牌
        int tol = (cardCount[0] % 10 + cardCount[0] / 10 % 10 + cardCount[1] % 10 + cardCount[1] / 10 % 10);
        // Same digit sum as ShowSieveAni: {7, 19} gives 7 + 0 + 9 + 1 = 17, shown with
        // sieveNums[7].
        if (tol > 9)
        {
            sieveNum.sprite = sieveNums[tol % 10];
        }
        else
        {
            sieveNum.sprite = sieveNums[tol];
        }
        if (mPsRootGo1 != null)
        {            
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo1.transform.localPosition = mRpStartTf_v.localPosition;
                // The Euler x angle in degrees is turned into a rotation about x. The particle
                // root's start rotation therefore comes from that rotation about x.
                mPsRootGo1.transform.localRotation = Quaternion.Euler(mRpStartTf_v.localRotation.eulerAngles.x, 0, 0);
                // The end scale is applied at once, so only position and rotation travel during
                // the flight.
                mPsRootGo1.transform.localScale = mRpEndTf1_v.localScale;
            }
            else
            {
                mPsRootGo1.transform.localPosition = mRpStartTf.localPosition;
                mPsRootGo1.transform.localRotation = Quaternion.Euler(mRpStartTf.localRotation.eulerAngles.x, 0, 0);
                mPsRootGo1.transform.localScale = mRpEndTf1.localScale;
            }
            mPsRootGo1.SetActive(true);            
            // Both children are stopped before any of them plays, so leftovers from a previous
            // round don't show.
            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo2.transform.localPosition = mRpStartTf_v.localPosition;
                mPsRootGo2.transform.localRotation = Quaternion.Euler(mRpStartTf_v.localRotation.eulerAngles.x, 0, 0);
                mPsRootGo2.transform.localScale = mRpEndTf2_v.localScale;
            }
            else
            {
                mPsRootGo2.transform.localPosition = mRpStartTf.localPosition;
                mPsRootGo2.transform.localRotation = Quaternion.Euler(mRpStartTf.localRotation.eulerAngles.x, 0, 0);
                mPsRootGo2.transform.localScale = mRpEndTf2.localScale;
            }
            mPsRootGo2.SetActive(true);
            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            // Child 1 plays during the 0.3 s flight; child 0 plays on arrival.
            mPsRootGo1.transform.GetChild(1).gameObject.SetActive(true);
            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
            mPsRootGo2.transform.GetChild(1).gameObject.SetActive(true);
            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo1.transform.DOMove(mRpEndTf1_v.position, 0.3f);
                mPsRootGo1.transform.DOLocalRotate(mRpEndTf1_v.localRotation.eulerAngles, 0.3f, RotateMode.Fast);
                mPsRootGo1.transform.DOScale(new Vector3(mRpEndTf1_v.localScale.x * 1.0f, mRpEndTf1_v.localScale.y * 1.0f, mRpEndTf1_v.localScale.z * 1.0f), 0.15f).SetDelay(0.3f);
            }
            else
            {
                mPsRootGo1.transform.DOMove(mRpEndTf1.position, 0.3f);
                mPsRootGo1.transform.DOLocalRotate(mRpEndTf1.localRotation.eulerAngles, 0.3f, RotateMode.Fast);
                mPsRootGo1.transform.DOScale(new Vector3(mRpEndTf1.localScale.x * 1.0f, mRpEndTf1.localScale.y * 1.0f, mRpEndTf1.localScale.z * 1.0f), 0.15f).SetDelay(0.3f);
            }
            if (gameObject.transform.localRotation.z > 0)
            {
                mPsRootGo2.transform.DOMove(mRpEndTf2_v.position, 0.3f);
                mPsRootGo2.transform.DOLocalRotate(mRpEndTf2_v.localRotation.eulerAngles, 0.3f, RotateMode.Fast);
                mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2_v.localScale.x * 1.0f, mRpEndTf2_v.localScale.y * 1.0f, mRpEndTf2_v.localScale.z * 1.0f), 0.15f).SetDelay(0.3f);
            }
            else
            {
                mPsRootGo2.transform.DOMove(mRpEndTf2.position, 0.3f);
                mPsRootGo2.transform.DOLocalRotate(mRpEndTf2.localRotation.eulerAngles, 0.3f, RotateMode.Fast);
                mPsRootGo2.transform.DOScale(new Vector3(mRpEndTf2.localScale.x * 1.0f, mRpEndTf2.localScale.y * 1.0f, mRpEndTf2.localScale.z * 1.0f), 0.15f).SetDelay(0.3f);
            }

            // Timeline after the flight: child 0 starts; 0.1 s later child 1 stops and the faces
            // appear; another 0.3 s later child 0 stops.
            yield return new WaitForSeconds(0.3f);
            mPsRootGo1.transform.GetChild(0).gameObject.SetActive(true);
            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            mPsRootGo2.transform.GetChild(0).gameObject.SetActive(true);
            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(0.1f);
            mPsRootGo1.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            mPsRootGo1.transform.GetChild(1).gameObject.SetActive(false);
            mPsRootGo2.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
            mPsRootGo2.transform.GetChild(1).gameObject.SetActive(false);
            if (mSurpriseCardImg != null)
            {
                UIGame9Root.GetInstance().SpliceCard(mSurpriseCardImg, cardCount[0]);
                mSurpriseCardImg.gameObject.SetActive(true);
                UIGame9Root.GetInstance().SpliceCard(mSurpriseCardImg1, cardCount[1]);
                mSurpriseCardImg1.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            mPsRootGo1.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo1.transform.GetChild(0).gameObject.SetActive(false);
            mPsRootGo2.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            mPsRootGo2.transform.GetChild(0).gameObject.SetActive(false);
        }

        // 开牌后牌飞向手牌处
        yield return new WaitForSeconds(1f);

        // After a 1 s hold the faces take the hand cards' scale and rotation while moving to
        // handCardL and handCardR over 0.5 s.
        mSurpriseCardImg.transform.DOLocalMove(handCardL, 0.5f);
        mSurpriseCardImg.transform.DOScale(leftCardHand[0].transform.localScale, 0.5f);
        mSurpriseCardImg.transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);
        mSurpriseCardImg1.transform.DOLocalMove(handCardR, 0.5f);
        mSurpriseCardImg1.transform.DOScale(leftCardHand[1].transform.localScale, 0.5f);
        mSurpriseCardImg1.transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f);
        yield return new WaitForSeconds(1f);
        // One second later, after the 0.5 s flight, the table cards are hidden and the hand is
        // shown face up with the values loaded earlier.
        HiddenTableCard(false);
        HiddenCard(true, false);
    }

    private void HiddenTableCard(bool show, bool bg = false)
    {
        // Also shows the points image. Backs are toggled only if the first image has a
        // BigDragCardBack child, and the second image is then expected to have one too.
        sieveNum.gameObject.SetActive(true);
        mSurpriseCardImg.gameObject.SetActive(show);       
        mSurpriseCardImg1.gameObject.SetActive(show);
        if (mSurpriseCardImg.transform.Find("BigDragCardBack") == null)
        {
            return;
        }
        mSurpriseCardImg.transform.Find("BigDragCardBack").gameObject.SetActive(bg);
        mSurpriseCardImg1.transform.Find("BigDragCardBack").gameObject.SetActive(bg);
    }

    public void HiddenCard(bool show, bool bgS)
    {        
        // bgS true shows the backs; false shows the faces.
        leftCard.SetActive(show);        
        leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(bgS);
        leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(bgS);
    }

    /// <summary>
    /// 废弃牌动画
    /// </summary>
    /// <param name="num">废弃牌的点数</param>
    public void RecyclingCard(int[] num)
    {
        // Loads the discard values, shows both cards, and shrinks them to 0.3 toward the hand in
        // 0.5 s.
        for (int i = 0; i < 2; i++)
        {
            UIGame9Root.GetInstance().SpliceCard(screenCard[i].GetComponent<Image>(), num[i]);
        }
        screenCard[0].SetActive(true);
        screenCard[1].SetActive(true);
        screenCard[0].transform.DOLocalMove(handCardL, 0.5f);
        screenCard[0].transform.DOScale(new Vector3(0.3f, 0.3f, 0f), 0.5f);
        screenCard[0].transform.DOLocalRotate(leftCardHand[0].transform.localRotation.eulerAngles, 0.5f);
        screenCard[1].transform.DOLocalMove(handCardR, 0.5f);
        screenCard[1].transform.DOScale(new Vector3(0.3f, 0.3f, 0f), 0.5f);
        // All six tweens last 0.5 s, so the completion of this last one marks the end: the
        // discards hide, and their values move onto the hand cards, which show face up.
        screenCard[1].transform.DOLocalRotate(leftCardHand[1].transform.localRotation.eulerAngles, 0.5f).OnComplete(() =>
        {
            screenCard[0].SetActive(false);
            screenCard[1].SetActive(false);
            SetCardNum(num);
            HiddenCard(true, false);
        });        
    }

    /// <summary>
    /// 恢复废弃牌的位置
    /// </summary>
    private void RestoreSCard()
    {
        // Undoes RecyclingCard's move and shrink so the next discard starts from serCard at full
        // size.
        screenCard[0].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        screenCard[0].GetComponent<RectTransform>().localPosition = serCard[0].localPosition;
        screenCard[1].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        screenCard[1].GetComponent<RectTransform>().localPosition = serCard[1].localPosition;
    }

    /// <summary>
    /// 播放翻牌动画
    /// </summary>
    /// <param name="Num">点数编号</param>
    public void RotHandCard(int[] Num = null)
    {
        // Sets faces and points through ShowSieveAni, where null leaves them as they were, shows
        // the hand and the points, then flips each card in turn.
        ShowSieveAni(Num);
        leftCard.SetActive(true);
        sieveNum.gameObject.SetActive(true);
        Sequence s = DOTween.Sequence();
        // Each card turns to 90 degrees in 0.2 s, where it is edge-on and its back is hidden
        // unseen, then on to 180 in 0.2 s; card 1 starts after card 0, so the flips take 0.8 s in
        // all.
        s.Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 90, 0f), 0.2f).OnComplete(()=> 
        {
            leftCardHand[0].transform.Find("BigDragCardBack").gameObject.SetActive(false);
        })).
        Append(leftCardHand[0].transform.DOLocalRotate(new Vector3(0, 180, 0f), 0.2f));
        s.Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 90, 0f), 0.2f).OnComplete(() =>
        {
            leftCardHand[1].transform.Find("BigDragCardBack").gameObject.SetActive(false);
        })).
        Append(leftCardHand[1].transform.DOLocalRotate(new Vector3(0, 180, 0f), 0.2f));        
    }

    public void ShowCardEnd()
    {        
        // Only shows the points image; its sprite is whatever the last reveal or ShowSieveAni set.
        sieveNum.gameObject.SetActive(true);       
    }

    public void SetCardNum(int[] num)
    {
        // Writes the first two values onto the hand images without animation and without updating
        // the points.
        for (int i = 0; i < 2; i++)
        {
            UIGame9Root.GetInstance().SpliceCard(leftCardHand[i].GetComponent<Image>(), num[i]);
        }
    }
}
