/*
 * A bet-size panel that holds two copies of every control: a horizontal set under Root_h and a
 * vertical set under Root_v. Each frame it picks one set from the z rotation of the scene object
 * named "ButtonHoom". Start reads the range and balance that OpenStakes stored, derives curLimit,
 * enables the fixed-amount buttons it covers and fills the labels. curCoin is the one shared
 * stake: the add/sub buttons, both scrollbars, the fixed-amount buttons and the numeric input
 * pages all write it and copy it into both curStakes labels. Confirm sends curCoin to the server
 * as a bet and pops the page, and the page also pops itself when the shared countdown index
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBandarStakesPage : MonoBehaviour {

    [SerializeField]
    private Button mAddBtn;

    [SerializeField]
    private Button mSubBtn;

    [SerializeField]
    private Button mConfirm;

    [SerializeField]
    private Button mClear;

    [SerializeField]
    private Button mCloseBtn;
    [SerializeField]
    private Text myMoney;
    [SerializeField]
    private Text minStakes;
    [SerializeField]
    private Text maxStakes;
    [SerializeField]
    private Text curStakes;
    [SerializeField]
    private Scrollbar mScrollbar;
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    [SerializeField]
    private Image mTime;
    [SerializeField]
    private Sprite[] mTimeNums;
    private GameObject RenRoom;
    [SerializeField]
    private Transform btnList;
    [SerializeField]
    private Button mShowInputBtn;
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    [SerializeField]
    private Button mAddBtn_v;

    [SerializeField]
    private Button mSubBtn_v;

    [SerializeField]
    private Button mConfirm_v;

    [SerializeField]
    private Button mClear_v;

    [SerializeField]
    private Button mCloseBtn_v;
    [SerializeField]
    private Text myMoney_v;
    [SerializeField]
    private Text minStakes_v;
    [SerializeField]
    private Text maxStakes_v;
    [SerializeField]
    private Text curStakes_v;
    [SerializeField]
    private Scrollbar mScrollbar_v;
    [SerializeField]
    private ButtonPointerDown mScrollClickBar_v;

    [SerializeField]
    private Image mTime_v;
   
    [SerializeField]
    private Transform btnList_v;
    [SerializeField]
    private Button mShowInputBtn_v;
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPages_v;

    private int index = 9;
    /// <summary>
    /// The stake currently chosen. Every input path writes it and shows it in both curStakes
    /// labels, and ConfirmButton sends it.
    /// </summary>
    private long curCoin;

    private long myCoin;

    private long minCoin;

    private long maxCoin;

    /// <summary>
    /// Step for the add/sub buttons and the snapping grain for the scrollbar, set in ShowCoinData
    /// from curLimit and never below 1.
    /// </summary>
    private long mStepMinMoney;

    private float time = 0;

    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;

    private bool isBtn = false;

    /// <summary>
    /// The lower of myCoin and maxCoin, fixed in Start. It caps typed amounts and decides which
    /// fixed-amount buttons are usable.
    /// </summary>
    private long curLimit;

    //添加和删减计数
    private int mAddSubFormCount = -1;

    private void Start()
    {
        // Found by name here; Update and OpenInputNumPage read its z rotation every time, so the
        // object must exist when Start runs.
        RenRoom = GameObject.Find("ButtonHoom");
        // Example: myCoin 5000 and maxCoin 2000 give curLimit 2000.
        if (myCoin > maxCoin)
        {
            curLimit = maxCoin;
        }
        else
        {
            curLimit = myCoin;
        }
        // Each child of both button lists is wired to AddFixedCoin, which parses the child's name
        // as its amount.
        for (int i = 0; i < btnList.childCount; i++)
        {
            EventTriggerListener.Get(btnList.GetChild(i).gameObject).onClick += AddFixedCoin;
        }
        for (int i = 0; i < btnList_v.childCount; i++)
        {
            EventTriggerListener.Get(btnList_v.GetChild(i).gameObject).onClick += AddFixedCoin;
        }
        // JudgeConditions and ShowCoinData both read curLimit, so they run only after it is set
        // above.
        JudgeConditions();
        ShowCoinData();
        // Both input pages report a typed amount back through InputNumPageOk.
        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;

        mInputNumPages_v.Init();
        mInputNumPages_v.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);
        mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);
    }
    private void Update()
    {
        TimeDown();
        // eulerAngles.z falls in 0–360; below 45 degrees the horizontal layout shows, otherwise
        // the vertical one.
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
        // Inside 60–80 degrees the horizontal bar copies the vertical one, and inside 20–40 the
        // reverse, so the hidden bar keeps up with the bar in use.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80.0f && RenRoom.transform.rotation.eulerAngles.z >= 60.0f)
        {
            mScrollbar.value = mScrollbar_v.value;
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 20.0f && RenRoom.transform.rotation.eulerAngles.z <= 40.0f)
        {
            mScrollbar_v.value = mScrollbar.value;
        }
        // While either input page is open, only the one that matches the current layout stays
        // active.
        if (mInputNumPage.gameObject.activeSelf || mInputNumPages_v.gameObject.activeSelf)
        {
            if (RenRoom.transform.rotation.eulerAngles.z < 45)
            {
                mInputNumPage.gameObject.SetActive(true);
                mInputNumPages_v.gameObject.SetActive(false);
            }
            else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
            {
                mInputNumPages_v.gameObject.SetActive(true);
                mInputNumPage.gameObject.SetActive(false);
            }
        }
    }
    void TimeDown()
    {


        // mTimeNums must have an entry for every value UIGame8Root's index can take.
        mTime.sprite = mTimeNums[UIGame8Root.GetInstance().index];
        mTime_v.sprite = mTimeNums[UIGame8Root.GetInstance().index];
        // At zero or below, the page closes itself the same way the close button does.
        if (UIGame8Root.GetInstance().index <= 0)
        {
            ClosePage();
        }
    }

    void OnEnable()
    {
        mCloseBtn.onClick.AddListener(ClosePage);
        mClear.onClick.AddListener(ClearData);
        mConfirm.onClick.AddListener(ConfirmButton);
        mScrollbar.onValueChanged.AddListener(HandleScorllBarEvent);
        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);
        // A press on the scroll strip itself goes to OnPointerDown, which moves both bars toward
        // the press point.
        mScrollClickBar.onPointDown = OnPointerDown;

        mCloseBtn_v.onClick.AddListener(ClosePage);
        mClear_v.onClick.AddListener(ClearData);
        mConfirm_v.onClick.AddListener(ConfirmButton);
        mScrollbar_v.onValueChanged.AddListener(HandleScorllBarEvent);
        mAddBtn_v.onClick.AddListener(HandleAddEvent);
        mSubBtn_v.onClick.AddListener(HandleSubEvent);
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

    /// <summary>
    /// Stores the range and balance and starts the stake at minCoin. Start reads these values, so
    /// call this before the page's first frame.
    /// </summary>
    public void OpenStakes(int minCoin, int maxCoin, long myMoney,int index)
    {
        this.minCoin = minCoin;
        this.maxCoin = maxCoin;
        this.myCoin = myMoney;
        this.index = index;
        this.curCoin = minCoin;
    }

    /// <summary>
    /// 确认输入钱数
    /// </summary>
    /// <param name="money"></param>
    public void InputNumPageOk(long money)
    {
        // The typed amount is first capped at curLimit and then raised to minCoin if it is at or
        // below it. Because the minimum check runs second, minCoin wins when it exceeds curLimit.
        long newKmCoin = money;
        if (newKmCoin > curLimit)
        {
            newKmCoin = curLimit;
        }

        if (newKmCoin <= minCoin )
        {
            newKmCoin = minCoin;
        }
        // Marks this frame so the bar changes below do not overwrite curCoin through
        // HandleScorllBarEvent.
        mAddSubFormCount = Time.frameCount;
        // Example: 1500 typed with curLimit 2000 puts both bars at 0.75.
        float value = (float)newKmCoin / (float)curLimit;
        this.curCoin = newKmCoin;
        mScrollbar.value = value;
        mScrollbar_v.value = value;
        this.curStakes.text = MoneyConvert.GetThousandsSeparator(newKmCoin);
        this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(newKmCoin);
    }

    private void OpenInputNumPage()
    {
        // With less money than the minimum stake, the input page does not open.
        if (myCoin < minCoin) { return; }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // Both pages are opened, and then the one that does not match the current layout is turned
        // off.
        mInputNumPage.OpenPage();
        mInputNumPages_v.OpenPage();
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            mInputNumPage.gameObject.SetActive(true);
            mInputNumPages_v.gameObject.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            mInputNumPages_v.gameObject.SetActive(true);
            mInputNumPage.gameObject.SetActive(false);
        }
    }

    private void ShowCoinData()
    {
        Debug.Log("当前我的最大钱数为" + curLimit + "当前我的钱为" + myCoin);
        // Example: curLimit 2000 gives a step of 10; any curLimit below 200 gives 0, which is
        // raised to 1.
        mStepMinMoney = curLimit / 200;
        if (mStepMinMoney <= 0)
        {
            mStepMinMoney = 1;
        }
        Debug.Log("mStepMinMoney"+ mStepMinMoney);
        this.minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        this.myMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        this.maxStakes.text = MoneyConvert.GetThousandsSeparator(maxCoin);
        // The current label starts at minCoin, matching the curCoin that OpenStakes set.
        this.curStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);

        this.minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        this.myMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
        this.maxStakes_v.text = MoneyConvert.GetThousandsSeparator(maxCoin);
        this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
    }

    private void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // Only curCoin and the labels change here; the scrollbars keep their position.
        curCoin += mStepMinMoney;
        // Steps are capped at the lower of the player's money and maxCoin.
        if (curCoin >= maxCoin || curCoin >= myCoin)
        {
            curCoin = myCoin > maxCoin ? maxCoin : myCoin;
        }
        this.curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);

    }
    private void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // Example: curCoin 110, step 10 and minCoin 100 give 100; any result at or below minCoin
        // is set to minCoin.
        curCoin -= mStepMinMoney;
        if (curCoin <= minCoin)
        {
            curCoin = minCoin;
        }
        this.curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLOSE));
        // Closes by popping this page's key from UGUITools; TimeDown uses the same method when the
        // countdown ends.
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUSTAKES);
    }

    private void ClearData()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // Both bars go to 0 and the stake returns to minCoin; the scrollbar callback this raises
        // also maps 0 to minCoin.
        mScrollbar.GetComponent<Scrollbar>().value = 0;
        mScrollbar_v.GetComponent<Scrollbar>().value = 0;
        curCoin = minCoin;
        this.curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    /// <summary>
    /// 确认下注
    /// </summary>
    private void ConfirmButton()
    {
        DaduProto.CS_SUBS_SEND_BET betMes = new DaduProto.CS_SUBS_SEND_BET();
        // The stake goes out as an int in a JSON body with "8" and the SUBS_SEND_BET sub-command,
        // and then the page pops itself.
        betMes.betCount = (int)curCoin;
        Debug.Log("向服务器发送的钱数为" + curCoin);
        string body = JsonUtility.ToJson(betMes);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "8", (int)DaduProto.command.SUBS_SEND_BET, body);
        UGUITools.Pop(UGUITools.S_GAME8_UIBDDADUSTAKES);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
    }


    /// <summary>
    /// 点击ScorllBar 并触发事件
    /// </summary>
    /// <param name="value"></param>
    private void HandleScorllBarEvent(float value)
    {
        // Skipped in any frame where code moved the bar itself, so the amount set there is kept.
        if (mAddSubFormCount != Time.frameCount)
        {
            long money = 0;
            // money is the lower of myCoin and maxCoin, the same cap that curLimit holds.
            if (myCoin <= maxCoin)
            {
                money = myCoin;
            }
            else
            {
                money = maxCoin;
            }
            Debug.Log("当前的Value为"+ value);
            // A full bar gives the cap exactly, since snapping down to the step could fall short
            // of it.
            if (value == 1)
            {
                this.curCoin = money; ;
            }
            else
            {
                Debug.Log("当前的钱为" + money + "mStepMinMoney" + mStepMinMoney + "minCoin" + minCoin);
                // The range above minCoin is scaled by value and rounded down to a multiple of the
                // step. Example: value 0.5, money 2000, minCoin 100 and step 10 give 0.5*1900 =
                // 950, which stays 950 after snapping, plus 100 makes 1050.
                this.curCoin = (long)(value * (money - minCoin)) / mStepMinMoney * mStepMinMoney + minCoin;
            }
            
            this.curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
            this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
        }
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // Passes the press to both bars' drag handling, so a press on the strip moves them like a
        // drag; the resulting value change reaches HandleScorllBarEvent.
        mScrollbar.OnDrag(eventData);
        mScrollbar_v.OnDrag(eventData);
    }

    /// <summary>
    /// 判断各项按钮状态
    /// </summary>
    private void JudgeConditions()
    {
        // Each child's name is parsed as an amount. Amounts within curLimit get an enabled Button,
        // an EventTriggerListener and a white tint; larger ones are disabled, lose the listener
        // and turn gray. Every child needs a numeric name, a Button, an Image and an "Image"
        // child.
        for (int i = 0; i < btnList.childCount; i++)
        {
            if (curLimit >= long.Parse(btnList.GetChild(i).name))
            {
                if (btnList.GetChild(i).gameObject.GetComponent<Button>().enabled == false)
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
                if (btnList.GetChild(i).gameObject.GetComponent<Button>().enabled == true)
                {
                    btnList.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
                }
                Destroy(btnList.GetChild(i).gameObject.GetComponent<EventTriggerListener>());
                btnList.GetChild(i).GetComponent<Image>().color = Color.gray;
                btnList.GetChild(i).Find("Image").GetComponent<Image>().color = Color.gray;
            }

        }

        // The vertical list gets the same treatment against the same curLimit.
        for (int i = 0; i < btnList_v.childCount; i++)
        {
            if (curLimit >= long.Parse(btnList_v.GetChild(i).name))
            {
                if (btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled == false)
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
                if (btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled == true)
                {
                    btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
                }
                Destroy(btnList_v.GetChild(i).gameObject.GetComponent<EventTriggerListener>());
                btnList_v.GetChild(i).GetComponent<Image>().color = Color.gray;
                btnList_v.GetChild(i).Find("Image").GetComponent<Image>().color = Color.gray;
            }

        }
    }

    private void AddFixedCoin(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        mAddSubFormCount = Time.frameCount;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderDaDu.BANDERDADU_UICLICK));
        // The button's name is its amount, and it is added to the current stake rather than
        // replacing it.
        long itemValue = long.Parse(go.name);
        this.curCoin = curCoin + itemValue;
        long curMaxCoin = 0;
        
        if (myCoin > maxCoin)
        {
            curMaxCoin = maxCoin;
        }
        else
        {
            curMaxCoin = myCoin;
        }
       
        // Example: curCoin 1800 plus 500 with a cap of 2000 stops at 2000, and both bars go to
        // 1.0.
        if (this.curCoin >= curMaxCoin)
        {
            this.curCoin = curMaxCoin;
        }
        float value = (float)curCoin / (float)curMaxCoin;
        mScrollbar.value = value;
        mScrollbar_v.value = value;
        this.curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        this.curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }
}
