/*
 * Lets a player pick how many coins to take to a seat, or to add, in a range from the minimum
 * stake to their whole balance, and then sends the request. Every control exists twice, in a
 * horizontal and a vertical layout wired to the same handlers. Update shows the layout that
 * matches the z rotation of the object named "ButtonHoom" and copies scrollbar positions between
 * the two. The amount is held in mCurMoney, set by the step buttons, the scrollbar or the number
 * page, and HandleBuyEvent sends it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBandarSaKongBuyPage : MonoBehaviour 
{
    [SerializeField]
    private Button mAddBtn;                 //右

    [SerializeField]
    private Button mSubBtn;                 //左

    [SerializeField]
    private Button mBuyBtn;                 //滑动块下方确认按钮
    [SerializeField]
    private Button mCloseBtn;               //关闭按钮
    [SerializeField]
    private Text curMoney;                  //当前金额
    [SerializeField]
    private Text minStakes;                 //最小赌注
    [SerializeField]
    private Text mBandarStakes;             //班德 Bandar
    [SerializeField]
    private Scrollbar mScrollbar;         
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;
    [SerializeField]
    private Button mShowInputBtn;
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;
	[SerializeField]
	private Button mAddBtn_v;                 //右

	[SerializeField]
	private Button mSubBtn_v;                 //左

	[SerializeField]
	private Button mBuyBtn_v;                 //滑动块下方确认按钮
	[SerializeField]
	private Button mCloseBtn_v;               //关闭按钮
	[SerializeField]
	private Text curMoney_v;                  //当前金额
	[SerializeField]
	private Text minStakes_v;                 //最小赌注
	[SerializeField]
	private Text mBandarStakes_v;             //班德 Bandar
	[SerializeField]
	private Scrollbar mScrollbar_v;         
	[SerializeField]
	private ButtonPointerDown mScrollClickBar_v;
	[SerializeField]
	private Button mShowInputBtn_v;
	[SerializeField]
	private UITakeCoinInputNumPage mInputNumPage_v;
	[SerializeField]
	private GameObject mInputNumPages;
	[SerializeField]
	private GameObject mInputNumPages_v;

    /// <summary>
    /// Start replaces this with a scene lookup by name, so the serialized value is not kept.
    /// </summary>
    [SerializeField]
    private GameObject RenRoom;
	[SerializeField]
	private GameObject Root_h;
	[SerializeField]
	private GameObject Root_v;

    private long minCoin;                   //最小金币
    private long bandarCoin;                ////班德 Bandar 的最小金币
    private long myCoin;                    //我所拥有的金币
    private long mStepMinMoney;             //每次点击增加的最小金额      总钱/2000
    private long mCurMoney;                 //当前金额
    private int mChairId;                  
    private string mRoomId;
    /// <summary>
    /// One-shot flag set by InputNumPageOk so that the scrollbar callback it triggers does not
    /// recompute the amount; every callback that gets past the zero-balance check clears it.
    /// </summary>
    private bool isTrue;
    /// <summary>
    /// When true, confirming sends an add-chips message instead of a sit-down request.
    /// </summary>
    private bool isScend;


	// Use this for initialization
	void Start ()
    {

        RenRoom = GameObject.Find("ButtonHoom");
        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);
        mCloseBtn.onClick.AddListener(HandleCloseEvent);
        mBuyBtn.onClick.AddListener(HandleBuyEvent);


		mAddBtn_v.onClick.AddListener(HandleAddEvent);
		mSubBtn_v.onClick.AddListener(HandleSubEvent);
		mCloseBtn_v.onClick.AddListener(HandleCloseEvent);
		mBuyBtn_v.onClick.AddListener(HandleBuyEvent);

        mScrollbar.onValueChanged.AddListener(HandleScorllBarEvent);
		mScrollbar_v.onValueChanged.AddListener(HandleScorllBarEvent);

        mScrollClickBar.onPointDown = OnPointerDown;
		mScrollClickBar_v.onPointDown = OnPointerDown;

        // Only Start computes the step and fills these labels, so they reflect whatever
        // OpenTakeCoinPage stored before Start ran; a later OpenTakeCoinPage call does not refresh
        // them.
        ShowCoinData();

        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);

		mInputNumPage_v.Init();
		mInputNumPage_v.onInputOk = InputNumPageOk;
		mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);

        // The amount starts at the full balance, matching the label that ShowCoinData just wrote.
        mCurMoney = myCoin;
	}

	void Update()
	{
        // Below 45 degrees of z rotation the horizontal layout is used, otherwise the vertical
        // one.
        if (RenRoom.transform.rotation.eulerAngles.z < 45) {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }else if (RenRoom.transform.rotation.eulerAngles.z >= 45) {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }
       
        // Values are copied only inside these bands, vertical to horizontal from 60 to 80 and the
        // other way from 20 to 40, so the hidden bar takes the visible bar's position partway
        // through a turn.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80 && RenRoom.transform.rotation.eulerAngles.z >= 60) {
            mScrollbar.value = mScrollbar_v.value;
        }else if (RenRoom.transform.rotation.eulerAngles.z >= 20 && RenRoom.transform.rotation.eulerAngles.z <= 40) { 
            mScrollbar_v.value = mScrollbar.value;
        }

        // While either number page is open, the open page follows the layout switch.
        if (mInputNumPages.activeSelf || mInputNumPages_v.activeSelf) {

            if (RenRoom.transform.rotation.eulerAngles.z < 45) {
                mInputNumPages.SetActive(true);
                mInputNumPages_v.SetActive(false);
            } else if (RenRoom.transform.rotation.eulerAngles.z >= 45) {
                mInputNumPages_v.SetActive(true);
                mInputNumPages.SetActive(false);
            } 
        }
    }



    //打开本页面
    public void OpenTakeCoinPage(long lAllMoney, long lMinMoney,long BdMoney, string roomId, int chairId,bool seconds= false)
    {
        myCoin = lAllMoney;
        minCoin = lMinMoney;
        bandarCoin = BdMoney;
        mRoomId = roomId;
        mChairId = chairId;
        isScend = seconds;
    }

    //输入金额后的点击事件
    public void InputNumPageOk(long money)
    {
        long lMoney = money;
        // Clamps to the range minCoin to myCoin. The minimum check runs last, so it wins if
        // minCoin exceeds myCoin. With myCoin 10000 and minCoin 2000, a typed 500 becomes 2000 and
        // sets a scrollbar rate of 0.2.
        if (lMoney >= myCoin)
        {
            lMoney = myCoin;
        }
        if (lMoney <= minCoin)
        {
            lMoney = minCoin;
        }
        // Set before the scrollbars move so their callback does not replace the typed amount with
        // a step-snapped one. mCurMoney and the labels are then set from lMoney after both bars
        // have moved.
        isTrue = true;
        float rate = 0;
        rate = (float)lMoney / (float)myCoin;
        mScrollbar.value = rate;
		mScrollbar_v.value = rate;

        mCurMoney = lMoney;
        curMoney.text = MoneyConvert.GetThousandsSeparator(lMoney);
        Debug.Log(lMoney);
		curMoney_v.text = MoneyConvert.GetThousandsSeparator(lMoney);


    }


    //打开输入金额页面
    void OpenInputNumPage()
    {
        // With fewer coins than the minimum, the page stays closed and no click sound plays.
        if (myCoin < minCoin)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // Both pages are prepared, but only the one for the current layout is activated; Update
        // swaps them if the rotation changes.
        mInputNumPage.OpenPage();
		mInputNumPage_v.OpenPage();
        if (RenRoom.transform.rotation.eulerAngles.z < 45) {
            mInputNumPage.gameObject.SetActive(true);
        } else if (RenRoom.transform.rotation.eulerAngles.z >= 45) {
            mInputNumPage_v.gameObject.SetActive(true);
        }
    }



    //显示金币数据
    void ShowCoinData()
    {
        // Integer division, so a balance below 2000 gives a step of 0 and the add and subtract
        // buttons leave the amount unchanged.
        mStepMinMoney = myCoin / 2000;
        minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes.text = MoneyConvert.GetThousandsSeparator(bandarCoin);

		minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
		mBandarStakes_v.text = MoneyConvert.GetThousandsSeparator(bandarCoin);

        curMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
		curMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
        
    }

    void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // The buttons move only the amount and its labels, not the scrollbars, and the result is
        // capped at the full balance.
        mCurMoney += mStepMinMoney;
        if (mCurMoney >= myCoin)
        {
            mCurMoney = myCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
		curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }
    void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        mCurMoney -= mStepMinMoney;
        // Floored at the minimum stake: with minCoin 2000 and a step of 50, 2030 drops to 1980 and
        // is raised back to 2000.
        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
		curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }
    //关闭按钮触发
    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKBUY);
    }
    //确认按钮触发
    void HandleBuyEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));


        // This page is popped before the checks, so it closes whether or not a request is sent.
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKBUY);

        // An occupied chair, or a true result from BandarEngh, shows a tip, also pops the
        // take-coin page and sends nothing.
        if (UIGame11Root.GetInstance().IsHavePlayer(mChairId))
        {
            UIGame11Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("已经有玩家坐下了");
            return;
        }

        if (UIGame11Root.GetInstance().BandarEngh(mCurMoney))
        {
            UIGame11Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_NotBANDAR));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("必须成为Bandar才能坐下");
            return;
        }

        if (isScend) {
           
            // For a second take-in, the amount travels as JSON inside a game message addressed to
            // game "11".
            SAKONGProto.CS_SUBS_ADD_CHIPS chips = new SAKONGProto.CS_SUBS_ADD_CHIPS();
            chips.addToJetton = mCurMoney;
            Debug.Log("发送二次添加的钱为" + mCurMoney);
            string jsoNmSg_Game11 = JsonUtility.ToJson(chips);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "11", (int)SAKONGProto.command.SUBS_ADD_CHIPS, jsoNmSg_Game11);

        } else {
            ClientProto.CS_CMD_ROOM_SITDOWN sitDownData = new ClientProto.CS_CMD_ROOM_SITDOWN();
            sitDownData.cmd = (int)ClientProto.command.CMD_ROOM_SITDOWN;
            sitDownData.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
            // The chair is sent as mChairId minus one, so seat 3 goes out as chair 2.
            sitDownData.body.chair = mChairId - 1;
            sitDownData.body.roomid = mRoomId;
            sitDownData.body.takeInJetton = mCurMoney;
            string msg = JsonUtility.ToJson(sitDownData);
            Debug.Log("发送的赌注为" + mCurMoney);
            NetworkManager.Send(msg, false);

        }

    }



    void HandleScorllBarEvent(float value)
    {
        long setValue = 0;

        // With no balance the bar does nothing, and isTrue is left as it was.
        if (myCoin == 0)
        {
            return;
        }


        if (isTrue == false)
        {
            // The right end maps straight to the full balance, which the step snapping below could
            // fall short of.
            if (value == 1f)
            {
                setValue = myCoin;
            }
            else
            {
                long step = mStepMinMoney > 0 ? mStepMinMoney : 1;

                // Maps the bar across minCoin to myCoin and snaps down to a multiple of the step,
                // which is at least 1. With myCoin 100000, minCoin 2000, a step of 50 and value
                // 0.3337, 32702 snaps to 32700, and adding 2000 gives 34700.
                setValue = ((long)(value * (myCoin - minCoin)) / step) * step + minCoin;

            }

            curMoney.text = MoneyConvert.GetThousandsSeparator(setValue);
            curMoney_v.text = MoneyConvert.GetThousandsSeparator(setValue);
            mCurMoney = setValue;
            Debug.Log(setValue + "!!!");
        }
        isTrue = false;
    }

    //为滚动条添加
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A press on the click bar is passed to the drag handling of both scrollbars, so the
        // handle jumps to the pointer without a drag.
        mScrollbar.OnDrag(eventData);
		mScrollbar_v.OnDrag(eventData);
    }

}
