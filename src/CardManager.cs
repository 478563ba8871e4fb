/*
 * Drives the local player's seat in a Big Two style card table: it shows name, avatar, stake and
 * remaining-card count, deals and lays out the 13 hand cards, handles tap and swipe selection, and
 * sends play or pass messages to the server. Card rules and the current selection live in the
 * CardDataManager singleton. After each input (select, group, hint, type button) this component
 * calls into it, then refreshes the buttons through DecideCanPlay, BtnGray and
 * BtnlistWhetherClick. The public turn methods are MoreThanLastCard or NoCardThanLast to open a
 * turn, ShowHeadDown to start the countdown that Update runs through TimeDown, and PlayCardAni or
 * ShowPass to close it. Every visual change is applied twice, to the plain fields and to the
 * matching fields ending in S.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using ClientProto;
using DG.Tweening;
using Big2Proto;

public class CardManager : MonoBehaviour
{
    /// <summary>
    /// 当前手牌出牌按钮
    /// </summary>
    [SerializeField]
    Button hint;//提示按钮
    [SerializeField]
    Button play;//出牌按钮
    [SerializeField]
    Button pass;//不出按钮
    [SerializeField]
    private Transform cardNormal;//前13张牌的父物体
    [SerializeField]
    private Transform groupCard;//组合后牌所在的父物体
    [SerializeField]
    Button group;//组合按钮
    [SerializeField]
    GameObject[] objButton;//五张牌型按钮
    [SerializeField]
    GameObject BtnS;//牌型按钮父物体
    [SerializeField]
    GameObject FivCard;//玩家出的牌
    [SerializeField] GameObject passTitle;//提示信息
    [SerializeField] Image head;//头像
    [SerializeField]
    Text stakes;//下注总量
    [SerializeField]
    Text myBet;//自己输赢
    [SerializeField]
    Text myName;//自己名字
    [SerializeField]
    GameObject headCD;//头像倒计时
    [SerializeField]
    GameObject headMask;//头像遮罩
    [SerializeField]
    GameObject ImgPass;//pass时头像上面的图片
    [SerializeField]
    GameObject ImgWait;//等待游戏开始图片
    [SerializeField]
    GameObject ImgCoin;//这个是玩家下注后得到钱数图片
    [SerializeField]
    Image imgSit;//椅子号图片
    [SerializeField]
    Sprite[] numImg;//剩余牌数数字图片
    [SerializeField]
    Image Arrow;//箭头
    /// <summary>
    /// May be left unassigned in the inspector; OnEnable and OnDisable skip it when it is null.
    /// </summary>
    [SerializeField]
    private Button mHeadButton;
    /// <summary>
    /// Shows the required-card text that MoreThanLastCard builds, so the object needs a Text
    /// component.
    /// </summary>
    [SerializeField]
    private GameObject mMustCardTitle;
    [SerializeField] GameObject arrowImg;//箭头
    [SerializeField] GameObject cardNum;//牌的个数
    [SerializeField]
    private UIGame14Talk mTalk;
    /// <summary>
    /// Index of the next card CombinationCard moves into its slot; it goes back to 0 after the
    /// thirteenth card.
    /// </summary>
    private int dealCardNum = 0;//发牌位置
    [HideInInspector]
    public int myCardNum = 0;//手牌数量  可用来显示剩余牌数和判断游戏状态
    /// <summary>
    /// countD, originalTime, time and timeD are set by ShowHeadDown and read every frame by
    /// TimeDown. countD drives the bar's fill ratio, time collects frame time up to one second, and
    /// timeD is the whole-second number written into the pass text.
    /// </summary>
    private float countD;//减到0时停止 用来显示头像倒计时
    private float originalTime;//原始时间
    private float time;//减到0则倒计时1秒
    private float timeD;//倒计时剩余秒数
    private bool gameStar;//倒计时开始判断符
    /// <summary>
    /// type keeps the last play's card type for the whole turn. copyType is the cursor that
    /// MoreThanLCard moves upward from type while searching for a five-card hand that beats it.
    /// </summary>
    private pokerType type = pokerType.zero;//出牌类型 用来判断牌型是否大于上家的第一个判断条件
    private pokerType copyType = pokerType.zero;//copy类型 用来点击按钮的时候  判断是否能操作
    private long myStakes = 0;//自己筹码
    private int myAllStakes = 0;//自己总筹码
    private bool mySendCard = false;//判断是否轮到自己出牌
    /// <summary>
    /// Zero means no card is required. MoreThanLastCard stores a converted card value here when the
    /// server sends a non-negative one, and ClickHit then hints with that card instead of
    /// searching.
    /// </summary>
    private int mustHaveCard = 0;//上家出的的牌
    private List<int> myCard = new List<int>();//接收的速牌
    /// <summary>
    /// Filled from the server's last play in MoreThanLastCard and passed unchanged to every
    /// comparison and hint search.
    /// </summary>
    private List<int> arrayT = new List<int>();//临时数组 发过来的牌  用来判断我手里的牌是否大过当前出的牌
    private List<int> card = new List<int>();//点击出牌按钮的牌
    /// <summary>
    /// HandleHeadEvent hands this to the profile page; ShowCoin refreshes its jetton after each
    /// round.
    /// </summary>
    ClientProto.RoomMember mRoomMember = new ClientProto.RoomMember();//玩家数据
    /// <summary>
    /// Holds the localized template with a {TIME} placeholder; TimeDown overwrites the placeholder
    /// and reloads the template once per second.
    /// </summary>
    private string strPassTitle = string.Empty;//不出pass状态所需的读秒文本
    private string mustCardText = string.Empty;

    /// <summary>
    /// Second UI set. Each field below matches the field above that lacks the S suffix, and every
    /// method updates both.
    /// </summary>
    [SerializeField]
    Button hintS;//提示按钮
    [SerializeField]
    Button playS;//出牌按钮
    [SerializeField]
    Button passS;//不出按钮
    [SerializeField]
    private Transform cardNormalS;//前13张牌的父物体
    [SerializeField]
    private Transform groupCardS;//组合后牌所在的父物体
    [SerializeField]
    Button groupS;//组合按钮
    [SerializeField]
    GameObject[] objButtonS;//五张牌型按钮
    [SerializeField]
    GameObject BtnSS;//牌型按钮父物体
    [SerializeField]
    GameObject FivCardS;//玩家出的牌
    [SerializeField] GameObject passTitleS;//提示信息
    [SerializeField] Image headS;//头像
    [SerializeField]
    Text stakesS;//下注总量
    [SerializeField]
    Text myBetS;//自己输赢
    [SerializeField]
    Text myNameS;//自己名字
    [SerializeField]
    GameObject headCDS;//头像倒计时
    [SerializeField]
    GameObject headMaskS;//头像遮罩
    [SerializeField]
    GameObject ImgPassS;//pass时头像上面的图片
    [SerializeField]
    GameObject ImgWaitS;//等待游戏开始图片
    [SerializeField]
    GameObject ImgCoinS;//这个是玩家下注后得到钱数图片
    [SerializeField]
    Image imgSitS;//椅子号图片
    [SerializeField]
    Image ArrowS;//箭头
    [SerializeField]
    private Button mHeadButtonS;
    [SerializeField]
    private GameObject mMustCardTitleS;
    [SerializeField] GameObject cardNumS;//牌的个数
    [SerializeField]
    private UIGame14Talk mTalkS;
    [SerializeField]
    private GameObject arrowImgS;//箭头

    /// <summary>
    /// A card counts as lowered only when its local y equals this value exactly. Any other height,
    /// including a card still tweening, is treated as raised and is sent back down on the next
    /// toggle.
    /// </summary>
    private float initYValue;//牌的初始高度
    private float outYValue = 34f;//牌抬起后的高度
    private bool isHold;//是否正在滑牌
    private bool isCard;//是否点到了手牌
    /// <summary>
    /// Zero-based hand indices of the raised cards, taken from the card object's name minus 1, so a
    /// card named "5" is stored as 4.
    /// </summary>
    private List<int> UpCard = new List<int>();//抬起的牌的记录

    /// <summary>
    /// Loads the pass text template once; TimeDown reloads it later to restore the placeholder.
    /// </summary>
    private void Start()
    {
        strPassTitle = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_PassTitle);
    }

    /// <summary>
    /// Subscribes handlers in both UI sets. groupCard and groupCardS must each contain children
    /// named "1" to "6", and each of those must contain "Image1" to "Image5", which gives 30 click
    /// listeners per set. If a name is missing, Find returns null and the chained Find throws.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("进入 ON ABLE ++++");
        for (int i = 1; i <= 6; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                EventTriggerListener.Get(groupCard.Find(i.ToString()).Find("Image" + j).gameObject).onClick += ClickCard2;
            }
        }
        play.onClick.AddListener(ClickPlay);
        group.onClick.AddListener(ClickGroup);
        hint.onClick.AddListener(ClickHit);
        pass.onClick.AddListener(ClickPass);
        if (mHeadButton != null)
        {
            mHeadButton.onClick.AddListener(HandleHeadEvent);
        }

        for (int i = 1; i <= 6; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                EventTriggerListener.Get(groupCardS.Find(i.ToString()).Find("Image" + j).gameObject).onClick += ClickCard2;
            }
        }
        playS.onClick.AddListener(ClickPlay);
        groupS.onClick.AddListener(ClickGroup);
        hintS.onClick.AddListener(ClickHit);
        passS.onClick.AddListener(ClickPass);
        if (mHeadButtonS != null)
        {
            mHeadButtonS.onClick.AddListener(HandleHeadEvent);
        }
    }

    /// <summary>
    /// Runs the countdown every frame, then follows touch 0 for swipe selection. A touch that
    /// begins after a card reported a press (isCard) starts a hold. When the held touch ends, or
    /// when any touch is cancelled, the swipe is committed through MouseEnterCard and the swept
    /// list is cleared.
    /// </summary>
    private void Update()
    {
        TimeDown();
        if (Input.touchCount > 0)
        {
            if (isCard)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    isHold = true;
                }
            }
            // && binds tighter than ||, so a Canceled phase ends the swipe even when no hold was
            // started.
            if ((isHold && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                isHold = false;
                isCard = false;
                MouseEnterCard();
                cardList.Clear();
            }
        }
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added. Without this, disabling and re-enabling the
    /// object would stack duplicate listeners, and each click would run its handler twice.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 1; i <= 6; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                EventTriggerListener.Get(groupCard.Find(i.ToString()).Find("Image" + j).gameObject).onClick -= ClickCard2;
            }
        }
        play.onClick.RemoveListener(ClickPlay);
        group.onClick.RemoveListener(ClickGroup);
        hint.onClick.RemoveListener(ClickHit);
        pass.onClick.RemoveListener(ClickPass);
        if (mHeadButton != null)
        {
            mHeadButton.onClick.RemoveListener(HandleHeadEvent);
        }

        for (int i = 1; i <= 6; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                EventTriggerListener.Get(groupCardS.Find(i.ToString()).Find("Image" + j).gameObject).onClick -= ClickCard2;
            }
        }
        playS.onClick.RemoveListener(ClickPlay);
        groupS.onClick.RemoveListener(ClickGroup);
        hintS.onClick.RemoveListener(ClickHit);
        passS.onClick.RemoveListener(ClickPass);
        if (mHeadButtonS != null)
        {
            mHeadButtonS.onClick.RemoveListener(HandleHeadEvent);
        }
    }

    /// <summary>
    /// Cards touched in the current press or swipe, in touch order; the last entry is the one
    /// dropped when the finger slides back.
    /// </summary>
    private List<Transform> cardList = new List<Transform>();//滑牌的时候使用的列表
    /// <summary>
    /// 卡牌长按管理
    /// </summary>
    /// <param name="cardTrans"></param>
    public void SmoothAddCards(Transform cardTrans)
    {
        if (isHold)
        {
            if (!cardList.Contains(cardTrans))
            {
                cardList.Add(cardTrans);
                cardTrans.GetComponent<CardMove>().SetBlack(true);
                Debug.Log("111111111111");
            }
            else
            {
                Debug.Log("2222222222222");
                cardNormal.Find(cardList[cardList.Count - 1].name).GetComponent<CardMove>().SetBlack(false);
                cardNormalS.Find(cardList[cardList.Count - 1].name).GetComponent<CardMove>().SetBlack(false);
                cardList.RemoveAt(cardList.Count - 1);
            }
        }
    }

    /// <summary>
    /// 卡牌点击管理
    /// </summary>
    /// <param name="cardTrans"></param>
    public void ClickAddCards(Transform cardTrans)
    {
        isCard = true;
        if (!cardList.Contains(cardTrans))
        {
            cardList.Add(cardTrans);
            cardTrans.GetComponent<CardMove>().SetBlack(true);
            Debug.Log("33333333333333");
        }
        else
        {
            cardList.Remove(cardTrans);
        }
    }

    /// <summary>
    /// 滑动结束后的操作
    /// </summary>
    void MouseEnterCard()
    {
        Debug.Log(cardList.Count);
        Debug.Log("此时滑动为" + isHold);
        for (int i = 0; i < cardList.Count; i++)
        {
            cardNormal.Find(cardList[i].name).GetComponent<CardMove>().SetBlack(false);//去掉压黑效果
            cardNormalS.Find(cardList[i].name).GetComponent<CardMove>().SetBlack(false);//去掉压黑效果

            var toValue = cardList[i].localPosition.y == initYValue ? outYValue : initYValue;//判断牌的高度  如果有抬起 则按抬起的比较 再决定是否要抬起
            cardNormal.Find(cardList[i].name).DOLocalMoveY(toValue, 0.2f);//移动操作
            cardNormalS.Find(cardList[i].name).DOLocalMoveY(toValue, 0.2f);//移动操作
            if (toValue == outYValue)//并保存抬起的卡牌记录
            {
                UpCard.Add(int.Parse(cardList[i].name) - 1);
            }
            else
            {
                UpCard.Remove(int.Parse(cardList[i].name) - 1);
            }
        }
        Debug.Log("操作后还剩的个数" + UpCard.Count);
        // With nothing raised, the selection in CardDataManager is cleared and the group button is
        // hidden. Otherwise the raised indices are passed over and the type buttons are grayed.
        // Both branches end with DecideCanPlay so the play button matches the new selection at
        // once.
        if (UpCard.Count == 0)
        {
            Debug.Log("取消牌之后 手或者鼠标滑到了牌的外面  把所有抬起的卡牌都放下了");
            CardDataManager.GetInstance().cardIndex.Clear();//情况记录
            group.gameObject.SetActive(false);
            DecideCanPlay();//及时判断自己是否能出牌
        }
        else
        {
            CardDataManager.GetInstance().PutDownGroupCard();//重置牌状态
            CardDataManager.GetInstance().ClickCard1New(UpCard);//记录张数和每张牌的位置
            CardDataManager.GetInstance().LoopReset();//检测每张牌是否有被冻结的状况
            BtnGray();
            DecideCanPlay();//及时判断自己是否能出牌
        }
    }

    /// <summary>
    /// Scans the chair list for the logged-in account's id and fills both seat displays from that
    /// chair; if no chair matches, nothing changes. The seat image index is charId + 1, so chair 0
    /// uses SitNum[1]. The icon string must parse as an integer. myAllStakes is the account coin
    /// minus the chips at the table, cast to int: coin 5000 with totalJetton 1200 gives 3800.
    /// </summary>
    public void InitData(AccountBaseInfo accountBaseInfo, SC_SUBS_GAME_STATUS Big2Status)
    {
        for (int i = 0; i < Big2Status.chairStatusList.Length; i++)
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id == Big2Status.chairStatusList[i].playerid)
            {
                //初始化头像信息
                myName.text = accountBaseInfo.name;
                Debug.Log("11111111111111111111111111111111111");
                stakes.text = MoneyConvert.GetThousandsSeparator(Big2Status.chairStatusList[i].totalJetton);
                head.sprite = UGUITools.GetHeadSprite(int.Parse(accountBaseInfo.icon));//设置头像
                imgSit.sprite = UIGame14Root.GetInstance().SitNum[Big2Status.chairStatusList[i].charId + 1];//根据椅子号 设置椅子号图片
                mMustCardTitle.SetActive(false);
                myStakes = Big2Status.chairStatusList[i].totalJetton;//我的筹码
                myAllStakes = (int)(accountBaseInfo.coin - myStakes);//玩家总筹码

                myNameS.text = accountBaseInfo.name;
                stakesS.text = MoneyConvert.GetThousandsSeparator(Big2Status.chairStatusList[i].totalJetton);
                headS.sprite = UGUITools.GetHeadSprite(int.Parse(accountBaseInfo.icon));//设置头像
                imgSitS.sprite = UIGame14Root.GetInstance().SitNum[Big2Status.chairStatusList[i].charId + 1];//根据椅子号 设置椅子号图片
                mMustCardTitleS.SetActive(false);

                ChairStatus chairStatus = Big2Status.chairStatusList[i];
                myCardNum = chairStatus.cardCount;//初始化时直接设置手牌数量

                // These are the values HandleHeadEvent later hands to the profile page.
                mRoomMember.name = accountBaseInfo.name;
                mRoomMember.icon = accountBaseInfo.icon;
                mRoomMember.jetton = myStakes;
                mRoomMember.id = accountBaseInfo.id;
            }
        }
    }

    /// <summary>
    /// 设置手牌数量
    /// </summary>
    /// <param name="num"></param>
    public void SetMyCard(int num)
    {
        myCardNum = num;
    }

    /// <summary>
    /// 玩家是否在游戏中
    /// </summary>
    /// <param name="isGame"></param>
    public void PlayerIsGaming(bool isGame)
    {
        if (isGame)
        {
            Debug.Log("我在游戏中 要判断游戏状态");
            if (myCardNum == 0)
            {
                return;
            }
            cardNum.SetActive(true);
            cardNumS.SetActive(true);
            ShowCardN(myCardNum);
            headMask.SetActive(false);
            headMaskS.SetActive(false);
            ImgWait.SetActive(false);
            ImgWaitS.SetActive(false);
        }
        else
        {
            Debug.Log("我不在游戏中");
            cardNum.SetActive(false);
            headMask.SetActive(true);
            ImgWait.gameObject.SetActive(true);
            cardNumS.SetActive(false);
            headMaskS.SetActive(true);
            ImgWaitS.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示剩余牌数
    /// </summary>
    /// <param name="playInfo"></param>
    void ShowCardN(int playInfo)
    {
        if (playInfo >= 10)
        {
            //刚开始牌是13张，然后慢慢会变少 这里加判断 解决牌数是10的倍数时，显示问题
            cardNum.transform.Find("Single").gameObject.SetActive(false);
            cardNum.transform.Find("double").gameObject.SetActive(true);
            //盒子内牌的张数
            cardNum.transform.Find("double").GetComponent<Image>().sprite = numImg[playInfo % 10];
            //盒子外为1的图片
            cardNum.transform.Find("double").transform.Find("Card").GetComponent<Image>().sprite = numImg[1];

            cardNumS.transform.Find("Single").gameObject.SetActive(false);
            cardNumS.transform.Find("double").gameObject.SetActive(true);
            //盒子内牌的张数
            cardNumS.transform.Find("double").GetComponent<Image>().sprite = numImg[playInfo % 10];
            //盒子外为1的图片
            cardNumS.transform.Find("double").transform.Find("Card").GetComponent<Image>().sprite = numImg[1];
        }
        else
        {
            cardNum.transform.Find("Single").gameObject.SetActive(true);
            cardNum.transform.Find("double").gameObject.SetActive(false);

            cardNumS.transform.Find("Single").gameObject.SetActive(true);
            cardNumS.transform.Find("double").gameObject.SetActive(false);
            Debug.Log(playInfo + "+++++++++++++++");
            if (playInfo % 10 == 1)
            {
                //如果判断牌为1 则使用单独的图片
                cardNum.transform.Find("Single").GetComponent<Image>().sprite = numImg[10];
                cardNumS.transform.Find("Single").GetComponent<Image>().sprite = numImg[10];
            }
            else
            {
                cardNum.transform.Find("Single").GetComponent<Image>().sprite = numImg[playInfo % 10];
                cardNumS.transform.Find("Single").GetComponent<Image>().sprite = numImg[playInfo % 10];
            }
        }
    }

    /// <summary>
    /// 初始化头像数据
    /// </summary>
    public void InitialData()
    {
        mySendCard = false;//开始每个玩家都不能正常出牌
        myCard.Clear();//清空牌组数据
        mustHaveCard = 0;
        UpCard.Clear();//牌组蹦起记录清空
        HiddenFiveCard();//隐藏最新出的牌组
        HideenCard(false);//隐藏玩家手牌
        ReductionCard(true);//玩家手牌还原
        BtnMaskHint(false);//遮罩隐藏
        cardNormal.gameObject.SetActive(false);//塞牌按钮不可见
        groupCard.gameObject.SetActive(false);//小5张牌按钮不可见
        ImgWait.gameObject.SetActive(false);//等待图片不可见
        headMask.SetActive(false);//头像遮罩图片不可见
        BtnS.SetActive(false);//出牌牌型按键不可见
        ImgCoin.gameObject.SetActive(false);//这个是玩家下注后得到钱数图片
        ImgPass.gameObject.SetActive(false);//pass时头像上面的图片
        play.gameObject.SetActive(false);//出牌按键不可见
        hint.gameObject.SetActive(false);//提示按键不可见
        pass.gameObject.SetActive(false);//不出按键不可见
        headCD.SetActive(false);//头像倒计时读秒不可见
        passTitle.SetActive(false);//提示不能出牌的文本不可见
        group.gameObject.SetActive(false);//组合 取消组合按键不可见
        mMustCardTitle.SetActive(false);//提示此轮必须出比哪张牌大的文本
        cardNum.SetActive(false);   //牌的张数不可见

        cardNormalS.gameObject.SetActive(false);//塞牌按钮不可见
        groupCardS.gameObject.SetActive(false);//小5张牌按钮不可见
        ImgWaitS.gameObject.SetActive(false);//等待图片不可见
        headMaskS.SetActive(false);//头像遮罩图片不可见
        BtnSS.SetActive(false);//出牌牌型按键不可见
        ImgCoinS.gameObject.SetActive(false);//这个是玩家下注后得到钱数图片
        ImgPassS.gameObject.SetActive(false);//pass时头像上面的图片
        playS.gameObject.SetActive(false);//出牌按键不可见
        hintS.gameObject.SetActive(false);//提示按键不可见
        passS.gameObject.SetActive(false);//不出按键不可见
        headCDS.SetActive(false);//头像倒计时读秒不可见
        passTitleS.SetActive(false);//提示不能出牌的文本不可见
        groupS.gameObject.SetActive(false);//组合 取消组合按键不可见
        mMustCardTitleS.SetActive(false);//提示此轮必须出比哪张牌大的文本
        cardNumS.SetActive(false);   //牌的张数不可见

        ShowThreeBtn(false);//三个按钮不可见
        // Hides the six group slots, child indices 0 to 5 of each group container.
        for (int i = 0; i < 6; i++)
        {
            groupCard.GetChild(i).gameObject.SetActive(false);
            groupCardS.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 查看个人信息
    /// </summary>
    void HandleHeadEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        var go = UGUITools.Push(UGUITools.S_GAME14_BIG2Profile, GameConfig.GAME_NAME_BIG2);
        if (go != null)
        {
            Game14ProfilePage profilePage = go.GetComponent<Game14ProfilePage>();
            if (profilePage != null)
            {
                profilePage.OpenGame14ProfilePage(mRoomMember, myAllStakes);
            }
        }
    }

    /// <summary>
    /// 洗牌状态 遮罩 并 显示按钮
    /// </summary>
    public void ShuffleCardState()
    {
        play.gameObject.SetActive(true);//出牌按键可见
        hint.gameObject.SetActive(true);//提示按键可见
        pass.gameObject.SetActive(true);//不出按键可见
        BtnS.SetActive(true);//出牌牌型按键可见

        playS.gameObject.SetActive(true);//出牌按键可见
        hintS.gameObject.SetActive(true);//提示按键可见
        passS.gameObject.SetActive(true);//不出按键可见
        BtnSS.SetActive(true);//出牌牌型按键可见
    }

    /// <summary>
    /// 发牌状态
    /// </summary>
    public void SendCardState(bool show)
    {
        Debug.Log("当前是否显示我的手牌父物体" + show);
        cardNormal.gameObject.SetActive(show);//发牌按钮父物体可见
        groupCard.gameObject.SetActive(show);//5张组合牌父物体可见

        cardNormalS.gameObject.SetActive(show);//发牌按钮父物体可见
        groupCardS.gameObject.SetActive(show);//5张组合牌父物体可见
        headMask.SetActive(false);//遮罩不可见
        headMaskS.SetActive(false);//遮罩不可见
        ImgWait.SetActive(false);//等待图片不可见

        ImgWaitS.SetActive(false);//等待图片不可见
    }

    /// <summary>
    /// 隐藏发牌精灵
    /// </summary>
    public void HideenCard(bool show, int cardn = 13)
    {
        for (int i = 0; i < cardn; i++)
        {
            cardNormal.transform.GetChild(i).gameObject.SetActive(show);
            cardNormalS.transform.GetChild(i).gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 游戏开始时 开始给每个玩家发牌 这里将收到的数据保存 
    /// 过一秒调用发牌函数  最后手牌最先接到的在最后面 
    /// </summary>
    /// <param name="data"></param>
    public void GameInitState(ChairStatus data)
    {
        ReductionCard(false);
        for (int i = 0; i < data.holeCards.Length; i++)
        {
            myCard.Add(data.holeCards[i]);
        }
        CardDataManager.GetInstance().InitCardData(myCard);
        CardDataManager.GetInstance().WirteNormalData();
        CardDataManager.GetInstance().WeiterData();//排序权重
        if (data.isPlaying)
        {
            if (data.playerAction != Big2Proto.enTPBetState.enTPBetState_WAIT)
            {
                if (data.playCardList.Length > 0)
                {
                    PlayCardAni(true, data.playCardList, data.cardCount);
                }
                else
                {
                    ShowPass(true);
                }
            }
            else
            {
                ImgPass.SetActive(false);
                HiddenFiveCard();
            }
        }

        // The type buttons are refreshed last, once the new cards have been loaded into
        // CardDataManager.
        BtnlistWhetherClick();
    }

    /// <summary>
    /// 显示不出状态
    /// </summary>
    public void ShowPass(bool show)
    {
        arrowImgS.SetActive(false);//箭头隐藏
        arrowImg.SetActive(false);
        mySendCard = false;//当前轮不是自己出牌
        if (show)
        {
            gameStar = false;
            headCDS.GetComponent<Image>().color = new Color(0.16f, 1, 0.01f);//时间剩余倒计时 颜色3秒后渐变 ，这里退出时记得 颜色改变回到默认颜色
            countD = 0;//倒计时频率
        }

        ImgPass.SetActive(show);//不出图片可见
        passTitle.SetActive(false);//具体不出图片不可见
        headCD.SetActive(false);//头像上的读秒不可见

        ImgPassS.SetActive(show);//不出图片可见
        passTitleS.SetActive(false);//具体不出图片不可见
        headCDS.SetActive(false);//头像上的读秒不可见

        BtnMaskHint(false);//提示按钮遮罩不可见
        BtnMaskPass(false);
        BtnMaskPlay(false);
    }

    /// <summary>
    /// 显示当前玩家在等待下一局游戏开始
    /// </summary>
    public void ShowWait(bool show)
    {
        ImgWait.SetActive(show);//等待图片可见
        headMask.SetActive(show);//遮罩图片可见

        ImgWaitS.SetActive(show);//等待图片可见
        headMaskS.SetActive(show);//遮罩图片可见
        BtnMaskHint(false);
        BtnMaskPass(false);
        BtnMaskPlay(false);
    }

    /// <summary>
    /// 协程 这里是逐步将我的手牌显示
    /// </summary>
    /// <returns></returns>
    public IEnumerator ReciveMyData()
    {
        yield return StartCoroutine(CombinationCard());
    }

    /// <summary>
    /// 牌还原 
    /// </summary>
    void ReductionCard(bool rec, int num = 13)
    {
        if (rec)
        {

            for (int i = 0; i < num; i++)
            {
                //将牌还原到发牌点 且让5张牌组失活
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localScale = new Vector3(1, 1, 0);
                cardNormal.GetChild(i).localPosition = new Vector3(-46, 170, 0);

                cardNormalS.GetChild(i).gameObject.SetActive(false);
                cardNormalS.GetChild(i).localScale = new Vector3(1, 1, 0);
                cardNormalS.GetChild(i).localPosition = new Vector3(-46, 780, 0);
            }
        }
        else
        {

            cardNormal.gameObject.SetActive(true);
            cardNormalS.gameObject.SetActive(true);
            for (int i = 0; i < num; i++)
            {
                cardNormal.GetChild(i).localScale = new Vector3(1, 1, 1);
                cardNormal.GetChild(i).localPosition = new Vector3(-342 + i * 44, 0, 0);
                cardNormal.GetChild(i).gameObject.SetActive(true);
                Debug.Log("当前显示的牌为" + i);

                cardNormalS.GetChild(i).localScale = new Vector3(1, 1, 1);
                cardNormalS.GetChild(i).localPosition = new Vector3(-455 + i * 70, 0, 0);
                cardNormalS.GetChild(i).gameObject.SetActive(true);
            }
            Debug.Log("每局开始时第一次收到该谁出牌的消息 则要重置一下 牌组状态  当前手牌为" + num);
            //每局开始第一个出牌时  我的手牌还原
            CardDataManager.GetInstance().cardIndex.Clear();
            CardDataManager.GetInstance().PutDownGroupCard();

            group.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 协程 显示我的手牌
    /// </summary>
    /// <returns></returns>
    IEnumerator CombinationCard()
    {
        MoveCard(dealCardNum);//移动到对应的指引位置
        dealCardNum++;
        if (dealCardNum == 13)
        {
            yield return new WaitForSeconds(1f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_SortCard));
            CardDataManager.GetInstance().WeiterData();
            ShuffleCardState();
            BtnlistWhetherClick();
            dealCardNum = 0;
            cardNum.SetActive(true);
            cardNumS.SetActive(true);
            myCardNum = 13;
            ShowCardN(myCardNum);
        }
    }

    /// <summary>
    /// 移动卡牌  这个函数提供协成调用  使我的发牌有个移动的效果
    /// </summary>
    /// <param name="cardN"></param>
    void MoveCard(int cardN)
    {
        //移动到它对应的位置
        Vector3 pos = new Vector3(-342 + (cardN) * 44, 0, 0);
        cardNormal.GetChild(cardN).gameObject.SetActive(true);
        cardNormal.GetChild(cardN).DOLocalMove(pos, 0.5f);//0.5秒时间内移动

        Vector3 posS = new Vector3(-455 + (cardN) * 70, 0, 0);
        cardNormalS.GetChild(cardN).gameObject.SetActive(true);
        cardNormalS.GetChild(cardN).DOLocalMove(posS, 0.5f);
    }

    /// <summary>
    /// 点击不出按钮
    /// </summary>
    void ClickPass()
    {
        Debug.Log("向服务器发送了PASS");
        string passJson = JsonUtility.ToJson(new Big2Proto.CS_SUBS_SEND_BET()
        {
            betType = Big2Proto.enTPBetState.enTPBetState_PASS,
            playCardType = Big2Proto.enTPCardType.CT_INVALID,
            cardList = null
        });

        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_SEND_BET, passJson);
    }

    /// <summary>
    /// 点击出牌按钮
    /// </summary>
    void ClickPlay()
    {
        Debug.Log("点击出牌+++++++++++++++++++++++");
        group.gameObject.SetActive(false);//组合取消组合按钮失活
        groupS.gameObject.SetActive(false);//组合取消组合按钮失活
        //出牌后 下轮  这里要重置下
        CardDataManager.GetInstance().isOutOfLastCard = false;
        UIGame14Root.GetInstance().ShowMask(true);
        BtnMaskPlay(false);
        SendCard();
        BtnGray();
    }

    /// <summary>
    /// 点击出牌后 给服务器发送数据
    /// </summary>
    void SendCard()
    {
        card = CardDataManager.GetInstance().BtnPlay();//出牌时读到的牌
        if (card == null)
        {
            return;
        }
        int[] arrToPlayCards = new int[card.Count];
        CS_SUBS_SEND_BET data = new CS_SUBS_SEND_BET();
        data.betType = Big2Proto.enTPBetState.enTPBetState_PLAY;
        Debug.Log("点击的原始牌组" + card[0]);
        for (int i = 0; i < card.Count; i++)
        {
            // For each card c: r = c % 100, minus 13 when it is above 13; h = c / 100 with 2 and 3
            // swapped; result = r + (h - 1) * 16. Examples: 112 gives 12 + 0 = 12, 305 gives 5 +
            // 16 = 21, and 215 gives 2 + 32 = 34.
            arrToPlayCards[i] = ((card[i] % 100 > 13) ? (card[i]) % 100 - 13 : (card[i]) % 100) + (((card[i] / 100 == 2 ? 3 : (card[i] / 100 == 3 ? 2 : card[i] / 100)) - 1) * 16);
        }
        data.playCardType = (enTPCardType)CardDataManager.GetInstance().handCType;
        data.cardList = arrToPlayCards;

        string playJson = JsonUtility.ToJson(data);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "14", (int)Big2Proto.command.SUBS_SEND_BET, playJson);

        foreach (var item in arrToPlayCards)
        {
            Debug.Log("当前点击起来的牌组为" + item + "牌型为" + data.playCardType);
        }
    }

    /// <summary>
    /// 开牌最终状态 判断此时玩家剩余牌数
    /// </summary>
    public void PlayCardAni(bool mLogicSeq, int[] cardP, int allCard = 0)
    {
        arrowImgS.SetActive(false);
        arrowImg.SetActive(false);
        UpCard.Clear();
        CardDataManager.GetInstance().PutDownCard();
        gameStar = false;
        headCDS.GetComponent<Image>().color = new Color(0.16f, 1, 0.01f);
        countD = 0;
        mySendCard = false;
        CardDataManager.GetInstance().RemoveCard(cardP);
        passTitle.SetActive(false);//隐藏出牌信息
        mMustCardTitle.SetActive(false);
        FivCard.SetActive(true);//出牌父物体显示
        headCD.SetActive(false);//头像倒计时读秒不可见
        group.gameObject.SetActive(false);//组合取消组合按键不可见

        passTitleS.SetActive(false);//隐藏出牌信息
        mMustCardTitleS.SetActive(false);
        FivCardS.SetActive(true);//出牌父物体显示
        headCDS.SetActive(false);//头像倒计时读秒不可见
        groupS.gameObject.SetActive(false);//组合取消组合按键不可见

        for (int i = 0; i < cardP.Length; i++)
        {
            FivCard.transform.GetChild(i).gameObject.SetActive(true);//显示子物体卡牌
            FivCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(cardP[i]);

            FivCardS.transform.GetChild(i).gameObject.SetActive(true);//显示子物体卡牌
            FivCardS.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(cardP[i]);
        }
        // Both play areas start at z -300 and tween to z 0 in 0.1 seconds. Only the second tween's
        // completion calls JudgeCardType, so it runs once per play.
        FivCard.transform.localPosition = new Vector3(429, 303, -300);
        FivCard.transform.DOLocalMoveZ(0, 0.1f);

        FivCardS.transform.localPosition = new Vector3(430, 794, -300);
        FivCardS.transform.DOLocalMoveZ(0, 0.1f).OnComplete(() =>
        {
            UIGame14Root.GetInstance().JudgeCardType();
        });

        BtnMaskHint(false);//遮罩隐藏
        BtnMaskPass(false);
        BtnMaskPlay(false);

        //出牌剩余张数
        CardDataManager.GetInstance().RescreenCard();
        BtnlistWhetherClick();
        BtnGray();
        if (mLogicSeq)
        {
            ShowCardN(allCard);
            myCardNum = allCard;
        }
        else
        {
            myCardNum = myCardNum - cardP.Length;
            ShowCardN(myCardNum);
        }
        Debug.Log("当前我剩余的牌数为" + myCardNum);
    }

    /// <summary>
    /// Jumps straight to a full 13-card hand without the deal animation. It shows the count, lays
    /// the cards out, resets the deal counter, sorts, and shows the action and type buttons, like
    /// the end of CombinationCard but without the wait and sound.
    /// </summary>
    public void ShowCardNum()
    {
        cardNum.SetActive(true);
        cardNumS.SetActive(true);
        Debug.Log("当前我剩余的牌数为" + myCardNum);
        myCardNum = 13;
        ShowCardN(myCardNum);
        ReductionCard(false);
        dealCardNum = 0;
        CardDataManager.GetInstance().WeiterData();
        ShuffleCardState();
        BtnlistWhetherClick();
    }

    /// <summary>
    /// 根据状态显示输赢钱数 正负
    /// </summary>
    public void ShowCoin(int bet, int myJetton)
    {
        myBet.text = bet.ToString();
        mRoomMember.jetton = myJetton;//每局开始后 要记得把总筹码数刷新下

        if (bet < 0)
        {
            //-  红色 
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            ArrowS.sprite = UIGame14Root.GetInstance().Arrows[1];
        }
        else
        {
            //+  绿色 
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
            ArrowS.sprite = UIGame14Root.GetInstance().Arrows[0];
        }
        StartCoroutine(ShowBet(true, bet, myJetton, myStakes));
    }
    /// <summary>
    /// 协成
    /// </summary>
    /// <param name="show">是否显示图片</param>
    /// <param name="winCoin">输赢钱数</param>
    /// <param name="rema">剩余钱数</param>
    /// <param name="curCoin">初始钱数</param>
    /// <returns></returns>
    IEnumerator ShowBet(bool show, long winCoin, long rema, long curCoin = 0)
    {
        yield return new WaitForSeconds(0.1f);
        ImgCoin.SetActive(show);//输赢图片可见
        // The text is put back at x 0 before the +20 shift, so repeated results do not keep
        // pushing it further right.
        myBet.transform.localPosition = new Vector3(0, 0, 0);
        //显示钱数
        myBet.text = MoneyConvert.GetThousandsSeparator(winCoin);

        float value = myBet.preferredWidth;//文本宽度
        myBet.transform.localPosition = new Vector3(myBet.transform.localPosition.x + 20, myBet.transform.localPosition.y, 0);
        ImgCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(value + 60, 25);//图片宽度
        ImgCoin.transform.Find("Image").localPosition = new Vector3(-(value / 2 - 4), 0, 0);
        ImgCoin.transform.Find("ImgArrow").localPosition = new Vector3(-(value / 2 + 20), 0, 0);
        Debug.Log("22222222222222222222222222222222222222");
        ImgCoin.transform.DOLocalMoveY(40, 1).OnComplete(() =>
        {
            //显示钱数变化
            UIGame14Root.GetInstance().ChangeTextCount(rema, stakes, false, true, null, curCoin);//游戏结束后  自己剩余的钱数 钱数小于0 刷新玩家数据 优化时刷全部座位玩家数据
        });

        ImgCoinS.SetActive(show);//输赢图片可见
        myBetS.transform.localPosition = new Vector3(0, 0, 0);
        //显示钱数
        myBetS.text = MoneyConvert.GetThousandsSeparator(winCoin);

        float textWidth = myBetS.preferredWidth;//文本宽度
        myBetS.transform.localPosition = new Vector3(myBetS.transform.localPosition.x + 20, myBetS.transform.localPosition.y, 0);
        ImgCoinS.GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 60, 25);//图片宽度
        ImgCoinS.transform.Find("Image").localPosition = new Vector3(-(textWidth / 2 - 4), 0, 0);
        ImgCoinS.transform.Find("ImgArrow").localPosition = new Vector3(-(textWidth / 2 + 20), 0, 0);

        ImgCoinS.transform.DOLocalMoveY(40, 1).OnComplete(() =>
        {
            //显示钱数变化
            UIGame14Root.GetInstance().ChangeTextCount(rema, stakesS, false, true, null, curCoin);//游戏结束后  自己剩余的钱数 钱数小于0 刷新玩家数据 优化时刷全部座位玩家数据
        });
    }

    /// <summary>
    /// 隐藏出牌父物体的精灵组件
    /// </summary>
    void HiddenFiveCard()
    {
        for (int i = 0; i < 5; i++)
        {
            FivCard.transform.GetChild(i).gameObject.SetActive(false);
            FivCardS.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击自己的手牌
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="data"></param>
    void ClickCard1(GameObject obj, PointerEventData data)
    {
    }

    /// <summary>
    /// 点击组合牌
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="data"></param>
    void ClickCard2(GameObject obj, PointerEventData data)
    {
        Debug.Log("点击组合卡组111111111111111111111")
;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_HandUpCard));
        UpCard.Clear();
        CardDataManager.GetInstance().PutDownCard();
        string name = obj.transform.parent.name;
        Debug.Log("name:" + name + "父物体" + obj.transform.parent.parent.name);
        CardDataManager.GetInstance().ClickCard2(groupCard.Find(name).gameObject);
        CardDataManager.GetInstance().ClickCard2New(int.Parse(name));
        CardDataManager.GetInstance().LoopReset();
        BtnGray();
        DecideCanPlay();
    }

    /// <summary>
    /// 判断解开是否可以出牌
    /// </summary>
    public void DecideCanPlay()
    {
        CardDataManager.GetInstance().IfGreaterLast(type, arrayT, mustHaveCard);
        if (CardDataManager.GetInstance().isOutOfLastCard && mySendCard)
        {
            BtnMaskPlay(true);
        }
        else
        {
            BtnMaskPlay(false);
        }
    }

    /// <summary>
    /// 点击组合
    /// </summary>
    void ClickGroup()
    {
        //起来的牌 记得在 解除绑定时 清零
        UpCard.Clear();
        CardDataManager.GetInstance().ClickGroup();
        BtnGray();
        BtnMaskPlay(false);
        CardDataManager.GetInstance().MThanL = false;//组合状态时 点击hint要重置判断条件 5张小牌卡牌数据
        MoreThanLCard(true);
        CardDataManager.GetInstance().RescreenCard();
        if (mySendCard)
        {
            BtnMaskHint(CardDataManager.GetInstance().MThanL);//提示按钮
        }
        BtnlistWhetherClick();
    }

    /// <summary>
    /// 点击提示
    /// </summary>
    void ClickHit()
    {
        Debug.Log("当前点击的类型为" + copyType);
        UpCard.Clear();
        CardDataManager.GetInstance().ClearHandCard();//清空用于存储的牌组  避免多次点击提示按钮  出现重复

        if (mustHaveCard == 0)
        {
            if (copyType == pokerType.zero)
            {
                if (CardDataManager.GetInstance().handCardCount > 0)
                {
                    CardDataManager.GetInstance().ReciveData(pokerType.single, arrayT, type, false);
                }
            }
            else
            {
                MoreThanLCard(false);
            }
        }
        else
        {
            CardDataManager.GetInstance().MustHaveCard(mustHaveCard);
        }

        DecideCanPlay();
        BtnGray();
    }

    /// <summary>
    /// Moves copyType upward while CardDataManager reports a match (isClickBth) for five-card types
    /// from straight to SFlush, clearing the flag after each step. A miss, a type below straight,
    /// or passing SFlush sets copyType back to type and stops the loop. Every break restores type,
    /// and the counter limits the loop to SFlush - copyType + 1 rounds. Example: with type
    /// straight, a match at straight moves on to flush, and a miss there resets copyType to
    /// straight.
    /// </summary>
    void MoreThanLCard(bool getMT)
    {
        for (int i = (int)copyType; i <= (int)pokerType.SFlush; i++)
        {
            CardDataManager.GetInstance().ReciveData(copyType, arrayT, type, getMT);
            if (CardDataManager.GetInstance().isClickBth)
            {
                if (copyType >= pokerType.straight && copyType <= pokerType.SFlush)
                {
                    copyType++;
                    CardDataManager.GetInstance().isClickBth = false;
                    if (copyType > pokerType.SFlush)
                    {
                        copyType = type;
                        break;
                    }
                }
                else
                {
                    copyType = type;
                    break;
                }
            }
            else
            {
                copyType = type;
                break;
            }
        }
    }
    /// <summary>
    /// 当前轮到本玩家出牌
    /// </summary>
    public void MoreThanLastCard(bool isShow, int[] array, enTPCardType tp, int mustCard)
    {
        arrowImgS.SetActive(true);
        arrowImg.SetActive(true);
        arrayT.Clear();
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                arrayT.Add(array[i]);
            }
        }

        type = (pokerType)tp;
        copyType = type;//用来存储临时牌型
        // A negative mustCard means no card is required, and mustHaveCard is reset to 0. Values of
        // 0 and up are converted through GetPokerNum before they are shown.
        if (mustCard >= 0)
        {
            mMustCardTitle.SetActive(true);
            mMustCardTitleS.SetActive(true);
            mustHaveCard = mustCard;
            Debug.Log("上家发下来的牌是" + mustHaveCard);
            mustHaveCard = CardDataManager.GetInstance().GetPokerNum(mustHaveCard);
            Debug.Log("转换后的mustHaveCard" + mustHaveCard);
            // {CARD} takes the converted value's last two digits. {CARDTYPE} comes from
            // CARD_TYPE_SHOW, indexed by the hundreds digit with 2 and 3 swapped, minus 1. A
            // converted 305 shows 5 and entry 1.
            mustCardText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_MUSTHAVECARD).Replace("{CARD}", (mustHaveCard % 100).ToString());
            mustCardText = mustCardText.Replace("{CARDTYPE}", UIGame14Root.CARD_TYPE_SHOW[((mustHaveCard / 100 == 3 ? 2 : (mustHaveCard / 100 == 2 ? 3 : mustHaveCard / 100)) - 1)]);
            mMustCardTitle.GetComponent<Text>().text = mustCardText;
            mMustCardTitleS.GetComponent<Text>().text = mustCardText;
        }
        else
        {
            mustHaveCard = 0;
        }
        //解开按钮可点击
        BtnMaskPass(isShow);
        // mySendCard is set before DecideCanPlay so the play check treats this as the seat's turn.
        mySendCard = true;
        DecideCanPlay();

        ImgPass.SetActive(false);//不出图片令其不可见
        ImgPassS.SetActive(false);
        if (tp == enTPCardType.CT_INVALID)
        {
            CardDataManager.GetInstance().MThanL = true;
            isShow = false;//可以出牌判断
        }
        else
        {
            CardDataManager.GetInstance().MThanL = false;
            isShow = true;//可以出牌判断
        }
        if (isShow)
        {
            Debug.Log("进入Hit按钮判断 是否有牌能大于上家");
            MoreThanLCard(true);//提示按钮负责大于的判断
            CardDataManager.GetInstance().RescreenCard();
        }
        BtnMaskHint(CardDataManager.GetInstance().MThanL);//提示按钮
        if (CardDataManager.GetInstance().MThanL)
        {
            Debug.Log("当前牌的状态下 有能大于上家的牌");
        }
        else
        {
            Debug.Log("没有能大于上家的牌");
        }
        HiddenFiveCard();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_TIMES));
    }

    /// <summary>
    /// 与最新出的牌相比，没有比它更大的牌了
    /// </summary>
    public void NoCardThanLast()
    {
        arrowImgS.SetActive(true);
        arrowImg.SetActive(true);
        mySendCard = false;
        passTitle.SetActive(true);//显示出牌信息

        passTitleS.SetActive(true);//显示出牌信息
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_TIMES));
        BtnMaskPlay(false);
        BtnMaskHint(false);
        BtnMaskPass(true);
        HiddenFiveCard();
    }
    /// <summary>
    /// 显示头像倒计时
    /// </summary>
    /// <param name="time">剩余时间</param>
    /// <param name="cou">总时间</param>
    public void ShowHeadDown(int time, int cou)
    {
        Debug.Log("显示头像倒计时    总时间为" + cou + "当前已经用了" + time);
        headCD.SetActive(true);
        headCDS.SetActive(true);
        countD = time / 1000;
        originalTime = cou / 1000;//原始时间可能有中间值 不能写死
        timeD = countD;
        gameStar = true;
    }

    /// <summary>
    /// 显示出牌 提示 不出三个按钮
    /// </summary>
    public void ShowThreeBtn(bool isShow)
    {
        playS.gameObject.SetActive(isShow);
        hintS.gameObject.SetActive(isShow);
        passS.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// Handles a tap on one of the five-card type buttons, matched by the tapped object's name; a
    /// name outside the five cases searches nothing. All highlights are reset to black first, then
    /// the chosen slot is lit: Straight, Flush, FullHouse, 4kind and SFlush use slots 0 to 4. The
    /// search receives an empty list and pokerType.zero, so the last play does not limit it.
    /// </summary>
    void CardTypeButton(GameObject typeS, PointerEventData eventData)
    {
        UpCard.Clear();
        List<int> arrayT = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            objButton[i].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(0, 0, 0, 1);
            objButtonS[i].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(0, 0, 0, 1);
        }
        CardDataManager.GetInstance().ClearHandCard();
        switch (typeS.name)
        {
            case "SFlush":
                CardDataManager.GetInstance().ReciveData(pokerType.SFlush, arrayT, pokerType.zero, false);
                objButton[4].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                objButtonS[4].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                break;
            case "4kind":
                CardDataManager.GetInstance().ReciveData(pokerType.fourKind, arrayT, pokerType.zero, false);
                objButton[3].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                objButtonS[3].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                break;
            case "FullHouse":
                CardDataManager.GetInstance().ReciveData(pokerType.fullHouse, arrayT, pokerType.zero, false);
                objButton[2].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                objButtonS[2].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                break;
            case "Flush":
                CardDataManager.GetInstance().ReciveData(pokerType.flush, arrayT, pokerType.zero, false);
                objButton[1].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                objButtonS[1].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                break;
            case "Straight":
                CardDataManager.GetInstance().ReciveData(pokerType.straight, arrayT, pokerType.zero, false);
                objButton[0].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                objButtonS[0].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                break;
        }
        DecideCanPlay();
        JudgeBtnGray();
    }

    /// <summary>
    /// If the search set isClickBth, every highlight goes back to black, undoing the one just lit.
    /// The flag is cleared either way so it does not carry over into MoreThanLCard or the next tap.
    /// </summary>
    void JudgeBtnGray()
    {
        if (CardDataManager.GetInstance().isClickBth)
        {
            BtnGray();
        }
        CardDataManager.GetInstance().isClickBth = false;
    }

    /// <summary>
    /// 按钮变灰
    /// </summary>
    public void BtnGray()
    {
        for (int i = 0; i < 5; i++)
        {
            objButton[i].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(0, 0, 0, 1);
            objButtonS[i].transform.Find("ImgBtn").GetComponent<Image>().color = new Color(0, 0, 0, 1);
        }
    }
    /// <summary>
    /// 开始时检测这个是否显示状态
    /// </summary>
    public void BtnlistWhetherClick()
    {
        RemoveClick();
        List<int> Slist = new List<int>();//游戏开始后 判断能否点击组合按钮
        Slist = CardDataManager.GetInstance().BtnGrouplistWhetherClick();
        for (int k = 0; k < Slist.Count; k++)
        {
            switch (Slist[k])
            {
                case 0:
                    objButton[0].transform.Find("Text").gameObject.SetActive(true);
                    objButton[0].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButton[0].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButton[0]).onClick == null)
                    {
                        EventTriggerListener.Get(objButton[0]).onClick += CardTypeButton;
                    }


                    objButtonS[0].transform.Find("Text").gameObject.SetActive(true);
                    objButtonS[0].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButtonS[0].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButtonS[0]).onClick == null)
                    {
                        EventTriggerListener.Get(objButtonS[0]).onClick += CardTypeButton;
                    }
                    break;
                case 1:
                    objButton[1].transform.Find("Text").gameObject.SetActive(true);
                    objButton[1].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButton[1].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButton[1]).onClick == null)
                    {
                        EventTriggerListener.Get(objButton[1]).onClick += CardTypeButton;
                    }


                    objButtonS[1].transform.Find("Text").gameObject.SetActive(true);
                    objButtonS[1].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButtonS[1].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButtonS[1]).onClick == null)
                    {
                        EventTriggerListener.Get(objButtonS[1]).onClick += CardTypeButton;
                    }
                    break;
                case 2:
                    objButton[2].transform.Find("Text").gameObject.SetActive(true);
                    objButton[2].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButton[2].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButton[2]).onClick == null)
                    {
                        EventTriggerListener.Get(objButton[2]).onClick += CardTypeButton;
                    }


                    objButtonS[2].transform.Find("Text").gameObject.SetActive(true);
                    objButtonS[2].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButtonS[2].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButtonS[2]).onClick == null)
                    {
                        EventTriggerListener.Get(objButtonS[2]).onClick += CardTypeButton;
                    }
                    break;
                case 3:
                    objButton[3].transform.Find("Text").gameObject.SetActive(true);
                    objButton[3].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButton[3].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButton[3]).onClick == null)
                    {
                        EventTriggerListener.Get(objButton[3]).onClick += CardTypeButton;
                    }


                    objButtonS[3].transform.Find("Text").gameObject.SetActive(true);
                    objButtonS[3].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButtonS[3].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButtonS[3]).onClick == null)
                    {
                        EventTriggerListener.Get(objButtonS[3]).onClick += CardTypeButton;
                    }
                    break;
                case 4:
                    objButton[4].transform.Find("Text").gameObject.SetActive(true);
                    objButton[4].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButton[4].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButton[4]).onClick == null)
                    {
                        EventTriggerListener.Get(objButton[4]).onClick += CardTypeButton;
                    }


                    objButtonS[4].transform.Find("Text").gameObject.SetActive(true);
                    objButtonS[4].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButtonS[4].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButtonS[4]).onClick == null)
                    {
                        EventTriggerListener.Get(objButtonS[4]).onClick += CardTypeButton;
                    }
                    break;
                case -1:
                    Debug.Log("当前组合卡组没有任何满足条件的");
                    break;
                default:
                    break;
            }

        }
        // Enum.GetValues visits every pokerType value; the straight check keeps only the types
        // that have a slot, and subtracting 4 turns each one into a slot index.
        foreach (pokerType cardType in System.Enum.GetValues(typeof(pokerType)))
        {
            if (cardType >= pokerType.straight)
            {
                if (CardDataManager.GetInstance().BtnlistWhetherClick1((int)cardType))
                {
                    Debug.Log("当前a为" + cardType + "这个状态存在");
                    objButton[(int)cardType - 4].transform.Find("Text").gameObject.SetActive(true);
                    objButton[(int)cardType - 4].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButton[(int)cardType - 4].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButton[(int)cardType - 4]).onClick == null)
                    {
                        Debug.Log("当前按钮已经绑定点击事件了" + objButton[(int)cardType - 4].name);
                        EventTriggerListener.Get(objButton[(int)cardType - 4]).onClick += CardTypeButton;
                    }


                    objButtonS[(int)cardType - 4].transform.Find("Text").gameObject.SetActive(true);
                    objButtonS[(int)cardType - 4].transform.Find("ImgBtn").gameObject.SetActive(true);
                    objButtonS[(int)cardType - 4].transform.Find("Text (1)").gameObject.SetActive(false);
                    //防止多次绑定同一个按钮
                    if (EventTriggerListener.Get(objButtonS[(int)cardType - 4]).onClick == null)
                    {
                        Debug.Log("当前按钮已经绑定点击事件了" + objButton[(int)cardType - 4].name);
                        EventTriggerListener.Get(objButtonS[(int)cardType - 4]).onClick += CardTypeButton;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示发送信息
    /// </summary>
    public void SetChatShow(bool isEmotion, string showContent, Sprite[] spriteLists)
    {
        mTalk.SetShow(isEmotion, showContent, spriteLists);

        mTalkS.SetShow(isEmotion, showContent, spriteLists);
    }

    /// <summary>
    /// 解除点击绑定
    /// </summary>
    void RemoveClick()
    {
        for (int i = 0; i < 5; i++)
        {
            EventTriggerListener.Get(objButton[i]).onClick -= CardTypeButton;
            objButton[i].transform.Find("Text").gameObject.SetActive(false);
            objButton[i].transform.Find("ImgBtn").gameObject.SetActive(false);
            objButton[i].transform.Find("Text (1)").gameObject.SetActive(true);

            EventTriggerListener.Get(objButtonS[i]).onClick -= CardTypeButton;
            objButtonS[i].transform.Find("Text").gameObject.SetActive(false);
            objButtonS[i].transform.Find("ImgBtn").gameObject.SetActive(false);
            objButtonS[i].transform.Find("Text (1)").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 遮罩出牌
    /// </summary>

    public void BtnMaskPlay(bool playA)
    {
        play.transform.Find("Mask").gameObject.SetActive(!playA);
        play.GetComponent<Button>().enabled = playA;

        playS.transform.Find("Mask").gameObject.SetActive(!playA);
        playS.GetComponent<Button>().enabled = playA;
    }

    /// <summary>
    /// 遮罩提示
    /// </summary>
    public void BtnMaskHint(bool hintA)
    {
        hint.transform.Find("Mask").gameObject.SetActive(!hintA);
        hint.GetComponent<Button>().enabled = hintA;

        hintS.transform.Find("Mask").gameObject.SetActive(!hintA);
        hintS.GetComponent<Button>().enabled = hintA;
    }

    /// <summary>
    /// 遮罩不出
    /// </summary>
    public void BtnMaskPass(bool passA)
    {
        pass.transform.Find("Mask").gameObject.SetActive(!passA);
        pass.GetComponent<Button>().enabled = passA;

        passS.transform.Find("Mask").gameObject.SetActive(!passA);
        passS.GetComponent<Button>().enabled = passA;
    }

    /// <summary>
    /// 出牌时间倒计时
    /// </summary>
    void TimeDown()
    {
        if (gameStar)
        {
            countD -= Time.deltaTime;
            headCD.GetComponent<Image>().fillAmount = countD / originalTime;//头像时间进度条
            headCDS.GetComponent<Image>().fillAmount = countD / originalTime;//头像时间进度条
            time += Time.deltaTime;
            strPassTitle = strPassTitle.Replace("{TIME}", timeD.ToString());
            passTitle.GetComponent<Text>().text = strPassTitle;
            passTitleS.GetComponent<Text>().text = strPassTitle;
            if (time >= 1)
            {
                timeD--;//剩余时间去除
                time = 0;
                strPassTitle = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_PassTitle);
                // The colour checks run once per second, and only headCDS is recoloured. At 3 or
                // below the bar turns red and a tick plays, at 5 or below it turns orange, and at
                // 7 or below yellow. With 20 seconds, yellow starts at 7, orange at 5, and red
                // with ticks at 3.
                if (countD <= 3)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_TIMEOne));
                    //头像时间进度条颜色变为红色
                    headCDS.GetComponent<Image>().color = Color.red;
                }
                else if (countD <= 5)
                {
                    //头像时间进度条颜色变为橙色
                    headCDS.GetComponent<Image>().color = new Color(1, 0.75f, 0);
                }
                else if (countD <= 7)
                {
                    //头像时间进度条颜色变为黄色
                    headCDS.GetComponent<Image>().color = new Color(0.81f, 1, 0);
                }
            }
            // At zero the countdown stops and the pass text hides. countD is set to 0 because the
            // last frame's subtraction can leave it below zero.
            if (countD <= 0)
            {
                gameStar = false;
                countD = 0;
                passTitle.SetActive(false);

                passTitleS.SetActive(false);
                //结束后重置颜色  因为头像选框会保存上个颜色 多次执行后会有问题
                headCDS.GetComponent<Image>().color = new Color(0.16f, 1, 0.01f);
            }
        }
    }
}
