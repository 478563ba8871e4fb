/*
 * Take-in dialog where the player picks how much money to bring to a table, within a minimum and
 * maximum, using a scrollbar, step buttons or the keypad popup. OpenTakeCoinPage must run first to
 * set the bounds, step and starting amount. After that, every control writes mTakeMoney and
 * refreshes the scrollbar, the amount text and the confirm button. When the amount exceeds the
 * player's money, the confirm button switches to buy mode and can open a bank page. Otherwise it
 * sends a sit-down, room-enter or add-chips request, chosen by the open type, and pops the page.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.EventSystems;
using DG.Tweening;


public class UITakeCoinPage : MonoBehaviour
{

    /// <summary>
    /// Open types stored in mOpenType; they decide which request HandleBuyEvent sends.
    /// </summary>
    public const int OPENTYPE_ENTER_ROOM = 0;
    public const int OPENTYPE_SITDOWN = 1;
    public const int OPENTYPE_ADDCHIPS = 2;
    #region variable

    [SerializeField]
    private Text mAllMoneyText;
    [SerializeField]
    private Text mTakeMoneyText;
    [SerializeField]
    private Scrollbar mTakeScrollBar;
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    [SerializeField]
    private Button mAddBtn;
    [SerializeField]
    private Button mSubBtn;
    [SerializeField]
    private Button mBuyBtn;
    [SerializeField]
    private Button mCloseBtn;
    [SerializeField]
    private Image mDragMark;

    [SerializeField]
    private Text mMinMaxText;
    [SerializeField]
    private Text mBuyBtnText;

    [SerializeField]
    private Sprite mBuySprite;
    [SerializeField]
    private Sprite mAddSprite;
    [SerializeField]
    private Sprite mGraySprite;

    [SerializeField]
    private Button mShowInputBtn;
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    private int mOpenType;
    private long mAllMoney;
    private long mMinMoney;
    private long mMaxMoney;
    /// <summary>
    /// Step for the add/sub buttons and for scrollbar snapping, set to one two-hundredth of the raw
    /// maximum passed to OpenTakeCoinPage.
    /// </summary>
    private long mStepMinMoney;
    private long mTakeMoney;
    /// <summary>
    /// True when mTakeMoney exceeds mAllMoney; switches the confirm button to buy mode.
    /// </summary>
    private bool mIsBuyNow;
    private int mChairId = -1;
    private string mGameId = string.Empty;
    private string mRoomId = string.Empty;
    /// <summary>
    /// Frame in which code last moved the scrollbar. HandleScorllBarEvent ignores value changes
    /// from that frame, so moves made by code don't re-snap mTakeMoney.
    /// </summary>
    private int mAddSubFrameCount = -1;


    #endregion


    #region function

    // Use this for initialization
    void Start()
    {

        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);
        mCloseBtn.onClick.AddListener(HandleCloseEvent);
        mBuyBtn.onClick.AddListener(HandleBuyEvent);
        mTakeScrollBar.onValueChanged.AddListener(HandleScorllBarEvent);
        mScrollClickBar.onPointDown = OnPointerDown;
        // The keypad is initialized once here, and its OK callback is assigned, replacing any
        // earlier one.
        mInputNumPage.Init();
        mInputNumPage.onInputOk = InputNumPageOk;
        mShowInputBtn.onClick.AddListener(OpenInputNumPage);


    }

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Handing the press to the scrollbar's drag handler lets a tap on the bar jump the value
        // to the pressed point, as a drag would.
        mTakeScrollBar.OnDrag(eventData);
        Debug.LogError("eventDataDrag:" + eventData.delta + ":" + eventData.position + ":" + eventData.pressPosition + ":" + eventData.scrollDelta);
    }


    void OnDestroy()
    {
      
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {

    }

    void OpenInputNumPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        mInputNumPage.OpenPage();
        mInputNumPage.gameObject.SetActive(true);
    }


    /// <summary>
    /// Clamps the keypad value into [mMinMoney, mMaxMoney], so an empty entry of 0 becomes
    /// mMinMoney. The minimum check runs last, so it wins if the bounds ever cross.
    /// </summary>
    public void InputNumPageOk(long money)
    {
        mTakeMoney = money;
        if (mTakeMoney >= mMaxMoney)
        {
            mTakeMoney = mMaxMoney;
        }
        if (mTakeMoney <= mMinMoney)
        {
            mTakeMoney = mMinMoney;
        }


        mAddSubFrameCount = Time.frameCount;
        UpdateSetScorllBarValue();
        UpdateTakeMoneyText();
        UpdateSetIsBuy();
    }

    /// <summary>
    /// Computes the bounds and the starting amount, refreshes the controls, and can tell the server
    /// that the input is open. lNowMyTakeJetton raises the minimum for add-chips and is subtracted
    /// from the balance shown.
    /// </summary>
    public void OpenTakeCoinPage(long lAllMoney, long lMinMoney, long lMaxMoney, string gameId, string roomId, int iOpenType, int iChairId = -1, bool isSitDown=true, long lNowMyTakeJetton =0)
    {

        mRoomId = roomId;
        mGameId = gameId;
        mOpenType = iOpenType;
        mChairId = iChairId;
        mAllMoney = lAllMoney;
        mMinMoney = lMinMoney;

        if(mOpenType == OPENTYPE_ADDCHIPS)
        {
            // When adding chips, the minimum becomes the amount already taken in if that is
            // larger; for example, a minimum of 1000 with 3000 at the table gives 3000.
            if(lNowMyTakeJetton > mMinMoney)
            {
                mMinMoney = lNowMyTakeJetton;
            }
        }

        // With the cashier shown and the store hidden, the maximum may exceed the player's money
        // so the surplus can be bought; the live app id and add-chips still cap it at lAllMoney.
        // Every other case caps it as well, e.g. a balance of 5000 with a maximum of 20000 gives
        // 5000.
        if (!LoginManager.GetInstance().IsShowStore && LoginManager.GetInstance().GetIsShowCashier())
        {
            mMaxMoney = lMaxMoney;
            if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || iOpenType == OPENTYPE_ADDCHIPS)
            {
                mMaxMoney = lAllMoney < lMaxMoney ? lAllMoney : lMaxMoney;
            }
        }
        else
        {
            mMaxMoney = lAllMoney < lMaxMoney ? lAllMoney : lMaxMoney;
        }

        // Uses the raw lMaxMoney, not the capped mMaxMoney: a maximum of 20000 gives a step of 100
        // whatever the player holds.
        mStepMinMoney = lMaxMoney / 200;
        mMinMaxText.text = LocManager.GetInstance().GetText(enLanguage.KEY_TAKEMONEY_MIN_MAX_NOTICE) + MoneyConvert.GetKg(lMinMoney, 2) + "/" + MoneyConvert.GetKg(lMaxMoney, 2);
        // The starting amount uses the raw bounds: the smaller of balance and maximum, raised to
        // lMinMoney. A balance of 500 with a minimum of 1000 starts at 1000, which is above the
        // balance and puts the button in buy mode if the page stays open.
        mTakeMoney = lAllMoney > lMaxMoney ? lMaxMoney : lAllMoney;
        if (mTakeMoney < lMinMoney)
        {
            mTakeMoney = lMinMoney;
        }
        // Shows the balance minus the chips already at the table.
        mAllMoneyText.text = MoneyConvert.GetThousandsSeparator(lAllMoney - lNowMyTakeJetton);
        mAddSubFrameCount = Time.frameCount;
        // An empty or inverted range pops the page before the scrollbar ratio, which divides by
        // mMaxMoney - mMinMoney, is computed.
        if (mMaxMoney <= mMinMoney)
        {
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
            return;
        }
        UpdateSetScorllBarValue();
        UpdateTakeMoneyText();
        UpdateSetIsBuy();

        if (isSitDown)
        {
            // Tells the server the take-in input is open for this game and chair.
            CS_OPEN_INPUT_MONEY start = new CS_OPEN_INPUT_MONEY();
            start.cmd = (int)ClientProto.command.CMD_OPEN_INPUT_MONEY;
            start.gameid = gameId;
            start.sitNum = iChairId;
            string sendJsonStr = JsonUtility.ToJson(start);
            NetworkManager.Send(sendJsonStr);
        }
    }


    void HandleAddEvent()
    {
        // Only the upper bound is checked here; HandleSubEvent checks the lower one.
        mTakeMoney = mTakeMoney + mStepMinMoney;
        if (mTakeMoney >= mMaxMoney)
        {
            mTakeMoney = mMaxMoney;
        }
        mAddSubFrameCount = Time.frameCount;
        UpdateSetScorllBarValue();
        UpdateTakeMoneyText();
        UpdateSetIsBuy();
    }

    void UpdateSetIsBuy()
    {
        // Buy mode applies only when the amount is above the balance; an amount equal to the
        // balance still counts as affordable.
        if (mTakeMoney > mAllMoney)
        {
            mIsBuyNow = true;
        }
        else
        {
            mIsBuyNow = false;
        }
        if (mIsBuyNow)
        {
            // Same cashier/store condition as in OpenTakeCoinPage. Without it the button gets the
            // gray sprite but keeps the add text.
            if (LoginManager.GetInstance().GetIsShowCashier() && !LoginManager.GetInstance().IsShowStore)
            {
                mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                mBuyBtnText.text = LocManager.GetInstance().GetText(enLanguage.KEY_TAKECOIN_BTN_BUY);
            }
            else
            {
                mBuyBtn.GetComponent<Image>().sprite = mGraySprite;
                mBuyBtnText.text = LocManager.GetInstance().GetText(enLanguage.KEY_TAKECOIN_BTN_ADD);
            }

        }
        else
        {
            mBuyBtn.GetComponent<Image>().sprite = mAddSprite;
            mBuyBtnText.text = LocManager.GetInstance().GetText(enLanguage.KEY_TAKECOIN_BTN_ADD);
        }
    }

    void HandleSubEvent()
    {
        mTakeMoney = mTakeMoney - mStepMinMoney;
        if (mTakeMoney <= mMinMoney)
        {
            mTakeMoney = mMinMoney;
        }
        mAddSubFrameCount = Time.frameCount;
        UpdateSetScorllBarValue();
        UpdateTakeMoneyText();
        UpdateSetIsBuy();
    }

    void HandleBuyEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // In buy mode the page stays open. A bank page is pushed only under the cashier condition
        // and, for the live app id, only in the Windows player.
        if (mIsBuyNow)
        {

            if (LoginManager.GetInstance().GetIsShowCashier() && !LoginManager.GetInstance().IsShowStore)
            {
                if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID ||
                   Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    GameObject go = UGUITools.Push(UGUITools.S_BANKPAGE, false);

                    if (go != null)
                    {
                        // IsBankRequireRule chooses which bank page component is looked up on the
                        // pushed object; a missing component is skipped.
                        if (LoginManager.IsBankRequireRule)
                        {
                            UIBankPageForVertical bankPage = go.GetComponent<UIBankPageForVertical>();
                            if (bankPage != null)
                            {
                                bankPage.OpenBankPage(true, false, mRoomId);
                            }
                        }
                        else
                        {
                            UIBankPage bankPage = go.GetComponent<UIBankPage>();
                            if (bankPage != null)
                            {
                                bankPage.OpenBankPage(true, false, mRoomId);
                            }
                        }

                    }


                }

            }
        }
        else
        {
            // For every open type, both game roots are checked for an occupied chair before any
            // request. A taken seat shows a tip and pops the page without sending anything.
            if( UIGame4Root.GetInstance() != null )
            {
                if(UIGame4Root.GetInstance().IsHavePlayer(mChairId))
                {
                    UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
                    UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                    return;
                }
            }
            if(UIGame5Root.GetInstance() != null)
            {
                if(UIGame5Root.GetInstance().IsHavePlayer(mChairId))
                {
                    UIGame5Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(enLanguage.KEY_SEAT_HAVE_PLAYER));
                    UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
                    return;
                }
            }


            // Sit-down carries the chair, the room and the take-in amount; enter-room and
            // add-chips go through LobbyManager with the game id and the amount.
            if ( mOpenType == OPENTYPE_SITDOWN)
            {
                if (UIGame5Root.GetInstance() != null)
                {
                    UIGame5Root.GetInstance().IsSitDown = true;
                }
                CS_CMD_ROOM_SITDOWN start = new CS_CMD_ROOM_SITDOWN();
                start.cmd = (int)ClientProto.command.CMD_ROOM_SITDOWN;
                start.body = new CS_CMD_ROOM_SITDOWN_body();
                start.body.chair = mChairId;
                start.body.roomid = mRoomId;
                start.body.takeInJetton = mTakeMoney;
                string sendJsonStr = JsonUtility.ToJson(start);
                NetworkManager.Send(sendJsonStr);
          
            }
            else if (mOpenType == OPENTYPE_ENTER_ROOM)
            {
                Debug.LogError("SendRoomEnter:" + System.DateTime.Now.Second + ":" + System.DateTime.Now.Millisecond);
                LobbyManager.GetInstance().SendRoomEnter(mGameId, mRoomId, mTakeMoney);
            }else if(mOpenType == OPENTYPE_ADDCHIPS)
            {
                LobbyManager.GetInstance().SendAddChips(mGameId, mTakeMoney);
            }

            // The page is popped after any of the requests; an open type outside the three
            // constants sends nothing but still pops.
            UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
        }
    }

    void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_TAKECOINPAGE);
    }



    void HandleScorllBarEvent(float fValue)
    {
        Debug.LogError("HandleScorllBarEvent:" + fValue + ":" + mMaxMoney + ":" + mMinMoney + ":" + mStepMinMoney + ":" + mMinMoney + ":" + mAddSubFrameCount + ":" + Time.frameCount);
        // Skips changes raised by code that moved the scrollbar this frame, so exact amounts from
        // the buttons and the keypad are not snapped.
        if (mAddSubFrameCount != Time.frameCount)
        {
            long lMoney = 0;
            if (fValue == 1)
            {
                // A value of 1 maps straight to the maximum, since snapping down to a step could
                // fall short of it.
                lMoney = mMaxMoney;
            }
            else
            {
                // Snaps the offset above the minimum down to a multiple of the step. With min
                // 1000, max 21000, step 105 and value 0.5, the offset is 10000, which is 95 steps
                // or 9975, plus 1000 gives 10975.
                lMoney = (long)(fValue * (mMaxMoney - mMinMoney)) / mStepMinMoney * mStepMinMoney + mMinMoney;
            }

            mTakeMoney = lMoney;
            UpdateTakeMoneyText();
            UpdateSetIsBuy();

            UpdateSetDragMark(fValue);
        }
    }

    public void UpdateSetDragMark(float fValue)
    {
        // The fill width follows the value as a fraction of the scrollbar's width; the height is
        // kept.
        mDragMark.GetComponent<RectTransform>().sizeDelta = new Vector2(fValue * mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, mDragMark.GetComponent<RectTransform>().sizeDelta.y);
    }

    private void UpdateSetScorllBarValue()
    {
        // Stamping the frame first makes HandleScorllBarEvent ignore the onValueChanged raised
        // when value is set below.
        mAddSubFrameCount = Time.frameCount;
        // Position as a fraction of the range, computed in double: 5000 with min 1000 and max
        // 21000 gives 0.2.
        float nowValue = (float)((mTakeMoney - mMinMoney) / (double)(mMaxMoney - mMinMoney));
        Debug.LogError("nowValue:" + nowValue);
        mTakeScrollBar.value = nowValue;
        UpdateSetDragMark(nowValue);

    }

    private void UpdateTakeMoneyText()
    {
        mTakeMoneyText.text = MoneyConvert.GetThousandsSeparator(mTakeMoney);

    }



    #endregion



}
