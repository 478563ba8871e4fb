using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace IxlaRio
{
    /// <summary>
    /// Awake must run before OnEnable so the lists and the four-slot position array exist when
    /// OnEnable writes into them; Unity calls them in that order.
    /// </summary>
    public class UIPointPlayerPoker : MonoBehaviour
    {
        /// <summary>
        /// Holds the last name passed to SetNickName, set after the label has been sized.
        /// </summary>
        public string nickName;

        [SerializeField]
        private bool mNeedToBig = false;

        [SerializeField]
        private Image mHeadImage = null;
        [SerializeField]
        private Text mNickName = null;

        [SerializeField] private Text mCardTypeAndFee = null;

        [SerializeField] private Image mZhangJiaImage = null;
        [SerializeField] private GameObject mWaitText = null;
        [SerializeField] private Text mChipsText = null;
        [SerializeField]
        private UIPointPlayerTimeCutdown mTimeCutdown = null;
        [SerializeField]
        private GameObject mHandCardRoot = null;

        /// <summary>
        /// Face-up slots. InitStatus, PaizhuoziAnimation and StopSHowCard index entry 3 directly,
        /// so the array needs at least four images; RectAllCardPstion fills it in step with
        /// mOriginCardPostion.
        /// </summary>
        [SerializeField]
        private Image[] mOpenPokerArray = null;//存放翻开4张牌的索引
        /// <summary>
        /// Row of hand slots. Each entry needs a SelectPoker child (InitStatus and
        /// ProcessResultPokerInfo look it up); entry 3 receives the fourth card when a reveal ends.
        /// </summary>
        [SerializeField]
        private Image[] mUnOpenPokerArray = null;//存放不翻开4张牌的索引
        /// <summary>
        /// Indexed with the same i as mUnOpenPokerArray in InitChipsPostion and as
        /// mHandCardFromServer in RectAllCardPstion, so it must be at least as long as either.
        /// </summary>
        [SerializeField]
        private Image[] mOpenPokerMaskArray = null;//存放其他4张牌遮罩的索引

        [SerializeField]
        private Button mHeadButton = null;
        [SerializeField]
        private UIPointPlayerResult mPlayerResult = null;
        /// <summary>
        /// Index 0 plays the reveal in EnFanpaiAnimation and index 1 the fourth-card states in
        /// ClosingCardTween, matching the EAnimatorType values.
        /// </summary>
        [SerializeField]
        private Animator[] mAnimator;
        [SerializeField]
        private UIPointPlayerChip mPlayerChip = null;
        [SerializeField]
        private UIPointGetChipsAnimation mGetChipsAnimation = null;

        [SerializeField]
        private UIPointSendCardAnimation mSendCardAnimation = null;
        /// <summary>
        /// Two labels: index 0 shows the total of the first two cards and index 1 the total of the
        /// rest, both read from mNewPoint.
        /// </summary>
        [SerializeField]
        private Text[] mCardPointText = null;

        /// <summary>
        /// Set only by SetDisplay. SetGoldDisplay writes its jetton, HandleHeadEvent passes it to
        /// the profile page, and while it is null GetPlayerJetton returns 0 and GetPlayerId an
        /// empty string.
        /// </summary>
        private ClientProto.RoomMember mRoomMember;

        public bool isTest = false;
        public int testChips = 0;

        /// <summary>
        /// Cards already placed on screen, in reveal order. FindExternCard appends the first server
        /// card missing from it; CarMoveDotween maps each entry back to its server index and then
        /// refills the list from mHandCardFromServer unless the hand has four cards.
        /// </summary>
        [SerializeField]
        private List<int> mCurHandCard;//保存当前已翻开的牌张
        /// <summary>
        /// Four local positions of mUnOpenPokerArray, captured in OnEnable only when mIsPlayer is
        /// true; InitStatus, SpliceCard, CarMoveDotween and RectAllCardPstion move cards back to
        /// them.
        /// </summary>
        [SerializeField]
        private Vector3[] mOriginCardPostion;//保存当前自己未翻开牌的位置

        /// <summary>
        /// Hand in server order; cleared in InitStatus, FoldHandCard and OnDisable. A count of 4
        /// makes StopSHowCard call RectAllCardPstion and stops CarMoveDotween from copying it into
        /// mCurHandCard.
        /// </summary>
        [SerializeField]
        private List<int> mHandCardFromServer;//保存当前服务端发过来的完整的牌
        [SerializeField]
        private GameObject mCuopaiGo;//撮牌动画
        [SerializeField]
        private GameObject mPaizhuoziGo;//拍桌子动画
        [SerializeField]
        private GameObject mBigCardGo;//4.5倍的第四张牌
        [SerializeField]
        private GameObject mFourthCard;//正常比例第四张牌
        [SerializeField]
        private GameObject mCuopai2D;//2D撮牌动画
        [SerializeField]
        private GameObject mDragCard;//可拖动的第四张牌
        [SerializeField]
        private GameObject mHand2D;//2d手
        [SerializeField]
        private GameObject mThumb2D;//2D大拇指
        [SerializeField]
        private GameObject mPsRootGo;//特效根物体

        /// <summary>
        /// Captured from mFourthCard in Awake; ShowFourthCard and InitStatus put mFourthCard back
        /// here before reuse.
        /// </summary>
        [SerializeField]
        private Vector3 mBigCardOriginPostion;//第四张牌初始位置

        [SerializeField]
        private Transform[] mCuopaiFromTrans;//撮牌动画开始旋转方向
        [SerializeField]
        private Transform[] mCuopaiToTrans;//撮牌动画结束旋转方向
        /// <summary>
        /// When this array has exactly two entries, InitChipsPostion takes entry 0 for a room count
        /// of 5 and entry 1 for 7 as the start of the effect in PaizhuoziAnimation; mEndTf is
        /// chosen the same way for its end.
        /// </summary>
        [SerializeField]
        private Transform[] mStartTf;//拍桌子特效开始旋转方向
        [SerializeField]
        private Transform[] mEndTf;//拍桌子特效结束旋转方向
        /// <summary>
        /// For a room count of 5 InitChipsPostion moves mSurpriseCardImg here and stores it in
        /// mCurSpCardTf; mSurpriseCardPtn7 plays the same role for 7.
        /// </summary>
        [SerializeField]
        private Transform mSurpriseCardPtn5;//飞入牌的位置               
        [SerializeField]
        private Transform mSurpriseCardPtn7;//飞入牌的位置 
        [SerializeField]
        private Image mSurpriseCardImg;//飞入牌

        /// <summary>
        /// Applied to cards by FoldHandCard, AllGray and ProcessResultPokerInfo; mColorCardWhite
        /// restores both cards and the head image.
        /// </summary>
        private Color mColorCardGray = new Color(125f / 255f, 125f / 255f, 125f / 255f, 1f);
        private Color mColorCardWhite = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);
        /// <summary>
        /// Head tint used by MakeHeadGray(true).
        /// </summary>
        private Color mColorHeadGray = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);

        /// <summary>
        /// Text held by the delayed path of SetCardTypeAndFeeShow until Update writes it.
        /// </summary>
        private string mCardTypeAndFeeShowStr = string.Empty;

        /// <summary>
        /// Hand-type text computed at the end of ClosingCardTween or of the non-isYuanCheng path of
        /// PaizhuoziAnimation, later passed to PlaySingleWin in ResultShowWinAnimation; it stays
        /// empty until one of them has run.
        /// </summary>
        private string mSpecialWinText = string.Empty;

        /// <summary>
        /// Time.time at which Update writes the queued text; any value at or below 0 means nothing
        /// is queued, so -1 cancels.
        /// </summary>
        private float mCardTypeAndFeeShowTime = -1f;//牌型显示时间

        public float testStartTime = -1f;

        [SerializeField]
        private int mExternCardIndex = -1;//额外牌的index，方便调整它显示在上面还是下面

        /// <summary>
        /// Coroutine handles kept so OnDisable, OnDestroy, InitStatus and StopSHowCard can stop
        /// them; ShowFourthCard clears mCheckCardCor and ClosingCardTween clears mClosingCardCor
        /// when they end.
        /// </summary>
        private Coroutine mFanpaiCor = null;

        private Coroutine mCheckCardCor = null;//检查牌动画

        private Coroutine mClosingCardCor = null;//翻牌动画

        private Coroutine mPaizhuoziCor = null;//拍桌子动画

        private Coroutine mCuopaiCor = null;//撮牌动画


        private bool mIsCuoPai = false;//是否已出现过撮牌动画
        /// <summary>
        /// Checked at the end of ShowFourthCard, which starts the closing tween only while this is
        /// false; OnEnable and InitStatus reset it.
        /// </summary>
        private bool mIsPaizhuozi = false;//是否拍桌子动画
        /// <summary>
        /// Set when a fourth-card sequence starts, cleared by StopSHowCard.
        /// </summary>
        private bool mIsShowFourthCard = false;//是否已触发过第四张牌动画

        /// <summary>
        /// Scale put back on mFourthCard by InitStatus and ShowFourthCard.
        /// </summary>
        Vector3 mFourthCardScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// Time.realtimeSinceStartup of the previous and the current click in HandleBigCardEvent;
        /// their gap decides whether two clicks count as a pair.
        /// </summary>
        private float mOnclickTimeFirst;
        private float mOnclickTimeSecond;

        /// <summary>
        /// Stage of the fourth-card sequence. ShowFourthCard moves it from cuopai to paizhuozi to
        /// temp, DoFourthCardFly sets paizhuozi and PaizhuoziAnimation sets temp when it ends;
        /// StopSHowCard does nothing while it is temp.
        /// </summary>
        private ECurHandleType enCurHandleType = ECurHandleType.temp;

        /// <summary>
        /// True only when this GameObject is named PokerGame (set in Awake); gates capturing and
        /// restoring the card positions and killing the card tweens.
        /// </summary>
        private bool mIsPlayer = false;

        /// <summary>
        /// Start point of the flying card in PaizhuoziAnimation, chosen by InitChipsPostion; it
        /// stays null until a room count of 5 or 7 with a matching point has been applied.
        /// </summary>
        private Transform mCurSpCardTf = null;//当前位置位置

        /// <summary>
        /// Start and end transforms of the effect root in PaizhuoziAnimation, chosen by room count
        /// in InitChipsPostion.
        /// </summary>
        private Transform mRpStartTf = null;
        private Transform mRpEndTf = null;

        private long curIChips;

        /// <summary>
        /// Animator state names passed to Play; they must match states in the controllers of
        /// mAnimator.
        /// </summary>
        string dominokaipaiAnimationStr = "dominokaipai";//天九牌翻开动画
        string disizhangpaiAnimationStr = "disizhangpai";//第四张牌动画

        string paizhuoziAnimationStr = "Take 001";//拍桌子播放动画

        /// <summary>
        /// Written by SetCardPointText and read by ShowCardPoint, so SetCardPointText must run
        /// first for the labels to show current totals.
        /// </summary>
        int[] mNewPoint = new int[2];//牌点数

        private float mShowCuopaiTime = 1.5f;//撮牌动画时间
        /// <summary>
        /// Seconds ShowFourthCard waits after showing mFourthCard before hiding the large card.
        /// </summary>
        int mWaitPaizhuoziTime = 1;//等待拍桌子时间
        /// <summary>
        /// ShowFourthCard allows mWaitCuopaiTime - 1 seconds of dragging, 4 with the default 5,
        /// after its opening one-second wait.
        /// </summary>
        int mWaitCuopaiTime = 5;//等待撮牌时间

        /// <summary>
        /// Card value FindExternCard found missing from mCurHandCard; ShowFourthCard splices it
        /// onto the drag view and mFourthCard. Back to -1 after InitStatus.
        /// </summary>
        private int mFourthCardCount = -1;//第四张牌的点数

        /// <summary>
        /// The isYuanCheng path of PaizhuoziAnimation waits mWaitSurpriseCardTime - 1 seconds, 1
        /// with the default 2, after its fixed 0.8 seconds before flying the card.
        /// </summary>
        private int mWaitSurpriseCardTime = 2;//等待2015码特效飞入牌出现时间

        /// <summary>
        /// Target local position of the marker tween in SetDPlayer; a zero vector means unset, and
        /// SetDPlayer then fills in (-53, -104).
        /// </summary>
        private Vector3 mInitPos = Vector3.zero;

        /// <summary>
        /// Index into mAnimator for each animation.
        /// </summary>
        private enum EAnimatorType : int
        {
            fanpai = 0,
            disizhangpai = 1
        }

        //第四张牌动作状态
        enum EFourthCardAnimator
        {
            /// <summary>
            /// ClosingCardTween passes the member name through ToString to Animator.Play, so each
            /// name must match a state of mAnimator[1]'s controller; the numeric values play no
            /// part there.
            /// </summary>
            disizhangpai = 1,//倒数第三帧
            paizhuozi = 2,//正常动作
            shuaipai = 3,//甩牌
            disipai = 4//倒数第一帧
        }

        /// <summary>
        /// Move and rotate tweens of the isYuanCheng card flight in PaizhuoziAnimation, created on
        /// first use and killed by StopSHowCard.
        /// </summary>
        private Tweener[] mFlyCardTween;

        /// <summary>
        /// 当前操作类型
        /// </summary>
        enum ECurHandleType
        {
            /// <summary>
            /// cuopai and paizhuozi mark the two stages of the fourth-card sequence; temp means
            /// none is running.
            /// </summary>
            cuopai,
            paizhuozi,
            temp
        }

        /// <summary>
        /// 决定筹码的显示位置
        /// </summary>
        /// <param name="curRoomCount"></param>
        /// <param name="isPlaying"></param>
        public void InitChipsPostion(int curRoomCount, bool isPlaying = false)
        {
            // Puts the marker back on the same local point SetDPlayer treats as home, then lets
            // the chip widget place itself for the seat count.
            mZhangJiaImage.transform.localPosition = new Vector3(-53, -104, 0);
            this.mPlayerChip.InitLocalPostion(curRoomCount);

            // Only the seat whose parent has exactly this name gets its card rows rearranged;
            // every seat still runs the room-count switch below.
            if (this.transform.parent.gameObject.name.Equals("PlayerInfo_1 (3)"))
            {
                int newPositionX = 0;
                // Example: with 7 seats the face-up cards sit at x = 60, 90, 120, 150 and y = 20;
                // with 5 seats they start at -328.
                newPositionX = curRoomCount == 5 ? -328 : 60;
                for (int i = 0; i < mOpenPokerArray.Length; i++)
                {
                    mOpenPokerArray[i].transform.localPosition = new Vector3(newPositionX + i * 30, 20, 0);
                }

                // 这样写的目的，让撮牌动作卡牌动画的位置跟着给出
                this.mSendCardAnimation.SetCardPosition(new Vector3(newPositionX, this.mOpenPokerArray[0].transform.localPosition.y, 0));

                if (mNeedToBig)
                {
                    // Wide layout on anchoredPosition, 133 apart: with 7 seats the slots land at x
                    // = 100, 233, 366, 499 and y = -131, each mask on its slot.
                    newPositionX = curRoomCount == 5 ? -806 : 100;
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        this.mUnOpenPokerArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(newPositionX + i * 133, -131);
                        this.mOpenPokerMaskArray[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(newPositionX + i * 133, -131);
                    }

                    // The two point-label parents sit 270 apart, for example x = 170 and 440 with
                    // 7 seats.
                    newPositionX = curRoomCount == 5 ? -736 : 170;
                    for (int i = 0; i < mCardPointText.Length; i++)
                    {
                        this.mCardPointText[i].transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(newPositionX + i * 270, 56);
                    }
                }
                else
                {
                    // Narrow layout on localPosition, 100 apart: with 5 seats x = -595, -495,
                    // -395, -295; the point-label parents follow 190 apart at y = 135.
                    newPositionX = curRoomCount == 5 ? -595 : 60;
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        this.mUnOpenPokerArray[i].transform.localPosition = new Vector3(newPositionX + i * 100, 0, 0);
                        this.mOpenPokerMaskArray[i].transform.localPosition = new Vector3(newPositionX + i * 100, 0, 0);
                    }

                    newPositionX = curRoomCount == 5 ? -550 : 105;
                    for (int i = 0; i < mCardPointText.Length; i++)
                    {
                        this.mCardPointText[i].transform.parent.localPosition = new Vector3(newPositionX + i * 190, 135, 0);
                    }
                }

            }

            // Room count selects index 0 or 1 of the two-entry transform arrays and one of the two
            // fly-card points; any other count leaves mRpStartTf, mRpEndTf and mCurSpCardTf as
            // they were.
            switch (curRoomCount)
            {
                case 5:
                    if (mSurpriseCardPtn5 != null)
                    {
                        mSurpriseCardImg.transform.position = mSurpriseCardPtn5.position;
                    }
                    if (mStartTf != null && mStartTf.Length == 2)
                    {
                        mRpStartTf = mStartTf[0];
                    }
                    if (mEndTf != null && mEndTf.Length == 2)
                    {
                        mRpEndTf = mEndTf[0];
                    }
                    if (mSurpriseCardPtn5 != null)
                    {
                        mCurSpCardTf = mSurpriseCardPtn5;
                    }
                    break;
                case 7:
                    if (mSurpriseCardPtn7 != null)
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

            // The flying card and the effect root start hidden; PaizhuoziAnimation shows them.
            if (mSurpriseCardImg != null)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }

            if (mPsRootGo != null)
            {
                mPsRootGo.SetActive(false);
            }
        }

        private void Awake()
        {
            // OnEnable writes into these right after Awake; mOriginCardPostion has exactly four
            // slots, so for the PokerGame seat mUnOpenPokerArray may hold at most four entries.
            mCurHandCard = new List<int>();
            mHandCardFromServer = new List<int>();
            mOriginCardPostion = new Vector3[4];
            mTweeners = new List<Tweener>();

            // Only the seat object named PokerGame sets mIsPlayer.
            if (transform.name == "PokerGame")
            {
                mIsPlayer = true;
            }

            if (null != mFourthCard)
            {
                // Home position of the normal-size fourth card.
                mBigCardOriginPostion = mFourthCard.transform.localPosition;
            }
        }

        private void Update()
        {
            // Fires once when Time.time passes the stored moment, then disarms by going back to
            // -1. Example: SetCardTypeAndFeeShow(s, 2f) at Time.time 10 writes s in the first
            // frame after 12.
            if (mCardTypeAndFeeShowTime > 0 && Time.time > mCardTypeAndFeeShowTime)
            {
                mCardTypeAndFeeShowTime = -1f;
                mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
            }
        }
        private void OnEnable()
        {
            // Added here and removed in OnDisable, so each enable/disable pair leaves one
            // subscription.
            if (mHeadButton != null)
                mHeadButton.onClick.AddListener(HandleHeadEvent);

            mIsPaizhuozi = false;

            // Captures the laid-out positions each time the seat is enabled so later code can snap
            // cards back; the mIsPlayer test in the condition skips this for every other seat.
            for (int i = 0; i < mUnOpenPokerArray.Length && true == mIsPlayer; i++)
            {
                mOriginCardPostion[i] = mUnOpenPokerArray[i].transform.localPosition;
            }
        }

        private void OnDisable()
        {
            if (mHeadButton != null)
                mHeadButton.onClick.RemoveListener(HandleHeadEvent);

            // Disabling drops the hand state and stops the tracked coroutines, so a re-enabled
            // seat starts with no cards and no running sequence.
            mCurHandCard.Clear();
            mHandCardFromServer.Clear();
            mTweeners.Clear();

            if (null != mCheckCardCor)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }

            if (null != mClosingCardCor)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (null != mPaizhuoziCor)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }

            if (null != mFanpaiCor)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }

            // Hides the large views that a sequence cut short may have left visible.
            if (null != mCuopaiGo && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
            }

            if (null != mBigCardGo && mBigCardGo.activeSelf)
            {
                mBigCardGo.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            // Drops inspector references, clears and drops the lists and stops every tracked
            // coroutine when the component is destroyed.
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

            if (null != mCurHandCard)
            {
                mCurHandCard.Clear();
                mCurHandCard = null;
            }
            if (null != mHandCardFromServer)
            {
                mHandCardFromServer.Clear();
                mHandCardFromServer = null;
            }
            mOriginCardPostion = null;

            if (null != mCheckCardCor)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }

            if (null != mClosingCardCor)
            {
                StopCoroutine(mClosingCardCor);
                mClosingCardCor = null;
            }
            if (null != mPaizhuoziCor)
            {
                StopCoroutine(mPaizhuoziCor);
                mPaizhuoziCor = null;
            }


            if (null != mFanpaiCor)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }

            if (null != mCuopaiGo && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
                mCuopaiGo = null;
            }

            if (null != mBigCardGo && mBigCardGo.activeSelf)
            {
                mBigCardGo.SetActive(false);
                mBigCardGo = null;
            }

            // mTweeners ends up null; InitStatus and StopSHowCard check it before use.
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
        /// 设置昵称
        /// </summary>
        /// <param name="nickName"></param>
        public void SetNickName(string nickName)
        {
            if (mNickName == null)
                return;
            // Starts at size 24 and drops to 20 when the text is wider than 150 at 24; a name
            // measuring 180 is shown at 20.
            mNickName.fontSize = 24;
            mNickName.text = nickName;
            if (mNickName.preferredWidth > 150)
            {
                mNickName.fontSize = 20;
            }
            this.nickName = nickName;
        }

        /// <summary>
        /// 设置身上的筹码
        /// </summary>
        /// <param name="iChips"></param>
        public void SetChips(long iChips, bool isPlayAnimation = false)
        {
            // Without animation the value gets thousands separators and the box is resized at
            // once; with animation a non-zero value is passed to ChangeTextCount, which resizes in
            // its callback, and zero shows the localized all-in text instead of a number.
            if (false == isPlayAnimation)
            {
                string szChipsText = MoneyConvert.GetThousandsSeparator(iChips);

                mChipsText.text = szChipsText;
                this.UpdateChipLength();
            }
            else
            {

                if (0 != iChips)
                {
                    RootForIxlaRio.GetInstance().ChangeTextCount(iChips, mChipsText, false, true, delegate () { this.UpdateChipLength(); }, 0.5f);
                }
                else
                {
                    mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_USER_GOLD_ALLIN);
                }
            }
        }

        /// <summary>
        /// 清空筹码
        /// </summary>
        public void ClearChips()
        {
            mPlayerChip.ClearChips();
        }

        /// <summary>
        /// 初始化状态
        /// </summary>
        public void InitStatus()
        {
            //血池覆盖牌
            if (null != mSurpriseCardImg)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
            }

            //清理动画状态
            for (int i = 0; i < mAnimator.Length; i++)
            {
                if (mAnimator[i] != null)
                {
                    mAnimator[i].enabled = false;
                }
            }
            // Tweens are killed only for the PokerGame seat; Kill(true) completes each playing
            // tween first, so cards reach their targets before the slots are reset below.
            if (mTweeners != null)
            {
                for (int i = 0; i < mTweeners.Count && true == mIsPlayer; i++)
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

            // Tears down any running fourth-card stage; it returns at once while enCurHandleType
            // is temp.
            StopSHowCard();

            mHandCardFromServer.Clear();
            mCurHandCard.Clear();
            if (null != mFanpaiCor)
            {
                StopCoroutine(mFanpaiCor);
                mFanpaiCor = null;
            }
            if (null != mCuopaiGo && mCuopaiGo.activeSelf)
            {
                mCuopaiGo.SetActive(false);
            }

            // Forgets the card FindExternCard last found; the sprite GetCarFornt returns for 0 is
            // put on every slot before it is hidden.
            mFourthCardCount = -1;
            Sprite sprite = RootForIxlaRio.GetInstance().GetCarFornt(0);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].sprite = sprite;
                mOpenPokerArray[i].gameObject.SetActive(false);
                mOpenPokerArray[i].color = mColorCardWhite;
            }

            //初始化上下牌
            mOpenPokerArray[3].transform.GetChild(0).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(1).GetComponent<Image>().enabled = false;
            mOpenPokerArray[3].transform.GetChild(2).GetComponent<Image>().enabled = false;

            // Also cancels queued text, so Update cannot write it after the reset.
            mCardTypeAndFeeShowTime = -1f;
            if (null != mCardTypeAndFee)
            {
                mCardTypeAndFee.text = string.Empty;
            }
            // Hides both point labels: a count of 0 meets neither threshold in ShowCardPoint.
            ShowCardPoint(false, 0);

            //隐藏翻开一半的牌
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].sprite = sprite;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
                mUnOpenPokerArray[i].color = mColorCardWhite;
                // Transform.Find returns null when the child is missing, so every unopened slot
                // needs a SelectPoker child for the next call to succeed.
                Transform tf = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                tf.gameObject.SetActive(false);
            }

            for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
            {
                mOpenPokerMaskArray[i].sprite = sprite;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }

            if (null != mHandCardRoot)
            {
                Animator anim = mHandCardRoot.GetComponent<Animator>();
                if (null != anim)
                {
                    anim.enabled = false;
                }
            }



            mSendCardAnimation.InitDate();
            MakeHeadGray(false);

            this.WaitNextGame(false);

            // Snaps the PokerGame seat's cards back to the positions captured in OnEnable, undoing
            // any layout left by tweens.
            for (int i = 0; i < mUnOpenPokerArray.Length && true == mIsPlayer; i++)
            {
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }

            // The fourth card is reset only when active; an inactive one keeps whatever transform
            // it had.
            if (null != mFourthCard && mFourthCard.activeSelf)
            {
                mFourthCard.SetActive(false);
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
            }

            mIsPaizhuozi = false;
        }

        /// <summary>
        /// 游戏时候的筹码显示
        /// </summary>
        /// <param name="iGold"></param>
        /// <param name="isPlaying"></param>
        public void SetGoldDisplay(long iGold, bool isPlaying, bool isPlayAni = false)
        {
            // Keeps the cached member's chip count in step with the label, so GetPlayerJetton
            // returns the new value.
            if (null != mRoomMember)
            {
                mRoomMember.jetton = iGold;
            }
            if (null != mChipsText)
            {
                SetChips(iGold, isPlayAni);

                // While playing, zero chips overwrite whatever SetChips wrote with the all-in text
                // and turn on the head image's touxiang child.
                if (isPlaying && iGold == 0)
                {
                    mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_USER_GOLD_ALLIN);
                    this.UpdateChipLength();
                    mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 庄家标识是否隐藏
        /// </summary>
        public void HideDShow()
        {
            if (null != mZhangJiaImage)
            {
                mZhangJiaImage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置本局结算时候玩家信息
        /// </summary>
        /// <param name="memberInfo"></param>
        /// <param name="isZhuang"></param>
        /// <param name="isSetWin"></param>
        public void SetHistoryItem(TexaspokerProto.hisMemberInfo memberInfo, bool isZhuang, bool isSetWin = true)
        {
            int[] cardInfo = memberInfo.handCards;
            string icon = memberInfo.icon;
            long winJetton = memberInfo.winJetton;
            int iChairId = memberInfo.iChairId;
            bool isSet = memberInfo.bIsSet;
            bool isPlay = memberInfo.bIsPlay;

            Debug.LogError("SetNickName;" + memberInfo.name);
            SetNickName(memberInfo.name);
            this.SetChips(winJetton);
            ShowCardPoint(false, 0);

            // The rest runs only when bIsSet is true; otherwise only the name, chips and hidden
            // point labels are applied.
            if (isSet)
            {
                MakeHeadGray(false);
                if (null != mPlayerChip)
                {
                    this.mPlayerChip.Init(false);
                }

                // Clears the text first, so a fee of 0 leaves the label empty.
                SetCardTypeAndFeeShow(string.Empty);
                if (memberInfo.feeJetton > 0)
                {
                    SetCardTypeAndFeeShow(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(enLanguage_Domino.KEY_GAME5_FEE).Replace("{MONEY}", memberInfo.feeJetton.ToString()));
                }

                // The win word is flagged only when winJetton is positive and betState is not 1,
                // the value the fold branch below checks.
                if (isSetWin)
                {
                    string cardTypeStr = UIPointCardTypeJudgeLogic.GetCardTypeStr(cardInfo);

                    //宝塔顺特殊显示
                    this.mPlayerResult.PlayJustSetWinWord(winJetton > 0 && memberInfo.betState != 1, cardTypeStr);
                }

                int aa = 0;

                // A null or empty icon maps to head sprite 0; any other string goes through
                // int.Parse, which throws FormatException on non-numeric text.
                if (icon == null || (icon != null && icon.Length == 0))
                {
                    aa = 0;
                }
                else
                {
                    aa = int.Parse(icon);
                }

				mHeadImage.sprite = UGUITools.GetHeadSprite(aa);

                if (null != mZhangJiaImage)
                {
                    if (isZhuang == true)
                    {
                        mZhangJiaImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        mZhangJiaImage.gameObject.SetActive(false);
                    }
                }

                if (null != mTimeCutdown)
                {
                    mTimeCutdown.gameObject.SetActive(false);
                }

                // betState 1 takes the fold branch: cards hidden, head grayed, chip widget set to
                // FOLD.
                if (memberInfo.betState == 1)
                {
                    //弃牌
                    for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                    MakeHeadGray(true);
                    if (null != mPlayerChip)
                    {
                        this.mPlayerChip.SetStatus(enChipType.FOLD);
                    }
                }
                else
                {
                    //显示牌
                    //只有游戏中的玩家需要显示牌
                    if (isPlay)
                    {
                        for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                        {
                            // Slots past the end of cardInfo are hidden. SetCardPointText reads
                            // cardInfo[0] and cardInfo[1] with no length check, so this path needs
                            // at least two cards; repeating it per card gives the same totals on
                            // every pass.
                            if (i < cardInfo.Length)
                            {
                                this.SpliceCard(mUnOpenPokerArray[i], cardInfo[i]);
                                mUnOpenPokerArray[i].gameObject.SetActive(true);
                                SetCardPointText(cardInfo);
                                ShowCardPoint(true, cardInfo.Length);
                            }
                            else
                            {
                                mUnOpenPokerArray[i].gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        //玩家未参与游戏
                        for (int i = 0; i < mUnOpenPokerArray.Length; i++)
                        {
                            mUnOpenPokerArray[i].gameObject.SetActive(false);
                        }
                        MakeHeadGray(true);
                    }
                }
            }
        }

        /// <summary>
        /// 设置显示当前id号
        /// </summary>
        /// <param name="roomMember"></param>
        public void SetDisplay(ClientProto.RoomMember roomMember)
        {
            // Stored first, since GetPlayerJetton, GetPlayerId and HandleHeadEvent read it later.
            mRoomMember = roomMember;
            SetNickName(roomMember.name);
            this.SetChips(roomMember.jetton);

            int aa = 0;

            // Same icon rule as SetHistoryItem: null or empty gives sprite 0, anything else goes
            // through int.Parse.
            if (roomMember.icon == null || (roomMember.icon != null && roomMember.icon.Length == 0))
            {
                aa = 0;
            }
            else
            {
                aa = int.Parse(roomMember.icon);
            }

			mHeadImage.sprite = UGUITools.GetHeadSprite(aa);

            if (mZhangJiaImage != null)
            {
                bool isZhuang = RootForIxlaRio.GetInstance().IsDPlayer(mRoomMember.chair);
            }


            // Every face-up, unopened and mask slot gets the sprite for index 0 and is hidden, so
            // a new member starts with no visible cards.
            Sprite sp = RootForIxlaRio.GetInstance().GetCarFornt(0);
            for (int i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].sprite = sp;
                mOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].sprite = sp;
                mUnOpenPokerArray[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
            {
                mOpenPokerMaskArray[i].sprite = sp;
                mOpenPokerMaskArray[i].gameObject.SetActive(false);
            }

            mTimeCutdown.gameObject.SetActive(false);

            // Cancels queued text as InitStatus does.
            mCardTypeAndFeeShowTime = -1f;
            if (null != mCardTypeAndFee)
            {
                mCardTypeAndFee.text = string.Empty;
            }
        }

        /// <summary>
        /// 把头像置灰
        /// </summary>
        /// <param name="isGray"></param>
        private void MakeHeadGray(bool isGray)
        {
            if (isGray)
            {
                //灰
                mHeadImage.color = mColorHeadGray;
            }
            else
            {
                // The same white used to reset cards restores the head image.
                mHeadImage.color = mColorCardWhite;
                //白
            }
        }


        private void UpdateChipLength()
        {
            // Two passes: the first sets the width to 24 per character with a floor of six
            // characters (144 for "1,234", 168 for "123,456"); the second replaces it with the
            // text's preferredWidth plus 1, keeping the height.
            this.mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(24 * (mChipsText.text.Length >= 6 ? mChipsText.text.Length : 6), this.mChipsText.GetComponent<RectTransform>().sizeDelta.y);
            this.mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1f, this.mChipsText.GetComponent<RectTransform>().sizeDelta.y);
        }

        /// <summary>
        /// 设置牌点数值
        /// </summary>
        /// <param name="cardPoint"></param>
        public void SetCardPointText(int[] cardPoint)
        {
            // Sums both halves of the first two cards into one total and of the remaining cards
            // into another, counting a 0 half as 10, then keeps the last digit. Example: 46, 12,
            // 30, 55 gives 4+6+1+2 = 13 → 3 and 3+10+5+5 = 23 → 3. An array shorter than two
            // throws.
            int point_first = 0;
            int point_second = 0;

            for (int i = 0; i < 2; i++)
            {
                int down = cardPoint[i] % 10;//下
                int up = (cardPoint[i] / 10) % 10;//上
                point_first += (up == 0) ? 10 : up;
                point_first += (down == 0) ? 10 : down;
            }
            for (int i = 2; i < cardPoint.Length; i++)
            {
                int down = cardPoint[i] % 10;//下
                int up = (cardPoint[i] / 10) % 10;//上
                point_second += (up == 0) ? 10 : up;
                point_second += (down == 0) ? 10 : down;
            }

            point_first %= 10;
            point_second %= 10;
            mNewPoint[0] = point_first;
            mNewPoint[1] = point_second;
        }

        /// <summary>
        /// Shows the labels for as many cards as the server hand holds, using totals already
        /// computed.
        /// </summary>
        public void RefreshCardPointForOwn()
        {
            if (null != mHandCardFromServer)
            {
                ShowCardPoint(true, mHandCardFromServer.Count);
            }
        }

        public void ShowCardPoint(bool isShow, int cardCount)
        {
            // Label 0 needs at least 2 cards and label 1 more than 2; false hides both whatever
            // the count and returns before any text changes.
            mCardPointText[0].transform.parent.gameObject.SetActive(cardCount >= 2 ? isShow : false);
            mCardPointText[1].transform.parent.gameObject.SetActive(cardCount > 2 ? isShow : false);

            if (!isShow)
                return;

            // A total of 9 is drawn gold-yellow, any other total white.
            mCardPointText[0].text = mNewPoint[0].ToString();
            mCardPointText[1].text = mNewPoint[1].ToString();
            mCardPointText[0].color = mNewPoint[0] == 9 ? new Color(250f / 255f, 195f / 255f, 48f / 255f, 1f) : Color.white;
            mCardPointText[1].color = mNewPoint[1] == 9 ? new Color(250f / 255f, 195f / 255f, 48f / 255f, 1f) : Color.white;
        }
        /// <summary>
        /// 设置遮罩状态
        /// </summary>
        /// <param name="isShow"></param>
        public void SetHeadMaskShow(bool isShow)
        {
            MakeHeadGray(isShow);
        }

        public void SetNotShowAllInEffect()
        {
        }

        /// <summary>
        /// 设置是否处于等待下一局状态
        /// </summary>
        /// <param name="isWait"></param>
        public void WaitNextGame(bool isWait)
        {
            if (mWaitText == null)
                return;
            mWaitText.SetActive(isWait);
        }

        public long GetPlayerJetton()
        {
            if (null != mRoomMember)
            {
                return mRoomMember.jetton;
            }
            // Logs an error and returns 0 while no member has been set.
            Debug.LogError("mRoomMember is NULL!!!!");
            return 0;
        }

        public string GetPlayerId()
        {
            if (mRoomMember != null)
            {
                return mRoomMember.id;
            }
            return string.Empty;
        }

        public void SetCardTypeAndFeeShow(string cardTypeShowStr, float delayTime = -1)
        {
            if (null == mCardTypeAndFee)
            {
                return;
            }
            // A positive delay queues the text for Update and leaves the current label alone; zero
            // or negative writes at once and cancels any queued text, so a later immediate call
            // beats an earlier delayed one.
            if (delayTime > 0f)
            {
                mCardTypeAndFeeShowStr = cardTypeShowStr;
                mCardTypeAndFeeShowTime = Time.time + delayTime;
            }
            else
            {
                mCardTypeAndFee.text = cardTypeShowStr;
                mCardTypeAndFeeShowTime = -1f;
            }
        }

        /// <summary>
        /// 显示第四张牌
        /// </summary>
        /// <param name="isShowCardPoint">是否显示牌点</param>
        /// <param name="fDelay"></param>
        /// <returns></returns>
        IEnumerator ShowFourthCard(bool isShowCardPoint, float fDelay = 2f)
        {
            // Timeline with defaults: 1 s, up to 4 s of dragging, 1 s more, then mFourthCard shown
            // with the stage at paizhuozi for 1 s, so the closing tween starts about 7 s after the
            // call.
            mIsShowFourthCard = true;
            mBigCardGo.SetActive(true);
            enCurHandleType = ECurHandleType.cuopai;

            yield return new WaitForSeconds(1f);

            // The drag stage runs only when mCuopai2D is set; without it the card goes straight to
            // mFourthCard after the first second.
            if (null != mCuopai2D)
            {
                mCuopai2D.SetActive(true);
                SpliceCard(mCuopai2D.transform.Find("Card").GetComponent<Image>(), mFourthCardCount);

                //开启拖动卡牌
                mBigCardGo.GetComponent<UIPointDragCard>().StartDrag();

                //拖动完成或者5s后自动成功
                yield return new WaitForSeconds(mWaitCuopaiTime - 1);

                //拖动完成停止拖动
                mBigCardGo.GetComponent<UIPointDragCard>().StopDrag();

                yield return new WaitForSeconds(1);
                mCuopai2D.SetActive(false);
            }

            if (null != mFourthCard)
            {
                // Restores the position from Awake and the default scale, then enables the card
                // image and its first three children before splicing the value found by
                // FindExternCard.
                mFourthCard.transform.localPosition = mBigCardOriginPostion;
                mFourthCard.transform.localScale = mFourthCardScale;
                mFourthCard.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);

              
                mFourthCard.GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(0).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(1).GetComponent<Image>().enabled = true;
                mFourthCard.transform.GetChild(2).GetComponent<Image>().enabled = true;
                SpliceCard(mFourthCard.GetComponent<Image>(), mFourthCardCount);
                mFourthCard.SetActive(true);
            }
            // From here a single click in HandleBigCardEvent sends the show-last-card request.
            enCurHandleType = ECurHandleType.paizhuozi;
            yield return new WaitForSeconds(mWaitPaizhuoziTime);

            mBigCardGo.SetActive(false);
            // The closing tween starts only while mIsPaizhuozi is false.
            if (false == mIsPaizhuozi)
            {
                mClosingCardCor = StartCoroutine(ClosingCardTween(EFourthCardAnimator.disizhangpai, 2f, 0.3f));
            }

            // Ends the stage and drops its own handle, so StopSHowCard does not stop a finished
            // coroutine.
            enCurHandleType = ECurHandleType.temp;
            mCheckCardCor = null;
        }

        /// <summary>
        /// 收牌动画
        /// </summary>
        /// <returns></returns>
        IEnumerator ClosingCardTween(EFourthCardAnimator eAnimatorType, float fDelay1, float fDelay2)
        {
            // Plays the state named after eAnimatorType from its first frame on layer 0.
            if (mAnimator[1] != null)
            {
                mAnimator[1].enabled = true;
                mAnimator[1].Play(eAnimatorType.ToString(), 0, 0);
            }
            // After fDelay1 seconds the real fourth slot appears under the animation, and fDelay2
            // later the animated copies are hidden; ShowFourthCard passes 2 and 0.3.
            yield return new WaitForSeconds(fDelay1);

            //第4张牌
            mUnOpenPokerArray[3].gameObject.SetActive(true);

            yield return new WaitForSeconds(fDelay2);
            print("动画播放完毕");

            if (null != mFourthCard)
            {
                mFourthCard.SetActive(false);
            }

            if (mAnimator[1] != null)
            {
                mAnimator[1].enabled = false;
            }

            if (null != mBigCardGo)
            {
                mBigCardGo.SetActive(false);
            }

            // Works out the hand type from the full server hand and queues it to appear 2 s later.
            mSpecialWinText = UIPointCardTypeJudgeLogic.GetCardTypeStr(mHandCardFromServer.ToArray());
            SetCardTypeAndFeeShow(mSpecialWinText, 2f);

            //清除已翻开的牌的动画
            CarMoveDotween();

            // The handle stays set for 3 s more, and StopSHowCard can still stop this coroutine
            // until then.
            yield return new WaitForSeconds(3f);
            mClosingCardCor = null;
        }

        /// <summary>
        /// Card-move tweens from CarMoveDotween; InitStatus and StopSHowCard kill and null them for
        /// the PokerGame seat. Awake replaces this list with a fresh one.
        /// </summary>
        List<Tweener> mTweeners = new List<Tweener>();

        /// <summary>
        /// 牌张动画
        /// </summary>
        void CarMoveDotween()
        {
            print("mHandCardFromServer : " + mHandCardFromServer.Count + " mCurHandCard :" + mCurHandCard.Count);
            // With nothing revealed there is no order to restore, so no tween runs and
            // mCurHandCard stays empty.
            if (0 == mCurHandCard.Count)
            {
                return;
            }
            //获取原始牌张的索引顺序
            int[] postion = new int[mHandCardFromServer.Count];
            var cardBackupLst = new List<int>();
            mHandCardFromServer.ForEach(x => cardBackupLst.Add(x));
            for (int i = 0; i < postion.Length; i++)
            {
                if (i < mCurHandCard.Count)
                {
                    postion[i] = cardBackupLst.FindIndex(x => x == mCurHandCard[i]);
                }
                else
                {
                    postion[i] = mCurHandCard.Count - 1;
                }

                if (postion[i] < cardBackupLst.Count)
                {
                    cardBackupLst[postion[i]] = -1;
                }
            }
            int index = 0;
            // Each slot but the last tweens over 0.5 s with OutQuad toward the captured position
            // of its mapped index and removes its tween from mTweeners when done.
            for (; index < mHandCardFromServer.Count - 1; index++)
            {
                int tweennerCount = mTweeners.Count + index;
                Tweener tempTween = null;

                tempTween = mUnOpenPokerArray[index].rectTransform.DOLocalMove(
                   mOriginCardPostion[postion[index]],
           0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[postion[index]];
                mTweeners.Remove(tempTween);
                tempTween = null;
            });
                mTweeners.Add(tempTween);
            }

            int tweennerNum = mTweeners.Count + index;

            // The last slot's tween also shows the point labels for the whole hand and calls
            // RectCardPst, which forces StopSHowCard's cleanup.
            mTweeners.Add(mUnOpenPokerArray[index].rectTransform.DOLocalMove(
                   mOriginCardPostion[postion[index]],
           0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    mUnOpenPokerArray[index].rectTransform.localPosition = mOriginCardPostion[postion[index]];
                    ShowCardPoint(true, mHandCardFromServer.Count);
                    //针对出现4张牌的处理，保证4张牌的位置是完全正确的
                    RectCardPst();
                }));

            // The revealed list is rebuilt from the server hand for any count other than 4, so the
            // next FindExternCard treats those cards as known; with exactly 4 it stays empty.
            mCurHandCard.Clear();
            cardBackupLst.Clear();
            if (mHandCardFromServer.Count != 4)
            {
                mHandCardFromServer.ForEach(x => mCurHandCard.Add(x));
            }

        }

        /// <summary>
        /// Number of cards in the server hand; 0 once OnDestroy has dropped the list.
        /// </summary>
        public int CurCardCount()
        {
            if (mHandCardFromServer == null)
            {
                return 0;
            }
            return mHandCardFromServer.Count;
        }

        public void RectCardPst()
        {

            // StopSHowCard returns at once while the stage is temp, so setting cuopai first makes
            // it run the full cleanup, which ends by setting temp again.
            enCurHandleType = ECurHandleType.cuopai;
            StopSHowCard();
        }
        public void StopSHowCard()
        {
            // Acts only while a stage is running; a second call right after returns at once,
            // because the body ends by setting temp.
            if (enCurHandleType != ECurHandleType.temp)
            {
                //清理动画状态
                for (int i = 0; i < mAnimator.Length; i++)
                {
                    if (mAnimator[i] != null)
                    {
                        mAnimator[i].enabled = false;
                    }
                }
                if (mTweeners != null)
                {
                    for (int i = 0; i < mTweeners.Count && true == mIsPlayer; i++)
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

                //结束检查牌型的动画
                if (null != mCheckCardCor)
                {
                    StopCoroutine(mCheckCardCor);
                    mCheckCardCor = null;
                }

                if (null != mClosingCardCor)
                {

                    StopCoroutine(mClosingCardCor);
                    mClosingCardCor = null;
                }
                if (null != mPaizhuoziCor)
                {
                    StopCoroutine(mPaizhuoziCor);
                    mPaizhuoziCor = null;
                }

                if(mAnimator!=null && mAnimator.Length > 1)
                {
                    if (mAnimator[1] != null)
                    {
                        mAnimator[1].enabled = false;
                    }
                }

                enCurHandleType = ECurHandleType.temp;

                if (null != mCuopai2D)
                {
                    mCuopai2D.SetActive(false);
                }

                if (null != mFourthCard)
                {
                    mFourthCard.SetActive(false);
                }

                // mFlyCardTween exists once the isYuanCheng path of PaizhuoziAnimation has run;
                // its tweens are killed without completing and face-up slot 3 is hidden.
                if (null != mFlyCardTween)
                {
                    mFlyCardTween[0].Kill(false);
                    mFlyCardTween[1].Kill(false);

                    if (null != mOpenPokerArray[3])
                    {
                        mOpenPokerArray[3].gameObject.SetActive(false);
                    }
                }

                //血池覆盖牌
                if (null != mSurpriseCardImg)
                {
                    mSurpriseCardImg.gameObject.SetActive(false);
                }

                // Face-up slot 3 shows again only if its sprite is not the one for index 0, and
                // SpliceCard always sets the one for index 1 as the base, so a spliced card comes
                // back.
                if (4 == mOpenPokerArray.Length && null != mOpenPokerArray[3] &&
                    mOpenPokerArray[3].sprite != RootForIxlaRio.GetInstance().GetCarFornt(0))
                {
                    mOpenPokerArray[3].gameObject.SetActive(true);
                }

                if (null != mPsRootGo)
                {
                    mPsRootGo.SetActive(false);
                }

                //针对出现4张牌的处理，保证4张牌的位置是完全正确的
                if (null != mHandCardFromServer && 4 == mHandCardFromServer.Count)
                {
                    RectAllCardPstion();
                }
            }
        }

        /// <summary>
        /// 拼捎牌
        /// </summary>
        /// <param name="cardImg"></param>
        /// <param name="value"></param>
        private void SpliceCard(Image cardImg, int value)
        {
            //还原牌张位置
            for (int i = 0; i < mUnOpenPokerArray.Length && true == mIsPlayer; i++)
            {
                // Every call resets the PokerGame seat's unopened cards to their captured
                // positions, whatever image is being spliced.
                mUnOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }
            // Example: 46 puts sprite 5 on PokerUp and 7 on PokerDown, each index being the digit
            // plus 1; a 0 digit, as in 30, disables that half. cardImg needs PokerUp, PokerDown
            // and FrontLine children.
            int down = value % 10;//下
            int up = (value / 10) % 10;//上
            cardImg.sprite = RootForIxlaRio.GetInstance().GetCarFornt(1);
            if (up > 0)
            {
                cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = true;
                cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().sprite = RootForIxlaRio.GetInstance().GetCarFornt(up + 1);
            }
            else
            {
                cardImg.gameObject.transform.Find("PokerUp").GetComponent<Image>().enabled = false;
            }
            if (down > 0)
            {
                cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = true;
                cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().sprite = RootForIxlaRio.GetInstance().GetCarFornt(down + 1);
            }
            else
            {
                cardImg.gameObject.transform.Find("PokerDown").GetComponent<Image>().enabled = false;
            }
            cardImg.gameObject.transform.Find("FrontLine").GetComponent<Image>().enabled = true;
        }

        /// <summary>
        /// 拼接3D牌
        /// </summary>
        /// <param name="cardGo"></param>
        /// <param name="value"></param>
        private void SpliceCard3D(GameObject cardGo, int value)
        {
            // Same decoding as SpliceCard on an object whose child 0 carries the upper half and
            // child 1 the lower; a 0 digit gets texture 8 instead of being disabled.
            int down = value % 10;//下
            int up = (value / 10) % 10;//上
            if (up > 0)
            {
                cardGo.transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = RootForIxlaRio.GetInstance().GetCarForntTexture(up + 1);
            }
            else
            {
                cardGo.transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = RootForIxlaRio.GetInstance().GetCarForntTexture(8);
            }

            if (down > 0)
            {
                cardGo.transform.GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = RootForIxlaRio.GetInstance().GetCarForntTexture(down + 1);
            }
            else
            {
                cardGo.transform.GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = RootForIxlaRio.GetInstance().GetCarForntTexture(8);
            }
        }

        /// <summary>
        /// 结算翻牌
        /// </summary>
        public void ResultShowPokerAnimation()
        {
            // The handle lets InitStatus, OnDisable and OnDestroy stop the reveal.
            mFanpaiCor = StartCoroutine(EnFanpaiAnimation());
        }

        /// <summary>
        /// 翻牌动画
        /// </summary>
        /// <returns></returns>
        IEnumerator EnFanpaiAnimation()
        {
            // Plays the reveal state from its start, waits one second, then disables the animator
            // and shows every unopened slot.
            if ((mAnimator.Length > 0) && (mAnimator[0] != null))
            {
                mAnimator[0].enabled = true;
                mAnimator[0].Play(dominokaipaiAnimationStr, 0, 0);
            }
            //播放效果
            //加延时,翻牌显示
            yield return new WaitForSeconds(1f);

            if (mAnimator[0] != null)
            {
                mAnimator[0].enabled = false;
            }

            for (int i = 0; i < mUnOpenPokerArray.Length; i++)
            {
                mUnOpenPokerArray[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 播放等待倒计时
        /// </summary>
        /// <param name="iCurTime"></param>
        /// <param name="iTotalTime"></param>
        public void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            if (mTimeCutdown != null)
            {
                mTimeCutdown.PlayTimeCutDown(iCurTime, iTotalTime);
            }
        }

        public UIPointSendCardAnimation GetSendCardAni()
        {
            return mSendCardAnimation;
        }

        /// <summary>
        /// 关闭倒计时动画
        /// </summary>
        public void CloseTimeCutDownAnimation()
        {
            if (mTimeCutdown != null)
            {
                mTimeCutdown.CloseAnimation();
            }
        }
        /// <summary>
        /// 弃牌操作，直接显示牌
        /// </summary>
        public void FoldHandCard()
        {
            // The revealed cards are drawn into the unopened slots before both lists are cleared;
            // the face-up slots are then tinted gray.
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
        /// 显示头像上的类型
        /// </summary>
        /// <param name="type"></param>
        /// <param name="iChip"></param>
        /// <param name="isImmediately"></param>
        public void UserHeadShow(DominoProto.enTPBetState type, long iChip, bool isImmediately = false)
        {
        }

        /// <summary>
        /// 播放从头像飞行到桌面的效果
        /// </summary>
        /// <param name="completeDo"></param>
        /// <param name="isMustFly"></param>
        public void PlayUserHeadAnimation(UIPointPlayerChip.ChipsAnimOnCompleteDo completeDo, bool isMustFly)
        {
        }

        /// <summary>
        /// 对比弃牌
        /// </summary>
        public void FoldHandCardAnimation()
        {
        }

        /// <summary>
        /// 播放牌局所有玩家的特效
        /// </summary>
        /// <param name="potCmpRes"></param>
        public void ResultShowWinAnimation(TexaspokerProto.PotCmpRes potCmpRes)
        {
            if (null != mPlayerResult)
            {
                // Uses the card type of the first entry in CmpPlayerList with the text saved when
                // the reveal ended.
                mPlayerResult.PlaySingleWin(potCmpRes.CmpPlayerList[0].cardType, mSpecialWinText);
            }
        }

        public void InitPlayerWin()
        {
            if (null != mPlayerResult)
            {
                mPlayerResult.InitPlayerWin();
            }
        }

        /// <summary>
        /// 寻找当前Active的dTransform
        /// </summary>
        /// <returns></returns>
        public Transform FindActiveDTransform()
        {
            // Returns the marker only while it is active; a caller can pass the result to another
            // seat's SetDPlayer as oldDTra.
            if (mZhangJiaImage.gameObject.activeSelf)
            {
                return mZhangJiaImage.transform;
            }
            return null;
        }

        /// <summary>
        /// 设置是否为庄家
        /// </summary>
        /// <param name="isDPlayer"></param>
        /// <param name="oldDTra"></param>
        /// <param name="isImmediately"></param>
        public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)
        {
            if (isDPlayer)
            {
                mZhangJiaImage.gameObject.SetActive(true);

                if (Vector3.zero == this.mInitPos)
                {
                    this.mInitPos = new Vector3(-53, -104, 0);
                }

                if (null != oldDTra)
                {
                    // The marker starts at the old marker's world position converted into this
                    // seat's parent space, or at (-53, -104) when there is none, then tweens to
                    // mInitPos.
                    this.mZhangJiaImage.transform.localPosition = this.transform.parent.InverseTransformPoint(oldDTra.position);
                }
                else
                {
                    this.mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                }

                // isImmediately only shortens the tween from 0.6 s to 0.1 s; both snap to (-53,
                // -104) on completion, and the tween is returned so the caller can wait on it.
                if (true == isImmediately)
                {
                    return this.mZhangJiaImage.transform.DOLocalMove(this.mInitPos, 0.1f).OnComplete(() =>
                    {
                        this.mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                    });
                }
                else
                {
                    return this.mZhangJiaImage.transform.DOLocalMove(this.mInitPos, 0.6f).OnComplete(() =>
                    {
                        this.mZhangJiaImage.transform.localPosition = new Vector3(-53, -104);
                    });
                }
            }
            else
            {
                // Hiding returns null, so callers check before using the tween.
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

        public void ProcessResultPokerInfo(TexaspokerProto.CmpPlayer cmpPlayer, int[] showKeyCard)
        {
            // cardList holds the cards that count for the result; slot i is white when
            // holeCards[i] appears in it and gray otherwise. holeCards needs at least as many
            // entries as mUnOpenPokerArray.
            int[] holeCards = cmpPlayer.cardList;

            for (int i = 0; i < this.mUnOpenPokerArray.Length; ++i)
            {
                int isNum = -1;
                for (int j = 0; j < holeCards.Length; ++j)
                {
                    if (holeCards[j] == cmpPlayer.holeCards[i])
                    {
                        isNum = i;
                        break;
                    }
                }

                if (-1 == isNum)
                {
                    this.mUnOpenPokerArray[i].color = this.mColorCardGray;
                }
                else
                {
                    this.mUnOpenPokerArray[i].color = this.mColorCardWhite;
                }
            }

            // A second pass turns on SelectPoker for slots whose hole card appears in showKeyCard;
            // slots not matched keep their current state.
            for (int i = 0; i < this.mUnOpenPokerArray.Length; ++i)
            {
                int isNum = -1;
                for (int j = 0; j < showKeyCard.Length; ++j)
                {
                    if (showKeyCard[j] == cmpPlayer.holeCards[i])
                    {
                        isNum = i;
                        break;
                    }
                }

                if (isNum >= 0)
                {
                    Transform tf = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                    tf.gameObject.SetActive(true);
                }
            }
        }


        /// <summary>
        /// 播放发筹码动画
        /// </summary>
        public void PlayGetChipAnimation(long iAddChips, long iTotalChips, long feeJetton)
        {
            // The chip widget sends iAddChips to the table and then counts the label up to
            // iTotalChips; the fee text, with {MONEY} replaced by feeJetton, is queued for 1.5 s
            // later through Update.
            if (null != mGetChipsAnimation)
            {
                print("--------------------------游戏结束--------------");
                mPlayerChip.PlaySendChipToTableRootAnimation(true, iAddChips, delegate ()
                {
                    this.SetChips(iTotalChips, true);
                }, true);
            }
            SetCardTypeAndFeeShow(LMMonoSingleton<LocManager>.GetInstance()
                .GetText(enLanguage_Domino.KEY_GAME5_FEE).Replace("{MONEY}", feeJetton.ToString()),1.5f);
        }
        /// <summary>
        /// 开关展示详情照片墙
        /// </summary>
        private void HandleHeadEvent()
        {
            // Toggles the profile page: if it is on top of the UI stack it is closed, otherwise it
            // is pushed and every InfoDetailForIxlaRio under it is opened with this seat's member.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            //检查是否为活跃栈顶//如果是开关
            //如果不是则打开档次页
            if (UGUITools.GetTopStackName().Equals(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE.name))
            {
                GameObject topGameObject = UGUITools.GetTopStackGameObject();
                if (null != topGameObject)
                {
                    InfoDetailForIxlaRio infoDetail = topGameObject.GetComponent<InfoDetailForIxlaRio>();

                    if (null != infoDetail)
                    {
                        infoDetail.Close();
                    }
                }
            }
            else
            {
                //向活跃栈写入档次页
                GameObject go = UGUIHelper.Push(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_PROFILEPAGE);
                if (null != go)
                {
                    InfoDetailForIxlaRio[] infoDetailArray = go.GetComponentsInChildren<InfoDetailForIxlaRio>();
                    if (null != infoDetailArray)
                    {
                        foreach (InfoDetailForIxlaRio infoDetail in infoDetailArray)
                        {
                            if (null != infoDetail)
                            {
                                infoDetail.OpenPage(mRoomMember);
                            }
                        }
                    }
                }
            }
        }



        private void HandleBigCardEvent()
        {
            mOnclickTimeSecond = Time.realtimeSinceStartup;
            // In cuopai, a click within 2 s after the previous one (gap above 0 and at most 2)
            // stops the fourth-card coroutine and asks the server for the last card; in paizhuozi
            // any click sends the request; otherwise clicks only update the timestamp.
            switch (enCurHandleType)
            {
                case ECurHandleType.cuopai://在撮牌时间点击有两种情况，在牌张动画前面点击跳过牌张动画显示下一步动作；牌张动画后面点击跳过下一步动作
                    if (mOnclickTimeSecond - mOnclickTimeFirst <= 2f && mOnclickTimeSecond - mOnclickTimeFirst > 0)
                    {
                        StopCoroutine(mCheckCardCor);
                        DominoProto.CS_SUBS_SHOW_LAST_CARD request = new DominoProto.CS_SUBS_SHOW_LAST_CARD();
                        string json = JsonUtility.ToJson(request);
                        print("send message :" + json);
                        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, RootForIxlaRio.GetInstance().mGameID, (int)DominoProto.command.SUBS_SHOW_LAST_CARD, json);
                    }
                    mOnclickTimeFirst = mOnclickTimeSecond;
                    break;
                case ECurHandleType.paizhuozi://拍桌子时间点击就必须要直接显示最终结果了
                    DominoProto.CS_SUBS_SHOW_LAST_CARD slapRequest = new DominoProto.CS_SUBS_SHOW_LAST_CARD();
                    string slapJson = JsonUtility.ToJson(slapRequest);
                    print("send message :" + slapJson);
                    UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, RootForIxlaRio.GetInstance().mGameID, (int)DominoProto.command.SUBS_SHOW_LAST_CARD, slapJson);
                    break;
                default:
                    break;
            }
            mOnclickTimeFirst = mOnclickTimeSecond;
        }

        //播放第四张牌飞行特效
        public void DoFourthCardFly(bool isPlayer,int fourCard)
        {
            // Stops any running PaizhuoziAnimation or closing coroutine before starting a new one.
            // With isPlayer true the large card, drag view and mFourthCard are hidden and the card
            // lands in unopened slot 3; otherwise the isYuanCheng path lands on face-up slot 3.
            mIsShowFourthCard = true;
            if(null != mPaizhuoziCor)
            {
                StopCoroutine(mPaizhuoziCor);
            }
            if(null != mClosingCardCor)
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
        /// 拍桌子动画
        /// </summary>
        /// <param name="isYuanCheng">是否是远程</param>
        /// <param name="cardCount"></param>
        /// <returns></returns>
        IEnumerator PaizhuoziAnimation(bool isYuanCheng, int cardCount = 0)
        {
            //sound
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_THROW_CARD));

            if (null != mPsRootGo)
            {
                mPsRootGo.SetActive(false);
            }

            if (null != mSurpriseCardImg)
            {
                mSurpriseCardImg.gameObject.SetActive(false);
                // The flying card starts at the point and rotation chosen by InitChipsPostion, so
                // mCurSpCardTf must have been set there for a room count of 5 or 7.
                mSurpriseCardImg.transform.position = mCurSpCardTf.position;
                mSurpriseCardImg.rectTransform.rotation = Quaternion.Euler(mCurSpCardTf.rotation.eulerAngles);
            }

            mOpenPokerArray[3].gameObject.SetActive(false);

            // Slot 3 gets the value now but stays hidden until the flight ends.
            SpliceCard(mOpenPokerArray[3], cardCount);

            if (null != mPsRootGo)
            {
                mPsRootGo.transform.position = mRpStartTf.position;
                // The effect rotation is built with Quaternion.Euler from the start point's Euler x
                // angle in degrees.
                mPsRootGo.transform.localRotation = Quaternion.Euler(mRpStartTf.localRotation.eulerAngles.x, 0f, 0f);
                // The effect starts at 1.5 times the end point's x scale on every axis and shrinks
                // to the end scale over 0.15 s, after the 0.3 s move and rotation.
                mPsRootGo.transform.localScale = new Vector3(mRpEndTf.localScale.x * 1.5f, mRpEndTf.localScale.x * 1.5f, mRpEndTf.localScale.x * 1.5f);

                mPsRootGo.gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();

                mPsRootGo.transform.GetChild(1).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                mPsRootGo.transform.DOMove(mRpEndTf.position, 0.3f);
                mPsRootGo.transform.DOLocalRotate(mRpEndTf.localRotation.eulerAngles, 0.3f);
                mPsRootGo.transform.DOScale(
                    new Vector3(mRpEndTf.localScale.x * 1f,
                    mRpEndTf.localScale.y * 1f,
                    mRpEndTf.localScale.z * 1f), 0.15f)
                    .SetDelay(0.3f);

                // Timeline: at 0.3 s child 0 starts, at 0.4 s child 1 stops and the card appears
                // with child 3 on, and at 0.7 s child 0 stops.
                yield return new WaitForSeconds(0.3f);
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(true);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                yield return new WaitForSeconds(0.1f);
                mPsRootGo.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(1).gameObject.SetActive(false);

                if (null != mSurpriseCardImg)
                {
                    SpliceCard(mSurpriseCardImg, cardCount);
                    mSurpriseCardImg.gameObject.SetActive(true);
                    mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(true);
                }

                //冲力表现
                mSurpriseCardImg.transform.localScale = new Vector3(1, 1, 1);
                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.85f,
                             mSurpriseCardImg.transform.localScale.y * 0.85f, mSurpriseCardImg.transform.localScale.z * 0.7f), 0.1f);

                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1.1f,
                              mSurpriseCardImg.transform.localScale.y * 1.1f, mSurpriseCardImg.transform.localScale.z * 1.2f), 0.12f).SetDelay(0.1f);

                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 0.95f,
                             mSurpriseCardImg.transform.localScale.y * 0.95f, mSurpriseCardImg.transform.localScale.z * 0.85f), 0.15f).SetDelay(0.12f);

                mSurpriseCardImg.transform.DOScale(new Vector3(mSurpriseCardImg.transform.localScale.x * 1.0f,
                             mSurpriseCardImg.transform.localScale.y * 1f, mSurpriseCardImg.transform.localScale.z), 0.16f);

                //接着播放特效,飞出牌的动画表现
                yield return new WaitForSeconds(0.3f);
                mPsRootGo.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                mPsRootGo.transform.GetChild(0).gameObject.SetActive(false);
            }

            //自己等1秒再收牌
            if (!isYuanCheng)
            {
                // Without isYuanCheng: after 1 s child 3 is hidden and the card moves, scales and
                // rotates onto unopened slot 3 in 0.5 s; 1 s later the real slot replaces it, the
                // hand type is queued for 2 s later and CarMoveDotween runs.
                yield return new WaitForSeconds(1);
                this.mSurpriseCardImg.transform.GetChild(3).gameObject.SetActive(false);
                mSurpriseCardImg.transform.DOLocalMove(mUnOpenPokerArray[3].transform.localPosition, 0.5f);
                mSurpriseCardImg.transform.DOScale(mUnOpenPokerArray[3].transform.localScale, 0.5f);
                mSurpriseCardImg.transform.DOLocalRotate(mUnOpenPokerArray[3].transform.localRotation.eulerAngles, 0.5f);
                yield return new WaitForSeconds(1);
                if (null != mBigCardGo)
                {
                    mBigCardGo.SetActive(false);
                }
                mSurpriseCardImg.gameObject.SetActive(false);
                mUnOpenPokerArray[3].gameObject.SetActive(true);
                print("动画播放完毕");

                mSpecialWinText = UIPointCardTypeJudgeLogic.GetCardTypeStr(mHandCardFromServer.ToArray());
                SetCardTypeAndFeeShow(mSpecialWinText, 2f);
                //清除已翻开的牌的动画
                CarMoveDotween();

                yield return new WaitForSeconds(3f);
            }

            // Both paths wait 0.8 s here; the non-isYuanCheng path reaches it only after its extra
            // 3 s.
            yield return new WaitForSeconds(0.8f);

            //远程独立收牌0.8s
            if (isYuanCheng && null != mSurpriseCardImg)
            {
                // isYuanCheng path: after 1 s more with the default wait, the card moves and
                // rotates onto face-up slot 3 over 1 s; the tweens sit in mFlyCardTween so
                // StopSHowCard can kill them, and are cleared when the rotation completes.
                yield return new WaitForSeconds(mWaitSurpriseCardTime - 1);

                if (null == mFlyCardTween)
                {
                    mFlyCardTween = new Tweener[2];
                }

                mFlyCardTween[0] = mSurpriseCardImg.transform.DOLocalMove(mOpenPokerArray[3].transform.localPosition, 1f);
                mFlyCardTween[1] = mSurpriseCardImg.transform.DOLocalRotate(mOpenPokerArray[3].transform.localRotation.eulerAngles, 1f).OnComplete(() => {
                    mFlyCardTween[0] = null;
                    mFlyCardTween[1] = null;
                });

                yield return new WaitForSeconds(1f);
                mSurpriseCardImg.gameObject.SetActive(false);
                mOpenPokerArray[3].gameObject.SetActive(true);
            }

            // Marks the sequence finished, so StopSHowCard and HandleBigCardEvent treat what
            // follows as idle.
            enCurHandleType = ECurHandleType.temp;
        }

        private int FindExternCard(int[] cardList)
        {
            // Returns the index of the first card in cardList not yet in mCurHandCard, appending
            // it and storing it as mFourthCardCount; returns -1 and changes nothing when every
            // card is known. Example: known [12, 46], list [12, 46, 30] gives 2 and stores 30.
            int externIndex = -1;

            for (int i = 0; i < cardList.Length; i++)
            {
                if (-1 == mCurHandCard.FindIndex(x => x == cardList[i]))
                {
                    externIndex = i;
                    mCurHandCard.Add(cardList[i]);
                    mFourthCardCount = cardList[i];
                    break;
                }
            }
            return externIndex;
        }

        /// <summary>
        /// 针对出现4张牌的处理，保证4张牌的位置是完全正确的
        /// </summary>
        void RectAllCardPstion()
        {
            // Puts the face-up slots on the four captured positions, then splices the server hand
            // onto them in order and hides the masks; the slot arrays need as many entries as the
            // hand.
            if (4 != mOriginCardPostion.Length)
            {
                return;
            }
            for (int i = 0; i < mOriginCardPostion.Length; i++)
            {
                mOpenPokerArray[i].transform.localPosition = mOriginCardPostion[i];
            }

            if (null != mHandCardFromServer)
            {
                for (int i = 0; i < mHandCardFromServer.Count; i++)
                {
                    SpliceCard(mOpenPokerArray[i], mHandCardFromServer[i]);
                    mOpenPokerArray[i].gameObject.SetActive(true);
                    mOpenPokerMaskArray[i].gameObject.SetActive(false);
                }
            }
        }

    }
}
