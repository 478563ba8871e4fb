/*
 * Lets the player pick a bet between a minimum and the smaller of their money and a maximum, then
 * sends it to the server as a bet request. Every control exists twice, under a horizontal and a
 * vertical root. Each handler writes both copies, so whichever root Update shows for the current
 * rotation of the ButtonHoom object stays in step. The amount can change through the add and
 * subtract buttons, a scrollbar, fixed chip buttons or a number typed on an input page. OpenStakes
 * supplies the limits, and Start derives the cap, the step and the chip states from them. A
 * countdown read from UIGame9Root closes the page at zero unless Confirm has already run.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIBandarQStakesPage : MonoBehaviour
{
    [SerializeField] Button mAddBtn;
    [SerializeField] Button mSubBtn;
    [SerializeField] Button mConfirm;
    [SerializeField] Button mClear;
    [SerializeField] Button mCloseBtn;
    [SerializeField] Text myMoney;
    [SerializeField] Text minStakes;
    [SerializeField] Text maxStakes;
    [SerializeField] Text curStakes;
    [SerializeField] Scrollbar mScrollbar;
    [SerializeField] ButtonPointerDown mScrollClickBar;
    [SerializeField] Image mTime;
    [SerializeField] Sprite[] mTimeNums;
    [SerializeField] private Transform btnList;
    [SerializeField] Button mShowInputBtn;

    [SerializeField] UITakeCoinInputNumPage mInputNumPage;

    [SerializeField] Button mAddBtn_v;
    [SerializeField] Button mSubBtn_v;
    [SerializeField] Button mConfirm_v;
    [SerializeField] Button mClear_v;
    [SerializeField] Button mCloseBtn_v;
    [SerializeField] Text myMoney_v;
    [SerializeField] Text minStakes_v;
    [SerializeField] Text maxStakes_v;
    [SerializeField] Text curStakes_v;
    [SerializeField] Scrollbar mScrollbar_v;
    [SerializeField] ButtonPointerDown mScrollClickBar_v;
    [SerializeField] Image mTime_v;
    [SerializeField] private Transform btnList_v;
    [SerializeField] Button mShowInputBtn_v;

    [SerializeField] UITakeCoinInputNumPage mInputNumPage_v;
    [SerializeField] GameObject RenRoom;

    [SerializeField] GameObject Root_h;
    [SerializeField] GameObject Root_v;

    /// <summary>
    /// The current bet, shown in both curStakes labels and sent on confirm.
    /// </summary>
    private long curCoin;
    private long myCoin;
    private long minCoin;
    private long maxCoin;

    private long mStepMinMoney;//每筹码跳动sp的最小值

    /// <summary>
    /// Countdown value, overwritten each frame in TimeDown from UIGame9Root while countDown is
    /// true.
    /// </summary>
    int index = 9;
    float time;
    /// <summary>
    /// Cleared only by ConfirmButton, which stops TimeDown from running.
    /// </summary>
    private bool countDown = true;

    bool isBtn;

    /// <summary>
    /// The smaller of myCoin and maxCoin, computed once in Start; it caps typed input, sets the
    /// step size and decides which chip buttons are enabled.
    /// </summary>
    long curLimit;

    // Use this for initialization
    void Start()
    {
        // Start computes curLimit, the step, the chip states and the labels once from the values
        // OpenStakes stored, so OpenStakes has to run before Start for them to match.
        RenRoom = GameObject.Find("ButtonHoom");
        if (myCoin > maxCoin)
        {
            curLimit = maxCoin;
        }
        else
        {
            curLimit = myCoin;
        }

        // Both chip lists subscribe AddFixedCoin before JudgeConditions runs, and JudgeConditions
        // then destroys the EventTriggerListener on chips worth more than curLimit.
        for (int i = 0; i < btnList.childCount; i++)
        {
            EventTriggerListener.Get(btnList.GetChild(i).gameObject).onClick += AddFixedCoin;
        }

        for (int i = 0; i < btnList_v.childCount; i++)
        {
            EventTriggerListener.Get(btnList_v.GetChild(i).gameObject).onClick += AddFixedCoin;
        }
        JudgeConditions();
        ShowCoinData();

        // Both input pages report through InputNumPageOk, whichever orientation was used.
        mInputNumPage.Init();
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

        // A rotation z below 45 degrees shows the horizontal root and anything else the vertical
        // one; this is checked every frame so the layout follows the rotation.
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            //横屏
            Root_h.SetActive(true);
            Root_v.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            //竖屏
            Root_v.SetActive(true);
            Root_h.SetActive(false);
        }


        // In the 60–80 degree band the vertical bar is copied into the horizontal one, and in the
        // 20–40 band the reverse, so the hidden bar keeps the shown bar's position; each
        // assignment can reach HandleScorllBarEvent through onValueChanged.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80 && RenRoom.transform.rotation.eulerAngles.z >= 60)
        {
            mScrollbar.value = mScrollbar_v.value;
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 20 && RenRoom.transform.rotation.eulerAngles.z <= 40)
        {
            mScrollbar_v.value = mScrollbar.value;
        }

        // Only while an input page is open, it is swapped for the copy that matches the current
        // orientation.
        if (mInputNumPage.gameObject.activeSelf || mInputNumPage_v.gameObject.activeSelf)
        {
            if (RenRoom.transform.rotation.eulerAngles.z < 45)
            {

                mInputNumPage.gameObject.SetActive(true);
                mInputNumPage_v.gameObject.SetActive(false);
            }
            else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
            {
                //竖屏
                mInputNumPage_v.gameObject.SetActive(true);
                mInputNumPage.gameObject.SetActive(false);
            }
        }


    }

    void TimeDown()
    {
        if (countDown)
        {

            // The seconds left come from UIGame9Root each frame, so the index passed to OpenStakes
            // is replaced here.
            index = UIGame9Root.GetInstance().index;
            // Values of three or less use the redTimeCD sprites and larger ones use mTimeNums,
            // both indexed by the ones digit.
            if (index <= 3)
            {
                mTime.sprite = UIGame9Root.GetInstance().redTimeCD[(index % 10)];
                mTime_v.sprite = UIGame9Root.GetInstance().redTimeCD[(index % 10)];
            }
            else
            {
                mTime.sprite = mTimeNums[(index % 10)];
                mTime_v.sprite = mTimeNums[(index % 10)];
            }

            // Two-digit values show the tens digit in the sibling Image1 and shift the ones image
            // right; for example, 15 puts mTimeNums[1] in Image1 and sprite 5 at x 23 (20 in the
            // vertical layout).
            if (index >= 10)
            {
                mTime.transform.parent.Find("Image1").gameObject.SetActive(true);
                mTime.transform.parent.Find("Image1").GetComponent<Image>().sprite = mTimeNums[(index / 10)];
                mTime.GetComponent<RectTransform>().anchoredPosition = new Vector2(23, -4.5f);

                mTime_v.transform.parent.Find("Image1").gameObject.SetActive(true);
                mTime_v.transform.parent.Find("Image1").GetComponent<Image>().sprite = mTimeNums[(index / 10)];
                mTime_v.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -4.5f);
            }
            else
            {
                mTime.transform.parent.Find("Image1").gameObject.SetActive(false);
                mTime.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4.5f);

                mTime_v.transform.parent.Find("Image1").gameObject.SetActive(false);
                mTime_v.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4.5f);
            }

            // At zero the bet resets to minCoin and the page closes itself.
            if (index <= 0)
            {

                curCoin = minCoin;
                index = 9;
                ClosePage();
            }
        }
    }

    void OnEnable()
    {
        // Both layouts share the same handlers, so a tap in either one updates curCoin and both
        // sets of labels.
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
        // onPointDown is assigned rather than added, so it replaces any earlier handler.
        mScrollClickBar.onPointDown = OnPointerDown;
        mScrollClickBar_v.onPointDown = OnPointerDown;

    }

    /// <summary>
    /// Called from OnDisable so the close, clear and confirm listeners added in OnEnable are
    /// removed and do not build up on re-enable.
    /// </summary>
    void OnDisEnable()
    {
        mCloseBtn.onClick.RemoveListener(ClosePage);
        mClear.onClick.RemoveListener(ClearData);
        mConfirm.onClick.RemoveListener(ConfirmButton);

        mCloseBtn_v.onClick.RemoveListener(ClosePage);
        mClear_v.onClick.RemoveListener(ClearData);
        mConfirm_v.onClick.RemoveListener(ConfirmButton);
    }

    void OnDisable()
    {
        OnDisEnable();
    }

    private void OnDestroy()
    {
        
    }

    public void OpenStakes(int minCoin, int maxCoin, long myMoney, int index)
    {
        // Only stores the values and sets the starting bet to minCoin; labels and chip states are
        // built later in Start.
        this.minCoin = minCoin;
        this.maxCoin = maxCoin;
        this.myCoin = myMoney;
        this.index = index;
        curCoin = minCoin;

    }

    public void InputNumPageOk(long money)
    {
        long coin = money;
        // Clamps to curLimit first and then to minCoin, so minCoin wins if curLimit is below it;
        // with minCoin 1,000 and curLimit 200,000, typing 500 gives 1,000 and typing 300,000 gives
        // 200,000.
        if (coin > curLimit)
        {
            coin = curLimit;
        }
        if (coin <= minCoin)
        {
            coin = minCoin;
        }

        // Marking this frame makes HandleScorllBarEvent ignore value changes raised by the two bar
        // assignments below, so curCoin keeps the typed value instead of a step-rounded one.
        mAddSubFormCount = Time.frameCount;

        // Slider fraction is coin/curLimit, e.g. 50,000 of 200,000 is 0.25; curLimit of zero gives
        // a non-finite value.
        float value = (float)coin / (float)curLimit;

        curCoin = coin;
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
        mScrollbar.value = value;
        mScrollbar_v.value = value;
    }

    void OpenInputNumPage()
    {
        // The keypad does not open without enough money for the minimum bet.
        if (myCoin < minCoin)
        {
            return;
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // OpenPage runs on both pages to reset their entered number before one of them is shown.
        mInputNumPage.OpenPage();
        mInputNumPage_v.OpenPage();
        if (RenRoom.transform.rotation.eulerAngles.z < 45)
        {
            mInputNumPage.gameObject.SetActive(true);
            mInputNumPage_v.gameObject.SetActive(false);
        }
        else if (RenRoom.transform.rotation.eulerAngles.z >= 45)
        {
            //竖屏
            mInputNumPage_v.gameObject.SetActive(true);
            mInputNumPage.gameObject.SetActive(false);
        }
    }

    void ShowCoinData()
    {
        Debug.Log("当前我的最大钱数为" + curLimit + "当前我的钱为" + myCoin);

        // The step is 1/200 of the cap: a cap of 200,000 gives 1,000, and a cap under 200 gives 0,
        // which HandleScorllBarEvent replaces with 1.
        mStepMinMoney = curLimit / 200;
        Debug.Log("mStepMinMoney" + mStepMinMoney);
        minStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        myMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        maxStakes.text = MoneyConvert.GetThousandsSeparator(maxCoin);

        minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        myMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
        maxStakes_v.text = MoneyConvert.GetThousandsSeparator(maxCoin);

        // The current bet label starts at minCoin, matching the curCoin set in OpenStakes.
        curStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
    }

    void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // Add is capped by the smaller of own money and maxCoin, and does not move the slider.
        curCoin += mStepMinMoney;                    
        // With a cap of 200,000 and a step of 1,000, a bet of 199,500 becomes 200,500 and is set
        // back to 200,000.
        if (curCoin >= maxCoin || curCoin >= myCoin)
        {
            curCoin = myCoin > maxCoin ? maxCoin : myCoin;
        }

        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // Subtract floors at minCoin and, like add, leaves the scrollbars where they are.
        curCoin -= mStepMinMoney;
        if (curCoin <= minCoin)
        {
            curCoin = minCoin;
        }

        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    void ClosePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLOSE));       
        // Pops this page by its id; TimeDown also reaches this when the countdown ends.
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQSTAKES);
    }

    void ClearData()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        ((RectTransform)mScrollbar.transform).GetComponent<UnityEngine.UI.Scrollbar>().value = 0;
        ((RectTransform)mScrollbar_v.transform).GetComponent<UnityEngine.UI.Scrollbar>().value = 0;
        // A bar value of 0 also maps to minCoin in HandleScorllBarEvent; curCoin is set directly
        // here as well.
        curCoin = minCoin;

        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    void ConfirmButton()
    {
        // Stopping the countdown keeps TimeDown from resetting curCoin and closing the page after
        // the bet is sent.
        countDown = false;
        //发送给服务器赌的钱
        BandarQProto.CS_SUBS_SEND_BET sendBet = new BandarQProto.CS_SUBS_SEND_BET();
        // betCount is an int, so curCoin is cast down to fit it.
        sendBet.betCount = (int)curCoin;
        Debug.Log("向服务器发送的钱数为" + curCoin);
        string content = JsonUtility.ToJson(sendBet);
        // "9" and SUBS_SEND_BET select the game and message type for the bet request.
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "9", (int)BandarQProto.command.SUBS_SEND_BET, content);
        UGUITools.Pop(UGUITools.S_GAME9_UIBDQSTAKES);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));        
    }

    /// <summary>
    /// Frame number of the last bar change made in code; HandleScorllBarEvent skips events raised
    /// in that same frame.
    /// </summary>
    int mAddSubFormCount = -1;
    void HandleScorllBarEvent(float value)
    {
        if (mAddSubFormCount != Time.frameCount)
        {
            // Dragging maps the bar onto the range from minCoin to the smaller of myCoin and
            // maxCoin.
            long currentMax = 0;
            if (myCoin <= maxCoin)
            {
                currentMax = myCoin;
            }
            else
            {
                currentMax = maxCoin;
            }

            Debug.Log("当前的Value为" + value);

            // The end of the bar gives the exact cap, which the rounding below could fall short
            // of.
            if (value == 1)
            {
                curCoin = currentMax;
            }
            else
            {
                Debug.Log("当前的钱为" + currentMax + "mStepMinMoney" + mStepMinMoney + "minCoin" + minCoin);
                long step = mStepMinMoney > 0 ? mStepMinMoney : 1;
                // Rounds down to a whole step above minCoin: with minCoin 1,000, a cap of 200,000,
                // a step of 1,000 and value 0.5, 0.5 × 199,000 = 99,500 rounds to 99,000, giving
                // 100,000.
                curCoin = (long)(value * (currentMax - minCoin)) / step * step + minCoin;
            }
            curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
            curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // Feeds the press into both scrollbars' OnDrag so a tap on the click bar moves them as if
        // dragged.
        mScrollbar.OnDrag(eventData);
        mScrollbar_v.OnDrag(eventData);
    }

    void JudgeConditions()
    {
        // Each chip's object name is its amount and must parse as an Int64. Chips up to curLimit
        // are enabled, white and keep an EventTriggerListener; larger ones are disabled, grayed
        // and lose it. Each chip needs an Image and a child named Image.
        for (int i = 0; i < btnList.childCount; i++)
        {
            if(curLimit >= Int64.Parse(btnList.GetChild(i).name))
            {
                if (btnList.GetChild(i).gameObject.GetComponent<Button>().enabled == false)
                {
                    btnList.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                }
                if (btnList.GetChild(i).gameObject.GetComponent<EventTriggerListener>() == false)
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

        // The same pass for the vertical chip list.
        for (int i = 0; i < btnList_v.childCount; i++)
        {
            if (curLimit >= Int64.Parse(btnList_v.GetChild(i).name))
            {
                if (btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled == false)
                {
                    btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                }
                if (btnList_v.GetChild(i).gameObject.GetComponent<EventTriggerListener>() == false)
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

    void AddFixedCoin(GameObject go, PointerEventData eventData)
    {
        // Marked before the bar assignments below so HandleScorllBarEvent does not overwrite the
        // chip total.
        mAddSubFormCount = Time.frameCount;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderQ.BANDERQ_UICLICK));
        // The clicked chip's name is the amount to add.
        long numCoin = Int64.Parse(go.name);
        curCoin += numCoin;
        long currentMax = 0;
        if (myCoin > maxCoin)
        {
            currentMax = maxCoin;
        }
        else
        {
            currentMax = myCoin;
        }

        if (curCoin >= currentMax)
        {
            curCoin = currentMax;
        }

        // For example, curCoin 1,000 plus a 50,000 chip gives 51,000, and with a cap of 200,000
        // the bars go to 0.255.
        float value = (float)curCoin / (float)currentMax;
        mScrollbar.value = value;
        mScrollbar_v.value = value;

        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

}
