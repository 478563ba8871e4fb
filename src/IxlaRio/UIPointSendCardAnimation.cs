/*
 * Deals up to four card images from a shared target image out to their resting spots, and can pull
 * them back again. The resting spots come from the images' starting local positions, unless
 * SetCardPosition filled in a fanned layout before the first initUI. Play only stores a due time
 * for a card. Update later snaps each due card to the target at half scale and tweens it to its
 * spot at full scale inside a DOTween sequence. Each instance reserves four sequence ids from a
 * shared counter, so the cancel paths can kill only its own sequences by id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace IxlaRio
{
    /// <summary>
    /// uipoint send card ani.
    /// </summary>
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        /// <summary>
        /// 牌 衣.
        /// </summary>
        [SerializeField]
        private Image[] mPokerImage;
        /// <summary>
        /// 目标位置 图片.
        /// </summary>
        [SerializeField]
        private Image mTargetPokerImage;
        /// <summary>
        /// 是否 完成初始化.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Set by SetCardPosition; while true, initUI leaves mPosArray as written instead of
        /// reading the images' scene positions.
        /// </summary>
        private bool isChange = false;

        private int mSeqId;

        /// <summary>
        /// Shared by all instances: each initUI takes the current value and adds 4, so the first
        /// instance uses ids 1–4 and the second uses 5–8.
        /// </summary>
        public static int seqId = 1;



        /// <summary>
        /// 牌 位置.
        /// </summary>
        private Vector3[] mPosArray = new Vector3[4];
        /// <summary>
        /// Slots 0–3 hold PlayFold's move tweens for cards 0–3, and slots 4–7 hold their scale
        /// tweens.
        /// </summary>
        private Tweener[] moveTweener = new Tweener[8];
        /// <summary>
        /// Start time for each card, compared against Time.time. Update acts only on positive
        /// values that have already passed, and -1 marks a card as started or cancelled.
        /// </summary>
        private float[] mWillMoveTime = new float[4];

        private int curCardCount;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        private void Awake()
        {
            initUI();
        }


        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// Initu the i.
        /// </summary>
        private void initUI()
        {
            if (!isInit)
            {
                mSeqId = seqId;
                seqId+=4;
                isInit = true;
                if (!isChange)
                {
                    mPosArray[0] = mPokerImage[0].transform.localPosition;
                    mPosArray[1] = mPokerImage[1].transform.localPosition;
                    mPosArray[2] = mPokerImage[2].transform.localPosition;
                    mPosArray[3] = mPokerImage[3].transform.localPosition;
                }
            }
        }

        private void Update()
        {
            // Cards 0–2 are checked together, so several due cards join one sequence; card 3 has
            // its own branch with a completion callback.
            if(curCardCount<3)
            {
                var mySeq = DOTween.Sequence();
                
                for (int i = 0; i < 3; i++)
                {
                    int iIndex = i;
                    if (mWillMoveTime[iIndex] > 0 && mWillMoveTime[iIndex] < Time.time)
                    {
                        // The id ends up as that of the last due card in this frame; for example,
                        // cards 0 and 1 both due gives "seq"+(mSeqId+1).
                        mySeq.SetId("seq"+(mSeqId + i));
                        mWillMoveTime[iIndex] = -1f;
                        mPokerImage[iIndex].transform.position = mTargetPokerImage.transform.position;
                        mPokerImage[iIndex].gameObject.SetActive(true);
                        mPokerImage[iIndex].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                       
                        // Append runs the moves one after another, while Insert at 0 starts every
                        // scale tween at the sequence start. With two cards due, the second card
                        // moves from 0.5s to 1.0s, and both finish scaling by 0.4s.
                        mySeq.Append(mPokerImage[iIndex].rectTransform.DOLocalMove(mPosArray[iIndex], 0.5f).SetEase(Ease.OutCubic));
                        mySeq.Insert(0, mPokerImage[iIndex].rectTransform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutCubic));
                    }
                }
            }
            else if(curCardCount == 3)
            {
                
                if (mWillMoveTime[3] > 0 && mWillMoveTime[3] < Time.time)
                {
                    mWillMoveTime[3] = -1f;
                    mPokerImage[3].transform.position = mTargetPokerImage.transform.position;
                    mPokerImage[3].gameObject.SetActive(true);
                    mPokerImage[3].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    var mySeq = DOTween.Sequence();
                    mySeq.SetId("seq"+(mSeqId + 3));
                    mySeq.Append(mPokerImage[3].rectTransform.DOLocalMove(mPosArray[3], 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
                    {
                        // If the UIPointPlayer two parents up reports IsPlayerInGame, the fourth
                        // card is hidden as soon as it lands; otherwise it stays shown.
                        if (transform.parent.parent.GetComponent<UIPointPlayer>().IsPlayerInGame)
                        {
                            mPokerImage[3].gameObject.SetActive(false);
                        }
                    }));
                    mySeq.Insert(0, mPokerImage[3].rectTransform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutCubic));
                }
            }
            

        }

        /// <summary>
        /// Schedules card iIndex (0–3) to start after a quarter of fDelay; for example, fDelay 2
        /// starts it 0.5s later. It first kills all four of this instance's sequences, which stops
        /// any card still moving from an earlier Play, and hides the card until Update brings it
        /// in.
        /// </summary>
        public  void Play(int iIndex, float fDelay)
        {
            curCardCount = iIndex;
            initUI();
            DOTween.Kill("seq"+mSeqId);
            DOTween.Kill("seq" + (mSeqId+1));
            DOTween.Kill("seq" + (mSeqId+2));
            DOTween.Kill("seq" + (mSeqId+3));
            //停止移动动画
            if (moveTweener[iIndex] != null && moveTweener[iIndex].IsActive())
            {
                moveTweener[iIndex].Kill();
                moveTweener[iIndex] = null;
            }
            //重置
            mWillMoveTime[iIndex] = Time.time + fDelay / 4.0f;
            mPokerImage[iIndex].gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the immediately.
        /// </summary>
        /// <param name="curCarCount">Cur car count.</param>
        public  void ShowImmediately(int curCarCount = 3,bool isShow = true)
        {
            initUI();
            mWillMoveTime[0] = -1;
            mWillMoveTime[1] = -1;
            mWillMoveTime[2] = -1;
            mWillMoveTime[3] = -1;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill();
                    moveTweener[i] = null;
                }
            }
            // Under a parent named "PokerGame", the call only cancels animations and leaves the
            // cards as they are.
            if (transform.parent.gameObject.name=="PokerGame")
            {
                return;
            }
            for (int i = 0; i < curCarCount && isShow; i++)
            {
                mPokerImage[i].gameObject.SetActive(true);
                mPokerImage[i].transform.localScale = new Vector3(1, 1, 1);
                // A zero entry counts as unset, so that card keeps its current position.
                if (mPosArray[i] != Vector3.zero)
                {
                    mPokerImage[i].rectTransform.localPosition = mPosArray[i];
                }
            }
        }

        /// <summary>
        /// Plays the fold.
        /// </summary>
        public  void PlayFold()
        {
            // After cancelling, every card moves back to the target's world position over 1s,
            // shrinks to half scale in 0.4s, and hides when its move ends. Storing the tweens in
            // moveTweener lets the cancel paths kill them.
            initUI();
            mWillMoveTime[0] = -1;
            mWillMoveTime[1] = -1;
            mWillMoveTime[2] = -1;
            mWillMoveTime[3] = -1;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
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
                int iIndex = i;

                moveTweener[iIndex] = mPokerImage[iIndex].rectTransform.DOMove(mTargetPokerImage.transform.position, 1.0f).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    mPokerImage[iIndex].gameObject.SetActive(false);
                });
                moveTweener[iIndex + 4] = mPokerImage[iIndex].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.OutCubic);

            }
        }

        public void InitDate()
        {
            initUI();
            mWillMoveTime[0] = -1;
            mWillMoveTime[1] = -1;
            mWillMoveTime[2] = -1;
            mWillMoveTime[3] = -1;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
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
		   /// SeCards the position.
		   /// </summary>
		   /// <param name="ptn">Ptn.</param>
		public void SetCardPosition(Vector3 ptn)
        {
            // Fans the spots out from ptn with x steps of 30 and y offsets of 0, +7, +4 and -4.
            // For example, ptn (100, 50) gives (100,50), (130,57), (160,54) and (190,46).
            this.mPosArray[0] = new Vector3(ptn.x, ptn.y, 0);
            this.mPosArray[1] = new Vector3(ptn.x + 30, ptn.y + 7, 0);
            this.mPosArray[2] = new Vector3(ptn.x + 60, ptn.y + 4, 0);
            this.mPosArray[3] = new Vector3(ptn.x + 90, ptn.y - 4, 0);
            isChange = true;
        }
    }

}
