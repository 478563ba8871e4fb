/*
 * Drives a betting panel where the player can fold, check, call, or pick a bet or raise amount
 * between a minimum and a maximum before sending it. OpenConfirmPage takes the server's bet
 * notice, derives mLessRaiseValue and mMaxRaiseValue, sets the starting amount through SetBet and
 * slides the panel in. Touches and drags on the slider map a vertical position to a fraction,
 * which HandleSliderEvent snaps to whole big blinds. The all-in, pot, add and cut buttons go
 * through SetBet instead. Both paths keep mConfirmValue, the segment bar, the total label and the
 * add/cut buttons in step. The action buttons send the choice through LobbyManager and call Close,
 * which slides the panel out and pops the page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIGame4ConfirmPage : MonoBehaviour
{
    [SerializeField]
    Image mRootImage;
    [SerializeField]
    GameObject mBarObj;
    [SerializeField]
    Button mFoldButton;
    [SerializeField]
    Button mCheckButton;
    [SerializeField]
    Button mCallButton;
    [SerializeField]
    Button mConfirmButton;
    [SerializeField]
    Text mCallText;
    [SerializeField]
    Text mTotalText;
    [SerializeField]
    Button mAllInButton;
    [SerializeField]
    Button mFullPotButton;
    [SerializeField]
    Button mHalfPotButton;
    [SerializeField]
    Button mAddButton;
    [SerializeField]
    Button mCutButton;
    [SerializeField]
    UGUILocText mSliderTitle;
    [SerializeField]
    Image[] mSliderShowImage;
    [SerializeField]
    GameObject mAllInEffect;
    [SerializeField]
    GameObject mAllInText;
    [SerializeField]
    ButtonPointerDown mSlideButton;
    [SerializeField]
    Text mNumPercent9;
    [SerializeField]
    Text mNumPercent7;
    [SerializeField]
    Text mNumPercent4;
    [SerializeField]
    Transform mDianDianFather;

    /// <summary>
    /// Text tints for disabled and enabled buttons; the two image tints below are white, with the
    /// disabled one at about 39% alpha.
    /// </summary>
    Color mColorTextGray = new Color((float)160 / (float)255, (float)160 / (float)255, (float)160 / (float)255);
    Color mColorTextYellow = new Color((float)250 / (float)255, (float)195 / (float)255, (float)48 / (float)255);
    Color mColorImageGray = new Color((float)255 / (float)255, (float)255 / (float)255, (float)255 / (float)255, 100f / 255f);
    Color mColorImageYellow = new Color((float)255 / (float)255, (float)255 / (float)255, (float)255 / (float)255);


    /// <summary>
    /// The total the player has chosen for this turn, always kept within the bounds by SetBet;
    /// HandleConfirmEvent sends it minus mTurnBet.
    /// </summary>
    long mConfirmValue;
    long mCallValue;
    TexaspokerProto.SC_SUBS_NOTICE_BET mNoticeBet;

    /// <summary>
    /// Lowest selectable total; SetBet and GetBigBlindTimes lift smaller values to it.
    /// </summary>
    long mLessRaiseValue;
    /// <summary>
    /// The slider and the add/cut buttons move in steps of twice this value, one big blind.
    /// </summary>
    int mSmallBlind;
    /// <summary>
    /// Highest selectable total: the player's own chips, or iAllInMost when that is smaller.
    /// </summary>
    long mMaxRaiseValue;
    long mMyJetton;
    /// <summary>
    /// Chips already committed this turn, subtracted from the chosen total when a bet or raise is
    /// sent.
    /// </summary>
    long mTurnBet;

    // 是否是开局
    bool mIsBet;
    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        mRootImage = null;
        mFoldButton = null;
        mCheckButton = null;
        mCallButton = null;
        mConfirmButton = null;
        mCallText = null;
        mTotalText = null;
        mAllInButton = null;
        mFullPotButton = null;
        mHalfPotButton = null;
        mAddButton = null;
        mCutButton = null;
        mSliderShowImage = null;


    }


    void OnEnable()
    {
        // Click listeners added here are removed in OnDisable, so enabling repeatedly does not
        // stack them; the slider callbacks are assigned and so replace any earlier handler.
        mFoldButton.onClick.AddListener(HandleFoldEvent);
        mCheckButton.onClick.AddListener(HandleCheckEvent);
        mCallButton.onClick.AddListener(HandleCallEvent);
        mConfirmButton.onClick.AddListener(HandleConfirmEvent);
        mAllInButton.onClick.AddListener(HandleAllInEvent);
        mFullPotButton.onClick.AddListener(HandleFullPotEvent);
        mHalfPotButton.onClick.AddListener(HandleHalfPotEvent);
        mAddButton.onClick.AddListener(HandleAddEvent);
        mCutButton.onClick.AddListener(HandleCutEvent);
        mSlideButton.onPointDown = OnPointerDown;
        mSlideButton.onDrag = OnDrag;


    }

    void OnDisable()
    {
        mFoldButton.onClick.RemoveListener(HandleFoldEvent);
        mCheckButton.onClick.RemoveListener(HandleCheckEvent);
        mCallButton.onClick.RemoveListener(HandleCallEvent);
        mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
        mAllInButton.onClick.RemoveListener(HandleAllInEvent);
        mFullPotButton.onClick.RemoveListener(HandleFullPotEvent);
        mHalfPotButton.onClick.RemoveListener(HandleHalfPotEvent);
        mAddButton.onClick.RemoveListener(HandleAddEvent);
        mCutButton.onClick.RemoveListener(HandleCutEvent);

    }

    /// <summary>
    /// Resets the pot buttons before OpenConfirmPage sets their real state from the notice.
    /// </summary>
    void InitButtonState()
    {
        mFullPotButton.enabled = true;
        mHalfPotButton.enabled = true;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector3 v3 = eventData.position;
        ProcessChangeSliderTouchSlider(v3);
    }


    private void ProcessChangeSliderTouchSlider(Vector3 point)
    {
        
        Vector2 scrPT;
        // Converts the screen point into the local space of mDianDianFather using the camera of
        // the Canvas on this object, which must be present.
        var isClick = RectTransformUtility.ScreenPointToLocalPointInRectangle(mDianDianFather.GetComponent<RectTransform>(), new Vector2(point.x, point.y), gameObject.GetComponent<Canvas>().worldCamera, out scrPT);
        if (!isClick)
        {
            Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + scrPT);
            return;
        }
        // Local y from -125 to 204 maps to 0..1 and is clamped; for example y = 39.5 gives 164.5 /
        // 329 = 0.5.
        float value = (scrPT.y - -125) / 329f;
        if (value < 0)
        {
            value = 0;
        }
        if (value > 1)
        {
            value = 1;
        }

        HandleSliderEvent(value);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 v3 = eventData.position;
        ProcessChangeSliderTouchSlider(v3);
    }



    /// <summary>
    /// Must run before any slider or button input, because it sets every bound those handlers use.
    /// </summary>
    public void OpenConfirmPage(string strDes, TexaspokerProto.SC_SUBS_NOTICE_BET noticeBet)
    {
        Debug.LogError("OpenConfirm::" + noticeBet.iCurTurnMaxJetton + ":" + strDes + ":" + noticeBet.iAllInVal + ":" + noticeBet.iHalfPot + ":" + noticeBet.iFullPot + "::" + noticeBet.iAllInMost + ":" + noticeBet.iTurnJetton + ":" + noticeBet.iMyJetton + ":" + noticeBet.iRaiseLeast);
        InitButtonState();
        mNoticeBet = noticeBet;
        mMyJetton = noticeBet.iMyJetton;
        mTurnBet = noticeBet.iTurnJetton;
        mSmallBlind = UIGame4Root.GetInstance().GetSmallBlind();

        // If the cap is at least the player's stack, the maximum is the whole stack and the all-in
        // labels are used; otherwise the maximum is iAllInMost and the "max" labels are shown.
        if (noticeBet.iAllInMost >= noticeBet.iMyJetton)
        {
            mAllInButton.transform.Find("Text").GetComponent<UGUILocText>().SetLocId(enLanguage.KEY_GAME4_SLIDER_ALLIN_BTN);
            mSliderTitle.SetLocId(enLanguage.KEY_GAME4_SLIDER_ALLIN_TITLE);
            mMaxRaiseValue = noticeBet.iMyJetton;
        }
        else
        {
            mAllInButton.transform.Find("Text").GetComponent<UGUILocText>().SetLocId(enLanguage.KEY_GAME4_SLIDER_ALLIN_MAX_BTN);
            mSliderTitle.SetLocId(enLanguage.KEY_GAME4_SLIDER_ALLIN_MAX);
            mMaxRaiseValue = noticeBet.iAllInMost;
        }
        // The raise variant shows Call and starts from the turn's highest bet plus the minimum
        // raise; the other variant shows Check and starts from the player's own turn bet plus the
        // minimum raise.
        if (strDes.Equals("RaiseButton"))
        {
            mIsBet = false;
            mCheckButton.gameObject.SetActive(false);
            mCallButton.gameObject.SetActive(true);
            mCallText.text = MoneyConvert.GetKgMostLength4(noticeBet.callValue);
            mCallValue = noticeBet.callValue;
            mLessRaiseValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
            mConfirmValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
        }
        else
        {
            mIsBet = true;
            mCheckButton.gameObject.SetActive(true);
            mCallButton.gameObject.SetActive(false);
            mLessRaiseValue = noticeBet.iRaiseLeast + noticeBet.iTurnJetton;
            mConfirmValue = noticeBet.iRaiseLeast + noticeBet.iTurnJetton;
        }

        // Labels at 90%, 70% and 40% of the maximum, cut to whole numbers.
        mNumPercent9.text = MoneyConvert.GetKgNoDecimal((int)((float)mMaxRaiseValue * 0.9f));
        mNumPercent7.text = MoneyConvert.GetKgNoDecimal((int)((float)mMaxRaiseValue * 0.7f));
        mNumPercent4.text = MoneyConvert.GetKgNoDecimal((int)((float)mMaxRaiseValue * 0.4f));

        SetButtonEnable(noticeBet.bCanFullPot, mFullPotButton);
        SetButtonEnable(noticeBet.bCanHalfPot, mHalfPotButton);
        // This clamp only lowers the value. If the minimum exceeds the maximum, SetBet keeps it at
        // mMaxRaiseValue, so the maximum wins.
        if (mConfirmValue > mMaxRaiseValue)
        {
            mConfirmValue = mMaxRaiseValue;
        }
        SetBet(mConfirmValue);

        // Slides the panel to x = 0, then the bar up to y = 318; Close plays these moves in
        // reverse.
        mRootImage.rectTransform.DOAnchorPosX(0, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            if (mBarObj != null)
            {
                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(318, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                });
            }

        });
    }



    private void SetButtonEnable(bool isEnable, Button btn)
    {
        // Disabling the Button component stops clicks, and the colours show the state. The button
        // needs at least one child; that child's Text or Image is tinted to match.
        btn.enabled = isEnable;
        Transform btnImgText = btn.transform.GetChild(0);
        if (isEnable)
        {
            btn.GetComponent<Image>().color = mColorImageYellow;
            if (btnImgText != null)
            {
                if (btnImgText.GetComponent<Text>() != null)
                {
                    btnImgText.GetComponent<Text>().color = mColorTextYellow;
                }

                if (btnImgText.GetComponent<Image>() != null)
                {
                    btnImgText.GetComponent<Image>().color = mColorImageYellow;
                }
            }
        }
        else
        {
            btn.GetComponent<Image>().color = mColorImageGray;
            if (btnImgText != null)
            {
                if (btnImgText.GetComponent<Text>() != null)
                {
                    btnImgText.GetComponent<Text>().color = mColorTextGray;
                }

                if (btnImgText.GetComponent<Image>() != null)
                {
                    btnImgText.GetComponent<Image>().color = mColorImageGray;
                }
            }
        }
    }

    void ChangeSliderValue(float iValue)
    {
        // The bar has 33 segments, and at least one is always lit; for example 0.5 gives
        // ceil(16.5) = 17 segments.
        int iIndex = (int)Mathf.Ceil(iValue * 33.0f);

        if (iIndex < 1)
            iIndex = 1;

        for (int i = 0; i < mSliderShowImage.Length; i++)
        {
            if (i < iIndex)
            {
                mSliderShowImage[i].gameObject.SetActive(true);
            }
            else
            {
                mSliderShowImage[i].gameObject.SetActive(false);
            }
        }
    }

    private void ChangeRendererSortingOrder(GameObject obj, int iSortingOrder)
    {
        Renderer renderer = obj.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sortingOrder = iSortingOrder;
        }

        // GetComponentsInChildren includes obj itself, so every renderer on and under obj ends up
        // with the given order.
        Renderer[] childrenRenderer = obj.GetComponentsInChildren<Renderer>();
        if (childrenRenderer != null)
        {
            for (int i = 0; i < childrenRenderer.Length; i++)
            {
                childrenRenderer[i].sortingOrder = iSortingOrder;
            }
        }
    }

    private void OnChangeBet(long betValue)
    {
        long bet = mMaxRaiseValue;

        // At or above the maximum the all-in effect shows. Its text shows only when the maximum is
        // the whole stack, and both are drawn one order above this canvas.
        if (bet <= betValue)
        {
            if (mNoticeBet.iAllInMost >= mNoticeBet.iMyJetton)
            {
                mAllInText.SetActive(true);
            }
            else
            {
                mAllInText.SetActive(false);
            }

            mAllInEffect.SetActive(true);

            int iSortingOrder = gameObject.GetComponent<Canvas>().sortingOrder + 1;
            ChangeRendererSortingOrder(mAllInEffect, iSortingOrder);
            ChangeRendererSortingOrder(mAllInText, iSortingOrder);
        }
        else
        {
            mAllInEffect.SetActive(false);
            mAllInText.SetActive(false);
        }
    }

    public void Close()
    {
        if (mBarObj != null)
        {
            // Target x is the panel's scaled width plus 33, which moves it past its right edge.
            // The page is popped only after both slides finish.
            float backX = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;
            mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(208, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mRootImage.rectTransform.DOAnchorPosX(backX, 0.2f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    UGUITools.Pop(UGUITools.S_GAMECONFIRMPAGE);
                });
            });
        }

    }

    /// <summary>
    /// 获取round对应的大盲倍数值
    /// </summary>
    private long GetBigBlindTimes(long iValue)
    {
        // Values at or above the maximum come back unchanged. Smaller values are floored to a
        // whole big blind and then clamped to the bounds. For example, with a small blind of 50
        // and a minimum of 800, 730 becomes 700 and then 800. mSmallBlind must be non-zero for the
        // division.
        if (iValue >= mMaxRaiseValue)
        {
            return iValue;
        }

        //返回的倍数和sendBet中的显示相同
        long showTimes = iValue / (mSmallBlind * 2);
        showTimes *= (mSmallBlind * 2);

        //固定跟注大小，最小值不变
        if (showTimes < mLessRaiseValue)
        {
            showTimes = mLessRaiseValue;
        }

        if (showTimes > mMaxRaiseValue)
        {
            showTimes = mMaxRaiseValue;
        }

        return showTimes;
    }

    void HandleSliderEvent(float fValue)
    {
        // The raw amount is fraction × maximum, then snapped. When snapping changes it, the bar
        // index is recomputed so the bar matches the amount. For example, with a maximum of 10000
        // and a step of 100, 0.3335 gives 3335, which snaps to 3300 and lights ceil(10.89) = 11
        // segments.
        int IIndex = (int)(fValue * 33.0f);
        long iBet = mMaxRaiseValue;
        long times = (long)(((double)fValue * iBet));
        long lastValue = times;
        times = GetBigBlindTimes(times);
        if (lastValue != times)
        {
            IIndex = (int)Mathf.Ceil((float)times / (float)iBet * 33f);
            fValue = IIndex / 33.0f;
        }

        //小于跟1大盲+的情况
        if (times < mLessRaiseValue)
        {
            if (IIndex < 33)
            {
                times = mLessRaiseValue;
                IIndex = (int)Mathf.Ceil((float)times / (float)iBet * 33f);
                fValue = IIndex / 33.0f;
            }
        }


        ChangeSliderValue(fValue);

        if (times > iBet)
        {
            times = iBet;
        }

        if (mTotalText != null)
        {
            mTotalText.text = MoneyConvert.GetThousandsSeparator(times);

        }
        UpdateChipLength();

        // The chip sound plays only when the amount actually changes, which avoids repeats while
        // dragging within one step.
        if (mConfirmValue != times)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_chips_change");
        }

        mConfirmValue = times;

        // Cut greys out at the minimum and Add at the maximum, matching SetBet.
        if (times == mLessRaiseValue)
        {
            SetButtonEnable(false, mCutButton);
        }
        else
        {
            SetButtonEnable(true, mCutButton);
        }

        if (times == mMaxRaiseValue)
        {
            SetButtonEnable(false, mAddButton);
        }
        else
        {
            SetButtonEnable(true, mAddButton);
        }
        OnChangeBet(times);
    }

    /// <summary>
    /// Clamps to the minimum first, then to the maximum, so the maximum wins if the two cross (a
    /// short stack) and the bet never exceeds what may be staked. The add and cut buttons grey out
    /// at the ends.
    /// </summary>
    private void SetBet(long iBet)
    {
        if (iBet < mLessRaiseValue)
        {
            iBet = mLessRaiseValue;
        }
        if (iBet > mMaxRaiseValue)
        {
            iBet = mMaxRaiseValue;
        }


        // The bar position is the bet as a share of the maximum; for example 5000 of 10000 lights
        // 17 segments.
        float fValue = (float)((double)iBet / (double)mMaxRaiseValue);
        ChangeSliderValue(fValue);

        if (mTotalText != null)
        {
            mTotalText.text = MoneyConvert.GetThousandsSeparator(iBet);
        }
        UpdateChipLength();

        mConfirmValue = iBet;
        if (iBet == mLessRaiseValue)
        {
            SetButtonEnable(false, mCutButton);
        }
        else
        {
            SetButtonEnable(true, mCutButton);
        }

        if (iBet == mMaxRaiseValue)
        {
            SetButtonEnable(false, mAddButton);
        }
        else
        {
            SetButtonEnable(true, mAddButton);
        }

        OnChangeBet(iBet);
    }

    //更新筹码栏的长度
    private void UpdateChipLength()
    {
        // Sizes the total label to fit its text plus one unit, so it must run after the text is
        // set.
        mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(mTotalText.preferredWidth + 1, mTotalText.GetComponent<RectTransform>().sizeDelta.y);
    }


    void HandleFoldEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // Fold and Check send an amount of zero; Call sends the value stored from the notice.
        LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4((int)DominoProto.enTPBetState.enTPBetState_FOLD, 0);
        Close();
    }

    void HandleCheckEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4((int)DominoProto.enTPBetState.enTPBetState_CHECK, 0);
        Close();
    }

    void HandleCallEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4((int)DominoProto.enTPBetState.enTPBetState_CALL, mCallValue);
        Close();
    }

    void HandleConfirmEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        int iOrder = 0;
        if (mNoticeBet.bShowBet)
        {
            // The notice's bShowBet flag decides whether the amount goes out as a bet or as a
            // raise.
            iOrder = (int)DominoProto.enTPBetState.enTPBetState_BET;
        }
        else
        {
            iOrder = (int)DominoProto.enTPBetState.enTPBetState_RAISE;
        }

        // Sends only the new chips: a chosen total of 800 with 200 already in this turn sends 600.
        LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4(iOrder, mConfirmValue - mTurnBet);
        Close();
    }

    void HandleAllInEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        SetBet(mMaxRaiseValue);
    }

    void HandleFullPotEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
        // The sound compares against the raw pot value, but SetBet then clamps the amount into the
        // bounds.
        if (mConfirmValue != mNoticeBet.iFullPot)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_chips_change");
        }

        mConfirmValue = mNoticeBet.iFullPot;
        SetBet(mConfirmValue);
    }

    void HandleHalfPotEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        if (mConfirmValue != mNoticeBet.iHalfPot)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_chips_change");
        }


        mConfirmValue = mNoticeBet.iHalfPot;
        SetBet(mConfirmValue);
    }

    void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        Debug.LogError("HandleAddEvent");

        if (mConfirmValue < mMaxRaiseValue)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_chips_change");
        }

        // Adds one big blind; SetBet caps the result, so pressing Add at the maximum leaves the
        // amount unchanged.
        mConfirmValue += mSmallBlind * 2;
        SetBet(mConfirmValue);
        Debug.LogError("HandleAddEvent222");
    }

    void HandleCutEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        if (mConfirmValue > mLessRaiseValue)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("Texas_chips_change");
        }

        // Removes one big blind; SetBet lifts the result back to the minimum if it falls below it.
        mConfirmValue -= mSmallBlind * 2;
        SetBet(mConfirmValue);
    }


}
