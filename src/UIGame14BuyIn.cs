/*
 * Buy-in dialog for taking chips to a Big Two seat. OpenTakeCoinPage records the player's total
 * coins, the minimum buy-in, the room and the chair. The chosen amount in mCurMoney is then
 * changed by the add and subtract buttons, the scrollbar or the number input page, and each of
 * these clamps it between minCoin and myCoin. The buy button closes the dialog and, if the chair
 * is still free, sends a sit-down request that carries mCurMoney as the take-in amount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGame14BuyIn : MonoBehaviour {

    // 加价按钮
    [SerializeField]
    private Button          mAddBtn;

    // 减价按钮
    [SerializeField]
    private Button          mSubBtn;

    // 买入确定按钮
    [SerializeField]
    private Button          mBuyBtn;

    // 关闭界面按钮
    [SerializeField]
    private Button          mCloseBtn;

    // 买入金币额
    [SerializeField]
    private Text            curMoney;

    // 买入金币额
    [SerializeField]
    private Text            curMyMoney;

    // 金额滚动条
    [SerializeField]
    private Scrollbar       mScrollbar;

    // 点击屏幕滚动条
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    // 打开输入框按钮
    [SerializeField]
    private Button          mShowInputBtn;

    // 输入球数额界面
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    // 滚动条img
    [SerializeField]
    private Image          bkg;

    [SerializeField]
    private Text            curMinCoin;

    [SerializeField]
    private Transform          myObj;
    [SerializeField]
    private Transform           myObj1;
     
    // 最小买入额
    private long            minCoin;

    // 庄家总金额
    private long            bandarCoin;

    // 自己总金额
    private long            myCoin;

    // 下注步长值
    private long            mStepMinMoney;

    // 当前带入额
    private long            mCurMoney;

    // 当前点击座位号
    private int             mChairId;

    // 当前点击房间号
    private string          mRoomId;

    // 是否以修改金额的值
    private bool            isTrue;

    //是否是补充买入
    private bool            isScend;

    /// <summary>
    /// Start reads myCoin, so the step size and the starting amount reflect the player's coins only
    /// if OpenTakeCoinPage ran before Start; otherwise both stay 0.
    /// </summary>
    void Start()
    {
        ShowCoinData();

        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;

        // 设置滚动条换始值
        mCurMoney = myCoin;
    }


    void Update()
    {
        // Checked every frame so both panels are rescaled as soon as the screen turns between
        // landscape and portrait.
        if (Screen.width > Screen.height)
        {
            myObj.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            myObj1.localScale = new Vector3(0.7f, 0.7f, 1.0f);
        }
        else
        {
            myObj.localScale = new Vector3(1.45f, 1.45f, 1.0f);
            myObj1.localScale = new Vector3(1.1f, 1.1f, 1.0f);

        }
    }

		void OnEnable()
		{
			mAddBtn.onClick.AddListener(HandleAddEvent);
			mSubBtn.onClick.AddListener(HandleSubEvent);
			mCloseBtn.onClick.AddListener(HandleCloseEvent);
			mBuyBtn.onClick.AddListener(HandleBuyEvent);
			mScrollbar.onValueChanged.AddListener(HandleScorllBarEvent);
			// onPointDown is a single delegate that is assigned rather than added, so OnDisable
			// clears it with null.
			mScrollClickBar.onPointDown = OnPointerDown;
			mShowInputBtn.onClick.AddListener(OpenInputNumPage);
		}

		void OnDisable()
		{
			mAddBtn.onClick.RemoveListener(HandleAddEvent);
			mSubBtn.onClick.RemoveListener(HandleSubEvent);
			mCloseBtn.onClick.RemoveListener(HandleCloseEvent);
			mBuyBtn.onClick.RemoveListener(HandleBuyEvent);
			mScrollbar.onValueChanged.RemoveListener(HandleScorllBarEvent);
			mScrollClickBar.onPointDown = null;
			mShowInputBtn.onClick.RemoveListener(OpenInputNumPage);
        }

        /// <summary>
        /// 打开买入界面
        /// </summary>
        /// <param name="lAllMoney"></param>
        /// <param name="lMinMoney"></param>
        public void OpenTakeCoinPage(long lAllMoney, long lMinMoney, string roomId, int chairId,bool seconds = false)
    {
        myCoin = lAllMoney;
        Debug.Log("当前我所有的钱为" + lAllMoney);

        // The minimum buy-in is 37 times lMinMoney, capped at the player's total: with lMinMoney
        // 100, a total of 10,000 gives 3,700, while a total of 2,000 gives 2,000.
        if (lMinMoney * 37 <= lAllMoney)
        {
            minCoin = lMinMoney * 37;
        }
        else
        {
            minCoin = lAllMoney;
        }

       string  getMinMoney = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Big2.KEY_GAME14_MinBuyIn);      
       // The localized text carries a {FEE} placeholder, which is replaced with the minimum in
       // thousands-separated form.
       getMinMoney=getMinMoney.Replace("{FEE}", MoneyConvert.GetThousandsSeparator(minCoin));
        Debug.Log(getMinMoney);
        curMinCoin.GetComponent<Text>().text=getMinMoney;

        mRoomId = roomId;
        mChairId = chairId;
        isScend = seconds;
        curMoney.text = MoneyConvert.GetThousandsSeparator(lAllMoney);
        curMyMoney.text = MoneyConvert.GetThousandsSeparator(lAllMoney);
       
    }

    public void InputNumPageOk(long money)
    {
        long curMoney = money;
        // Clamps the typed amount into [minCoin, myCoin] and checks the lower bound last, so the
        // lower bound wins if the two cross; with myCoin 10,000 and minCoin 3,700, an input of
        // 1,000 becomes 3,700 and 50,000 becomes 10,000.
        if (curMoney >= myCoin)
        {
            curMoney = myCoin;
        }
        if (curMoney <= minCoin)
        {
            curMoney = minCoin;
        }

        // Setting isTrue before moving the bar makes HandleScorllBarEvent keep this typed amount
        // instead of recomputing one from the bar position; the bar is set to amount divided by
        // total, so 5,000 of 10,000 gives 0.5.
        isTrue = true;
        float bfb = (float) curMoney / (float)myCoin;
        mCurMoney = curMoney;
        mScrollbar.value = bfb;
        this.curMoney.text = MoneyConvert.GetThousandsSeparator(curMoney);
    }

 
    private void OpenInputNumPage()
    {
        // The input page opens only when the total covers the minimum buy-in.
        if (this.myCoin < this.minCoin)
        {
            return;
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));

        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }


    /// <summary>
    /// 显示金币数量
    /// </summary>
    private void ShowCoinData()
    {
        // 计算下注步长值
        this.mStepMinMoney = myCoin / 2000;

        curMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
    }

 
    private void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        // The buttons change only mCurMoney and its label; the scrollbar is not moved to match.
        mCurMoney += mStepMinMoney;


		if (mCurMoney >= myCoin)
		{
			mCurMoney = myCoin;
		}

        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }

  
    private void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        mCurMoney -= mStepMinMoney;

        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }

        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }

  
    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME14_BIG2BuyIn);
    }

 
    private void HandleBuyEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Click));
        UGUITools.Pop(UGUITools.S_GAME14_BIG2BuyIn);

        // The dialog has already been popped before this check, so an occupied chair only shows a
        // tip, also pops the take-coin page and sends nothing.
        if (UIGame14Root.GetInstance().IsHavePlayer(mChairId))
        {
            UIGame14Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("已经有玩家坐下了");
            return;
        }

        // mIsSitDown is set only when the amount covers the minimum, but the request below is sent
        // in either case.
        if (minCoin <= mCurMoney)
        {
            UIGame14Root.GetInstance().mIsSitDown = true;
        }

        ClientProto.CS_CMD_ROOM_SITDOWN downGame = new ClientProto.CS_CMD_ROOM_SITDOWN();
        downGame.cmd = (int)ClientProto.command.CMD_ROOM_SITDOWN;
        downGame.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
        downGame.body.chair          = mChairId;
        downGame.body.roomid         = this.mRoomId.ToString() ;
        downGame.body.takeInJetton   = this.mCurMoney;

        string lsJsonData = JsonUtility.ToJson(downGame);
        Debug.Log("发送的赌注为"+this.mCurMoney+"座位号为:"+mChairId);
        NetworkManager.Send(lsJsonData, false);
    }


    private void HandleScorllBarEvent(float value) {
        long title = 0;
        if (myCoin == 0)
        {
            return;
        }
        if (!isTrue)
        {
            // A full bar means the whole total. Otherwise the bar position maps into [minCoin,
            // myCoin] and, when a step exists, is floored to a multiple of the step before minCoin
            // is added. With myCoin 1,000,000, minCoin 370,000 and a step of 500, a value of
            // 0.2501 gives 157,563 of the 630,000 range, which is floored to 157,500, giving
            // 527,500.
            if (value == 1.0F)
            {
                title = myCoin;
            }
            else if (mStepMinMoney == 0)
            {
                title = (long)(value * (myCoin - minCoin)) + minCoin;
            }
            else
            {
                title = (long)(value * (myCoin - minCoin)) / mStepMinMoney * mStepMinMoney + minCoin;
            }
            curMoney.text = MoneyConvert.GetThousandsSeparator(title);
            mCurMoney = title;
        }
        // isTrue is reset here so that only the one change caused by InputNumPageOk is skipped.
        isTrue = false;
        bkg.GetComponent<Image>().fillAmount = value;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Passes a press on the click area to the scrollbar as a drag, so pressing the bar area
        // moves the handle the way a drag would.
        mScrollbar.OnDrag(eventData);
    }
}
