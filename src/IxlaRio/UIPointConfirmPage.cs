/*
 * Drives a betting panel where the player folds, checks, calls, or picks a bet or raise amount and
 * sends it through LobbyManager. OpenConfirmPage must run first. It copies the server's
 * SC_SUBS_NOTICE_BET into fields, sets the allowed range from mLessRaiseValue to mMaxRaiseValue,
 * chooses whether check or call is shown, and slides the panel in. Presses and drags on the slide
 * button go to HandleSliderEvent, and the all-in and pot-multiple buttons go to SetBet; both clamp
 * the amount, redraw the bar images and total text, store it in mConfirmValue and toggle the
 * all-in effect. The fold, check, call and confirm handlers each send one action and then call
 * Close, which animates the panel out before calling UGUIHelper.Pop.
 */
using DG.Tweening;
using TexaspokerProto;
using DominoProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
namespace IxlaRio
{
    public class UIPointConfirmPage : MonoBehaviour
    {
        [SerializeField] private Image mRootImage;
        [SerializeField] private GameObject mBarObj;
        [SerializeField] private Button mFoldButton;
        [SerializeField] private Button mCheckButton;
        [SerializeField] private Button mCallButton;
        [SerializeField] private Button mConfirmButton;
        [SerializeField] private Text mCallText;
        [SerializeField] private Text mTotalText;
        [SerializeField] private Button mAllInButton;
        [SerializeField] private Button mFivePotButton;
        [SerializeField] private Button mThreePotButton;
        [SerializeField] private Button mOnePotButton;
        [SerializeField] private UGUIGame5LocText mSliderTitle;
        [SerializeField] private Image[] mSliderShowImage;
        [SerializeField] private GameObject mAllInEffect;
        [SerializeField] private GameObject mAllInText;
        [SerializeField] private ButtonPointerDown mSlideButton;
        [SerializeField] private Text mNumPercent9;
        [SerializeField] private Text mNumPercent7;
        [SerializeField] private Text mNumPercent4;
        [SerializeField] private Transform mDianDianFather;
        /// <summary>
        /// Text tint for a disabled pot button; the yellow text tint below is used when the button
        /// is enabled.
        /// </summary>
        private Color mColorTextGray = new Color(160.0f / 255.0f, 160.0f / 255.0f, 160.0f / 255.0f);
        private Color mColorTextYellow = new Color(250.0f / 255.0f, 195.0f / 255.0f, 48.0f / 255.0f);
        /// <summary>
        /// Both image tints are white, and the disabled one only lowers alpha to 100/255, so a
        /// disabled button keeps its own sprite colors but looks faded, while an enabled one is
        /// fully opaque.
        /// </summary>
        private Color mColorImageGray = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 100.0f / 255.0f);
        private Color mColorImageYellow = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        /// <summary>
        /// Set by OpenConfirmPage and then rewritten by SetBet or HandleSliderEvent after clamping;
        /// HandleConfirmEvent sends it, less mTurnBet in raise mode.
        /// </summary>
        private long mConfirmValue = 0; // 当前设定下注金额
        private long mCallValue = 0;    // 跟注金额，包含供码
        /// <summary>
        /// Notice kept from the last OpenConfirmPage; OnChangeBet, HandleConfirmEvent and the pot
        /// buttons read it, so they need OpenConfirmPage to have run first.
        /// </summary>
        private SC_SUBS_NOTICE_BET mNoticeBet = null;
        private long mLessRaiseValue = 0; // 最低下注金额 最小加注额
        private int mSmallBlind = 0;      // 小盲注
        /// <summary>
        /// Upper bound for every amount: the player's whole stack, or iAllInMost when that is
        /// smaller.
        /// </summary>
        private long mMaxRaiseValue = 0;  // 最大下注金额
        private long mMyJetton = 0;       // 当前带入
        /// <summary>
        /// Subtracted from mConfirmValue when a raise is confirmed, so the server gets only the
        /// chips added on top of it.
        /// </summary>
        private long mTurnBet = 0;        // 跟注实际需下码
        private bool mIsBet = false;      // 是否是下注（非加注）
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
            mFivePotButton = null;
            mThreePotButton = null;
            mOnePotButton = null;
            mSliderShowImage = null;
        }
        /// <summary>
        /// Click handlers are added on each enable and removed in OnDisable, so showing the page
        /// again does not stack duplicate listeners. The slide button's callbacks are assigned
        /// rather than added, so each enable replaces them.
        /// </summary>
        void OnEnable()
        {
            mFoldButton.onClick.AddListener(HandleFoldEvent);
            mCheckButton.onClick.AddListener(HandleCheckEvent);
            mCallButton.onClick.AddListener(HandleCallEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);
            mAllInButton.onClick.AddListener(HandleAllInEvent);
            mThreePotButton.onClick.AddListener(HandleThreePotEvent);
            mFivePotButton.onClick.AddListener(HandleFivePotEvent);
            mOnePotButton.onClick.AddListener(HandleOnePotEvent);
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
            mFivePotButton.onClick.RemoveListener(HandleFivePotEvent);
            mThreePotButton.onClick.RemoveListener(HandleThreePotEvent);
            mOnePotButton.onClick.RemoveListener(HandleOnePotEvent);
        }
        private void InitButtonState()
        {
            mFivePotButton.enabled = true;
            mThreePotButton.enabled = true;
            mOnePotButton.enabled = true;
        }
        /// <summary>
        /// Pressing and dragging both call ProcessChangeSliderTouchSlider, so a tap jumps the bet
        /// to the pressed height and a drag follows the finger.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            ProcessChangeSliderTouchSlider(eventData.position);
        }
        /// <summary>
        /// 处理滑动下注点
        /// </summary>
        /// <param name="point"></param>
        private void ProcessChangeSliderTouchSlider(Vector3 point)
        {
            Vector2 vecWord;
            // Converts the screen point into mDianDianFather's local space using the camera of the
            // Canvas on this same GameObject; if the conversion fails, an error is logged and the
            // bet stays as it was.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mDianDianFather.GetComponent<RectTransform>(), new Vector2(point.x, point.y), gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
            }
            else
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecWord);
                return;
            }
            // 转换到比例,左下角为低位，右上角为高位
            float value = (vecWord.y - (-125)) / (Mathf.Abs(454 - 125));
            // The local y is mapped linearly, giving 0 at y=-125 and 1 at y=204, since
            // (204+125)/329 = 1; for example, y=39.5 gives 0.5. Values outside that band are
            // clamped to 0..1.
            if (value < 0)
            {
                value = 0;
            }
            if (value > 1)
            {
                value = 1;
            }
            // The 0..1 ratio is turned into an amount, snapped and clamped inside
            // HandleSliderEvent.
            HandleSliderEvent(value);
        }

        public void OnDrag(PointerEventData eventData)
        {
            ProcessChangeSliderTouchSlider(eventData.position);
        }
        /// <summary>
        /// 当前操作简介
        /// </summary>
        /// <param name="strDes"></param>
        /// <param name="noticeBet"></param>
        public void OpenConfirmPage(string strDes, SC_SUBS_NOTICE_BET noticeBet)
        {   // 准备加注的界面，所有按钮均可用
            // The SetButtonEnable calls below then set each pot button's final enabled state and
            // tint from the notice's flags.
            InitButtonState();
            mNoticeBet = noticeBet;
            // 保存当前带入及桌面金额
            mMyJetton = noticeBet.iMyJetton;
            mTurnBet = noticeBet.iTurnJetton;
            mSmallBlind = RootForIxlaRio.GetInstance().GetSmallBlind();
            // When the cap covers the whole stack, the maximum is the stack and the all-in texts
            // are used; otherwise the cap is the maximum and the max-bet texts are used. Stack
            // 5000 with cap 8000 gives 5000; stack 5000 with cap 3000 gives 3000.
            if (noticeBet.iAllInMost >= noticeBet.iMyJetton)
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLocId(enLanguage_Domino.KEY_GAME5_SLIDER_ALLIN_BTN);
                mSliderTitle.SetLocId(enLanguage_Domino.KEY_GAME5_SLIDER_ALLIN_TITLE);
                mMaxRaiseValue = noticeBet.iMyJetton;
            }
            else
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLocId(enLanguage_Domino.KEY_GAME5_SLIDER_ALLIN_MAX_BTN);
                mSliderTitle.SetLocId(enLanguage_Domino.KEY_GAME5_SLIDER_ALLIN_MAX);
                mMaxRaiseValue = noticeBet.iAllInMost;
            }
            // Only the exact string "RaiseButton" selects raise mode. That shows call and sets the
            // minimum to the round's highest bet plus the minimum raise (200 + 200 = 400). Any
            // other string selects bet mode, which shows check and uses just the minimum raise.
            if (strDes.Equals("RaiseButton"))
            {
                mIsBet = false;
                mCheckButton.gameObject.SetActive(false);
                mCallButton.gameObject.SetActive(true);
                // 跟注金额显示
                mCallText.text = MoneyConvert.GetKgMostLength4(noticeBet.callValue);
                mCallValue = noticeBet.callValue;   // 供码情况
                // 滑动的最小值
                mLessRaiseValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
                // 确认的下注金额
                mConfirmValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
            }
            else
            {
                mIsBet = true;
                mCheckButton.gameObject.SetActive(true);
                mCallButton.gameObject.SetActive(false);
                // 滑动的最小值
                mLessRaiseValue = noticeBet.iRaiseLeast;
                // 确认的下注金额
                mConfirmValue = noticeBet.iRaiseLeast;
            }

            // Labels show 90%, 70% and 40% of the maximum, truncated to whole chips: a maximum of
            // 1234 gives 1110, 863 and 493.
            mNumPercent9.text = MoneyConvert.GetKgNoDecimal((int)(mMaxRaiseValue * 0.9f));
            mNumPercent7.text = MoneyConvert.GetKgNoDecimal((int)(mMaxRaiseValue * 0.7f));
            mNumPercent4.text = MoneyConvert.GetKgNoDecimal((int)(mMaxRaiseValue * 0.4f));
            // Each pot button's clickability and tint follow the notice's flags for that multiple.
            SetButtonEnable(noticeBet.bCanPot5, mFivePotButton);
            SetButtonEnable(noticeBet.bCanPot3, mThreePotButton);
            SetButtonEnable(noticeBet.bCanPot1, mOnePotButton);

            // 控制确认的下注值超合理范围
            long iMax = mMaxRaiseValue;
            // A short stack can make the minimum exceed the maximum. This cap, and SetBet applying
            // its upper bound after its lower one, make the maximum win, so a minimum of 400 with
            // a maximum of 300 opens at 300.
            if (mConfirmValue > iMax)
            {
                mConfirmValue = iMax;
            }
            SetBet(mConfirmValue);

            // 上滑动画
            mRootImage.rectTransform.DOAnchorPosX(0, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                // Runs after the root has slid to x=0; the bar then moves to local y=318. Close
                // plays these two steps in reverse.
                if (mBarObj != null)
                {
                    mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(318, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                    {

                    });
                }
            });
        }
        /// <summary>
        /// Turning off the Button component stops clicks without hiding the button. The button
        /// image and its first child's Text or Image turn yellow and opaque when enabled, and gray
        /// and faded when disabled, so child 0 should be the label or icon.
        /// </summary>
        private void SetButtonEnable(bool isEnable, Button btn)
        {
            btn.enabled = isEnable;
            Transform child = btn.transform.GetChild(0);
            if (isEnable)
            {
                btn.GetComponent<Image>().color = mColorImageYellow;
                if (child != null)
                {
                    if (child.GetComponent<Text>() != null)
                    {
                        child.GetComponent<Text>().color = mColorTextYellow;
                    }
                    if (child.GetComponent<Image>() != null)
                    {
                        child.GetComponent<Image>().color = mColorImageYellow;
                    }
                }
            }
            else
            {
                btn.GetComponent<Image>().color = mColorImageGray;
                if (child != null)
                {
                    if (child.GetComponent<Text>() != null)
                    {
                        child.GetComponent<Text>().color = mColorTextGray;
                    }
                    if (child.GetComponent<Image>() != null)
                    {
                        child.GetComponent<Image>().color = mColorImageGray;
                    }
                }
            }
        }
        /// <summary>
        /// 更改Slider 显示值
        /// </summary>
        /// <param name="iValue"></param>
        private void ChangeSliderValue(float iValue)
        {
            // Turns the 0..1 ratio into a count of bar images in steps of 1/33, rounding up and
            // never below one. A ratio of 0.5 gives ceil(16.5) = 17 images, and 0 still shows 1.
            // Images from index 0 up to that count are shown, and the rest are hidden.
            int index = (int)Mathf.Ceil(iValue * 33);
            if (index < 1)
            {
                index = 1;
            }
            for (int i = 0; i < mSliderShowImage.Length; i++)
            {
                if (i < index)
                {
                    mSliderShowImage[i].gameObject.SetActive(true);
                }
                else
                {
                    mSliderShowImage[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 修改对象层级
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="iSortingOrder"></param>
        private void ChangeRendererSortingOrder(GameObject obj, int iSortingOrder)
        {
            // 自己
            Renderer render = obj.GetComponent<Renderer>();
            // Gives the object's own Renderer and every Renderer beneath it the same sorting
            // order; GetComponentsInChildren also returns the object's own Renderer, so the root
            // gets the same value twice.
            if (render != null)
            {
                render.sortingOrder = iSortingOrder;
            }
            // 简答递归
            Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
            if (renders != null)
            {
                for (int i = 0; i < renders.Length; i++)
                {
                    renders[i].sortingOrder = iSortingOrder;
                }
            }
        }
        /// <summary>
        /// 变化钱数
        /// </summary>
        private void OnChangeBet(long betValue)
        {
            // 最大加注额度】
            long iMax = mMaxRaiseValue;
            // 等于all in
            if (iMax <= betValue)
            {
                // 显示all in
                if (mNoticeBet.iAllInMost >= mNoticeBet.iMyJetton)
                {
                    // At or above the maximum, the all-in effect is shown. The all-in text appears
                    // only when the maximum is the whole stack, and stays hidden when the maximum
                    // is just the iAllInMost cap.
                    if (mAllInText != null)
                    {
                        mAllInText.SetActive(true);
                    }
                }
                else
                {
                    if (mAllInText != null)
                    {
                        // 隐藏all in达限制时
                        mAllInText.SetActive(false);
                    }
                }
                if (mAllInEffect != null)
                {
                    mAllInEffect.SetActive(true);
                }
                // 更改层级
                int iSortingOrder = gameObject.GetComponent<Canvas>().sortingOrder + 1;
                if (mAllInEffect != null)
                {
                    ChangeRendererSortingOrder(mAllInEffect, iSortingOrder);
                }
                if (mAllInText != null)
                {
                    ChangeRendererSortingOrder(mAllInText, iSortingOrder);
                }

            }
            else
            {
                // Any amount below the maximum hides both the effect and the text.
                if (mAllInEffect != null)
                {
                    mAllInEffect.SetActive(false);
                }
                if (mAllInText != null)
                {
                    mAllInText.SetActive(false);
                }
            }
        }
        public void Close()
        {
            // Only runs when mBarObj is set. The bar drops to local y=208, then the root slides
            // right to its scaled width plus 33 (width 400 at scale 1 gives x=433), and the page
            // is popped only after both tweens finish. With no bar object, nothing moves and
            // nothing is popped.
            if (mBarObj != null)
            {
                float backX = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;
                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(208, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    mRootImage.rectTransform.DOAnchorPosX(backX, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        UGUIHelper.Pop(UGUIHelper.GetInstance().S_IXLARIO_CONFIRMPAGE);
                    });
                });
            }
        }
        /// <summary>
        /// 获取大盲注数倍
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        private long GetBigBlindTimes(long iValue)
        {
            // Amounts at or above the maximum pass through unchanged. Others are rounded down to
            // whole big blinds (twice mSmallBlind), then clamped to the range: with a small blind
            // of 50, 1234 becomes 1200, 150 becomes a minimum of 400, and anything above the
            // maximum becomes the maximum.
            if (iValue >= mMaxRaiseValue)
            {
                return iValue;
            }
            long tempValue = (iValue / (mSmallBlind * 2)); // 大盲注数值
            tempValue *= (mSmallBlind * 2);
            if (tempValue < mLessRaiseValue)
            {
                tempValue = mLessRaiseValue;
            }
            if (tempValue > mMaxRaiseValue)
            {
                tempValue = mMaxRaiseValue;
            }
            return tempValue;
        }
        /// <summary>
        /// 处理滑动钱
        /// </summary>
        /// <param name="fValue"></param>
        private void HandleSliderEvent(float fValue)
        {
            // temp is the truncated bar count for the raw ratio. If snapping changed the amount,
            // the ratio is recomputed from the snapped value so the bar matches the number: a
            // maximum of 10050 at ratio 0.5 gives 5025, which snaps to 5000, so temp =
            // ceil(5000/10050*33) = 17 and the ratio becomes 17/33.
            int temp = (int)(fValue * 33);
            long iMax = mMaxRaiseValue;
            long value = (long)((double)fValue * (double)iMax);
            long lastValue = value;
            value = GetBigBlindTimes(value);
            if (lastValue != value)
            {
                temp = (int)Mathf.Ceil((float)value / (float)iMax * 33);
                fValue = temp / 33.0f;
            }

            // An amount below the minimum is raised to it, and the bar is redrawn from that
            // amount, unless the raw bar count already reached 33.
            if (value < mLessRaiseValue && temp < 33)
            {
                value = mLessRaiseValue;
                temp = (int)Mathf.Ceil((float)value / (float)iMax * 33);
                fValue = temp / 33.0f;
            }
            ChangeSliderValue(fValue);
            // Keeps the shown and stored amount from passing the maximum.
            if (value > iMax)
            {
                value = iMax;
            }
            if (mTotalText != null)
            {
                mTotalText.text = MoneyConvert.GetThousandsSeparator(value);
            }
            // Resizes the total label after its text changes so the new number fits.
            UpdateChipLength();
            // 滑动音效
            if (mConfirmValue != value)
            {
                // The drag sound plays only when the amount differs from the stored one, so moving
                // within one big-blind step is silent.
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                   GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            // The stored amount updates after that comparison, and OnChangeBet then toggles the
            // all-in effect for the new value.
            mConfirmValue = value;
            OnChangeBet(value);
        }
        /// <summary>
        /// 设置下注 及SLider
        /// </summary>
        /// <param name="iBet"></param>
        private void SetBet(long iBet)
        {
            // 设置下线
            if (iBet < mLessRaiseValue)
            {
                // SetBet raises to the minimum first and then caps at the maximum, so the maximum
                // wins when they conflict. Unlike the slider path, it does not snap to big blinds,
                // so pot multiples keep their exact values.
                iBet = mLessRaiseValue;
            }
            //  设置上限
            if (iBet > mMaxRaiseValue)
            {
                iBet = mMaxRaiseValue;
            }
            // 设置滑动比例
            float fValue = (float)((double)iBet / (double)mMaxRaiseValue);
            // The bar ratio is the clamped amount over the maximum, so 2500 of 10000 gives 0.25
            // and ceil(8.25) = 9 images.
            ChangeSliderValue(fValue);
            if (mTotalText != null)
            {
                mTotalText.text = MoneyConvert.GetThousandsSeparator(iBet);
            }
            UpdateChipLength();
            mConfirmValue = iBet;
            OnChangeBet(iBet);
        }
        private void UpdateChipLength()
        {
            // Width becomes the text's preferred width plus one, and the current height is kept.
            mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(mTotalText.preferredWidth + 1, mTotalText.GetComponent<RectTransform>().sizeDelta.y);
        }
        /// <summary>
        /// 弃牌
        /// </summary>
        private void HandleFoldEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
               GetSoundName(enDominoSound.DOMINO_CLICK));
            // Fold and check send an amount of 0 and close the panel right after sending.
            LobbyManager.GetInstance().SendSendBet_Game5((int)enTPBetState.enTPBetState_FOLD, 0);
            Close();
        }
        /// <summary>
        /// 让牌
        /// </summary>
        private void HandleCheckEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
               GetSoundName(enDominoSound.DOMINO_CLICK));
            LobbyManager.GetInstance().SendSendBet_Game5((int)enTPBetState.enTPBetState_CHECK, 0);
            Close();
        }
        /// <summary>
        /// 跟牌
        /// </summary>
        private void HandleCallEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                GetSoundName(enDominoSound.DOMINO_CLICK));
            // Sends callValue from the notice, which OpenConfirmPage stores only in raise mode.
            LobbyManager.GetInstance().SendSendBet_Game5((int)enTPBetState.enTPBetState_CALL, mCallValue);
            Close();
        }
        /// <summary>
        /// 确认下注
        /// </summary>
        private void HandleConfirmEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                GetSoundName(enDominoSound.DOMINO_CLICK));
            int nAcType = 0;
            // The action type comes from the notice's bShowBet, BET when set and RAISE otherwise,
            // not from mIsBet.
            if (mNoticeBet.bShowBet)
            {
                nAcType = (int)enTPBetState.enTPBetState_BET;       // 未下过注确认为下注
            }
            else
            {
                nAcType = (int)enTPBetState.enTPBetState_RAISE;       // 已下注为加注
            }
            // Bet mode sends the full amount, while raise mode subtracts mTurnBet, so confirming
            // 400 with mTurnBet at 100 sends 300.
            LobbyManager.GetInstance().SendSendBet_Game5(nAcType, (mIsBet ? mConfirmValue : mConfirmValue - mTurnBet));
            Close();
        }
        /// <summary>
        /// All In
        /// </summary>
        private void HandleAllInEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
               GetSoundName(enDominoSound.DOMINO_CLICK));
            // All-in only moves the selection to the maximum and shows the effect; nothing is sent
            // until confirm is pressed.
            SetBet(mMaxRaiseValue);
        }
        /// <summary>
        /// 5倍底池加注
        /// </summary>
        private void HandleFivePotEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
               GetSoundName(enDominoSound.DOMINO_CLICK));
            // The drag sound is decided against the raw pot multiple, before SetBet clamps it; a
            // pot of 300 becomes 1500 unless that falls outside the range.
            if (mConfirmValue != mNoticeBet.iPot * 5)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            SetBet(mNoticeBet.iPot * 5);
        }
        /// <summary>
        /// 3倍底池加注
        /// </summary>
        private void HandleThreePotEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
               GetSoundName(enDominoSound.DOMINO_CLICK));
            if (mConfirmValue != mNoticeBet.iPot * 3)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            // Same pattern with three times the pot, clamped into range by SetBet.
            SetBet(mNoticeBet.iPot * 3);
        }
        /// <summary>
        /// 1倍底池加注
        /// </summary>
        private void HandleOnePotEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
              GetSoundName(enDominoSound.DOMINO_CLICK));
            if (mConfirmValue != mNoticeBet.iPot)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            // One pot, clamped by SetBet like the other multiples.
            SetBet(mNoticeBet.iPot);
        }
        /// <summary>
        /// 加号调数
        /// </summary>
        private void HandleAddEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
              GetSoundName(enDominoSound.DOMINO_CLICK));
            Debug.LogError("HandleAddEvent");
            if (mConfirmValue < mMaxRaiseValue)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                    GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            mConfirmValue += (mSmallBlind * 2);
            SetBet(mConfirmValue);
            Debug.LogError("HandleAddEvent222");
        }
        /// <summary>
        ///  减号调数
        /// </summary>
        private void HandleCutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
              GetSoundName(enDominoSound.DOMINO_CLICK));
            if (mConfirmValue > mLessRaiseValue)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().
                    GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            // Steps down by one big blind, and SetBet raises the result back to at least the
            // minimum raise, but never above the maximum.
            mConfirmValue -= (mSmallBlind * 2);
            SetBet(mConfirmValue);
        }
    }
}
