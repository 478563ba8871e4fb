/*
 * Lets the player choose how many coins to take to a seat, then sends either a sit-down request or
 * a request to add chips. Every control exists in a landscape and a portrait copy. Both copies
 * share one set of handlers and one selected amount, mCurMoney. Update shows the copy that matches
 * the rotation of the ButtonHoom object. The amount changes through the plus and minus buttons,
 * the scrollbars or the number-input page, and each of these paths writes the result into both
 * amount labels. OpenTakeCoinPage supplies the balances, room and chair that the buy button later
 * sends.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UIBdDaDuBuyPage : MonoBehaviour
{
    [SerializeField]
    private Button mAddBtn;//加钱按钮
    [SerializeField]
    private Button mSubBtn;//减钱按钮
    [SerializeField]
    private Button mBuyBtn;//买入按钮
    [SerializeField]
    private Button mCloseBtn;//关闭按钮
    [SerializeField]
    private Text curMoney;//当前显示的钱
    [SerializeField]
    private Text minStakes;//最小赌注
    [SerializeField]
    private Text mBandarStakes;//庄家赌注
    [SerializeField]
    private Scrollbar mScrollbar;//滚动条
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;
    [SerializeField]
    private Button mShowInputBtn;//打开输入数字界面
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;//输入数字界面

    //竖屏
    [SerializeField]
    private Button mAddBtn_v;//加钱按钮
    [SerializeField]
    private Button mSubBtn_v;//减钱按钮
    [SerializeField]
    private Button mBuyBtn_v;//买入按钮
    [SerializeField]
    private Button mCloseBtn_v;//关闭按钮
    [SerializeField]
    private Text curMoney_v;//当前显示的钱
    [SerializeField]
    private Text minStakes_v;//最小赌注
    [SerializeField]
    private Text mBandarStakes_v;//庄家赌注
    [SerializeField]
    private Scrollbar mScrollbar_v;//滚动条
    [SerializeField]
    private ButtonPointerDown mScrollClickBar_v;
    [SerializeField]
    private Button mShowInputBtn_v;//打开输入数字界面
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage_v;//输入数字界面


    [SerializeField]
    private GameObject RenRoom;

    [SerializeField]
    private GameObject Root_h;

    [SerializeField]
    private GameObject Root_v;


    [SerializeField]
    private GameObject mInputNumPages;

    [SerializeField]
    private GameObject mInputNumPages_v;

    private long minCoin;//最小赌注
    private long bandarCoin;//庄家赌注
    private long myCoin;//我持有的钱
    /// <summary>
    /// Set in ShowCoinData from the balance, this is both the amount one plus or minus press moves
    /// and the grid that scrollbar amounts snap to.
    /// </summary>
    private long mStepMinMoney;//最小间隔

    /// <summary>
    /// This is the amount HandleBuyEvent sends; every input path writes it, and Start begins it at
    /// the full balance.
    /// </summary>
    private long mCurMoney = 0;//当前选择的钱

    private int mChairId;
    private string mRoomId;

    /// <summary>
    /// InputNumPageOk sets this so the scrollbar change it triggers does not replace the typed
    /// amount with a snapped one; HandleScorllBarEvent skips one event and then clears it.
    /// </summary>
    private bool isTrue = false;
    /// <summary>
    /// When true, buying sends an add-chips message instead of a sit-down request.
    /// </summary>
    private bool isScend = false;



    void Start()
    {
        // The z angle of this object decides the layout in Update and OpenInputNumPage, with
        // angles below 45 degrees meaning landscape.
        RenRoom = GameObject.Find("ButtonHoom");



        //横屏添加按钮事件
        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);
        mCloseBtn.onClick.AddListener(HandleCloseEvent);
        mBuyBtn.onClick.AddListener(HandleBuyEvent);
        //竖屏添加按钮事件
        mAddBtn_v.onClick.AddListener(HandleAddEvent);
        mSubBtn_v.onClick.AddListener(HandleSubEvent);
        mCloseBtn_v.onClick.AddListener(HandleCloseEvent);
        mBuyBtn_v.onClick.AddListener(HandleBuyEvent);

        // Both scrollbars share one handler, so moving either one updates the same amount.
        mScrollbar.onValueChanged.AddListener(HandleScorllBarEvent);
        mScrollbar_v.onValueChanged.AddListener(HandleScorllBarEvent);

        // A press on the bar area is forwarded as a drag so the handle jumps to the touch point.
        mScrollClickBar.onPointDown = OnPointerDown;
        mScrollClickBar_v.onPointDown = OnPointerDown;

        // Uses the balances already set at this point; mStepMinMoney is computed here.
        ShowCoinData();

        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;
        //横屏
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);
        //竖屏
        mInputNumPage_v.Init();
        mInputNumPage_v.onInputOk = InputNumPageOk;
        mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);
        mCurMoney = myCoin;
    }

    void Update()
    {
        // eulerAngles.z lies in 0..360, so any angle from 45 up, including values near 360,
        // selects the portrait root; this runs every frame.
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }

        // The hidden scrollbar follows the visible one: between 60 and 80 degrees the portrait bar
        // is copied into the landscape bar, and between 20 and 40 the landscape bar is copied into
        // the portrait one; setting value can fire onValueChanged and rerun HandleScorllBarEvent.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80)
        {
            if (RenRoom.transform.rotation.eulerAngles.z >= 60)
            {
                mScrollbar.value = mScrollbar_v.value;
            }
        }
        if (RenRoom.transform.rotation.eulerAngles.z >= 20)
        {
            if (RenRoom.transform.rotation.eulerAngles.z <= 40)
            {
                mScrollbar_v.value = mScrollbar.value;
            }
        }

        // While the number page is open in either layout, only the copy for the current
        // orientation stays visible.
        if (mInputNumPages.gameObject.activeSelf == true || mInputNumPages_v.gameObject.activeSelf == true)
        {
            if (RenRoom.transform.rotation.eulerAngles.z < 45)
            {
                mInputNumPages.SetActive(true);
                mInputNumPages_v.SetActive(false);
            }
            else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
            {
                mInputNumPages_v.SetActive(true);
                mInputNumPages.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 打开购买界面
    /// </summary>
    public void OpenTakeCoinPage(long lAllMoney, long lMinMoney, long BdMoney, string roomId, int chairId, bool seconds = false)
    {
        myCoin = lAllMoney;//玩家所有余额
        minCoin = lMinMoney;//房间准入门槛
        bandarCoin = BdMoney;//庄家的钱
        mRoomId = roomId;
        mChairId = chairId;
        // This selects the add-chips path in HandleBuyEvent; the default is a first sit-down.
        isScend = seconds;
    }

    public void InputNumPageOk(long money)
    {
        long tmp = money;
        // The typed amount is first capped at the balance and then raised to minCoin; with myCoin
        // 20,000 and minCoin 1,000, 50,000 becomes 20,000 and 500 becomes 1,000.
        if (tmp >= myCoin)
        {
            tmp = myCoin;
        }
        //屏蔽小于最小筹码下注按钮
        if (tmp <= minCoin)
        {
            tmp = minCoin;
        }
        // This is set before the bars move, so the next scrollbar event keeps tmp instead of
        // recomputing a snapped amount.
        isTrue = true;
        // The bar position is the amount's share of the whole balance, e.g. 5,000 of 20,000 gives
        // 0.25.
        float btnValue = (float)tmp / (float)myCoin;
        //横屏
        mScrollbar.value = btnValue;
        //竖屏
        mScrollbar_v.value = btnValue;

        mCurMoney = tmp;
        curMoney.text = MoneyConvert.GetThousandsSeparator(tmp);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(tmp);
    }

    void OpenInputNumPage()
    {
        // There is no input when the balance cannot cover the minimum stake.
        if (myCoin < minCoin)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        // Both pages are prepared, but only the one for the current orientation is activated;
        // Update swaps them if the device turns while the page is open.
        mInputNumPage.OpenPage();
        mInputNumPage_v.OpenPage();
        //显示切换
        {
            if (RenRoom.transform.rotation.eulerAngles.z < 45)
            {
                mInputNumPage.gameObject.SetActive(true);
            }
            else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
            {
                mInputNumPage_v.gameObject.SetActive(true);
            }
        }
    }

    private void ShowCoinData()
    {
        // The step is one two-thousandth of the balance, at least 1: 1,000,000 gives 500, while
        // 1,500 gives 0 by integer division and is raised to 1.
        mStepMinMoney = myCoin / 2000;
        if (mStepMinMoney <= 0)
        {
            mStepMinMoney = 1;
        }
        minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes.text = MoneyConvert.GetThousandsSeparator(bandarCoin);

        minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes_v.text = MoneyConvert.GetThousandsSeparator(bandarCoin);


        curMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
    }
    /// <summary>
    /// 处理点击加钱事件
    /// </summary>
    private void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        // Steps up and caps at the balance; with balance 10,000 and step 5, a press at 9,998 gives
        // 10,003, which is cut to 10,000.
        mCurMoney += mStepMinMoney;
        if (mCurMoney >= myCoin)
        {
            mCurMoney = myCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }

    /// <summary>
    /// 处理点击减钱事件
    /// </summary>
    private void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        // Steps down and floors at minCoin; with minCoin 1,000 and step 5, a press at 1,003 gives
        // 998, which is raised to 1,000.
        mCurMoney -= mStepMinMoney;
        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }

    /// <summary>
    /// 处理点击关闭事件
    /// </summary>
    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLOSE));

        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUBUY);
    }

    /// <summary>
    /// 处理点击购买事件
    /// </summary>
    private void HandleBuyEvent()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));

        // The buy page is closed before the checks, so a rejected buy also leaves it; each
        // rejection also closes the take-coin page.
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUBUY);
        if (UIGame8Root.GetInstance().IsHavePlayer(mChairId))
        {
            UIGame8Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("已经有玩家坐下了");
            return;
        }
        // The buy is refused when UIGame8Root.BandarEngh reports true for the chosen amount.
        if (UIGame8Root.GetInstance().BandarEngh(mCurMoney))
        {
            UIGame8Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_NotBANDAR));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("必须成为Bandar才能坐下");
            return;
        }
        // On a second take-in, only the amount is sent, wrapped as a game message for game 8.
        if (isScend)
        {
            DaduProto.CS_SUBS_ADD_CHIPS msg = new DaduProto.CS_SUBS_ADD_CHIPS();
            msg.addToJetton = mCurMoney;
            Debug.Log("发送二次添加的钱为" + mCurMoney);
            string sendMsg = JsonUtility.ToJson(msg);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "8", (int)DaduProto.command.SUBS_ADD_CHIPS,
                    sendMsg);
        }
        else
        {
            //发送坐下请求
            ClientProto.CS_CMD_ROOM_SITDOWN siteDown = new ClientProto.CS_CMD_ROOM_SITDOWN();
            siteDown.cmd = (int)ClientProto.command.CMD_ROOM_SITDOWN;
            siteDown.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
            // The request carries the chair as mChairId minus one, e.g. chair 3 is sent as 2.
            siteDown.body.chair = mChairId - 1;
            siteDown.body.roomid = mRoomId;
            siteDown.body.takeInJetton = mCurMoney;
            string msg = JsonUtility.ToJson(siteDown);
            Debug.Log("发送的赌注为" + mCurMoney);
            NetworkManager.Send(msg);
        }
    }

    private void HandleScorllBarEvent(float value)
    {
        long tmp = 0;
        // With no balance there is nothing to select, and the flag is left untouched.
        if (myCoin == 0)
        {
            return;
        }
        if (!isTrue)
        {
            // At the right end the whole balance is chosen, so it is reachable even when it is not
            // a whole number of steps above minCoin.
            if (value == 1)
            {
                tmp = myCoin;
            }
            else
            {
                // Maps the bar onto minCoin..myCoin and rounds down to a multiple of the step;
                // with myCoin 10,000, minCoin 1,000, step 5 and value 0.5, this gives 4,500, still
                // 4,500 after snapping, plus 1,000 = 5,500.
                tmp = ((long)(value * (myCoin - minCoin)) / mStepMinMoney) * mStepMinMoney + minCoin;
            }
            curMoney.text = MoneyConvert.GetThousandsSeparator(tmp);
            curMoney_v.text = MoneyConvert.GetThousandsSeparator(tmp);
            mCurMoney = tmp;
        }
        // The flag is cleared on every event, so a typed amount is protected from only one bar
        // change.
        isTrue = false;
    }

    /// <summary>
    /// 鼠标按下回调
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The same pointer data moves both bars.
        mScrollbar.OnDrag(eventData);
        mScrollbar_v.OnDrag(eventData);
    }
}
