/*
 * Lets the player pick a chip amount to bring to a seat, or to add as a second top-up, and sends
 * it to the server. Every control exists twice: a horizontal set and a "_v" vertical set. Update
 * shows whichever set matches the z rotation of the "ButtonHoom" object and keeps the two
 * scrollbars in step. OpenTakeCoinPage stores the balance, minimum, bandar amount, room and chair,
 * and Start then derives the step size and starting amount from them. The add, subtract, scrollbar
 * and typed-input paths all write mCurMoney, which HandleBuyEvent sends as either a sit-down
 * request or a chip-add game message.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UIBdQBuyPage : MonoBehaviour
{
    [SerializeField]
    private Button mAddBtn;//加钱按钮
    [SerializeField]
    private Button mSubBtn;//减钱按钮
    [SerializeField]
    private Button mBuyBtn;//买钱按钮
    [SerializeField]
    private Button mCloseBtn;//关闭按钮
    [SerializeField]
    private Text curMoney;
    [SerializeField]
    private Text minStakes;
    [SerializeField]
    private Text mBandarStakes;
    [SerializeField]
    private Scrollbar mScrollbar;
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;//滚动条事件
    [SerializeField]
    private Button mShowInputBtn;//输入数字按钮
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;//输入数量页面


    [SerializeField]
    private Button mAddBtn_v;//加钱按钮
    [SerializeField]
    private Button mSubBtn_v;//减钱按钮
    [SerializeField]
    private Button mBuyBtn_v;//买钱按钮
    [SerializeField]
    private Button mCloseBtn_v;//关闭按钮
    [SerializeField]
    private Text curMoney_v;
    [SerializeField]
    private Text minStakes_v;
    [SerializeField]
    private Text mBandarStakes_v;
    [SerializeField]
    private Scrollbar mScrollbar_v;
    [SerializeField]
    private ButtonPointerDown mScrollClickBar_v;//滚动条事件
    [SerializeField]
    private Button mShowInputBtn_v;//输入数字按钮
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage_v;//输入数量页面


    [SerializeField]
    private GameObject mInputNumPages;
    [SerializeField]
    private GameObject mInputNumPages_v;

    /// <summary>
    /// Reassigned in Start by a name lookup, replacing any inspector value; its z rotation decides
    /// which layout is shown.
    /// </summary>
    [SerializeField]
    private GameObject RenRoom;

    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;



    /// <summary>
    /// Lower bound for the chosen amount, applied by subtract, by typed input and at the
    /// scrollbar's zero end.
    /// </summary>
    private long minCoin;
    private long bandarCoin;
    /// <summary>
    /// Player balance and upper bound for the chosen amount; it also scales the typed-input slider
    /// position, where 1 equals this value.
    /// </summary>
    private long myCoin;



    /// <summary>
    /// Amount one add or subtract press moves by: myCoin / 2000 with integer division. Any balance
    /// under 2000 gives 0, and the buttons then change nothing.
    /// </summary>
    private long mStepMinMoney = 0;
    /// <summary>
    /// The amount currently chosen, which is the one sent on buy.
    /// </summary>
    private long mCurMoney = 0;

    private int mChairId;
    private string mRoomId;
    /// <summary>
    /// Set by InputNumPageOk just before it moves the scrollbars, so the next HandleScorllBarEvent
    /// call keeps the typed amount instead of recomputing it from the slider; that call clears the
    /// flag again.
    /// </summary>
    bool isTrue;


    bool isScend;//true为二次添加筹码


    /// <summary>
    /// Listeners are wired here once. ShowCoinData and the starting mCurMoney read myCoin, minCoin
    /// and bandarCoin, so OpenTakeCoinPage must already have run when Start executes, or the labels
    /// and starting amount use zero.
    /// </summary>
    private void Start()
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

        ShowCoinData();

        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);


        mInputNumPage_v.Init();
        mInputNumPage_v.onInputOk = InputNumPageOk;
        mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);

        // The chosen amount starts at the whole balance.
        mCurMoney = myCoin;
    }

    private void Update()
    {
        // eulerAngles.z lies in 0 to 360, so 44 shows the horizontal root while 45 and above shows
        // the vertical one. That includes a reading such as 350 from a small negative tilt.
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




        // Between 60 and 80 degrees the vertical bar's value is copied to the horizontal one;
        // between 20 and 40 the copy runs the other way. Outside these bands no copy happens, and
        // a changed value raises the target bar's onValueChanged, reaching HandleScorllBarEvent.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80 && RenRoom.transform.rotation.eulerAngles.z >= 60)
        {
            mScrollbar.value = mScrollbar_v.value;

        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 20 && RenRoom.transform.rotation.eulerAngles.z <= 40)
        {
            mScrollbar_v.value = mScrollbar.value;
        }



        // The typed-input panel is only switched between layouts while one of them is already
        // open, so a closed panel stays closed when the device turns.
        if (mInputNumPages.activeSelf || mInputNumPages_v.activeSelf)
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
    /// 打开取币页面
    /// </summary>
    /// <param name="lAllMoney">身上必须钱</param>
    /// <param name="lMinMoney">最少下注</param>
    public void OpenTakeCoinPage(long lAllMoney, long lMinMoney, long BdMoney, string roomId, int chairId, bool seconds = false)
    {
        // Only stores values and refreshes the current-amount text. The minimum and bandar labels
        // and the step size come from ShowCoinData, which only Start calls in this class.
        myCoin = lAllMoney;
        minCoin = lMinMoney;

        bandarCoin = BdMoney;
        mRoomId = roomId;
        mChairId = chairId;
        isScend = seconds;
        curMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
    }

    /// <summary>
    /// Clamps to myCoin first and to minCoin second, so when myCoin is below minCoin the result is
    /// minCoin. Example: with myCoin 1,000,000 and minCoin 10,000, a typed 5,000 becomes 10,000 and
    /// both scrollbars move to 0.01.
    /// </summary>
    public void InputNumPageOk(long money)
    {
        long tempMoney = money;
        if (tempMoney >= myCoin)
        {
            tempMoney = myCoin;
        }
        if (tempMoney <= minCoin)
        {
            tempMoney = minCoin;
        }
        isTrue = true;
        float t_f = (float)tempMoney / myCoin;
        mScrollbar.value = t_f;
        mScrollbar_v.value = t_f;
        mCurMoney = tempMoney;
        curMoney.text = MoneyConvert.GetThousandsSeparator(tempMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(tempMoney);
    }


    /// <summary>
    /// 输入取币数量
    /// </summary>
    private void OpenInputNumPage()
    {
        // With a balance under the minimum the input page does not open and no sound plays.
        if (myCoin < minCoin)
        {
            return;
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // Both pages are prepared, but only the one matching the current rotation is activated;
        // Update moves it if the rotation crosses 45 degrees.
        mInputNumPage.OpenPage();
        mInputNumPage_v.OpenPage();
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            mInputNumPage.gameObject.SetActive(true);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            mInputNumPage_v.gameObject.SetActive(true);
        }
    }

    private void ShowCoinData()
    {
        // Example: a myCoin of 1,000,000 gives a step of 500.
        mStepMinMoney = (myCoin / 2000);
        minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes.text = MoneyConvert.GetThousandsSeparator(bandarCoin);


        minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        mBandarStakes_v.text = MoneyConvert.GetThousandsSeparator(bandarCoin);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
    }

    private void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        mCurMoney += mStepMinMoney;
        // Clamped at myCoin: with myCoin 1,000,000 and step 500, a press at 999,800 lands on
        // 1,000,000.
        if (mCurMoney >= myCoin)
        {
            mCurMoney = myCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }

    private void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        mCurMoney -= mStepMinMoney;
        // Clamped at minCoin, so this button never takes the amount under the minimum.
        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }
        curMoney.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
        curMoney_v.text = MoneyConvert.GetThousandsSeparator(mCurMoney);
    }

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLOSE));
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQBUY);
    }

    private void HandleBuyEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // The page is popped before the checks, so a refused buy also closes it and the tip shows
        // over the game.
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQBUY);

        // Refuses if another player already holds mChairId, and pops the take-coin page as well.
        if (UIGame9Root.GetInstance().IsHavePlayer(mChairId))
        {
            //弹窗提示已经有玩家坐下了
            UIGame9Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("已经有玩家坐下了");
            return;
        }
        // If BandarEngh returns true for the chosen amount, the sit-down is blocked with the
        // not-bandar tip.
        if (UIGame9Root.GetInstance().BandarEngh(mCurMoney))
        {
            //弹窗提示必须成为Bandar才能坐下
            UIGame9Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_BanderDaDu.KEY_GAME8BDDADU_BTHTIPS_NotBANDAR));
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            Debug.Log("必须成为Bandar才能坐下");
            return;
        }

        // isScend picks the message. A second add sends a game message for game "9" carrying only
        // the amount; otherwise a room sit-down carries the room, chair and amount.
        if (isScend)
        {
            BandarQProto.CS_SUBS_ADD_CHIPS chips = new BandarQProto.CS_SUBS_ADD_CHIPS();
            chips.addToJetton = mCurMoney;
            Debug.Log("发送二次添加的钱为" + mCurMoney);
            string sendInfo = JsonUtility.ToJson(chips);
            UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "9", (int)BandarQProto.command.SUBS_ADD_CHIPS, sendInfo);
        }
        else
        {
            CS_CMD_ROOM_SITDOWN cmdInfo = new CS_CMD_ROOM_SITDOWN();
            cmdInfo.cmd = (int)command.CMD_ROOM_SITDOWN;
            cmdInfo.body = new CS_CMD_ROOM_SITDOWN_body();
            // The chair is sent one below the stored id, so stored chair 3 goes out as 2.
            cmdInfo.body.chair = mChairId - 1;
            cmdInfo.body.roomid = mRoomId;
            cmdInfo.body.takeInJetton = mCurMoney;
            string jetsonStr = JsonUtility.ToJson(cmdInfo);
            Debug.Log("发送的赌注为" + mCurMoney);
            NetworkManager.Send(jetsonStr, false);
        }


    }

    /// <summary>
    /// Maps the slider position to an amount between minCoin and myCoin in whole steps. Example:
    /// myCoin 1,000,000, minCoin 10,000, step 500 and value 0.5 give 990,000 × 0.5 = 495,000,
    /// floored to a multiple of 500, plus 10,000 = 505,000.
    /// </summary>
    private void HandleScorllBarEvent(float value)
    {
        long scollbarValue = 0;
        // A zero balance leaves the amount unchanged and returns before isTrue is cleared.
        if (myCoin == 0)
        {
            return;
        }

        if (!isTrue)
        {
            // A value of exactly 1 returns myCoin, so the top end is reachable despite the
            // flooring below.
            if (value == 1)
            {
                scollbarValue = myCoin;
            }
            else
            {
                // A zero step would divide by zero, so 1 is used instead.
                long step = mStepMinMoney > 0 ? mStepMinMoney : 1;
                scollbarValue = (long)(value * (myCoin - minCoin)) / step * step + minCoin;
            }
            curMoney.text = MoneyConvert.GetThousandsSeparator(scollbarValue);
            curMoney_v.text = MoneyConvert.GetThousandsSeparator(scollbarValue);
            mCurMoney = scollbarValue;
        }
        isTrue = false;
    }




    /// <summary>
    /// Forwards a press on the bar's click area to both scrollbars as a drag, so the handle follows
    /// the press; the resulting value change goes through HandleScorllBarEvent.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        mScrollbar.OnDrag(eventData);
        mScrollbar_v.OnDrag(eventData);
    }
}
