/*
 * Runs a stake-picking panel that exists as two copies, one under Root_h and one under Root_v, and
 * keeps both showing the same amount. OpenStakes must run before Start, because Start uses the
 * stored minimum, maximum and balance to set curLimit, the step size and which fixed-amount
 * buttons work. The stake curCoin changes through step buttons, the scrollbar, fixed-amount
 * buttons and a numeric input page, and each path keeps it between minCoin and the smaller of
 * maxCoin and the balance. Confirm sends curCoin as a bet and pops the page. Each frame a shared
 * countdown is drawn and closes the page at zero, and the z rotation of "ButtonHoom" picks which
 * copy is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIBandarSaKongStakesPage : MonoBehaviour
{
    #region 竖屏 
    /// <summary>
    /// Each field in this region has a twin with the _v suffix, and every handler is wired to both
    /// twins, so either copy drives the same state.
    /// </summary>
    [SerializeField] private Button mAddBtn;
    [SerializeField] private Button mSubBtn;
    [SerializeField] private Button mConfirm;
    [SerializeField] private Button mClear;
    [SerializeField] private Button mCloseBtn;

    [SerializeField] private Text myMoney;
    [SerializeField] private Text minStakes;
    [SerializeField] private Text maxStakes;
    [SerializeField] private Text curStakes;

    [SerializeField] private Scrollbar mScrollbar;
    [SerializeField] private ButtonPointerDown mScrollClickBar;
    [SerializeField] private Image mTime;
    /// <summary>
    /// Indexed by a single digit, through index % 10 for units and index / 10 for tens.
    /// </summary>
    [SerializeField] private Sprite[] mTimeNums;

    [SerializeField] private Transform btnList;

    [SerializeField] private Button mShowInputBtn;           // 手动输入
    [SerializeField] private UITakeCoinInputNumPage mInputNumPage;      // 密码输入框

    #endregion


    #region 横屏 
    [SerializeField] private Button mAddBtn_v;  
    [SerializeField] private Button mSubBtn_v;
    [SerializeField] private Button mConfirm_v;
    [SerializeField] private Button mClear_v;
    [SerializeField] private Button mCloseBtn_v;

    [SerializeField] private Text myMoney_v;
    [SerializeField] private Text minStakes_v;
    [SerializeField] private Text maxStakes_v;
    [SerializeField] private Text curStakes_v;

    [SerializeField] private Scrollbar mScrollbar_v;     // 滑动条
    [SerializeField] private ButtonPointerDown mScrollClickBar_v; // 点击滑动条的事件
    [SerializeField] private Image mTime_v;              // 滑动条上的计时器


    [SerializeField] private Transform btnList_v;        // 四固定按钮的父类位置

    [SerializeField] private Button mShowInputBtn_v;           // 手动输入
    [SerializeField] private UITakeCoinInputNumPage mInputNumPage_v;      // 密码输入框
    #endregion


    [SerializeField] GameObject Root_h;
    [SerializeField] GameObject Root_v;
    /// <summary>
    /// Found by name in Start and read every frame, so it must exist in the scene before the page
    /// starts.
    /// </summary>
    GameObject RenRoom;
    /// <summary>
    /// Set by OpenStakes, but TimeDown overwrites it from UIGame11Root on every frame while
    /// countDown is true.
    /// </summary>
    int index = 9;                   // 计时器显示数字
    long curCoin;                    // 当前金币
    long myCoin;                     // 我自己的金币
    long minCoin;                    // 最小筹码
    long maxCoin;                    // 最大筹码
    /// <summary>
    /// curLimit / 200 in integer division: curLimit 5000 gives 25, and any curLimit below 200 gives
    /// 0.
    /// </summary>
    long mStepMinMoney;              // 每次步进数
    float time;                         // 计时器间隔
    /// <summary>
    /// ConfirmButton clears this, so the countdown can no longer close the page after a bet is
    /// sent.
    /// </summary>
    bool countDown = true;              //是否倒计时
    bool isBtn;                         // 是否倒计时自动点击
    /// <summary>
    /// The smaller of myCoin and maxCoin, computed once in Start.
    /// </summary>
    long curLimit;                   //当前最大钱数
    /// <summary>
    /// The frame in which code set the scrollbar itself. HandleScorllBarEvent ignores changes in
    /// that frame, so the slider's own position cannot overwrite the exact amount just chosen.
    /// </summary>
    private int mAddSubFormCount = -1;

    // Use this for initialization
    void Start()
    {
        RenRoom = GameObject.Find("ButtonHoom");
        // Needs the values from OpenStakes. With balance 3000 and table maximum 5000, curLimit is
        // 3000.
        if (myCoin > maxCoin)
        {
            curLimit = maxCoin;
        }
        else
        {
            curLimit = myCoin;
        }
        // Each child is subscribed once here. JudgeConditions later removes the listener component
        // from buttons that are too large for curLimit.
        for (int i = 0; i < btnList.childCount; i++)
        {
            EventTriggerListener.Get(btnList.GetChild(i).gameObject).onClick += AddFixedCoin;
        }

        for (int i = 0; i < btnList_v.childCount; i++)
        {
            EventTriggerListener.Get(btnList_v.GetChild(i).gameObject).onClick += AddFixedCoin;
        }
        // Both calls depend on curLimit, so they must follow its computation above.
        JudgeConditions();
        ShowCoinData();
        // Both input pages report to the same callback, so an amount typed in either copy updates
        // both.
        mInputNumPage.Init(); // 初始化密码输入框
        mInputNumPage.onInputOk = InputNumPageOk;
        mInputNumPage_v.Init();
        mInputNumPage_v.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);
        mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);
    }

    // Update is called once per frame
    void Update()
    {
        TimeDown();
    }

    private void TimeDown()
    {
        if (countDown)
        {
            // The countdown comes from the game root, so the index passed to OpenStakes is
            // replaced on the first frame.
            index = UIGame11Root.GetInstance().index;
            // Values of 3 or less use the red digit sprites.
            if (index <= 3)
            {
                mTime.sprite = UIGame11Root.GetInstance().redTimeCD[index % 10];
                mTime_v.sprite = UIGame11Root.GetInstance().redTimeCD[index % 10];
            }
            else
            {
                mTime.sprite = mTimeNums[index % 10];
                mTime_v.sprite = mTimeNums[index % 10];
            }
            // Two digits: 15 puts mTimeNums[1] on the sibling "Image1" and mTimeNums[5] on mTime,
            // then shifts mTime right to x 23 to leave room.
            if (index >= 10)
            {
                    mTime.transform.parent.Find("Image1").gameObject.SetActive(true);
                    mTime.transform.parent.Find("Image1").GetComponent<Image>().sprite = mTimeNums[index / 10];
                    mTime.GetComponent<RectTransform>().anchoredPosition = new Vector2(23f, -4.5f);

                    mTime_v.transform.parent.Find("Image1").gameObject.SetActive(true);
                    mTime_v.transform.parent.Find("Image1").GetComponent<Image>().sprite = mTimeNums[index / 10];
                    mTime_v.GetComponent<RectTransform>().anchoredPosition = new Vector2(23f, -4.5f);
            }
            else
            {
                mTime.transform.parent.Find("Image1").gameObject.SetActive(false);
                    mTime.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -4.5f);

                    mTime_v.transform.parent.Find("Image1").gameObject.SetActive(false);
                    mTime_v.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -4.5f);
            }

                // At zero the stake resets to minCoin and the page closes without sending a bet.
                if (index <= 0)
                {
                    curCoin = minCoin;
                    index = 9;
                    ClosePage();
                }
        }
        // Below 45 degrees the Root_h copy is shown; otherwise the Root_v copy is shown.
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            Root_h.SetActive(true);
            Root_v.SetActive(false );
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            Root_v.SetActive(true);
            Root_h.SetActive(false );
        }
        // While rotating, the hidden scrollbar follows the visible one. Between 60 and 80 degrees
        // Root_v is shown, so mScrollbar copies mScrollbar_v; between 20 and 40 the copy goes the
        // other way. The assignment can fire HandleScorllBarEvent.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80 && RenRoom.transform.rotation.eulerAngles.z >= 60)
        {
            mScrollbar.value = mScrollbar_v.value;
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 20 && RenRoom.transform.rotation.eulerAngles.z <= 40)
        {
            mScrollbar_v.value = mScrollbar.value;
        }

        // An open input page is moved to the copy that matches the current orientation.
        if (mInputNumPage.gameObject.activeSelf || mInputNumPage_v.gameObject.activeSelf )
        {
            if (RenRoom.transform.rotation.eulerAngles.z < 45)
            {
                mInputNumPage.gameObject.SetActive(true);
                mInputNumPage_v.gameObject.SetActive(false);
            }
            else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
            {
                mInputNumPage_v.gameObject.SetActive(true);
                mInputNumPage.gameObject.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        // Handlers are attached on every enable.
        mCloseBtn.onClick.AddListener(ClosePage);
        mClear.onClick.AddListener(ClearData);
        mConfirm.onClick.AddListener(ConfirmButton);
        mScrollbar.onValueChanged.AddListener(HandleScorllBarEvent);
        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);

        mCloseBtn_v.onClick.AddListener(ClosePage);
        mClear_v.onClick.AddListener(ClearData);
        mConfirm_v.onClick.AddListener(ConfirmButton);
        mScrollbar_v.onValueChanged.AddListener(HandleScorllBarEvent);
        mAddBtn_v.onClick.AddListener(HandleAddEvent);
        mSubBtn_v.onClick.AddListener(HandleSubEvent);

        // Plain assignment rather than +=, so repeated enables leave a single handler.
        mScrollClickBar.onPointDown = OnPointerDown;
        mScrollClickBar_v.onPointDown = OnPointerDown;
    }

    void OnDisable()
    {
        mCloseBtn.onClick.RemoveListener(ClosePage);
        mClear.onClick.RemoveListener(ClearData);
        mConfirm.onClick.RemoveListener(ConfirmButton);

        mCloseBtn_v.onClick.RemoveListener(ClosePage);
        mClear_v.onClick.RemoveListener(ClearData);
        mConfirm_v.onClick.RemoveListener(ConfirmButton);

    }

    void OnDestroy()
    {
    }

    // 开启选择筹码面板
    public void OpenStakes(int minCoin, int maxCoin, long myMoney, int index)
    {
        // These values feed Start, so this must be called before the first frame; the stake starts
        // at the minimum.
        this.minCoin = minCoin;
        this.maxCoin = maxCoin;
        this.myCoin = myMoney;
        this.index = index;
        curCoin = minCoin;
    }
    

    //  当在密码框输入密码之后的回调
    public void InputNumPageOk(long money)
    {
        // Clamps the typed amount into [minCoin, curLimit]. With limit 5000 and min 100, typing
        // 8000 gives 5000 and slider value 1, and typing 50 gives 100 and slider value 0.02.
        long tmpMoney = money;
        if (tmpMoney > curLimit)
        {
            tmpMoney = curLimit;
        }
        if (tmpMoney <= minCoin)
        {
            tmpMoney = minCoin;
        }
        // Stamps the frame before moving the sliders, so the value changes below do not recompute
        // curCoin.
        mAddSubFormCount = Time.frameCount;
        float tmpValue = (float)tmpMoney / (float)(curLimit);
        curCoin = tmpMoney;
        curStakes.text = MoneyConvert.GetThousandsSeparator(tmpMoney);
        mScrollbar.value = tmpValue;

        curStakes_v.text = MoneyConvert.GetThousandsSeparator(tmpMoney);
        mScrollbar_v.value = tmpValue;
    }

    // 密码输入框开启
    private void OpenInputNumPage()
    {
        // With a balance under the minimum there is nothing valid to type, so the page stays
        // closed.
        if (myCoin < minCoin)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // Both pages are opened, and then only the one matching the orientation stays active.
        mInputNumPage.OpenPage();
        mInputNumPage_v.OpenPage();
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            mInputNumPage.gameObject.SetActive(true);
            mInputNumPage_v.gameObject.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            mInputNumPage_v.gameObject.SetActive(true);
            mInputNumPage.gameObject.SetActive(false);
        }
    } 

    private void ShowCoinData()
    {
        Debug.Log("当前我的最大钱数为" + curLimit + "当前我的钱为" + myCoin);
        mStepMinMoney = (long)(curLimit / 200);       
        Debug.Log("mStepMinMoney" + mStepMinMoney);
        minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        myMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        maxStakes.text = MoneyConvert.GetThousandsSeparator(maxCoin);

        minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        myMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
        maxStakes_v.text = MoneyConvert.GetThousandsSeparator(maxCoin);

        // The displayed stake starts at the minimum, matching curCoin from OpenStakes.
        curStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
    }

    private void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // Does not move the scrollbar. With max 5000, balance 8000, stake 4990 and step 25, 5015
        // is clamped to 5000.
        curCoin += mStepMinMoney;
        // Clamped to the lower of the table maximum and the balance.
        if (curCoin >= maxCoin || curCoin >= myCoin)
        {
            curCoin = myCoin > maxCoin ? maxCoin : myCoin;
        }
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    private void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // With a zero step this leaves curCoin unchanged; the floor is minCoin.
        curCoin -= mStepMinMoney;
        if (curCoin <= minCoin)
        {
            curCoin = minCoin;
        }
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    private void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLOSE));
        // Pops the page by its id; the countdown path also closes through here.
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKSTAKES);
    }

    private void ClearData()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // Setting the value to 0 also fires HandleScorllBarEvent, which yields minCoin too; the
        // lines below set it explicitly.
        mScrollbar.GetComponent<Scrollbar>().value = 0;
        mScrollbar_v.GetComponent<Scrollbar>().value = 0;
        curCoin = minCoin;
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    private void ConfirmButton()
    {
        // Stops TimeDown from closing the page before it is popped below.
        countDown = false;
        DaduProto.CS_SUBS_SEND_BET send = new DaduProto.CS_SUBS_SEND_BET();
        send.betCount = (int)curCoin;
        Debug.Log("向服务器发送的钱数为" + curCoin);
        var info = JsonUtility.ToJson(send);
        // The bet travels as a JSON payload inside a game message carrying the SUBS_SEND_BET
        // command.
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "11", (int)SAKONGProto.command.SUBS_SEND_BET, info);
        UGUITools.Pop(UGUITools.S_GAME11_UIBDSKSTAKES);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
    }

    // 滑动条的事件
    private void HandleScorllBarEvent(float value)
    {
        // Skipped in the frame stamped by InputNumPageOk or AddFixedCoin, so those exact amounts
        // stand.
        if (mAddSubFormCount != Time.frameCount)
        {
            long cointmp = 0;
            // cointmp is the smaller of balance and maximum, the same value as curLimit.
            if (myCoin <= maxCoin)
            {
                cointmp = myCoin;
            }
            else
            {
                cointmp = maxCoin;
            }
            Debug.Log("当前的Value为" + value);
            // The exact value 1 gives the full cap without snapping, so the top stake need not be
            // a multiple of the step.
            if (value == 1)
            {
                curCoin = cointmp;
            }
            else
            {
                Debug.Log("当前的钱为" + cointmp + "mStepMinMoney" + mStepMinMoney + "minCoin" + minCoin);
                // The range above minCoin is snapped down to a multiple of the step. For example,
                // value 0.5, cap 5000, min 100 and step 25 gives 2450 / 25 * 25 + 100 = 2550. A
                // zero step counts as 1.
                long step = mStepMinMoney > 0 ? mStepMinMoney : 1;
                curCoin = ((long)(value * (cointmp - minCoin)) / step) * step + minCoin;
            }
            curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
            curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // Forwards the press to mScrollbar's drag handling, so tapping the bar of either copy
        // jumps mScrollbar's thumb to that point.
        mScrollbar.OnDrag(eventData);
    }

    // 判断筹码按钮是否应该显示的条件
    private void JudgeConditions()
    {
        // Every child name must parse as a long. A button stays usable only if curLimit covers its
        // amount: with curLimit 3000, a child named "5000" is disabled, greyed and loses its
        // listener component, so AddFixedCoin no longer fires for it.
        for (int i = 0; i < btnList.childCount; i++)
        {
            if (curLimit >= long.Parse(btnList.GetChild(i).name))
            {
                if (!btnList.GetChild(i).gameObject.GetComponent<Button>().enabled)
                {
                    btnList.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                }
                if (!btnList.GetChild(i).gameObject.GetComponent<EventTriggerListener>())
                {
                    btnList.GetChild(i).gameObject.AddComponent<EventTriggerListener>();
                }
                btnList.GetChild(i).GetComponent<Image>().color = Color.white;
                btnList.GetChild(i).Find("Image").GetComponent<Image>().color = Color.white;
            }
            else
            {
                if (btnList.GetChild(i).gameObject.GetComponent<Button>().enabled)
                {
                    btnList.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
                }
                Destroy(btnList.GetChild(i).gameObject.GetComponent<EventTriggerListener>());
                btnList.GetChild(i).GetComponent<Image>().color = Color.gray;
                btnList.GetChild(i).Find("Image").GetComponent<Image>().color = Color.gray;
            }
        }

        // Same rule for the Root_v copy of the buttons.
        for (int i = 0; i < btnList_v.childCount; i++)
        {
            if (curLimit >= long.Parse(btnList_v.GetChild(i).name))
            {
                if (!btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled)
                {
                    btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                }
                if (!btnList_v.GetChild(i).gameObject.GetComponent<EventTriggerListener>())
                {
                    btnList_v.GetChild(i).gameObject.AddComponent<EventTriggerListener>();
                }
                btnList_v.GetChild(i).GetComponent<Image>().color = Color.white;
                btnList_v.GetChild(i).Find("Image").GetComponent<Image>().color = Color.white;
            }
            else
            {
                if (btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled)
                {
                    btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
                }
                Destroy(btnList_v.GetChild(i).gameObject.GetComponent<EventTriggerListener>());
                btnList_v.GetChild(i).GetComponent<Image>().color = Color.gray;
                btnList_v.GetChild(i).Find("Image").GetComponent<Image>().color = Color.gray;
            }
        }
    }

    // 点击按钮加金额
    private void AddFixedCoin(GameObject go, PointerEventData data)
    {
        // Stamps the frame so the slider moves below do not recompute curCoin.
        mAddSubFormCount = Time.frameCount;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_WelmeTor.WELMETOR_UICLICK));
        // The amount comes from the clicked object's name and is added to the current stake.
        long cur = long.Parse(go.name);
        curCoin = curCoin + cur;
        long cointmp = 0;
        if (myCoin > maxCoin)
        {
            cointmp = maxCoin;
        }
        else
        {
            cointmp = myCoin;
        }
        // With a cap of 5000, a stake of 4000 plus 2000 clamps to 5000 and the slider goes to 1.
        // The slider value here is curCoin / cap, while HandleScorllBarEvent maps the range above
        // minCoin.
        if (curCoin >= cointmp)
        {
            curCoin = cointmp;
        }
        float tmpValue = (float)curCoin / (float)(cointmp);
        mScrollbar.value = tmpValue;
        mScrollbar_v.value = tmpValue;        
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }
}
