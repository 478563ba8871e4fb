/*
 * Lets the player choose a bet amount and send it, with a horizontal and a vertical copy of every
 * control; Update shows one copy or the other based on the z rotation of the "ButtonHoom" object.
 * Start derives curLimit (the smaller of myCoin and maxCoin) and the step from values stored by
 * OpenStakes, so OpenStakes must run before Start or both derive from zero. curCoin is changed by
 * the plus/minus buttons, fixed-amount buttons, the scrollbar and a numeric input page, and the
 * page writes the result to both label copies. Confirming sends curCoin as JSON and pops the page.
 * The countdown, read from UIGame10Root, pops it when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System;
public class UIBandarADQStakesPage : MonoBehaviour {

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
    private UITakeCoinInputNumPage mInputNumPage_v;

    [SerializeField]
    private GameObject RenRoom;
    [SerializeField]
    private GameObject Root_h;
    [SerializeField]
    private GameObject Root_v;


    /// <summary>
    /// curCoin is the amount being chosen; mStepMinMoney is curLimit / 200 in integer division, the
    /// step used by plus/minus and for scrollbar snapping (curLimit 10,000 gives a step of 50).
    /// </summary>
    private long curCoin, myCoin, minCoin, maxCoin, mStepMinMoney;
    private float time;
    bool isBtn;
    /// <summary>
    /// Countdown value shown by TimeDown; overwritten every frame from UIGame10Root while countDown
    /// is true.
    /// </summary>
    private int index = 9;
    /// <summary>
    /// Smaller of myCoin and maxCoin, set once in Start; typed input is capped to it and
    /// fixed-amount buttons above it are disabled.
    /// </summary>
    private long curLimit;
    /// <summary>
    /// Cleared by ConfirmButton so TimeDown stops, and the countdown cannot pop the page after the
    /// bet is sent.
    /// </summary>
    private bool countDown = true;

    /// <summary>
    /// Frame number of the last code-driven scrollbar change; HandleScorllBarEvent ignores changes
    /// in that frame, so the exact amount is not overwritten by a snapped one.
    /// </summary>
    private int mAddSubFormCount = -1;

    void Start() {

        // Replaces any inspector value with a scene lookup by name; Update, OpenInputNumPage and
        // the orientation checks dereference it.
        RenRoom = GameObject.Find("ButtonHoom");

        // Example: myCoin 5,000 and maxCoin 2,000 give curLimit 2,000.
        if (myCoin > maxCoin) {           
            curLimit = maxCoin;
        }else {            
            curLimit = myCoin;
        }

        // Each child of both fixed-amount lists gets AddFixedCoin; the child's name is parsed as
        // the amount to add.
        for (int i = 0; i < btnList.childCount; i++) {
            EventTriggerListener.Get(btnList.GetChild(i).gameObject).onClick += AddFixedCoin;
        }

        for (int i = 0; i < btnList_v.childCount; i++) {
            EventTriggerListener.Get(btnList_v.GetChild(i).gameObject).onClick += AddFixedCoin;
        }

        // JudgeConditions compares against curLimit, so it must come after curLimit is set above.
        JudgeConditions();
        ShowCoinData();
        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;
        mInputNumPage_v.Init();
        mInputNumPage_v.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);
        mShowInputBtn_v.onClick.AddListener(OpenInputNumPage);
    }

    void Update() {
        TimeDown();
        // eulerAngles.z is in the range 0 to 360, so a small negative tilt reads as about 350 and
        // selects the vertical root.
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
        // Between 60 and 80 degrees the vertical bar drives the horizontal one; between 20 and 40
        // the reverse. The 40 to 60 band and the rest copy nothing.
        if (RenRoom.transform.rotation.eulerAngles.z <= 80 && RenRoom.transform.rotation.eulerAngles.z >= 60) {
            mScrollbar.value = mScrollbar_v.value;
        }else if (RenRoom.transform.rotation.eulerAngles.z >= 20 && RenRoom.transform.rotation.eulerAngles.z <= 40) {
            mScrollbar_v.value = mScrollbar.value;
        }
        // While either input page is open, only the copy matching the current orientation stays
        // active.
        if (mInputNumPage.gameObject.activeSelf || mInputNumPage_v.gameObject.activeSelf)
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
    void TimeDown() {
        if (!(countDown))
            return;
        // Because index is taken from the shared root, the value passed to OpenStakes only matters
        // until the first TimeDown.
        index = UIGame10Root.GetInstance().index;
        // Values 0 to 3 use the red digit sprites; index % 10 picks the units digit.
        if (index <= 3)
        {
            mTime.sprite = UIGame10Root.GetInstance().redTimeCD[index % 10];
        }
        else {
            mTime.sprite = mTimeNums[index % 10];
        }
        
        // Two-digit values put the tens digit in the sibling "Image1" and shift the units digit
        // right by 23; index 15 shows "1" then "5".
        if (index >= 10) {
            mTime.transform.parent.Find("Image1").gameObject.SetActive(true);
            mTime.transform.parent.Find("Image1").GetComponent<Image>().sprite = mTimeNums[index / 10];
            mTime.GetComponent<RectTransform>().anchoredPosition = new Vector2(23, -4.5f);
        }
        else
        {
            mTime.transform.parent.Find("Image1").gameObject.SetActive(false);
            mTime.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4.5f);
        }
        // On expiry the amount and index are reset before the page is popped.
        if (index <= 0) {
            curCoin = minCoin;
            index = 9;
            ClosePage();
        }
    }

    void OnEnable() {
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
        // onPointDown is assigned rather than added, so enabling again still leaves a single
        // handler.
        mScrollClickBar.onPointDown = OnPointerDown;
        mScrollClickBar_v.onPointDown = OnPointerDown;
    }

    void OnDisable() {
        mCloseBtn.onClick.RemoveListener(ClosePage);
        mClear.onClick.RemoveListener(ClearData);
        mConfirm.onClick.RemoveListener(ConfirmButton);
        mCloseBtn_v.onClick.RemoveListener(ClosePage);
        mClear_v.onClick.RemoveListener(ClearData);
        mConfirm_v.onClick.RemoveListener(ConfirmButton);
    }

    void OnDestroy() {

    }

    // 打开购买筹码界面
    public void OpenStakes(int minCoin, int maxCoin, long myMoney, int index) {
        this.minCoin = minCoin;
        this.maxCoin = maxCoin;
        this.myCoin = myMoney;
        this.index = index;
        curCoin = minCoin;
    }

    /// <summary>
    /// 输入回调
    /// </summary>
    /// <param name="money"></param>
    public void InputNumPageOk(long money) {
        long input = money;
        if (input > curLimit) {
            input = curLimit;
        }
        if (input <= minCoin) {
            input = minCoin;
        }

        mAddSubFormCount = Time.frameCount;
        // 会触发默认的 @HandleScorllBarEvent(float)
        float value = (float)input / (float)curLimit;
        curCoin = input;
        curStakes.text = MoneyConvert.GetThousandsSeparator(input);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(input);
        // 放在滚动条参数改动后面，确保滚动条由输入值定
        mScrollbar.value = value;
        mScrollbar_v.value = value;
    }

    /// <summary>
    /// 打开输入界面
    /// </summary>
    void OpenInputNumPage() {
        // Returns without sound or page when the player cannot afford the minimum bet.
        if (myCoin < minCoin) {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Both pages are opened, then the one not matching the orientation is deactivated.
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

    void ShowCoinData() {
        Debug.Log("当前我的最大钱数为"+curLimit + "当前我的钱为"+myCoin);
        //计算出自定义输入钱数的初始步长
        mStepMinMoney = curLimit / 200;
        Debug.Log("mStepMinMoney" + mStepMinMoney);
        minStakes.text = MoneyConvert.GetThousandsSeparator( minCoin);
        myMoney.text = MoneyConvert.GetThousandsSeparator(myCoin);
        maxStakes.text = MoneyConvert.GetThousandsSeparator(maxCoin);
        minStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
        myMoney_v.text = MoneyConvert.GetThousandsSeparator(myCoin);
        maxStakes_v.text = MoneyConvert.GetThousandsSeparator(maxCoin);
        // The current-amount labels start at minCoin, matching the curCoin set in OpenStakes.
        curStakes.text = MoneyConvert.GetThousandsSeparator(minCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(minCoin);
    }
    void HandleAddEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Plus clamps at the smaller of myCoin and maxCoin.
        curCoin = curCoin + mStepMinMoney;
        if (curCoin >= maxCoin || curCoin >= myCoin) {
            curCoin = myCoin > maxCoin ? maxCoin : myCoin;
        }
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }
    void HandleSubEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Floors at minCoin and, like plus, does not move the scrollbar.
        curCoin = curCoin - mStepMinMoney;
        if (curCoin <= minCoin) {
            curCoin = minCoin;
        }
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    // 关闭界面
    void ClosePage() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLOSE));
        // Closing sends nothing; the chosen amount is discarded with the page.
        UGUITools.Pop(UGUITools.S_GAME10_UIBDSTAKES);
    }

    //清除当前选择的钱数
    void ClearData() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // Setting the bars to 0 runs HandleScorllBarEvent, which already yields minCoin; curCoin
        // is then set explicitly as well.
        mScrollbar.GetComponent<Scrollbar>().value = 0;
        mScrollbar_v.GetComponent<Scrollbar>().value = 0;
        curCoin = minCoin;
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }

    //发送当前的钱数给服务器玩游戏
    void ConfirmButton() {        
        // Stopped before the message is sent, so a countdown reaching zero in a later frame cannot
        // pop the page.
        countDown = false;
        AduQProto.CS_SUBS_SEND_BET m = new AduQProto.CS_SUBS_SEND_BET();
        m.betCount = (int)curCoin;
        Debug.Log("向服务器发送的钱数为" + curCoin);
        String json = JsonUtility.ToJson(m);
        // The bet is serialised with JsonUtility and sent under SUBS_SEND_BET with the literal
        // "10", then the page is popped.
        UGUITools.SendGameMessageReq(command.CMD_GAME_MESSAGE, "10", (int)AduQProto.command.SUBS_SEND_BET, json);
        UGUITools.Pop(UGUITools.S_GAME10_UIBDSTAKES);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
    }

    //滚动条事件
    void HandleScorllBarEvent(float value) {
        if (mAddSubFormCount != Time.frameCount)
        {
            long count = 0;
            // count is the smaller of myCoin and maxCoin, the same cap used elsewhere.
            if (myCoin <= maxCoin)
            {
                count = myCoin;
            }
            else
            {
                count = maxCoin;
            }
            Debug.Log("当前的Value为" + value);
            if (value == 1)
            {
                // At the end of the bar, count is taken directly, so float rounding cannot leave
                // the amount just short of the maximum.
                curCoin = count;
            }
            else
            {
                Debug.Log("当前的钱为" + count + "mStepMinMoney" + mStepMinMoney + "minCoin" + minCoin);
                if (mStepMinMoney > 0)
                    curCoin = (long)(value * (count - minCoin)) / mStepMinMoney * mStepMinMoney + minCoin;
                else
                    curCoin = (long)(value * (count - minCoin)) + minCoin;
            }
            curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
            curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
        }
        
    }
    /// <summary>
    /// 介绍页滚动条滑动速度更改
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        mScrollbar.OnDrag(eventData);
        mScrollbar_v.OnDrag(eventData);
    }

    /// <summary>
    /// 判断购买钱数大小
    /// </summary>
    void JudgeConditions() {
        for (int i = 0; i < btnList.childCount; i++) {
            
            // long.Parse throws if a child's name is not a number. Example with curLimit 2,000:
            // child "1000" stays white and enabled, and child "5000" is greyed and disabled.
            if (curLimit >= long.Parse(btnList.GetChild(i).name)) {
                if (!(btnList.GetChild(i).gameObject.GetComponent<Button>().enabled)) {
                    btnList.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                }
                if (!btnList.GetChild(i).gameObject.GetComponent<EventTriggerListener>()) {
                    btnList.GetChild(i).gameObject.AddComponent<EventTriggerListener>();
                }
                btnList.GetChild(i).GetComponent<Image>().color = Color.white;
                btnList.GetChild(i).Find("Image").GetComponent<Image>().color = Color.white;
            } else {
                if (btnList.GetChild(i).gameObject.GetComponent<Button>().enabled) {
                    btnList.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
                }
                // Destroy takes effect at the end of the frame; the listener component is removed
                // only for buttons above curLimit.
                Destroy(btnList.GetChild(i).gameObject.GetComponent<EventTriggerListener>());
                btnList.GetChild(i).GetComponent<Image>().color = Color.gray;
                btnList.GetChild(i).Find("Image").GetComponent<Image>().color = Color.gray;
            }
           
        }

        for(int i = 0; i < btnList_v.childCount; i++)
        {

            // Same rule applied to the vertical list.
            if (curLimit >= long.Parse(btnList_v.GetChild(i).name))
            {
                if (!(btnList_v.GetChild(i).gameObject.GetComponent<Button>().enabled))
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

    private void AddFixedCoin(GameObject go, UnityEngine.EventSystems.PointerEventData data) {
        // Marks the frame so the scrollbar changes below keep this exact amount instead of
        // re-snapping it.
        mAddSubFormCount = Time.frameCount;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        // The clicked object's name is the amount, as in JudgeConditions.
        long addNum = long.Parse(go.name);

        curCoin = curCoin + addNum;

        // Recomputes the same cap as curLimit from myCoin and maxCoin.
        long limitCion = 0;
        if (myCoin > maxCoin) {
            limitCion = maxCoin;
        } else {
            limitCion = myCoin;
        }

        if (curCoin >= limitCion) {
            curCoin = limitCion;
        }

        // Example with a 2,000 cap: adding 500 to 100 gives 600 and value 0.3; adding 1,000 to
        // 1,500 clamps to 2,000 and value 1.0.
        float value = (float)curCoin / (float)limitCion;
        mScrollbar.value = value;
        mScrollbar_v.value = value;
        curStakes.text = MoneyConvert.GetThousandsSeparator(curCoin);
        curStakes_v.text = MoneyConvert.GetThousandsSeparator(curCoin);
    }
}
