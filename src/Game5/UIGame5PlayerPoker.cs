/*
 * Drives one seat's view at a card table: nickname, head icon, chip count, dealer badge, hand
 * cards, card-point labels and the staged reveal of a fourth card. Server hands enter through
 * SetHandCard, which keeps the server order in mHandCardFromServer and the on-screen order in
 * mCurHandCard; CarMoveDotween later slides the shown cards into server order and copies that
 * order back. For the local seat, ShowHandCard starts ShowFourthCard, whose click handler sends
 * SUBS_SHOW_LAST_CARD, and DoFourthCardFly then plays the fly-in effect. StopSHowCard and
 * InitStatus stop the coroutines, tweens and temporary card objects these steps leave running, and
 * they reset the seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientProto;
using TexaspokerProto;
using DominoProto;
using DG.Tweening;
using System;

namespace Game5
{
    /// <summary>
    /// Every entry in mUnOpenPokerArray, mOpenPokerArray and mOpenPokerMaskArray is indexed in
    /// parallel. Several methods read slot 3 directly, so each of these arrays needs at least four
    /// entries. mOriginCardPostion is created with exactly four.
    /// </summary>
    public class UIGame5PlayerPoker : MonoBehaviour
    {
        /// <summary>
        /// Copy of the last name passed to SetNickName, kept alongside the label's text.
        /// </summary>
        public string nickName;
        [SerializeField]
        private bool mNeedToBig = false;
        [SerializeField]
        private Image mHeadImage = null;
        [SerializeField]
        private Text mNickName = null;
        [SerializeField]
        private Text mCardTypeAndFee = null;
        [SerializeField]
        private Image mZhangJiaImage = null;
        [SerializeField]
        private GameObject mWaitText = null;
        [SerializeField]
        private Text mChipsText = null;
        [SerializeField]
        private UIGame5PlayerTimeCutdown mTimeCutdown = null;
        [SerializeField]
        private GameObject mHandCardRoot = null;
        [SerializeField]
        private Image[] mOpenPokerArray = null;
        [SerializeField]
        private Image[] mUnOpenPokerArray = null;
        [SerializeField]
        private Image[] mOpenPokerMaskArray = null;
        [SerializeField]
        private Button mHeadButton = null;
        [SerializeField]
        private UIGame5PlayerResult mPlayerResult = null;
        [SerializeField]
        private Animator[] mAnimator = null;
        [SerializeField]
        private UIGame5PlayerChip mPlayerChip = null;
        [SerializeField]
        private UIGame5GetChipsAnimation mGetChipsAnimation = null;
        [SerializeField]
        private UIGame5SendCardAnimation mSendCardAnimation = null;
        [SerializeField]
        private Text[] mCardPointText = null;
        /// <summary>
        /// Cached member from SetDisplay. It supplies GetPlayerJetton, GetPlayerId and the profile
        /// page, and SetGoldDisplay writes the new jetton back into it.
        /// </summary>
        private RoomMember mRoomMember = null;
        public bool isTest = false;
        public int testChips;

        enum EAnimatorType
        {
            fanpai,
            disizhangpai
        }
        enum ECurHandleType
        {
            cuopai,
            paizhuozi,
            temp
        }

        /// <summary>
        /// ClosingCardTween passes the member name through ToString() to Animator.Play, so each
        /// name must match an animator state exactly. The numeric values play no part in that
        /// lookup.
        /// </summary>
        enum EFourthCardAnimator
        {
            disizhangpai = 1,
            paizhuozi = 2,
            shuaipai = 3,
            disipai = 4
        }

        [SerializeField]
        private List<int> mCurHandCard = null;
        [SerializeField]
        private Vector3[] mOriginCardPostion = null;
        [SerializeField]
        private List<int> mHandCardFromServer = null;
        [SerializeField]
        private GameObject mCuopaiGo = null;  //左侧动画面的3D牌
        [SerializeField]
        private GameObject mPaizhuoziGo = null; //右侧动画面的3D牌
        [SerializeField]
        private GameObject mBigCardGo = null; //底牌，图名区分容易记错
        [SerializeField]
        private GameObject mFourthCard = null; //补牌

        [SerializeField]
        private GameObject mCuopai2D = null; //左侧2D牌
        [SerializeField]
        private GameObject mDragCard = null;
        [SerializeField]
        private GameObject mHand2D = null;
        [SerializeField]
        private GameObject mThumb2D = null;
        [SerializeField]
        private GameObject mPsRootGo = null; //补牌特效表演节点的父节点

        [SerializeField]
        private Vector3 mBigCardOriginPostion;
        [SerializeField]
        private Transform[] mCuopaiFromTrans;
        [SerializeField]
        private Transform[] mCuopaiToTrans;

        [SerializeField]
        private Transform[] mStartTf;
        [SerializeField]
        private Transform[] mEndTf;
        [SerializeField]
        private Transform mSurpriseCardPtn5;
        [SerializeField]
        private Transform mSurpriseCardPtn7;
        [SerializeField]
        private Image mSurpriseCardImg;
      

        /// <summary>
        /// Effect start and end anchors and the surprise-card anchor, picked by room size in
        /// InitChipsPostion. Until that runs they stay null, and PaizhuoziAnimation reads them.
        /// </summary>
        Transform mRpStartTf;
        Transform mRpEndTf;
        Transform mCurSpCardTf;

        private long curIChips;

        /// <summary>
        /// Text waiting to be shown. Update copies it to mCardTypeAndFee once Time.time passes
        /// mCardTypeAndFeeShowTime; -1 means nothing is pending.
        /// </summary>
        private string mCardTypeAndFeeShowStr = string.Empty;
        /// <summary>
        /// Card-type text worked out when the fourth card lands or at the result reveal.
        /// ResultShowWinAnimation passes it on to the win display.
        /// </summary>
        private string mSpecialWinText = string.Empty;
        private float mCardTypeAndFeeShowTime = -1f;

        /// <summary>
        /// Handles of running coroutines. Each handle is kept so StopSHowCard, OnDisable,
        /// InitStatus or DoFourthCardFly can stop that sequence part way through.
        /// </summary>
        Coroutine mFanpaiCor;
        Coroutine mCheckCardCor;
        Coroutine mClosingCardCor;
        Coroutine mPaizhuoziCor;
        Coroutine mCuopaiCor;

        bool mIsCuoPai = false;
        bool mIsPaizhuozi = false;
        bool mIsShowFourthCard = false;
        /// <summary>
        /// Realtime stamps of the last two clicks on the big card. HandleBigCardEvent compares them
        /// to detect a second click within two seconds.
        /// </summary>
        float mOnclickTimeFirst = 0;
        float mOnclickTimeSecond = 0;

        /// <summary>
        /// Tells which phase of the fourth-card sequence accepts clicks: cuopai during dragging,
        /// paizhuozi after the card is laid down, and temp when idle. StopSHowCard does nothing
        /// while the value is temp.
        /// </summary>
        private ECurHandleType enCurHandleType = ECurHandleType.temp;

        /// <summary>
        /// Set in Awake when this object is named "PokerGame". Position resets and tween cleanup
        /// only run for that seat, because only it records mOriginCardPostion.
        /// </summary>
        private bool mIsPlayer = false;

        /// <summary>
        /// Gray is used for folded or unused cards and white restores them. The darker head gray
        /// marks a folded or idle seat.
        /// </summary>
        private Color mColorCardGray = new Color(125 / 255.0f, 125 / 255.0f, 125 / 255.0f, 1);
        private Color mColorCardWhite = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 1);
        private Color mColorHeadGray = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1);

        public float testStartTime = -1f;
        [SerializeField]
        private int mExternCardIndex = -1;

        private Vector3 mFourthCardScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Animator state names: the first is played in EnFanpaiAnimation. The clips in
        /// ClosingCardTween come from EFourthCardAnimator names instead.
        /// </summary>
        private string dominokaipaiAnimationStr = "dominokaipai";

        private string disizhangpaiAnimationStr = "disizhangpai";

        private string paizhuoziAnimationStr = "Take 001";

        /// <summary>
        /// Point totals from SetCardPointText: [0] for the first two cards and [1] for the rest.
        /// ShowCardPoint displays them.
        /// </summary>
        private int[] mNewPoint = new int[2];

        /// <summary>
        /// Timings in seconds. ShowFourthCard allows dragging for mWaitCuopaiTime - 1 = 4 s and
        /// then waits mWaitPaizhuoziTime before closing. PaizhuoziAnimation holds the remote card
        /// for mWaitSurpriseCardTime - 1 = 1 s before it flies.
        /// </summary>
        private float mShowCuopaiTime = 1.5f;
        private int mWaitPaizhuoziTime = 1;
        private int mWaitCuopaiTime = 5;
        /// <summary>
        /// Value of the extra card FindExternCard picked up, drawn onto the 2D and 3D reveal cards.
        /// A value of -1 means none has arrived since InitStatus.
        /// </summary>
        private int mFourthCardCount = -1;

        private int mWaitSurpriseCardTime = 2;
        /// <summary>
        /// Lays out the seat for a room of curRoomCount seats and picks the surprise-card and
        /// effect anchors for 5- or 7-seat rooms. Any other count leaves those anchors as they
        /// were. It also hides the surprise card and effect root so a new layout starts clean.
        /// </summary>
        public void InitChipsPostion(int curRoomCount, bool isPlaying = false)
        {
            mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
            mPlayerChip.InitLocalPostion(curRoomCount);
            // Only the seat object with this exact parent name gets recomputed card positions.
            // Every other seat keeps the positions set up in its prefab.
            if (transform.parent.gameObject.name == "PlayerInfo_1 (3)")
            {
                // Open cards step 30 units apart from a base that depends on room size, e.g. a
                // 5-seat room gives x = -328, -298, -268, -238. The send-card animation targets
                // the first slot.
                var offsetX = curRoomCount == 5 ? -328 : 60;
                for (int i = 0; i < mOpenPokerArray.Length; i++)
                {
                    mOpenPokerArray[i].transform.localPosition = new Vector3(offsetX + 30 * i, 20, 0);
                }
                mSendCardAnimation.SetCardPosition(new Vector3(offsetX, mOpenPokerArray[0].transform.localPosition.y, 0));
                if (mNeedToBig)
                {
                    // Worked example for a 5-seat room: unopened cards sit at x = -806, -673,
                    // -540, -407, and the two point labels at x = -736 and -466.
                    offsetX = curRoomCount == 5 ? -806 : 100;
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetX + 133 * i, -131);
                        mOpenPokerMaskArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetX + 133 * i, -131);
                    }
                    offsetX = curRoomCount == 5 ? -736 : 170;
                    for (int i = 0; i < mCardPointText.Length; i++)
                    {
                        mCardPointText[i].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetX + 270 * i, 56);
                    }
                }
                else
                {
                    // Worked example for a 5-seat room: unopened cards sit at x = -595, -495,
                    // -395, -295, and the two point labels at x = -550 and -360.
                    offsetX = curRoomCount == 5 ? -595 : 60;
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].transform.localPosition = new Vector3(offsetX + 100 * i, 0, 0);
                        mOpenPokerMaskArray[i].transform.localPosition = new Vector3(offsetX + 100 * i, 0, 0);
                    }
                    offsetX = curRoomCount == 5 ? -550 : 105;
                    for (int i = 0; i < mCardPointText.Length; i++)
                    {
                        mCardPointText[i].transform.parent.localPosition = new Vector3(offsetX + 190 * i, 135, 0);
                    }
                }
            }

            switch (curRoomCount)
            {
                case 5:
                    if(mSurpriseCardPtn5 != null)
                    {
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn5.position;
                    }
                    // Anchor arrays must hold exactly two entries, index 0 for 5 seats and index 1
                    // for 7 seats. Any other length leaves the previous anchors in place.
                    if(mStartTf != null && mStartTf.Length == 2)
                    {
                        mRpStartTf = mStartTf[0];
                    }
                    if(mEndTf != null && mEndTf.Length == 2)
                    {
                        mRpEndTf = mEndTf[0];
                    }
                    if(mSurpriseCardPtn5 != null)
                    {
                        mCurSpCardTf = mSurpriseCardPtn5;
                    }
                    break;
                case 7:
                    if(mSurpriseCardPtn7 != null)
                    {
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn7.position;
                    }
                    if (mStartTf != null && mStartTf.Length == 2)
                    {
                        mRpStartTf = mStartTf[1];
                    }
                    if (mEndTf != null && mEndTf.Length == 2)
                    {
                        mRpEndTf = mEndTf[1];
                    }
                    if (mSurpriseCardPtn7 != null)
                    {
                        mCurSpCardTf = mSurpriseCardPtn7;
                    }
                    break;
                default:
                    break;
            }

            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }
            if(mPsRootGo != null)
            {
                mPsRootGo.SetActive(false);
            }

        }

        private void Awake()
        {
            // Lists are created here rather than in the inspector, so they exist before OnEnable,
            // InitStatus or SetHandCard touch them. mOriginCardPostion is fixed at four slots.
            mCurHandCard = new List<int>();
            mHandCardFromServer = new List<int>();
            mOriginCardPostion = new Vector3[4];
            mTweeners = new List<Tweener>();
            if (transform.name == "PokerGame")
            {
                mIsPlayer = true;
            }

            // Records the fourth card's rest position once, before any animation moves it.
            if (mFourthCard != null)
            {
                this.mBigCardOriginPostion = mFourthCard.transform.localPosition;
            }
        }
        private void Update()
        {
            // Handles delayed text set by SetCardTypeAndFeeShow. The pending string is written
            // once and the timer is reset to -1 so it is not written again.
            if(mCardTypeAndFeeShowTime > 0f)
            {
                if(Time.time > mCardTypeAndFeeShowTime)
                {
                    mCardTypeAndFeeShowTime = -1f;
                    mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
                }
            }
        }
        void OnEnable()
        {
            // The listener is added here and removed in OnDisable, so each enable cycle adds
            // exactly one listener.
            if (mHeadButton != null)
            {
                mHeadButton.onClick.AddListener(HandleHeadEvent);
            }
            mIsPaizhuozi = false;
            // Recaptures the rest positions on every enable, only for the local seat. Cards must
            // already be at rest at that moment, because later resets move them back to whatever
            // is recorded here.
            for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; i++)
            {
                mOriginCardPostion[i] = mUnOpenPokerArray[i].transform.localPosition;
            }
        }
        void OnDisable()
        {
            if (mHeadButton != null)
            {
                mHeadButton.onClick.RemoveListener(HandleHeadEvent);
            }
            // Clears the hand state and stops the reveal coroutines, so a disabled seat does not
            // resume a half-played sequence. The 3D cards are hidden but the references are kept.
            mCurHandCard.Clear();
            mHandCardFromServer.Clear();
            mTweeners.Clear();
            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }
            if (mFanpaiCor != null)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }
            if(mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
            }
            if(mBigCardGo != null && mBigCardGo.activeSelf)
            {
                mBigCardGo.SetActive(false);
            }
        }

        void OnDestroy()
        {
            // Drops references and stops coroutines on destroy. Unlike OnDisable, the 3D card
            // references are nulled here, but only when those objects were active.
            mHeadImage = null;
            mZhangJiaImage = null;
            mChipsText = null;
            mTimeCutdown = null;
            mHandCardRoot = null;
            mOpenPokerArray = null;
            mUnOpenPokerArray = null;
            mOpenPokerMaskArray = null;
            mHeadButton = null;
            mPlayerResult = null;
            mAnimator = null;
            mPlayerChip = null;
            mGetChipsAnimation = null;
            mCuopai2D = null;
            if (mCurHandCard != null)
            {
                mCurHandCard.Clear();
                mCurHandCard = null;
            }
            if (mHandCardFromServer != null)
            {
                mHandCardFromServer.Clear();
                mHandCardFromServer = null;
            }
            mOriginCardPostion = null;
            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }
            if (mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }
            if (mFanpaiCor != null)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }

            if (mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
                mCuopaiGo = null;
            }
            if (mBigCardGo != null && mBigCardGo.activeSelf)
            {
                mBigCardGo.SetActive(false);
                mBigCardGo = null;
            }
            if(mTweeners.Count != 0)
            {
                mTweeners.Clear();
            }
            mTweeners = null;
            mCuopaiToTrans = null;
            mCuopaiFromTrans = null;
            mRpStartTf = null;
            mRpEndTf = null;
        }

        /// <summary>
        /// Resets the font to 24 before measuring, so a name shorter than the last one grows back.
        /// Any name wider than 150 at size 24 is redrawn at size 20.
        /// </summary>
        public void SetNickName(string nickName)
        {
            if (mNickName == null)
            {
                return;
            }
            mNickName.fontSize = 24;
            mNickName.text = nickName;
            if (mNickName.preferredWidth > 150)
            {
                mNickName.fontSize = 20;
            }
            this.nickName = nickName;
        }
        /// <summary>
        /// Without animation the amount is shown with thousands separators and the box is resized
        /// at once. With animation a nonzero amount counts up through the root over 0.5 s and
        /// resizes on completion, while zero shows the all-in text.
        /// </summary>
        public void SetChips(long iChips, bool isPlayAnimation = false)
        {
            if (!isPlayAnimation)
            {
                string strTests = MoneyConvert.GetThousandsSeparator(iChips);
                mChipsText.text = strTests;
                UpdateChipLength();
            }
            else
            {
                if (iChips != 0)
                {
                    UIGame5Root.GetInstance().ChangeTextCount(iChips, mChipsText, false, true, () =>
                    {
                        UpdateChipLength();
                    }, 0.5f);
                }
                else
                {
                    mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_USER_GOLD_ALLIN);
                }
            }
        }

     
        public void ClearChips()
        {
            mPlayerChip.ClearChips();
        }

        /// <summary>
        /// Returns the seat to its pre-deal state. It disables animators, kills tweens (local seat
        /// only), calls StopSHowCard, clears both hand lists and resets mFourthCardCount to -1.
        /// Every card slot then gets the back sprite and is hidden. It relies on slot 3 of
        /// mOpenPokerArray having three child images and on each unopened card having a
        /// "SelectPoker" child.
        /// </summary>
        public void InitStatus()
        {
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }

            for (int i = 0; i < mAnimator.Length; i++)
            {
                if (mAnimator[i] != null)
                {
                    mAnimator[i].enabled = false;
                }
            }
            if (mTweeners != null)
            {
                // Each running tween is finished (Kill(true)) before its entry is nulled, so cards
                // end at their targets rather than stopping mid-slide.
                for (int i = 0; i < mTweeners.Count && mIsPlayer; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        if (mTweeners[i].IsPlaying())
                        {
                            mTweeners[i].Kill(true);
                        }
                        mTweeners[i] = null;
                    }

                }
            }
            StopSHowCard();
            mHandCardFromServer.Clear();
            mCurHandCard.Clear();

            if (mFanpaiCor != null)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }
            if (mCuopaiGo != null && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
            }
            mFourthCardCount = -1;

            // Sprite index 0 of the root's card set serves as the back face. StopSHowCard compares
            // against it to tell whether slot 3 has been drawn.
            Sprite cardBac = UIGame5Root.GetInstance().GetCarFornt(0);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].sprite = cardBac;
                mOpenPokerArray[i].gameObject.SetActive(false);
                mOpenPokerArray[i].color = mColorCardWhite;
            }
            mOpenPokerArray[3].transform.GetChild(0).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(1).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(2).GetComponent<Image>().enabled = false;

            mCardTypeAndFeeShowTime = -1f;
            if (mCardTypeAndFee != null)
            {
                mCardTypeAndFee.text = string.Empty;
            }

            ShowCardPoint(false, 0);

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {

                mUnOpenPokerArray[i].sprite = cardBac;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
                mUnOpenPokerArray[i].color = mColorCardWhite;
                var selectPoker = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                selectPoker.gameObject.SetActive(false);
            }
            for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
            {
                mOpenPokerMaskArray[i].sprite = cardBac;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }
            if (mHandCardRoot != null)
            {
                Animator animator = mHandCardRoot.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.enabled = false;
                }
            }

            mSendCardAnimation.InitDate();

            MakeHeadGray(false);
            WaitNextGame(false);
            mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
            if (mPlayerChip != null)
            {
                mPlayerChip.Init(true);
            }

            // Puts the local seat's cards back at their recorded rest positions after any slide
            // tweens.
            for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; i++)
            {
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }

            // The fourth card is only reset when it is active. A hidden one keeps whatever
            // transform it had, and ShowFourthCard resets it again before use.
            if (mFourthCard != null && mFourthCard.activeSelf)
            {
                mFourthCard.SetActive(false);
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
            }

            mIsPaizhuozi = false;
        }

        /// <summary>
        /// Updates the cached member's jetton first, then the label. During play an amount of zero
        /// replaces the number with the all-in text and turns on the "touxiang" marker on the head.
        /// </summary>
        public void SetGoldDisplay(long iGold, bool isPlaying, bool isPlayAni = false)
        {
            if(mRoomMember != null)
            {
                mRoomMember.jetton = iGold;
            }
            if (mChipsText != null)
            {
                SetChips(iGold, isPlayAni);
                if (isPlaying && iGold == 0)
                {
                    mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_USER_GOLD_ALLIN);
                    UpdateChipLength();
                    mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
                }
            }
        }

        public void HideDShow()
        {
            if (mZhangJiaImage != null)
            {
                mZhangJiaImage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the seat from a history record. Folded members (betState 1) are grayed, get the
        /// FOLD chip status and have their cards hidden. Members that played show their hand and
        /// points. Others are grayed with hidden cards. A win is shown only when winJetton &gt; 0
        /// and the member did not fold.
        /// </summary>
        public void SetHistoryItem(hisMemberInfo memberInfo, bool isZhuang, bool isSetWin = true)
        {

            int[] handCards = memberInfo.handCards;
            string memberIcon = memberInfo.icon;
            long memberWinJetton = memberInfo.winJetton;
            int p_idx = memberInfo.iChairId;
            bool isSet = memberInfo.bIsSet;
            bool isPlay = memberInfo.bIsPlay;
            Debug.LogError("SetNickName;" + memberInfo.name);
            this.SetNickName(memberInfo.name);
            this.SetChips(memberWinJetton, false);
            ShowCardPoint(false, 0);
            if (isSet)
            {
                MakeHeadGray(false);
                if (mPlayerChip != null)
                {
                    mPlayerChip.Init(false);
                }
                SetCardTypeAndFeeShow(string.Empty);
                if(memberInfo.feeJetton > 0)
                {
                    SetCardTypeAndFeeShow(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_FEE).Replace("{MONEY}", memberInfo.feeJetton.ToString()));
                }
                if (isSetWin)
                {
                    // For example, winJetton 500 with betState 1 still counts as a loss here,
                    // because folding overrides the positive amount.
                    bool isWin = memberWinJetton > 0 && !(memberInfo.betState == 1);

                    string cardType = UIGame5CardTypeJudgeLogic.GetCardTypeStr(handCards);
                    mPlayerResult.PlayJustSetWinWord(isWin, cardType);

                }
                int headIndex = 0;
                // An empty or null icon falls back to head 0; anything else is parsed as the head
                // index.
                if (memberIcon == null || (memberIcon != null && memberIcon.Length == 0))//修改头像显示错误问题
                {
                    headIndex = 0;
                }
                else
                {
                    headIndex = Int32.Parse(memberIcon);
                }
                mHeadImage.sprite = UGUITools.GetHeadSprite(headIndex);
                if (mZhangJiaImage != null)
                {
                    if (isZhuang)
                    {
                        mZhangJiaImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        mZhangJiaImage.gameObject.SetActive(false);
                    }
                }
                if (mTimeCutdown != null)
                {
                    mTimeCutdown.gameObject.SetActive(false);
                }
                if (memberInfo.betState == 1)
                {
                    for (int j = 0; j < mUnOpenPokerArray.Length; j++)
                    {
                        mUnOpenPokerArray[j].gameObject.SetActive(false);
                    }
                    MakeHeadGray(true);
                    if (mPlayerChip != null)
                    {
                        mPlayerChip.SetStatus(enChipType.FOLD);
                    }
                }
                else if (isPlay)
                {
                    for (int j = 0; j < mUnOpenPokerArray.Length; j++)
                    {
                        // Slots beyond the recorded hand are hidden. SetCardPointText needs at
                        // least two cards, so the point text is only built inside this branch.
                        if (j < handCards.Length)
                        {
                            SpliceCard(mUnOpenPokerArray[j], handCards[j]);
                            mUnOpenPokerArray[j].gameObject.SetActive(true);

                            SetCardPointText(handCards);
                            ShowCardPoint(true, handCards.Length);
                        }
                        else
                        {
                            mUnOpenPokerArray[j].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < mUnOpenPokerArray.Length; j++)
                    {
                        mUnOpenPokerArray[j].gameObject.SetActive(false);
                    }
                    MakeHeadGray(true);
                }
            }
        }
        /// <summary>
        /// Binds a room member to the seat and resets it: name, chips and head icon are set, and
        /// all card slots, the countdown and the type text are cleared. The dealer badge is left as
        /// it was.
        /// </summary>
        public void SetDisplay(RoomMember roomMember)
        {
            this.mRoomMember = roomMember;
            SetNickName(roomMember.name);
            SetChips(roomMember.jetton, false);
            int l_headIndex = 0;
            if (roomMember.icon == null || ((roomMember.icon != null) && (roomMember.icon.Length == 0)))
            {
                l_headIndex = 0;
            }
            else
            {
                l_headIndex = Int32.Parse(roomMember.icon);
            }
            mHeadImage.sprite = UGUITools.GetHeadSprite(l_headIndex);
            if (mZhangJiaImage != null)
            {
                bool isDPlayer = UIGame5Root.GetInstance().IsDPlayer(mRoomMember.chair);
            }

            Sprite cardBac = UIGame5Root.GetInstance().GetCarFornt(0);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].sprite = cardBac;
                mOpenPokerArray[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].sprite = cardBac;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
            {
                mOpenPokerMaskArray[i].sprite = cardBac;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }
            mTimeCutdown.gameObject.SetActive(false);

            mCardTypeAndFeeShowTime = -1f;
            if (mCardTypeAndFee != null)
            {
                mCardTypeAndFee.text = string.Empty;
            }
        }
        void MakeHeadGray(bool isGray)
        {
            if (isGray)
            {
                mHeadImage.color = mColorHeadGray;

            }
            else
            {
                mHeadImage.color = mColorCardWhite;
            }
        }


        /// <summary>
        /// Sizes the chip label in two passes. The first sets the width to 24 per character with a
        /// minimum of 6 characters (e.g. "12,345,678" gives 240). The second trims it to the text's
        /// preferred width plus 1.
        /// </summary>
        void UpdateChipLength()
        {
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2((mChipsText.text.Length < 6 ? 6 : mChipsText.text.Length) * 24, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
            mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
        }
        /// <summary>
        /// Builds the two point totals from two-digit card values. The tens and units digits are
        /// added, a 0 digit counts as 10, and each total is reduced mod 10. For example 53 and 40
        /// give 5+3+4+10 = 22, so 2. Cards from index 2 onward form the second total. At least two
        /// entries are needed.
        /// </summary>
        public void SetCardPointText(int[] cardPoint)
        {
            int playerPoint = 0;
            int dlPoint = 0;
            for (int i = 0; i < 2; i++)//玩家手牌计算
            {
                int cardDPoint = cardPoint[i] % 10;
                int cardSPoint = (cardPoint[i] / 10) % 10;
                playerPoint += cardSPoint == 0 ? 10 : cardSPoint;
                playerPoint += cardDPoint == 0 ? 10 : cardDPoint;
            }
            for (int i = 2; i < cardPoint.Length; i++)//玩家手牌计算
            {
                int cardDPoint = cardPoint[i] % 10;
                int cardSPoint = (cardPoint[i] / 10) % 10;
                dlPoint += cardSPoint == 0 ? 10 : cardSPoint;
                dlPoint += cardDPoint == 0 ? 10 : cardDPoint;
            }
            playerPoint = playerPoint % 10;
            dlPoint = dlPoint % 10;
            mNewPoint[0] = playerPoint;
            mNewPoint[1] = dlPoint;
        }

        /// <summary>
        /// Shows the points for as many cards as the server hand holds; the type check passes
        /// whenever the list exists.
        /// </summary>
        public void RefreshCardPointForOwn()
        {
            if(mHandCardFromServer is List<int>)
            {
                ShowCardPoint(true, mHandCardFromServer.Count);
            }
        }
        /// <summary>
        /// The first label needs at least two cards and the second needs more than two, so a
        /// three-card hand shows both. A point total of 9 is drawn in the highlight colour instead
        /// of white.
        /// </summary>
        public void ShowCardPoint(bool isShow, int cardCount)
        {
            mCardPointText[0].transform.parent.gameObject.SetActive(cardCount >= 2 ? isShow : false);
            mCardPointText[1].transform.parent.gameObject.SetActive(cardCount > 2 ? isShow : false);
            if (!isShow) { 
                return;
            }
            mCardPointText[0].text = mNewPoint[0].ToString();
            mCardPointText[1].text = mNewPoint[1].ToString();
            mCardPointText[0].color = mNewPoint[0] == 9 ? new Color(0xfa / 255f, 0xc3 / 255f, 0x30 / 255f) : Color.white;
            mCardPointText[1].color = mNewPoint[1] == 9 ? new Color(0xfa / 255f, 0xc3 / 255f, 0x30 / 255f) : Color.white;
        }

        public void SetHeadMaskShow(bool isShow)
        {
            MakeHeadGray(isShow);
        }
        public void SetNotShowAllInEffect()
        {
            mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
        }
        public void WaitNextGame(bool isWait)
        {
            if (mWaitText == null)
            {
                return;
            }
            mWaitText.SetActive(isWait);
        }

        public long GetPlayerJetton()
        {
            if (mRoomMember != null)
            {
                return mRoomMember.jetton;
            }
            else
            {
                Debug.LogError("mRoomMember is NULL!!!!");
                return ((long)0);
            }
        }

        public string GetPlayerId()
        {
            if (mRoomMember != null)
            {
                return mRoomMember.id;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A positive delayTime stores the text and lets Update show it later. Otherwise the text
        /// is shown at once and any pending delayed text is cancelled.
        /// </summary>
        public void SetCardTypeAndFeeShow(string cardTypeShowStr, float delayTime = -1f)
        {
            if(mCardTypeAndFee == null)
            {
                return;
            }
            if(delayTime > 0f)
            {
                this.mCardTypeAndFeeShowStr = cardTypeShowStr;
                mCardTypeAndFeeShowTime = Time.time + delayTime;
            }
            else
            {
                mCardTypeAndFee.text = cardTypeShowStr;
                mCardTypeAndFeeShowTime = -1f;
            }
        }

        /// <summary>
        /// Reveals the first cardCount unopened cards. All tweens are killed first and the local
        /// seat's cards are snapped back to rest. With four cards for a seated player and
        /// isShowFourthCard set, only three are shown and the slide is skipped, leaving the fourth
        /// to ShowFourthCard. Three cards trigger CarMoveDotween to slide into server order.
        /// </summary>
        public void ShowHandCard(float fShowStarTime = 0, int cardCount = 0, bool isShowFourthCard = true, bool isShowCardPoint = false)
        {
            if (mTweeners != null)
            {
                foreach (var item in mTweeners)
                {
                    item.Kill(false);
                }
                for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; i++)
                {
                    mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
                }
            }

            bool animShow = true;
            int count = cardCount;
            // Looks up UIGame5Player on a parent. If no parent has one, this call fails for
            // four-card hands.
            if (count == 4 && transform.GetComponentInParent<UIGame5Player>().IsPlayerInGame)
            {
                if (isShowFourthCard)
                {
                    count -= 1;
                    animShow = false;
                }
            }
            for (int i = 0; i < count; i++)
            {
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < count; i++)
            {
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }
            if (animShow)
            {
                if (cardCount == 3)
                {
                    CarMoveDotween();
                }
            }

            // Only the local seat starts the interactive fourth-card reveal; SetHandCard passes
            // false here, so it never starts it.
            if (mIsPlayer)
            {
                if (isShowFourthCard)
                {
                    if (cardCount == 4)
                    {
                        mCheckCardCor = StartCoroutine(ShowFourthCard(isShowCardPoint));
                    }
                }
            }
        }

        /// <summary>
        /// Interactive reveal of the extra card on the local seat. The big card accepts clicks in
        /// the cuopai phase. After 1 s the 2D card shows mFourthCardCount and can be dragged for 4
        /// s, then it closes 1 s later. The 3D card is reset and shown, the phase switches to
        /// paizhuozi for 1 s, and the close animation starts unless mIsPaizhuozi is set.
        /// </summary>
        IEnumerator ShowFourthCard(bool isShowCardPoint, float fDelay = 2)
        {
            mIsShowFourthCard = true;

            mBigCardGo.SetActive(true);
            mBigCardGo.GetComponent<UIGame5DragCard>().StartClick(HandleBigCardEvent);
            enCurHandleType = ECurHandleType.cuopai;
            yield return new WaitForSeconds(1);

            if (mCuopai2D != null)
            {
                mCuopai2D.SetActive(true);

                // Draws the card FindExternCard stored in mFourthCardCount, so SetHandCard must
                // have run with the four-card hand first.
                SpliceCard(mCuopai2D.transform.Find("Card").GetComponent<Image>(), mFourthCardCount);

                mBigCardGo.GetComponent<UIGame5DragCard>().StartDrag();
                yield return new WaitForSeconds(mWaitCuopaiTime - 1);
                mBigCardGo.GetComponent<UIGame5DragCard>().StopDrag();
                yield return new WaitForSeconds(1);

                mCuopai2D.SetActive(false);
            }

            if (mFourthCard != null)
            {
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
                mFourthCard.transform.localRotation = new Quaternion(0, 0, 0, 0);
                mFourthCard.GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(0).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(1).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(2).GetComponent<Image>().enabled = true;
                SpliceCard(mFourthCard.GetComponent<Image>(), mFourthCardCount);
                mFourthCard.SetActive(true);
            }
            enCurHandleType = ECurHandleType.paizhuozi;

            yield return new WaitForSeconds(mWaitPaizhuoziTime);

            mBigCardGo.GetComponent<UIGame5DragCard>().RemoveAllClick();
            mBigCardGo.SetActive(false);

            // In the non-skipped path this starts the close sequence about 7 s after the reveal
            // began (1 + 4 + 1 + 1).
            if (!mIsPaizhuozi)
            {
                mClosingCardCor = StartCoroutine(ClosingCardTween(EFourthCardAnimator.disizhangpai, 2f, 0.3f));
            }
             enCurHandleType = ECurHandleType.temp;

            mCheckCardCor = null;

        }

        /// <summary>
        /// Plays the named fourth-card clip on animator 1 and waits fDelay1 before showing unopened
        /// slot 3. After fDelay2 it hides the 3D cards. It then schedules the card-type text 2 s
        /// later and slides the cards into server order. The handle is cleared after a further 3 s.
        /// </summary>
        IEnumerator ClosingCardTween(EFourthCardAnimator eAnimatorType,float fDelay1,float fDelay2)
        {
            if (mAnimator[1] != null)
            {
                mAnimator[1].enabled = true;
                mAnimator[1].Play(eAnimatorType.ToString(), 0, 0);
            }
            yield return new WaitForSeconds(fDelay1);
            mUnOpenPokerArray[3].gameObject.SetActive(true);
            yield return new WaitForSeconds(fDelay2);
            print("动画播放完毕");
            if (mFourthCard != null)
            {
                mFourthCard.SetActive(false);
            }
            if (mAnimator[1] != null)
            {
                mAnimator[1].enabled = false;
            }
            if (mBigCardGo != null)
            {
                mBigCardGo.SetActive(false);
            }
            mSpecialWinText = UIGame5CardTypeJudgeLogic.GetCardTypeStr(mHandCardFromServer.ToArray());
            SetCardTypeAndFeeShow(mSpecialWinText, 2f);
            CarMoveDotween();
            yield return new WaitForSeconds(3);
            mClosingCardCor = null;
        }

        /// <summary>
        /// Slides the displayed cards into server order. For each server slot i, postion[i] is the
        /// index in the server list of the card currently shown at slot i. A matched entry is
        /// overwritten with -1 so duplicate values map to different slots. Example: shown
        /// [26,53,11] and server [11,26,53] give postion [1,2,0]. So slot 0 moves to rest position
        /// 1, slot 1 to 2, and slot 2 to 0.
        /// </summary>
        void CarMoveDotween()
        {
            print("mHandCardFromServer : " + mHandCardFromServer.Count + " mCurHandCard :" + mCurHandCard.Count);
            // Nothing to compare against when no cards are on display, e.g. right after
            // InitStatus.
            if (mCurHandCard.Count == 0)
            {
                return;
            }
            int[] postion = new int[mHandCardFromServer.Count];
            List<int> cardBackupLst = new List<int>();
            mHandCardFromServer.ForEach(x => cardBackupLst.Add(x));
            for (int i = 0; i < postion.Length; i++)
            {
                if (i < mCurHandCard.Count)
                {
                    postion[i] = cardBackupLst.FindIndex(x => x == mCurHandCard[i]);
                }
                else
                {
                    // Server slots past the shown cards (the newly arrived fourth) are pointed at
                    // the last shown index before the -1 marking.
                    postion[i] = mCurHandCard.Count - 1;
                }
                if (postion[i] < cardBackupLst.Count)
                {
                    cardBackupLst[postion[i]] = -1;
                }
            }
            int index = 0;

            for (index = 0; index < mHandCardFromServer.Count - 1; index++)
            {
                int tempTransNum = mTweeners.Count + index;
                Tweener tempTween = null;
                tempTween = mUnOpenPokerArray[index].rectTransform.DOLocalMove(mOriginCardPostion[postion[index]], 0.5f).OnComplete(() =>
                    {
                        mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[postion[index]];
                        mTweeners.Remove(tempTween);
                        tempTween = null;
                    }).SetEase(Ease.OutQuad);
                mTweeners.Add(tempTween);
            }
            // The last card's tween is the one that finishes the move: on completion it shows the
            // card points and calls RectCardPst, which forces StopSHowCard to run.
            int tempTransNum1 = mTweeners.Count + index;
            mTweeners.Add(mUnOpenPokerArray[index].rectTransform.DOLocalMove(mOriginCardPostion[postion[index]], 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[postion[index]];
                ShowCardPoint(true, mHandCardFromServer.Count);
                RectCardPst();
            }));
            // After the slide the on-screen order equals server order, so mCurHandCard is refilled
            // from the server list. A four-card hand is left empty, so the next SetHandCard treats
            // it as a fresh deal.
            mCurHandCard.Clear();
            cardBackupLst.Clear();
            if (mHandCardFromServer.Count != 4)
            {
                mHandCardFromServer.ForEach(x => mCurHandCard.Add(x));
            }
        }

        public int CurCardCount()
        {
            if (mHandCardFromServer == null)
            {
                return 0;
            }
            return mHandCardFromServer.Count;
        }

        /// <summary>
        /// Forces StopSHowCard to run its cleanup by leaving the temp state. Without this the call
        /// would return at once when nothing was in progress.
        /// </summary>
        public void RectCardPst()
        {
            enCurHandleType = ECurHandleType.cuopai;
            StopSHowCard();
        }

        /// <summary>
        /// Cleanup for any fourth-card sequence, skipped when the phase is already temp. It stops
        /// animators, tweens and the reveal coroutines. It hides the 2D, 3D and surprise cards and
        /// the effect root. Open slot 3 is shown again if it holds a drawn card rather than the
        /// back sprite. A four-card server hand is then laid out face up through RectAllCardPstion.
        /// </summary>
        public void StopSHowCard()
        {
            if (enCurHandleType != ECurHandleType.temp)
            {
                for (int i = 0; i < mAnimator.Length; i++)
                {
                    if (mAnimator[i] != null)
                    {
                        mAnimator[i].enabled = false;
                    }
                }
                if (mTweeners != null)
                {
                    for (int i = 0; i < mTweeners.Count && mIsPlayer; i++)
                    {
                        if (mTweeners[i] != null)
                        {
                            if (mTweeners[i].IsPlaying())
                            {
                                mTweeners[i].Kill(true);
                            }
                            mTweeners[i] = null;
                        }
                    }
                }
                for (int i = 0; mTweeners != null && i < mTweeners.Count; i++)
                {
                    mTweeners[i].Kill(true);
                }
                mIsShowFourthCard = false;
                if (mCheckCardCor != null)
                {
                    StopCoroutine(mCheckCardCor);
                    mCheckCardCor = null;
                }
                if (mClosingCardCor != null)
                {
                    StopCoroutine(mClosingCardCor);
                    mClosingCardCor = null;
                }
                if (mPaizhuoziCor != null)
                {
                    StopCoroutine(mPaizhuoziCor);
                    mPaizhuoziCor = null;
                }
                if (mAnimator != null && mAnimator.Length > 1 && mAnimator[1] != null)
                {
                    mAnimator[1].enabled = false;
                }
                enCurHandleType = ECurHandleType.temp;
                if (mCuopai2D != null)
                {
                    mCuopai2D.SetActive(false);
                }
                if (mFourthCard != null)
                {
                    mFourthCard.SetActive(false);
                }
                if (mBigCardGo != null)
                {
                    mBigCardGo.GetComponent<UIGame5DragCard>().RemoveAllClick();
                    mBigCardGo.GetComponent<UIGame5DragCard>().StopDrag();
                    mBigCardGo.SetActive(false);
                }
                // A remote fly-in may still be tweening; it is cut short and the open slot it was
                // heading for is hidden until the check below.
                if (mFlyCardTween != null)
                {
                    mFlyCardTween[0].Kill(false);
                    mFlyCardTween[1].Kill(false);
                    if (mOpenPokerArray[3] != null)
                    {
                        mOpenPokerArray[3].gameObject.SetActive(false);
                    }
                }
                if (mSurpriseCardImg != null)
                {
                    mSurpriseCardImg.gameObject.SetActive(false);
                }
                if (mOpenPokerArray.Length == 4 && mOpenPokerArray[3] != null && mOpenPokerArray[3].sprite != UIGame5Root.GetInstance().GetCarFornt(0))
                {
                    mOpenPokerArray[3].gameObject.SetActive(true);
                }
                if (mPsRootGo != null)
                {
                    mPsRootGo.SetActive(false);
                }
                if (mHandCardFromServer != null && mHandCardFromServer.Count == 4)
                {
                    RectAllCardPstion();
                }
            }
        }


        /// <summary>
        /// -1 means no card value was given, so the open slot 3 is left as it is.
        /// </summary>
        public void SetLastCard(int lastCardCount = -1)
        {
            if (lastCardCount != -1)
            {
                SpliceCard(mOpenPokerArray[3], lastCardCount);
            }
        }
        /// <summary>
        /// Stores the server hand and draws it in mCurHandCard order. With an empty mCurHandCard (a
        /// fresh deal) the local seat randomly swaps the first three cards unless isReset. That
        /// needs at least three cards, and the later slide shows them sorting into place. With
        /// cards already on display, the first unseen card is found and recorded as the extra card
        /// instead.
        /// </summary>
        public void SetHandCard(int[] handCardArray, bool isShow = false, float fShowStarTime = 0, bool isReset = false)
        {
            if (isReset)
            {
                mCurHandCard.Clear();
                StopSHowCard();
            }
            MakeHeadGray(false);
            mHandCardFromServer.Clear();
            for (int i = 0; i < handCardArray.Length; i++)
            {
                mHandCardFromServer.Add(handCardArray[i]);
            }
            int[] handCardArrayNew = new int[handCardArray.Length];
            handCardArrayNew = handCardArray.Clone() as int[];

            if (handCardArrayNew != null)
            {
                mHandCardFromServer.Clear();
                for (int i = 0; i < handCardArrayNew.Length; i++)
                {
                    mHandCardFromServer.Add(handCardArrayNew[i]);
                }
                // Up to three cards hides every slot until ShowHandCard reveals them; a four-card
                // hand only hides slot 3, keeping the first three as they were.
                if (handCardArrayNew.Length <= 3)
                {
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                        mOpenPokerMaskArray[i].gameObject.SetActive(false);
                    }
                }
                else if (handCardArrayNew.Length == 4)
                {
                    mUnOpenPokerArray[3].gameObject.SetActive(false);
                    mOpenPokerMaskArray[3].gameObject.SetActive(false);
                }
            }

            if (mCurHandCard.Count == 0)
            {
                // Each of the first three positions is swapped with a random index 0-2, since
                // Random.Range with int bounds excludes the upper bound.
                for (int i = 0; i < 3 && mIsPlayer && !isReset; i++)
                {
                    int random = UnityEngine.Random.Range(0, 3);
                    int temp = handCardArrayNew[random];
                    handCardArrayNew[random] = handCardArrayNew[i];
                    handCardArrayNew[i] = temp;
                    print("card change ok");
                }

                for (int i = 0; i < handCardArrayNew.Length; i++)
                {
                    mCurHandCard.Add(handCardArrayNew[i]);
                }
                for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                {
                    mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
                }
            }
            else
            {
                mExternCardIndex = FindExternCard(handCardArrayNew);
            }
            // Draws mCurHandCard, not the server array, so open cards show the shuffled or
            // extended display order.
            for (int i = 0; i < mOpenPokerArray.Length && i < handCardArrayNew.Length; i++)
            {
                if (i < handCardArrayNew.Length)
                {
                    SpliceCard(mOpenPokerArray[i], mCurHandCard[i]);
                }
            }
            // Points are always taken from the unshuffled server array, since the totals depend on
            // which cards sit in positions 0-1 and 2 onward.
            SetCardPointText(handCardArray);
            if (mHandCardRoot != null)
            {
                if (isShow)
                {
                    ShowHandCard(fShowStarTime - (4 - handCardArrayNew.Length), handCardArrayNew.Length, false, true);
                    ShowCardPoint(true, handCardArrayNew.Length);
                }
            }

        }

        /// <summary>
        /// Draws a card value onto an image. The face sprite is index 1 and the tens and units
        /// digits pick the PokerUp and PokerDown sprites at digit + 1; a 0 digit hides that half.
        /// Example: 53 gives PokerUp sprite 6 and PokerDown sprite 4. The image must have PokerUp,
        /// PokerDown and FrontLine children. It also snaps the local seat's unopened cards back to
        /// rest as a side effect.
        /// </summary>
        void SpliceCard(Image cardImg, int value)
        {
            for (int i = 0; i < mUnOpenPokerArray.Length && mIsPlayer; i++)
            {
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            int D = value % 10;
            int S = (value / 10) % 10;
            cardImg.sprite = UIGame5Root.GetInstance().GetCarFornt(1);
            if (S > 0)
            {
                cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
                cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = UIGame5Root.GetInstance().GetCarFornt(S + 1);
            }
            else
            {
                cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
            }
            if (D > 0)
            {
                cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
                cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = UIGame5Root.GetInstance().GetCarFornt(D + 1);
            }
            else
            {
                cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
            }
            cardImg.gameObject.transform.Find("FrontLine").GetComponent<Image>().enabled = true;
        }
        /// <summary>
        /// 3D version of SpliceCard. It sets the texture of the first material on the first two
        /// children. A 0 digit uses texture index 8 instead of being hidden.
        /// </summary>
        void SpliceCard3D(GameObject cardGo, int value)
        {
            int D = value % 10;
            int S = (value / 10) % 10;
            if (S > 0)
            {
                cardGo.transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.GetInstance().GetCarForntTexture(S + 1);
            }
            else
            {
                cardGo.transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.GetInstance().GetCarForntTexture(8);
            }
            if (D > 0)
            {
                cardGo.transform.GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.GetInstance().GetCarForntTexture(D + 1);
            }
            else
            {
                cardGo.transform.GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = UIGame5Root.GetInstance().GetCarForntTexture(8);
            }
        }




        public void ResultShowPokerAnimation()
        {
            mFanpaiCor = StartCoroutine(EnFanpaiAnimation());
        }
        /// <summary>
        /// Plays the reveal clip on animator 0 for 1 s, then turns the animator off and shows all
        /// unopened cards.
        /// </summary>
        IEnumerator EnFanpaiAnimation()
        {
            if (mAnimator.Length > 0 && mAnimator[0] != null)
            {
                mAnimator[0].enabled = true;
                mAnimator[0].Play(dominokaipaiAnimationStr, 0, 0);
            }
            yield return new WaitForSeconds(1);
            if (mAnimator[0] != null)
            {
                mAnimator[0].enabled = false;
            }
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
        }
        public void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            if (mTimeCutdown != null)
            {
                mTimeCutdown.PlayTimeCutDown(iCurTime, iTotalTime);
            }
        }
        public UIGame5SendCardAnimation GetSendCardAni()
        {
            return mSendCardAnimation;
        }

        public void CloseTimeCutDownAnimation()
        {
            if (mTimeCutdown != null)
            {
                mTimeCutdown.CloseAnimation();
            }
        }


        /// <summary>
        /// Redraws the displayed cards face up, then clears both hand lists. It grays the head and
        /// the open cards, so later slides and fourth-card steps find no hand.
        /// </summary>
        public void FoldHandCard()
        {
            if (mCurHandCard.Count > 0)
            {
                for (int i = 0; i < mCurHandCard.Count; i++)
                {
                    SpliceCard(mUnOpenPokerArray[i], mCurHandCard[i]);
                }
            }
            mHandCardFromServer.Clear();
            mCurHandCard.Clear();
            MakeHeadGray(true);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].color = mColorCardGray;
            }
        }
        /// <summary>
        /// Maps a bet state to the chip marker shown by mPlayerChip. All-in, bet and raise share
        /// RIASE. Any state not listed falls back to BIG_BLIND.
        /// </summary>
        public  void UserHeadShow(enTPBetState type,long iChip,bool isImmediately = false)
        {
            enChipType p_EnChip = enChipType.BIG_BLIND;

            switch (type)
            {
                case enTPBetState.enTPBetState_ALLIN:
                    p_EnChip = enChipType.RIASE;
                    break;
                case enTPBetState.enTPBetState_BET:
                    p_EnChip = enChipType.RIASE;
                    break;
                case enTPBetState.enTPBetState_BIGBLIND:
                    p_EnChip = enChipType.BIG_BLIND;
                    break;
                case enTPBetState.enTPBetState_CALL:
                    p_EnChip = enChipType.CALL;
                    break;
                case enTPBetState.enTPBetState_CHECK:
                    p_EnChip = enChipType.CHECK;
                    break;
                case enTPBetState.enTPBetState_FOLD:
                    p_EnChip = enChipType.FOLD;
                    break;
                case enTPBetState.enTPBetState_RAISE:
                    p_EnChip = enChipType.RIASE;
                    break;
                case enTPBetState.enTPBetState_SMALLBLIND:
                    p_EnChip = enChipType.MIN_BLIND;
                    break;
            }
            if(mPlayerChip != null)
            {
                mPlayerChip.OpenChipsAnimation(p_EnChip, iChip,isImmediately);
            }
        }
		public void PlayUserHeadAnimation(UIGame5PlayerChip.ChipsAnimOnCompleteDo completeDo, bool isMustFly)
		{
            if (mPlayerChip != null)
            {
                mPlayerChip.PlaySendChipToTableRootAnimation(false, 0, completeDo, isMustFly);
            }
		}

        public void FoldHandCardAnimation()
        {

        }

        /// <summary>
        /// Uses only the first compared player's card type, together with the type text cached in
        /// mSpecialWinText.
        /// </summary>
        public void ResultShowWinAnimation(TexaspokerProto.PotCmpRes potCmpRes)
        {
            if (mPlayerResult != null)
            {
                mPlayerResult.PlaySingleWin(potCmpRes.CmpPlayerList[0].cardType, mSpecialWinText);
            }
        }

        /// <summary>
        /// Result reveal: hides the open cards and draws the final hand on the unopened slots.
        /// Every unopened slot is activated, including ones past the hand length, which keep their
        /// old sprite. It then plays the reveal clip and caches the card type for a four-card hand.
        /// Pending type text is cleared.
        /// </summary>
        public void ResultShowHandCard(int[] handCardArray,bool bDirectOver)
        {
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {

                if (i < handCardArray.Length)
                {
                    SpliceCard(mUnOpenPokerArray[i], handCardArray[i]);
                }
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
            SetCardPointText(handCardArray);
            ShowCardPoint(true, handCardArray.Length);
            ResultShowPokerAnimation();
            if (handCardArray.Length == 4)
            {
                mSpecialWinText = UIGame5CardTypeJudgeLogic.GetCardTypeStr(handCardArray);
            }

            mCardTypeAndFeeShowTime = -1f;
            if(mCardTypeAndFee != null)
            {
                mCardTypeAndFee.text = string.Empty;
            }
        }

        /// <summary>
        /// 初始化赢家寻找
        /// </summary>
        public void InitPlayerWin()
        {
            if (mPlayerResult != null)
            {
                mPlayerResult.InitPlayerWin();
            }
        }

        /// <summary>
        /// 寻找存在的dealer标志的Transform
        /// </summary>
        /// <returns></returns>
        public Transform FindActiveDTransform()
        {
            if(mZhangJiaImage.gameObject.activeSelf)
            {
                return mZhangJiaImage.transform;
            }else
            {
                return null;
            }
        }
        Vector3 mInitPos = Vector3.zero;
        /// <summary>
        /// Shows or hides the dealer badge. When shown, the badge starts at the old badge's
        /// position, converted with this object's parent transform, or at (-53, -104). It then
        /// tweens to (-53, -104) over 0.1 s or 0.6 s and snaps there on completion. The returned
        /// tween lets the caller chain on it; null is returned when the badge is hidden.
        /// </summary>
        public Tween SetDPlayer(bool isDPlayer,Transform oldDTra,bool isImmediately = false)
        {
            if (isDPlayer)
            {
                mZhangJiaImage.gameObject.SetActive(true);
                if (mInitPos == Vector3.zero)
                    mInitPos = new Vector3(-53, -104, 0);

                if (oldDTra != null)
                {
                    mZhangJiaImage.transform.localPosition = base.transform.parent.InverseTransformPoint(oldDTra.position);
                }
                else
                {
                    mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                }

                if (isImmediately)
                {
                   return mZhangJiaImage.transform.DOLocalMove(mInitPos, 0.1f).OnComplete(() =>
                        {
                            mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                        });
                }
                else
                {
                    return mZhangJiaImage.transform.DOLocalMove(mInitPos, 0.6f).OnComplete(() =>
                    {
                        mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                    });
                }
            }
            else
            {
                mZhangJiaImage.gameObject.SetActive(false);
                return null;
            }
        }

        public void AllGray()
        {
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }
        }

        /// <summary>
        /// Colours each unopened slot white when its hole card appears in cmpPlayer.cardList and
        /// gray otherwise. It turns on SelectPoker for hole cards listed in showKeyCard. holeCards
        /// must have at least as many entries as there are slots.
        /// </summary>
        public void ProcessResultPokerInfo(TexaspokerProto.CmpPlayer cmpPlayer, int[] showKeyCard)
        {
            int[] handCardList = cmpPlayer.cardList;

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                int index = -1;
                for (int j = 0; j < handCardList.Length; j++)
                {
                    if (handCardList[j] == cmpPlayer.holeCards[i])
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    mUnOpenPokerArray[i].color = mColorCardGray;
                }
                else
                {
                    mUnOpenPokerArray[i].color = mColorCardWhite;
                }
            }

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                int index = -1;
                for (int j = 0; j < showKeyCard.Length; j++)
                {
                    if (showKeyCard[j] == cmpPlayer.holeCards[i])
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    var selectPoker = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                    selectPoker.gameObject.SetActive(true);                    
                }
            }
        }


		/// <summary>
		/// Runs only when mGetChipsAnimation is set, but the flight itself goes through
		/// mPlayerChip, with the chip label counting up to iTotalChips when it lands. The fee text
		/// is shown 1.5 s later either way.
		/// </summary>
		public void PlayGetChipAnimation(long iAddChips, long iTotalChips,long feeJetton)
		{
			if (mGetChipsAnimation != null)
			{
                print("--------------------------游戏结束--------------");
                mPlayerChip.PlaySendChipToTableRootAnimation(true, iAddChips, () => {
                    SetChips(iTotalChips, true);
                },true);
			}
            SetCardTypeAndFeeShow(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_FEE).Replace("{MONEY}", feeJetton.ToString()), 1.5f);
        }

        /// <summary>
        /// Toggles the profile page: if it is already on top of the UI stack it is closed,
        /// otherwise it is pushed and each page component found under it opens for mRoomMember.
        /// </summary>
        void HandleHeadEvent()
        {
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            if (UGUITools.GetTopStackName().Equals(UGUITools.S_GAME4PROFILEPAGE))
            {
                GameObject curItgame4ProfilePage = UGUITools.GetTopStackGameObject();
                if (curItgame4ProfilePage != null)
                {
                    UIGame4ProfilePage curUIGame4ProfilePage = curItgame4ProfilePage.GetComponent<UIGame4ProfilePage>();
                    if (curUIGame4ProfilePage != null)
                    {
                        curUIGame4ProfilePage.Close();
                    }
                }
            }
            else
            {
                GameObject topGo = UGUITools.Push(UGUITools.S_GAME4PROFILEPAGE, false);
                if (topGo != null)
                {
                    UIGame4ProfilePage[] pageArray = topGo.GetComponentsInChildren<UIGame4ProfilePage>();
                    if (pageArray != null)
                    {
                        foreach (UIGame4ProfilePage item in pageArray)
                        {
                            if (item != null)
                            {
                                item.OpenGame4ProfilePage(mRoomMember);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Click handler for the big card. In the cuopai phase a request is sent only on a second
        /// click within 2 s of the previous one, e.g. clicks at 10.0 s and 11.5 s; the drag
        /// coroutine is stopped first. In the paizhuozi phase a single click sends it. The stamp is
        /// updated on every click, including ones in other phases.
        /// </summary>
        void HandleBigCardEvent()
        {
            mOnclickTimeSecond = Time.realtimeSinceStartup;
            if(enCurHandleType == ECurHandleType.cuopai)
            {
                if(mOnclickTimeSecond - mOnclickTimeFirst <= 2 && (mOnclickTimeSecond - mOnclickTimeFirst) > 0)
                {
                    // Stops the drag sequence so its timed steps do not run over the server-driven
                    // fly-in that the request leads to.
                    StopCoroutine(mCheckCardCor);
                    mBigCardGo.GetComponent<UIGame5DragCard>().RemoveAllClick();
                    CS_SUBS_SHOW_LAST_CARD mCS_SUBS_SHOW_LAST_CARD = new CS_SUBS_SHOW_LAST_CARD();
                    string data = JsonUtility.ToJson(mCS_SUBS_SHOW_LAST_CARD);
                    print("send message :" + data);
                    UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, UIGame5Root.GetInstance().mGameID, (int)DominoProto.command.SUBS_SHOW_LAST_CARD, data);
                }
            }
            else if(enCurHandleType == ECurHandleType.paizhuozi)
            {
                mBigCardGo.GetComponent<UIGame5DragCard>().RemoveAllClick();
                CS_SUBS_SHOW_LAST_CARD mCS_SUBS_SHOW_LAST_CARD = new CS_SUBS_SHOW_LAST_CARD();
                string data = JsonUtility.ToJson(mCS_SUBS_SHOW_LAST_CARD);
                print("send message :" + data);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, UIGame5Root.GetInstance().mGameID, (int)DominoProto.command.SUBS_SHOW_LAST_CARD, data);
            }
            mOnclickTimeFirst = mOnclickTimeSecond;
        }

        /// <summary>
        /// Starts the fourth-card fly-in, first stopping any earlier fly-in or close sequence. The
        /// local seat hides its own reveal objects and plays the version that lands in its unopened
        /// slot 3. Other seats play the version that lands in open slot 3.
        /// </summary>
        public void DoFourthCardFly(bool isPlayer,int fourCard)
        {
            this.mIsShowFourthCard = true;
            if(mPaizhuoziCor != null)
            {
                StopCoroutine(mPaizhuoziCor);
            }
            if(mClosingCardCor != null)
            {
                StopCoroutine(mClosingCardCor);
            }

            if (isPlayer)
            {
                mBigCardGo.SetActive(false);
                mCuopai2D.SetActive(false);
                mFourthCard.SetActive(false);
                mPaizhuoziCor = StartCoroutine(PaizhuoziAnimation(false, fourCard));
            }
            else
            {
                mPaizhuoziCor = StartCoroutine(PaizhuoziAnimation(true, fourCard));
            }
          

            enCurHandleType = ECurHandleType.paizhuozi;
        }

        /// <summary>
        /// Fourth-card effect. The particle root moves from mRpStartTf to mRpEndTf in 0.3 s while
        /// its scale drops from 1.5x to 1x. The card pops in with short scale tweens. When
        /// isYuanCheng is false the card slides into unopened slot 3 and the hand slides into
        /// server order. When true it waits mWaitSurpriseCardTime - 1 s and flies into open slot 3
        /// over 1 s. The phase returns to temp at the end.
        /// </summary>
        IEnumerator PaizhuoziAnimation(bool isYuanCheng,int cardCount = 0)
        {

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_THROW_CARD));
            if (mPsRootGo != null)
            {
                mPsRootGo.SetActive(false);
            }
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
                // mCurSpCardTf comes from InitChipsPostion, so that must have run with a 5- or
                // 7-seat count before this coroutine.
                mSurpriseCardImg.transform.position = mCurSpCardTf.position;
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mCurSpCardTf.rotation.eulerAngles);
            }

            mOpenPokerArray[3].gameObject.SetActive(false);

            // The open slot gets the value now but stays hidden until the remote fly-in finishes.
            SpliceCard(mOpenPokerArray[3], cardCount);

            if (mPsRootGo != null)
            {
                mPsRootGo.transform.position = mRpStartTf.position;
                mPsRootGo.transform.localRotation = Quaternion.Euler(mRpStartTf.localRotation.eulerAngles.x, 0, 0);
                // Start scale uses the end anchor's x scale on all three axes, 1.5 times larger,
                // and shrinks to the end anchor's full scale after the 0.3 s move.
                mPsRootGo.transform.localScale = new Vector3(mRpEndTf.localScale.x * 1.5f, mRpEndTf.localScale.x * 1.5f, mRpEndTf.localScale.x * 1.5f);
                mPsRootGo.gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Play();

                mPsRootGo.transform.DOMove(mRpEndTf.position, 0.3f);


                mPsRootGo.transform.DOLocalRotate(mRpEndTf.localRotation.eulerAngles, 0.3f, RotateMode.Fast);

                mPsRootGo.transform.DOScale(new Vector3(mRpEndTf.localScale.x * 1f, mRpEndTf.localScale.y * 1f, mRpEndTf.localScale.z * 1f), 0.15f).SetDelay(0.3f);

                yield return new WaitForSeconds(0.3f);
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                yield return new WaitForSeconds(0.1f);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).gameObject.SetActive(false);


                if (mSurpriseCardImg != null)
                {
                    SpliceCard(mSurpriseCardImg, cardCount);
                    mSurpriseCardImg.gameObject.SetActive(true);
                    mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(true);
                }
                mSurpriseCardImg.transform.localScale = new Vector3(1, 1, 1);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.85f, mSurpriseCardImg.transform.localScale.y * 0.85f, mSurpriseCardImg.transform.localScale.z * 0.7f), 0.1f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1.1f, mSurpriseCardImg.transform.localScale.y * 1.1f, mSurpriseCardImg.transform.localScale.z * 1.2f), 0.12f).SetDelay(0.1f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.95f, mSurpriseCardImg.transform.localScale.y * 0.95f, mSurpriseCardImg.transform.localScale.z * 0.85f), 0.15f).SetDelay(0.12f);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1f, mSurpriseCardImg.transform.localScale.y, mSurpriseCardImg.transform.localScale.z), 0.16f);

                yield return new WaitForSeconds(0.3f);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (!isYuanCheng)
            {
                yield return new WaitForSeconds(1);
                mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(false);


                mSurpriseCardImg.transform.DOLocalMove(mUnOpenPokerArray[3].transform.localPosition, 0.5f);
                mSurpriseCardImg.transform.DOScale(mUnOpenPokerArray[3].transform.localScale, 0.5f);
                mSurpriseCardImg.transform.DOLocalRotate(mUnOpenPokerArray[3].transform.localRotation.eulerAngles, 0.5f, RotateMode.Fast);
                yield return new WaitForSeconds(1);

                if (mBigCardGo != null)
                {
                    mBigCardGo.SetActive(false);
                }
                mSurpriseCardImg.gameObject.SetActive(false);
                mUnOpenPokerArray[3].gameObject.SetActive(true);
                // Card type is computed from the server list, which already holds four cards by
                // the time this runs.
                mSpecialWinText = UIGame5CardTypeJudgeLogic.GetCardTypeStr(mHandCardFromServer.ToArray());
                SetCardTypeAndFeeShow(mSpecialWinText, 2f);
                CarMoveDotween();

                yield return new WaitForSeconds(3);
            }
            yield return new WaitForSeconds(0.8f);
            if (isYuanCheng && mSurpriseCardImg != null)
            {
                yield return new WaitForSeconds(mWaitSurpriseCardTime - 1);
                if (mFlyCardTween == null)
                {
                    mFlyCardTween = new Tweener[2];
                }

                // Kept in mFlyCardTween so StopSHowCard can kill the flight; the completion
                // callback clears both entries.
                mFlyCardTween[0] = mSurpriseCardImg.transform.DOLocalMove(mOpenPokerArray[3].transform.localPosition, 1);
                mFlyCardTween[1] = mSurpriseCardImg.transform.DOLocalRotate(mOpenPokerArray[3].transform.localRotation.eulerAngles, 1, RotateMode.Fast).OnComplete(() =>
                {
                    mFlyCardTween[0] = null;
                    mFlyCardTween[1] = null;
                });

                yield return new WaitForSeconds(1);
                mSurpriseCardImg.gameObject.SetActive(false);
                mOpenPokerArray[3].gameObject.SetActive(true);
            }
          
            enCurHandleType = ECurHandleType.temp;
        }
        /// <summary>
        /// Returns the index of the first card in cardList that mCurHandCard lacks, appends it to
        /// mCurHandCard and records it in mFourthCardCount. Example: shown [26,53,11] and new
        /// [11,26,53,40] give 3 and store 40. It returns -1 and changes nothing when every card is
        /// already shown.
        /// </summary>
        int FindExternCard(int[] cardList)
        {
            int index = -1;
            for (int i = 0; i < cardList.Length; i++)
            {
                if (mCurHandCard.FindIndex(x => x == cardList[i]) == -1)
                {
                    index = i;
                    mCurHandCard.Add(cardList[i]);
                    mFourthCardCount = cardList[i];
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Lays out a finished hand face up. The open cards are moved to the unopened cards' rest
        /// positions, drawn in server order and shown, and the matching masks are hidden.
        /// </summary>
        void RectAllCardPstion()
        {
            if (mOriginCardPostion.Length != 4)
            {
                return;
            }
            for (int i = 0; i < mOriginCardPostion.Length; i++)
            {
                mOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            if (mHandCardFromServer != null)
            {
                for (int i = 0; i < mHandCardFromServer.Count; i++)
                {
                    SpliceCard(mOpenPokerArray[i], mHandCardFromServer[i]);
                    mOpenPokerArray[i].gameObject.SetActive(true);
                    mOpenPokerMaskArray[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Two tweens of the remote fly-in, position then rotation. The array is created on the
        /// first fly-in and reused after that.
        /// </summary>
        Tweener[] mFlyCardTween;

        /// <summary>
        /// Card slide tweens from CarMoveDotween. They are killed by ShowHandCard, InitStatus and
        /// StopSHowCard so a new layout does not fight an old slide.
        /// </summary>
        List<Tweener> mTweeners;
    }
}
