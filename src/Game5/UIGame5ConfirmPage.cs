/*
 * A bet-sizing panel for a poker-style game. OpenConfirmPage reads a server bet notice and sets a
 * floor (mLessRaiseValue) and a cap (mMaxRaiseValue) for the amount, then slides the panel in. The
 * amount in mConfirmValue changes in two ways. Dragging the vertical bar goes through
 * ProcessChangeSliderTouchSlider into HandleSliderEvent, which snaps to big-blind steps. The pot
 * and all-in shortcuts go through SetBet, which only clamps. Both paths refresh the segment
 * images, the total text and the all-in effect. Fold, check, call and confirm send a coded request
 * through LobbyManager, and Close then animates the panel out and pops it, so OpenConfirmPage must
 * run before any handler reads mNoticeBet.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using DG.Tweening;
using TexaspokerProto;
using DominoProto;
using Object = UnityEngine.Object;

namespace Game5
{
    /// <summary>
    /// Panel component; it needs a Canvas on the same GameObject, because pointer mapping and
    /// effect sorting both read it.
    /// </summary>
    public class UIGame5ConfirmPage : MonoBehaviour
    {
        [SerializeField]
        private Image mRootImage;
        [SerializeField]
        private GameObject mBarObj;
        [SerializeField]
        private Button mFoldButton;
        [SerializeField]
        private Button mCheckButton;
        [SerializeField]
        private Button mCallButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Text mCallText;
        [SerializeField]
        private Text mTotalText;
        [SerializeField]
        private Button mAllInButton;
        [SerializeField]
        private Button mFivePotButton;
        [SerializeField]
        private Button mThreePotButton;
        [SerializeField]
        private Button mOnePotButton;
        [SerializeField]
        private UGUIGame5LocText mSliderTitle;
        /// <summary>
        /// Bar segments. ChangeSliderValue shows the first n of them, where n runs from 1 to 33, so
        /// the array is expected to hold 33 entries.
        /// </summary>
        [SerializeField]
        private Image[] mSliderShowImage;
        [SerializeField]
        private GameObject mAllInEffect;
        [SerializeField]
        private GameObject mAllInText;

        [SerializeField]
        private ButtonPointerDown mSlideButton;

        [SerializeField]
        private Text mNumPercent9;
        [SerializeField]
        private Text mNumPercent7;
        [SerializeField]
        private Text mNumPercent4;

        /// <summary>
        /// Its RectTransform's local space is where pointer positions are converted before being
        /// mapped onto the bar.
        /// </summary>
        [SerializeField]
        private Transform mDianDianFather;

        /// <summary>
        /// Tints used by SetButtonEnable. An enabled image is opaque white, so it shows its own
        /// sprite colour, and a disabled image is the same white at alpha 100/255.
        /// </summary>
        private Color mColorTextGray = new Color(160.0f / 255, 160.0f / 255, 160.0f / 255, 255.0f / 255);
        private Color mColorTextYellow = new Color(250.0f / 255.0f, 195.0f / 255.0f, 48.0f / 255.0f, 255.0f / 255);
        private Color mColorImageGray = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 100.0f / 255);
        private Color mColorImageYellow = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 255.0f / 255);

        /// <summary>
        /// Amount currently shown and sent on confirm. SetBet keeps it between floor and cap, and
        /// when the floor exceeds the cap, it is held at the cap.
        /// </summary>
        private long mConfirmValue = 0;
        /// <summary>
        /// Only set when the page opens in raise mode; HandleCallEvent sends it as is.
        /// </summary>
        private long mCallValue = 0;

        /// <summary>
        /// Notice from the last OpenConfirmPage call; the confirm, pot and all-in-effect logic all
        /// read it, so it is null until the page has been opened.
        /// </summary>
        private SC_SUBS_NOTICE_BET mNoticeBet;
        /// <summary>
        /// Lowest amount allowed. In raise mode it is a round total (current top bet plus minimum
        /// raise), and in bet mode it is the minimum raise alone.
        /// </summary>
        private long mLessRaiseValue = 0;
        /// <summary>
        /// Twice this value is the big-blind step. At zero, GetBigBlindTimes would divide a long by
        /// zero and throw DivideByZeroException, though only for slider amounts below the cap.
        /// </summary>
        private int mSmallBlind = 0;

        /// <summary>
        /// Highest amount, equal to the smaller of the stack (iMyJetton) and iAllInMost.
        /// </summary>
        private long mMaxRaiseValue = 0;
        private long mMyJetton = 0;
        private long mTurnBet = 0;//本轮下注额
        /// <summary>
        /// True when opened for a bet rather than a raise; it decides whether confirm sends the
        /// whole amount or only the part above mTurnBet.
        /// </summary>
        private bool mIsBet = false;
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
            mFivePotButton = null;
            mThreePotButton = null;
            mOnePotButton = null;
            mSliderShowImage = null;
        }
        /// <summary>
        /// Listener setup pairs with OnDisable, so handlers exist only while the panel is active.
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

            // Plain assignment replaces any earlier delegate, so enabling the panel again does not
            // stack drag handlers.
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

        /// <summary>
        /// Resets the pot buttons; SetButtonEnable later in OpenConfirmPage sets their final state
        /// and tint from the notice.
        /// </summary>
        void InitButtonState()
        {
            mFivePotButton.enabled = true;
            mThreePotButton.enabled = true;
            mOnePotButton.enabled = true;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            ProcessChangeSliderTouchSlider(eventData.position);
        }

        /// <summary>
        /// Converts a screen point into the reference rect's local space using the canvas camera,
        /// then maps local y linearly to a 0..1 fraction. If the conversion fails, it logs and
        /// leaves the amount untouched.
        /// </summary>
        private void ProcessChangeSliderTouchSlider(Vector3 point)
        {
            Vector2 vecword;
            bool isWordPoint = RectTransformUtility.ScreenPointToLocalPointInRectangle(mDianDianFather.GetComponent<RectTransform>(),
                new Vector2(point.x, point.y), GetComponent<Canvas>().worldCamera, out vecword);

            if (isWordPoint == false)
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecword);
                return;
            }

            // Worked values: y = -125 gives 0, y = 204 gives 1, and y = 39.5 gives 0.5; points
            // outside that band are clamped below.
            float iValue = (vecword.y - -125f) / 329f;
            if (iValue < 0)
            {
                iValue = 0;
            }
            if (iValue > 1)
            {
                iValue = 1;
            }
            HandleSliderEvent(iValue);
        }

        public void OnDrag(PointerEventData eventData)
        {
            ProcessChangeSliderTouchSlider(eventData.position);
        }

        /// <summary>
        /// Any strDes other than "RaiseButton" opens bet mode. The cap must be set before the floor
        /// is compared with it and before SetBet runs, since both read mMaxRaiseValue.
        /// </summary>
        public void OpenConfirmPage(string strDes, SC_SUBS_NOTICE_BET noticeBet)
        {
            InitButtonState();
            mNoticeBet = noticeBet;

            mMyJetton = noticeBet.iMyJetton;
            mTurnBet = noticeBet.iTurnJetton;

            mSmallBlind = UIGame5Root.GetInstance().GetSmallBlind();

            // If the all-in limit covers the whole stack, the cap is the stack and the all-in
            // labels are used; otherwise the cap is iAllInMost and the max labels are used.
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

            // Raise mode shows Call instead of Check. Example: with a current top bet of 200 and a
            // minimum raise of 100, the floor and starting amount are both 300.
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

                mLessRaiseValue = noticeBet.iRaiseLeast;
                mConfirmValue = noticeBet.iRaiseLeast;
            }
            // Reference labels at 90%, 70% and 40% of the cap, computed in float and truncated to
            // int; for example, a cap of 1000 gives 900, 700 and 400.
            mNumPercent9.text = MoneyConvert.GetKgNoDecimal((int)(mMaxRaiseValue * 0.9f));
            mNumPercent7.text = MoneyConvert.GetKgNoDecimal((int)(mMaxRaiseValue * 0.7f));
            mNumPercent4.text = MoneyConvert.GetKgNoDecimal((int)(mMaxRaiseValue * 0.4f));

            // Each pot shortcut is enabled and tinted only when the matching notice flag allows
            // it.
            SetButtonEnable(noticeBet.bCanPot5, mFivePotButton);
            SetButtonEnable(noticeBet.bCanPot3, mThreePotButton);
            SetButtonEnable(noticeBet.bCanPot1, mOnePotButton);

            // The minimum raise can exceed the cap when the stack is short, so the start value is
            // pulled down to the cap here; SetBet below keeps it there, as the cap wins.
            long iMaxAimBet = mMaxRaiseValue;
            if (mConfirmValue > iMaxAimBet)
            {
                mConfirmValue = iMaxAimBet;
            }

            SetBet(mConfirmValue);
            // Slides the root to x = 0 over 0.2 s, then lifts the bar to local y = 318; Close runs
            // the same moves in reverse order.
            mRootImage.rectTransform.DOAnchorPosX(0, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                if (mBarObj != null)
                {
                    mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(318, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                    {

                    });
                }

            });

        }
        /// <summary>
        /// Toggles clicks through Button.enabled rather than interactable, and tints the button and
        /// its first child's Text or Image. GetChild(0) requires the button to have at least one
        /// child.
        /// </summary>
        void SetButtonEnable(bool isEnable, Button btn)
        {
            btn.enabled = isEnable;
            Transform btnText = btn.transform.GetChild(0);
            if (isEnable)
            {
                btn.GetComponent<Image>().color = mColorImageYellow;
                if (btnText != null)
                {
                    if (btnText.GetComponent<Text>() != null)
                    {
                        btnText.GetComponent<Text>().color = mColorTextYellow;
                    }

                    if (btnText.GetComponent<Image>() != null)
                    {
                        btnText.GetComponent<Image>().color = mColorImageYellow;
                    }
                }
            }
            else
            {
                btn.GetComponent<Image>().color = mColorImageGray;
                if (btnText != null)
                {
                    if (btnText.GetComponent<Text>() != null)
                    {
                        btnText.GetComponent<Text>().color = mColorTextGray;
                    }

                    if (btnText.GetComponent<Image>() != null)
                    {
                        btnText.GetComponent<Image>().color = mColorImageGray;
                    }
                }
            }
        }

        /// <summary>
        /// Segment count is ceil(fraction × 33), never less than 1, so the bar is never empty; for
        /// example, 0.5 gives 16.5, which rounds up to 17 segments.
        /// </summary>
        void ChangeSliderValue(float iValue)
        {

            int iNewIndex = (int)Mathf.Ceil(iValue * 33);
            if (iNewIndex < 1)
            {
                iNewIndex = 1;
            }
            for (int i = 0; i < mSliderShowImage.Length; i++)
            {
                if (i < iNewIndex)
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
        /// GetComponentsInChildren also returns the object's own Renderer, so its renderer is set
        /// twice; this is harmless because both set the same value.
        /// </summary>
        void ChangeRendererSortingOrder(GameObject obj, int iSortingOrder)
        {
            Renderer renderer = obj.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.sortingOrder = iSortingOrder;
            }
            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].sortingOrder = iSortingOrder;
                }
            }
        }

        /// <summary>
        /// At or above the cap, the effect is shown; the all-in text appears only when the cap is
        /// the whole stack, so a bet capped by iAllInMost shows the effect without the text.
        /// Sorting one above the canvas draws the effect over the panel.
        /// </summary>
        void OnChangeBet(long betValue)
        {
            long iMaxAimBet = mMaxRaiseValue;
            if (iMaxAimBet <= betValue)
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
                int iOrder = GetComponent<Canvas>().sortingOrder + 1;
                ChangeRendererSortingOrder(mAllInEffect, iOrder);
                ChangeRendererSortingOrder(mAllInText, iOrder);
            }
            else
            {
                mAllInEffect.SetActive(false);
                mAllInText.SetActive(false);
            }
        }

        /// <summary>
        /// Retracts the bar to y = 208 first, then moves the root right by its scaled width plus 33
        /// so it leaves view, and only then pops the page. If mBarObj is null, nothing moves and
        /// the page stays open.
        /// </summary>
        public void Close()
        {

            if (mBarObj != null)
            {
                float backX = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33f;
                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(208, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    mRootImage.rectTransform.DOAnchorPosX(backX, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        UGUITools.Pop(UGUITools.S_GAME5_CONFIRMPAGE);
                    });

                });
            }
        }


        /// <summary>
        /// Amounts at or above the cap pass unchanged. Anything lower is rounded down to a
        /// big-blind multiple, then clamped to the floor and then to the cap. With a small blind of
        /// 50 and a floor of 300, 437 becomes 400 and 250 becomes 300.
        /// </summary>
        private long GetBigBlindTimes(long iValue)
        {
            long iRet = iValue;

            if (iValue >= mMaxRaiseValue)
            {
                return iRet;
            }

            long iCutValue = iValue / (mSmallBlind * 2);
            iCutValue *= (mSmallBlind * 2);

            if (iCutValue < mLessRaiseValue)
            {
                iCutValue = mLessRaiseValue;
            }
            if (iCutValue > mMaxRaiseValue)
            {
                iCutValue = mMaxRaiseValue;
            }

            iRet = iCutValue;
            return iRet;
        }

        /// <summary>
        /// Turns a bar fraction into an amount (fraction × cap), snaps it, and, when snapping
        /// changes it, recomputes the fraction from the snapped amount so the bar matches the
        /// number.
        /// </summary>
        private void HandleSliderEvent(float fValue)
        {
            int iNewIndex = (int)(fValue * 33);

            long iMaxAimBet = mMaxRaiseValue;

            long iValue = (long)((double)fValue * iMaxAimBet);
            long iOldValue = iValue;
            iValue = GetBigBlindTimes(iValue);
            if (iOldValue != iValue)
            {
                // Example: with a cap of 1000, 0.437 gives 437, which snaps to 400; 0.4 × 33 =
                // 13.2 rounds up to 14 segments, and the fraction becomes 14/33.
                iNewIndex = (int)(Mathf.Ceil((float)iValue / iMaxAimBet * 33f));
                fValue = iNewIndex / 33f;
            }

            // Raises a below-floor amount to the floor unless the bar is full, then realigns the
            // segments with it.
            if (iValue < mLessRaiseValue && iNewIndex < 33)
            {
                iValue = mLessRaiseValue;
                iNewIndex = (int)(Mathf.Ceil((float)iValue / iMaxAimBet * 33f));
                fValue = iNewIndex / 33f;
            }


            ChangeSliderValue(fValue);

            if (iValue > iMaxAimBet)
            {
                iValue = iMaxAimBet;
            }
            if (mTotalText != null)
            {
                mTotalText.text = MoneyConvert.GetThousandsSeparator(iValue);
            }
            UpdateChipLength();
            // The chip sound plays only when the amount actually changes, so dragging within one
            // step is silent.
            if (mConfirmValue != iValue)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));

            }
            // Stored before OnChangeBet so the confirm handler sends exactly what the total text
            // shows.
            mConfirmValue = iValue;
            OnChangeBet(iValue);
        }

        /// <summary>
        /// Clamps to the floor first, then to the cap, so when the floor is above the cap (a short
        /// stack) the cap wins and the amount never exceeds what may be staked. Unlike the slider
        /// path this does not snap to big blinds, so pot shortcuts keep their exact value.
        /// </summary>
        void SetBet(long iBet)
        {
            long iValue = iBet;
            long iMaxAimBet = mMaxRaiseValue;
            if (iValue < mLessRaiseValue)
            {
                iValue = mLessRaiseValue;
            }
            if (iValue > iMaxAimBet)
            {
                iValue = iMaxAimBet;
            }
            float fValue = (float)(iValue / (double)iMaxAimBet);
            ChangeSliderValue(fValue);

            if (mTotalText != null)
            {
                mTotalText.text = MoneyConvert.GetThousandsSeparator(iValue);
            }
            UpdateChipLength();
            mConfirmValue = iValue;
            OnChangeBet(iValue);
        }

        /// <summary>
        /// Fits the total label's width to its text plus one unit and keeps the height; it must run
        /// after the text is set so preferredWidth reflects it.
        /// </summary>
        void UpdateChipLength()
        {
            mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(mTotalText.preferredWidth + 1, mTotalText.GetComponent<RectTransform>().sizeDelta.y);

        }


        //*******************Button Event Begin*******************
        void HandleFoldEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // Fold sends code 1 with no amount; check sends 2, call sends 4 with mCallValue, and
            // confirm sends 5 or 8, chosen by bShowBet.
            LobbyManager.GetInstance().SendSendBet_Game5(1, 0);
            Close();
        }
        void HandleCheckEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            LobbyManager.GetInstance().SendSendBet_Game5(2, 0);
            Close();
        }
        void HandleCallEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            LobbyManager.GetInstance().SendSendBet_Game5(4, mCallValue);
            Close();
        }
        void HandleConfirmEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            int type = 0;
            if (mNoticeBet.bShowBet == true)
            {
                type = 5;
            }
            else
            {
                type = 8;
            }

            // Bet mode sends the full amount, while raise mode sends only the part not yet put in
            // this round. For example, a total of 300 with 100 already in gives 200.
            LobbyManager.GetInstance().SendSendBet_Game5(type, mIsBet == true ? mConfirmValue : (mConfirmValue - mTurnBet));

            Close();
        }
        void HandleAllInEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // Sets the amount to the cap, so OnChangeBet shows the all-in effect.
            SetBet(mMaxRaiseValue);
        }
        void HandleFivePotEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // The comparison uses the raw pot multiple before clamping, so the chip sound can play
            // even when SetBet ends at the current amount. For example, a pot of 120 asks for 600.
            if (mConfirmValue != mNoticeBet.iPot * 5)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            SetBet(mNoticeBet.iPot * 5);
        }
        void HandleThreePotEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            if (mConfirmValue != mNoticeBet.iPot * 3)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            SetBet(mNoticeBet.iPot * 3);
        }
        void HandleOnePotEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            if (mConfirmValue != mNoticeBet.iPot)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }
            SetBet(mNoticeBet.iPot);
        }
        /// <summary>
        /// Adds one big blind, and SetBet then clamps to the cap. The chip sound plays only while
        /// the amount is still below the cap.
        /// </summary>
        void HandleAddEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            Debug.LogError("HandleAddEvent");
            if (mConfirmValue < mMaxRaiseValue)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }

            mConfirmValue += mSmallBlind * 2;
            SetBet(mConfirmValue);
            Debug.LogError("HandleAddEvent222");
        }
        void HandleCutEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            // The chip sound plays only while the amount is above the floor, which means the step
            // down can still change it.
            if (mConfirmValue > mLessRaiseValue)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enDominoSound.DOMINO_DRAGE_CHIPS));
            }

            // Steps down one big blind; SetBet lifts the result back to the floor if it goes
            // below, but never above the cap.
            mConfirmValue -= mSmallBlind * 2;
            SetBet(mConfirmValue);
        }
        //*******************Button Event End*******************

    }
}
