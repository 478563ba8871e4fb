/*
 * A stake dialog for buying into a seat or adding chips, with a landscape and a portrait copy of
 * every control. OpenTakeCoinPage stores the player's coins, the minimum, the Bandar stake, the
 * room and the chair, and Start then fills the labels from those values. The add/subtract buttons,
 * the slider and the number pad all write the chosen amount into mCurMoney, and both layouts'
 * labels are updated together. Update picks the visible layout from the z rotation of the
 * "ButtonHoom" object. HandleBuyEvent closes the dialog, checks the seat and sends either a
 * sit-down request or an add-chips request for mCurMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIBdADQBuyPage : MonoBehaviour
{
    /// <summary>
    /// 加赌注的按钮
    /// </summary>
    [SerializeField]
    private Button mAddBtn;
    /// <summary>
    /// 减赌注的按钮
    /// </summary>
    [SerializeField]
    private Button mSubBtn;
    /// <summary>
    /// 确定按钮
    /// </summary>
    [SerializeField]
    private Button mBuyBtn;    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    [SerializeField]
    private Button mCloseBtn;
    /// <summary>
    /// 当前赌注
    /// </summary>
    [SerializeField]
    private Text curMoney;
    /// <summary>
    /// 最小座押
    /// </summary>
    [SerializeField]
    private Text minStakes;
    /// <summary>
    /// Bandar座押
    /// </summary>
    [SerializeField]
    private Text mBandarStakes;
    /// <summary>
    /// 滑动条
    /// </summary>
    [SerializeField]
    private Scrollbar mScrollbar;

    /// <summary>
    /// Forwards pointer-down on the landscape slider track to OnPointerDown, so a tap moves the
    /// handle.
    /// </summary>
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    /// <summary>
    /// 输入金额
    /// </summary>
    [SerializeField]
    private Button mShowInputBtn;

    /// <summary>
    /// Landscape number pad; its onInputOk is routed to InputNumPageOk in Start.
    /// </summary>
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;
    /// <summary>
    /// 横屏的 输入的 数字键盘
    /// </summary>
    [SerializeField]
    private GameObject mInputNumPages;

    /// <summary>
    /// 竖屏的 加赌注的按钮
    /// </summary>
    [SerializeField]
    private Button mAddBtn_v;
    /// <summary>
    /// 竖屏的 减赌注的按钮
    /// </summary>
    [SerializeField]
    private Button mSubBtn_v;
    /// <summary>
    /// 竖屏的 确定按钮
    /// </summary>
    [SerializeField]
    private Button mBuyBtn_v;
    /// <summary>
    /// 竖屏的 关闭按钮
    /// </summary>
    [SerializeField]
    private Button mCloseBtn_v;
    /// <summary>
    /// 竖屏的 当前赌注
    /// </summary>
    [SerializeField]
    private Text curMoney_v;
    /// <summary>
    /// 竖屏的 最小座押
    /// </summary>
    [SerializeField]
    private Text minStakes_v;
    /// <summary>
    /// 竖屏的 Bandar座押
    /// </summary>
    [SerializeField]
    private Text mBandarStakes_v;
    /// <summary>
    /// 竖屏的 滑动条
    /// </summary>
    [SerializeField]
    private Scrollbar mScrollbar_v;

    /// <summary>
    /// Portrait counterpart of mScrollClickBar, wired to the same OnPointerDown.
    /// </summary>
    [SerializeField]
    private ButtonPointerDown mScrollClickBar_v;

    /// <summary>
    /// 竖屏的 输入金额
    /// </summary>
    [SerializeField]
    private Button mShowInputBtn_v;

    /// <summary>
    /// Portrait number pad; its onInputOk is also routed to InputNumPageOk.
    /// </summary>
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage_v;

    /// <summary>
    /// 竖屏的 数字键盘
    /// </summary>
    [SerializeField]
    private GameObject mInputNumPages_v;

    /// <summary>
    /// 转动的房间
    /// </summary>
    [SerializeField]
    private GameObject RenRoom;

    /// <summary>
    /// Landscape root, active while the room's z rotation is below 45 degrees.
    /// </summary>
    [SerializeField]
    private GameObject Root_h;

    /// <summary>
    /// Portrait root, active while the room's z rotation is 45 degrees or more.
    /// </summary>
    [SerializeField]
    private GameObject Root_v;

    //最小
    private long minCoin;
    //Bandar座押
    private long bandarCoin;
    //玩家金币
    private long myCoin;
    //最少金额
    private long mStepMinMoney;
    //可座押
    private long mCurMoney;
    //座位号
    private int mChairId;
    //房间id
    private string mRoomId;

    /// <summary>
    /// Set by InputNumPageOk so that the slider callback fired by its own value change does not
    /// overwrite the typed amount; HandleScorllBarEvent clears it after each call.
    /// </summary>
    private bool isTrue;

    //判断是否为二次下注
    private bool isScend = false;


    private void Start()
    {
        // The serialized RenRoom reference is replaced by a lookup by name, so an object called
        // "ButtonHoom" must exist when Start runs, or Update will fail.
        RenRoom = GameObject.Find("ButtonHoom");
        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);
        mCloseBtn.onClick.AddListener(HandleCloseEvent);
        mBuyBtn.onClick.AddListener(HandleBuyEvent);

        mAddBtn_v.onClick.AddListener(HandleAddEvent);
        mSubBtn_v.onClick.AddListener(HandleSubEvent);
        mCloseBtn_v.onClick.AddListener(HandleCloseEvent);
        mBuyBtn_v.onClick.AddListener(HandleBuyEvent);

        // Both sliders share one handler, so a change on either one recomputes the same mCurMoney.
        mScrollbar.onValueChanged.AddListener(HandleScorllBarEvent);
        mScrollbar_v.onValueChanged.AddListener(HandleScorllBarEvent);

        mScrollClickBar.onPointDown = OnPointerDown;
        mScrollClickBar_v.onPointDown = OnPointerDown;

        //滑动条显示数据
        ShowCoinData();

        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);

        mInputNumPage_v.Init();
        mInputNumPage_v.onInputOk = InputNumPageOk;
        mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);

        // The stake starts at all of the player's coins, which matches the curMoney labels written
        // by ShowCoinData.
        mCurMoney = myCoin;
    }

    private void Update()
    {
        //横版(plane的z轴旋转角度)
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
            //竖版(plane的z轴旋转角度)
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }

        // Between 60 and 80 degrees the portrait slider is the one shown, so the landscape slider
        // copies it; between 20 and 40 the copy runs the other way. Assigning Scrollbar.value
        // raises onValueChanged, so HandleScorllBarEvent runs again.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80 && RenRoom.transform.rotation.eulerAngles.z >= 60)
        {
            mScrollbar.value = mScrollbar_v.value;
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 20 && RenRoom.transform.rotation.eulerAngles.z <= 40)
        {
            mScrollbar_v.value = mScrollbar.value;
        }


        //数字面板
        if (mInputNumPages.activeSelf || mInputNumPages_v.activeSelf)
        {
            //横版数字面板打开
            if (RenRoom.transform.rotation.eulerAngles.z < 45)
            {
                mInputNumPages.SetActive(true);
                mInputNumPages_v.SetActive(false);
            }
            //竖版数字面板打开
            else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
            {
                mInputNumPages_v.SetActive(true);
                mInputNumPages.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 当前金额
    /// </summary>
    /// <param name="lAllMoney"></param>
    /// <param name="lMinMoney"></param>
    /// <param name="BdMoney"></param>
    /// <param name="roomId"></param>
    /// <param name="chairId"></param>
    /// <param name="seconds"></param>
    public void OpenTakeCoinPage(long lAllMoney, long lMinMoney, long BdMoney, string roomId, int chairId, bool seconds = false)
    {
        // These values are only stored here; the labels and step are built later by ShowCoinData
        // in Start.
        myCoin = lAllMoney;
        minCoin = lMinMoney;
        bandarCoin = BdMoney;
        mRoomId = roomId;
        mChairId = chairId;
        isScend = seconds;
    }
    /// <summary>
    /// 确定输入金额
    /// </summary>
    /// <param name="money"></param>
    public void InputNumPageOk(long money)
    {

        // The amount is clamped to the range [minCoin, myCoin]. The minimum check runs last, so if
        // myCoin is below minCoin the result is minCoin. Example: 5,000 typed with minCoin 10,000
        // gives 10,000.
        long temp_money = money;
        if (temp_money >= myCoin)
        {
            temp_money = myCoin;
        }

        if (temp_money <= minCoin)
        {
            temp_money = minCoin;
        }

        // Setting the slider values below fires HandleScorllBarEvent; this flag makes that handler
        // skip its own recalculation.
        isTrue = true;
        //更新滑动条
        float tempValue = (float)temp_money / myCoin;
        mScrollbar.value = tempValue;
        mScrollbar_v.value = tempValue;
        mCurMoney = temp_money;

        curMoney.text = MoneyConvert.GetThousandsSeparator(temp_money);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(temp_money);
    }
    /// <summary>
    /// 输入键盘
    /// </summary>
    private void OpenInputNumPage()
    {
        // When the player cannot reach the minimum stake, the pad is not opened.
        if (myCoin < minCoin)
        {
            return;
        }

        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        mInputNumPage.OpenPage();
        mInputNumPage_v.OpenPage();

        //横版数字面板打开
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            mInputNumPage.gameObject.SetActive(true);
        }
        //竖版数字面板打开
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            mInputNumPage_v.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 滑动条数据
    /// </summary>
    void ShowCoinData()
    {

        // The step for the add and subtract buttons is 1/2000 of the coins, rounded down:
        // 1,000,000 coins gives a step of 500, and fewer than 2,000 coins gives 0.
        mStepMinMoney = (long)myCoin / 2000;

        minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes.text = MoneyConvert.GetThousandsSeparator(bandarCoin);

        minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes_v.text = MoneyConvert.GetThousandsSeparator(bandarCoin);

        curMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);

    }
    /// <summary>
    /// 加赌注的方法
    /// </summary>
    private void HandleAddEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Adds one step and caps the total at myCoin. The slider is not moved.
        mCurMoney += mStepMinMoney;
        if (mCurMoney >= myCoin)
        {
            mCurMoney = myCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }
    /// <summary>
    /// 减赌注的方法
    /// </summary>
    private void HandleSubEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Takes off one step and floors the total at minCoin.
        mCurMoney -= mStepMinMoney;
        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }
    /// <summary>
    /// 关闭的方法
    /// </summary>
    void HandleCloseEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME10_UIBDBUY);
    }
    /// <summary>
    /// 小于bandar所座押：最小，Bandar座押，当前座押金额
    /// 搬运流程：小于bandar的，关闭买座椅界面
    /// </summary>
    void HandleBuyEvent()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // The buy dialog is closed before any check, so a failed check only shows a tip and closes
        // the take-coin page.
        UGUITools.Pop(UGUITools.S_GAME10_UIBDBUY);

        if (UIGame10Root.GetInstance().IsHavePlayer(mChairId))
        {
            UIGame10Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("已经有玩家坐下了");
            return;
        }

        // When BandarEngh returns true for the chosen amount, a "not Bandar" tip is shown and
        // nothing is sent.
        if (UIGame10Root.GetInstance().BandarEngh(mCurMoney))
        {

            UIGame10Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_NotBANDAR));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("必须成为Bandar才能坐下");
            return;
        }

        // isScend comes from OpenTakeCoinPage: when it is set, only a chip top-up for game "10" is
        // sent; otherwise a sit-down request is built.
        if (isScend)
        {
            AduQProto.CS_SUBS_ADD_CHIPS chips = new AduQProto.CS_SUBS_ADD_CHIPS();
            chips.addToJetton = mCurMoney;
            Debug.Log("发送二次添加的钱为" + mCurMoney);

            string chipStr = JsonUtility.ToJson(chips);
            UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "10", (int)AduQProto.command.SUBS_ADD_CHIPS, chipStr);
        }
        else
        {
            CS_CMD_ROOM_SITDOWN cs = new CS_CMD_ROOM_SITDOWN();
            cs.cmd = (int)ClientProto.command.CMD_ROOM_SITDOWN;
            cs.body = new CS_CMD_ROOM_SITDOWN_body();
            // mChairId is one-based here; the server's chair field is zero-based, so chair 1 is
            // sent as 0.
            cs.body.chair = ((int)mChairId - 1);
            cs.body.roomid = mRoomId;
            cs.body.takeInJetton = mCurMoney;

            string json = JsonUtility.ToJson(cs);
            Debug.Log("发送的赌注为" + mCurMoney);
            NetworkManager.Send(json, false);
        }
    }

    /// <summary>
    /// 滑动条的方法
    /// </summary>
    void HandleScorllBarEvent(float value)
    {

        long temp = 0;
        // With no coins there is no range to map, so the label and mCurMoney are left as they are.
        if (myCoin == 0)
        {
            return;
        }

        if (!isTrue)
        {
            // The top of the slider gives exactly myCoin. Otherwise the position maps onto
            // [minCoin, myCoin], rounded down to a whole step. Example: myCoin 100,000, minCoin
            // 10,000 and step 50 at value 0.5 give 45,000 / 50 * 50 + 10,000 = 55,000.
            if (value == 1)
            {
                temp = myCoin;
            }
            else
            {
                // A zero step (fewer than 2,000 coins) falls back to 1 so the division is valid.
                long step = mStepMinMoney > 0 ? mStepMinMoney : 1;
                temp = (long)(value * (myCoin - minCoin)) / step * step + minCoin;
            }

            curMoney.text = MoneyConvert.GetThousandsSeparator(temp);
            curMoney_v.text = MoneyConvert.GetThousandsSeparator(temp);
            mCurMoney = temp;
        }
        isTrue = false;
    }
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Passing the pointer-down to OnDrag on both sliders makes a tap jump the handle to that
        // point, and the two layouts stay in step.
        mScrollbar.OnDrag(eventData);
        mScrollbar_v.OnDrag(eventData);
    }
}
