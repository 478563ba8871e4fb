/*
 * Animates dealing up to four hand cards from a source image out to their slots, and sweeping them
 * back on a fold. Play does not animate anything itself. It stores a start time for one card in
 * mWillMoveTime, and Update polls those times each frame. When a time has passed, Update snaps the
 * card to the source image, shows it at half scale and tweens it to its slot and full scale. Deal
 * sequences are tagged with four string ids per instance, so every public method can kill them;
 * fold tweens are kept in moveTweener instead. Slot positions come from the card images' own local
 * positions on the first initUI, unless SetCardPosition has already supplied them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace Game5
{
    /// <summary>
    /// 手牌发牌动画逻辑
    /// </summary>
    public class UIGame5SendCardAnimation : MonoBehaviour
    {
        /// <summary>
        /// Card images; indices 0 to 3 are used, so the array needs at least four entries.
        /// </summary>
        [SerializeField]
        private Image[] mPokerImage;//手牌

        /// <summary>
        /// Cards fly out from this image's position when dealt and return to it on a fold.
        /// </summary>
        [SerializeField]
        private Image mTargetPokerImage;//起始图片

        /// <summary>
        /// Lets initUI run its body once, whichever public method or Awake calls it first.
        /// </summary>
        bool isInit=false;
        /// <summary>
        /// Set by SetCardPosition so that a later first initUI keeps those positions instead of
        /// reading the images' current positions.
        /// </summary>
        bool isChange = false;
        /// <summary>
        /// Base of this instance's four tween ids, "seq"+mSeqId through "seq"+(mSeqId+3).
        /// </summary>
        private int mSeqId = 0;
        /// <summary>
        /// Index last passed to Play; Update uses it to choose between polling cards 0 to 2 and
        /// polling card 3.
        /// </summary>
        private int curCardCount;

        /// <summary>
        /// Target local positions of the four cards, used as the end of each deal move.
        /// </summary>
        Vector3[] mPosArray = new Vector3[4];
        /// <summary>
        /// Fold tweens: slots 0 to 3 hold each card's move and slots 4 to 7 hold its scale, so they
        /// can be killed later.
        /// </summary>
        Tweener[] moveTweener = new Tweener[8];
        /// <summary>
        /// A value above zero is a pending start time, and -1 marks a card as started or cancelled.
        /// The initial 0 means nothing is pending.
        /// </summary>
        float[] mWillMoveTime = new float[4] { 0f, 0f ,0f,0f};//几乎是同时开始发牌，记录时间
        /// <summary>
        /// Static counter shared by all instances, handing out the base ids.
        /// </summary>
        public static int seqId = 1;
        private void Awake()
        {
            initUI();
        }

        void Start()
        {
        }
        void initUI()
        {
            if (!isInit)
            {
                mSeqId = seqId;
                // Each instance uses ids "seq"+mSeqId up to "seq"+(mSeqId+3), four ids, so the
                // counter advances by 4 and instances created one after another share no id.
                seqId += 4;
                isInit = true;
                // Skipped when SetCardPosition already filled mPosArray, so the custom fan layout
                // is not overwritten.
                if (!isChange)
                {
                    mPosArray[0] = mPokerImage[0].transform.localPosition;
                    mPosArray[1] = mPokerImage[1].transform.localPosition;
                    mPosArray[2] = mPokerImage[2].transform.localPosition;
                    mPosArray[3] = mPokerImage[3].transform.localPosition;
                }
            }
        }
        /// <summary>
        /// Every frame a new sequence is built, and each card whose time has passed is added to it.
        /// Moves are appended, so they run one after another, while scales are inserted at 0 and
        /// run together. Example: if cards 0 and 1 both fall due in the same frame, card 0 moves
        /// during 0 to 0.5 s and card 1 during 0.5 to 1.0 s, and both scale during 0 to 0.4 s.
        /// </summary>
        void Update()
        {
            // This branch polls only cards 0 to 2; card 3 is polled only while curCardCount is
            // exactly 3.
            if (curCardCount < 3)
            {
                Sequence seq = DOTween.Sequence();
                for (int i = 0; i < 3; i++)
                {
                    int e = i;
                    if(mWillMoveTime[e]>0&& mWillMoveTime[e] < Time.time)
                    {
                        // Called once per due card, so the sequence ends up carrying the id of the
                        // highest-index card started this frame.
                        seq.SetId("seq"+ (mSeqId+e));
                        // Marked before tweening so the card is started only once, even though
                        // Update keeps polling.
                        mWillMoveTime[e] = -1;
                        // Placed using the source's world position, then moved to a local-space
                        // slot.
                        mPokerImage[e].transform.position = mTargetPokerImage.transform.position;
                        mPokerImage[e].gameObject.SetActive(true);
                        mPokerImage[e].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        seq.Append(mPokerImage[e].rectTransform.DOLocalMove(mPosArray[e], 0.5f).SetEase(Ease.OutQuart));
                        seq.Insert(0, mPokerImage[e].rectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.4f).SetEase(Ease.OutQuart));
                    }
                }
            }
            else if(curCardCount ==3)
            {
                if (mWillMoveTime[3] > 0 && mWillMoveTime[3] < Time.time)
                {
                    mWillMoveTime[3] = -1;
                    mPokerImage[3].transform.position = mTargetPokerImage.transform.position;
                    mPokerImage[3].gameObject.SetActive(true);
                    mPokerImage[3].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                    Sequence seq = DOTween.Sequence();
                    seq.SetId("seq" + (mSeqId + 3));
                    // Once card 3 lands, it is hidden again if the UIGame5Player two levels up
                    // reports IsPlayerInGame.
                    seq.Append(mPokerImage[3].rectTransform.DOLocalMove(mPosArray[3], 0.5f).SetEase(Ease.OutQuart).OnComplete(() =>
                    {
                        if (transform.parent.parent.GetComponent<UIGame5Player>().IsPlayerInGame)
                        {
                            mPokerImage[3].gameObject.SetActive(false);
                        }
                    }));
                    seq.Insert(0, mPokerImage[3].rectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.4f).SetEase(Ease.OutQuart));
                }
            }          
        }
        /// <summary>
        /// iIndex must be 0 to 3. Example: Play(1, 2f) at Time.time 10 sets card 1 to start at
        /// 10.5, and the card stays hidden until then. All four deal sequences are killed without
        /// completing, so any card in flight stops where it is.
        /// </summary>
        public void Play(int iIndex,float fDelay)
        {
            curCardCount = iIndex;
            initUI();
            DOTween.Kill("seq"+mSeqId,false);
            DOTween.Kill("seq" + (mSeqId+1), false);
            DOTween.Kill("seq" + (mSeqId+2), false);
            DOTween.Kill("seq" + (mSeqId+3), false);

            // Stops only this card's fold move tween, at slot iIndex.
            if (moveTweener[iIndex] !=null&& moveTweener[iIndex].IsActive())
            {
                moveTweener[iIndex].Kill();
                moveTweener[iIndex] = null;
            }
            mWillMoveTime[iIndex] = Time.time + fDelay/4;
            mPokerImage[iIndex].gameObject.SetActive(false);
        }
        /// <summary>
        /// With the defaults, the first three cards are shown in their slots at full scale. isShow
        /// false, or a parent named "PokerGame", only cancels the animations and shows nothing.
        /// </summary>
        public void ShowImmediately(int curCarCount=3, bool isShow = true)
        {
            initUI();
            mWillMoveTime[0] = -1;
            mWillMoveTime[1] = -1;
            mWillMoveTime[2] = -1;
            mWillMoveTime[3] = -1;
            DOTween.Kill("seq" + mSeqId, false);
            DOTween.Kill("seq" + (mSeqId + 1), false);
            DOTween.Kill("seq" + (mSeqId + 2), false);
            DOTween.Kill("seq" + (mSeqId + 3), false);
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            // This return comes after the kills, so animations stop but visibility is left as it
            // is.
            if (gameObject.transform.parent.gameObject.name == "PokerGame")
            {
                return;
            }
            for (int i = 0; i < curCarCount && isShow; i++)
            {
                mPokerImage[i].gameObject.SetActive(true);
                mPokerImage[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Vector3.zero is treated as "no slot known", so a card whose slot is exactly at
                // the local origin keeps its current position.
                if (mPosArray[i]!= Vector3.zero)
                {
                    mPokerImage[i].rectTransform.localPosition = mPosArray[i];
                }
            }
        }
        /// <summary>
        /// 弃牌
        /// </summary>
        public void PlayFold()
        {
            // Cancels everything first so a deal in progress cannot fight the fold tweens. All
            // four cards are then moved to the source, in world space over 1 s, and hidden on
            // arrival, while they shrink to half scale over 0.4 s.
            initUI();
            mWillMoveTime[0] = -1;
            mWillMoveTime[1] = -1;
            mWillMoveTime[2] = -1;
            mWillMoveTime[3] = -1;
            DOTween.Kill("seq" + mSeqId, false);
            DOTween.Kill("seq" + (mSeqId + 1), false);
            DOTween.Kill("seq" + (mSeqId + 2), false);
            DOTween.Kill("seq" + (mSeqId + 3), false);
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                int e = i;
                moveTweener[e] = mPokerImage[e].rectTransform.DOMove(mTargetPokerImage.transform.position, 1.0f).OnComplete(() =>
                {
                    mPokerImage[e].gameObject.SetActive(false);
                }).SetEase(Ease.OutQuart);
                moveTweener[e + 4] = mPokerImage[e].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.OutQuart);
            }
        }

        /// <summary>
        /// Stops pending and running deal and fold animations without changing any card's
        /// visibility, position or scale.
        /// </summary>
        public void InitDate()
        {
            initUI();
            mWillMoveTime[0] = -1;
            mWillMoveTime[1] = -1;
            mWillMoveTime[2] = -1;
            mWillMoveTime[3] = -1;
            DOTween.Kill("seq" + mSeqId, false);
            DOTween.Kill("seq" + (mSeqId + 1), false);
            DOTween.Kill("seq" + (mSeqId + 2), false);
            DOTween.Kill("seq" + (mSeqId + 3), false);
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
        }
        /// <summary>
        /// Fans the cards from ptn with x offsets 0, 30, 60 and 90 and y offsets 0, +7, +4 and -4,
        /// and forces z to 0. Example: ptn (100, 50, 5) gives (100,50,0), (130,57,0), (160,54,0)
        /// and (190,46,0).
        /// </summary>
        public void SetCardPosition(Vector3 ptn)
        {
            mPosArray[0] = new Vector3(ptn.x, ptn.y, 0);
            mPosArray[1] = new Vector3(ptn.x +30, ptn.y +7, 0);
            mPosArray[2] = new Vector3(ptn.x +60, ptn.y + 4, 0);
            mPosArray[3] = new Vector3(ptn.x +90, ptn.y -4, 0);
            isChange = true;
        }
    }
}
