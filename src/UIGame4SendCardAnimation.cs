/*
 * Animates the two cards of one seat being dealt in and folded away. Play only stores a due time
 * per card. Update polls each frame and, once that time has passed, starts the card at the target
 * image's position at half scale and tweens it back to its saved slot at full size. PlayFold sends
 * both cards to the target and hides them, ShowImmediately puts them at rest at once, and InitDate
 * only cancels pending work. Every entry point first kills this instance's two id-tagged DOTween
 * sequences.
 */
using UnityEngine;
using ClientProto;
using TexaspokerProto;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4SendCardAnimation : MonoBehaviour
{
    [SerializeField]
    private Image[] mPokerImage;

    [SerializeField]
    private Image mTargetPokerImage;

    private bool isInit;

    /// <summary>
    /// Shared counter that gives each instance a block of two sequence ids. It advances by 2 per
    /// initialized instance, so the first instance gets 1 and 2 and the next gets 3 and 4.
    /// </summary>
    public static int seqId = 1;

    private int mSeqId;

    /// <summary>
    /// Resting local positions of the two cards, captured once in initUI before any animation moves
    /// them.
    /// </summary>
    private Vector3[] mPosArray = new Vector3[2];

    private Tweener[] moveTweener = new Tweener[2];

    /// <summary>
    /// Per-card due time in Time.time seconds. A value of 0 or below means no deal is pending for
    /// that card.
    /// </summary>
    private float[] mWillMoveTime = new float[2];

    void Awake()
    {
        initUI();
    }

    void Start()
    {
    }

    private void initUI()
    {
        // The flag lets every public method call initUI even if Awake has not run yet, while ids
        // are taken and positions captured only once.
        if (!isInit)
        {
            mSeqId = seqId;
            seqId += 2;

            isInit = true;

            mPosArray[0] = mPokerImage[0].transform.localPosition;
            mPosArray[1] = mPokerImage[1].transform.localPosition;
        }
    }

    void Update()
    {
        // The due time is set to -1 first, so this block runs once per scheduled deal and not on
        // later frames.
        if (mWillMoveTime[0] > 0 && mWillMoveTime[0] < Time.time)
        {
            mWillMoveTime[0] = -1;
            mPokerImage[0].transform.position = mTargetPokerImage.transform.position;
            mPokerImage[0].gameObject.SetActive(true);

            mPokerImage[0].transform.localScale = new Vector3(0.5f,0.5f,0.5f);

            Sequence mSequence = DOTween.Sequence();
            // Tagging the sequence with the instance's id lets Play and the reset methods kill it
            // later by the same id string.
            mSequence.SetId<Sequence>("seq" + mSeqId);
            mSequence.Append(mPokerImage[0].rectTransform.DOLocalMove(mPosArray[0], 0.5f).SetEase(Ease.OutBack));
            // Insert at time 0 runs the 0.4 s scale-up together with the 0.5 s move instead of
            // after it.
            mSequence.Insert(0, mPokerImage[0].rectTransform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack));
        }
        if (mWillMoveTime[1] > 0 && mWillMoveTime[1] < Time.time)
        {
            mWillMoveTime[1] = -1;
            mPokerImage[1].transform.position = mTargetPokerImage.transform.position;
            mPokerImage[1].gameObject.SetActive(true);

            mPokerImage[1].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            Sequence mSequence = DOTween.Sequence();
            mSequence.SetId<Sequence>("seq" + (mSeqId + 1));
            Debug.LogError("seq:" + mSequence.id);
            mSequence.Append(mPokerImage[1].rectTransform.DOLocalMove(mPosArray[1], 0.5f).SetEase(Ease.OutBack));
            mSequence.Insert(0, mPokerImage[1].rectTransform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack));
        }
    }

    public void Play(int iIndex, float fDelay)
    {
        initUI();
        // Both card sequences are killed without completing, not only the one being replayed, so a
        // running deal stops where it is.
        DOTween.Kill("seq" + mSeqId, false);
        DOTween.Kill("seq" + (mSeqId + 1), false);

        if (moveTweener[iIndex] != null && moveTweener[iIndex].IsActive())
        {
            moveTweener[iIndex].Kill(false);
            moveTweener[iIndex] = null;
        }

        // The caller's delay is divided by four, so a delay of 2 s starts the deal 0.5 s from now.
        // The card stays hidden until Update reveals it.
        mWillMoveTime[iIndex] = Time.time + fDelay / 4;

        mPokerImage[iIndex].gameObject.SetActive(false);

    }

    public void ShowImmediately()
    {
        initUI();
        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;
        DOTween.Kill("seq" + mSeqId, false);
        DOTween.Kill("seq" + (mSeqId + 1), false);
        for (int i = 0; i < moveTweener.Length; i++)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                moveTweener[i].Kill(false);
                moveTweener[i] = null;
            }
        }
        mPokerImage[0].gameObject.SetActive(true);
        mPokerImage[0].transform.localScale = new Vector3(1, 1, 1);
        // A zero saved position counts as not captured, and in that case the card keeps its
        // current local position.
        if (mPosArray[0] != Vector3.zero)
        {
            mPokerImage[0].rectTransform.localPosition = mPosArray[0];
        }

        mPokerImage[1].gameObject.SetActive(true);
        mPokerImage[1].transform.localScale = new Vector3(1, 1, 1);
        if (mPosArray[1] != Vector3.zero)
        {
            mPokerImage[1].rectTransform.localPosition = mPosArray[1];
        }
    }

    public void PlayFold()
    {
        initUI();
        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;
        DOTween.Kill("seq" + mSeqId, false);
        DOTween.Kill("seq" + (mSeqId + 1), false);
        for (int i = 0; i < moveTweener.Length; i++)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                moveTweener[i].Kill(false);
                moveTweener[i] = null;
            }
        }

        // Both cards fly in world space to the target over 1 s and are hidden when they arrive.
        // The tweeners are kept so a later call can kill them.
        moveTweener[0] = mPokerImage[0].rectTransform.DOMove(mTargetPokerImage.transform.position, 1).SetEase(Ease.OutBack).OnComplete(delegate
        {
            mPokerImage[0].gameObject.SetActive(false);
        });
         moveTweener[1] = mPokerImage[1].rectTransform.DOMove(mTargetPokerImage.transform.position, 1).SetEase(Ease.OutBack).OnComplete(delegate
        {
            mPokerImage[1].gameObject.SetActive(false);
        });
    }

    public void InitDate()
    {
        initUI();
        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;
        DOTween.Kill("seq" + mSeqId, false);
        DOTween.Kill("seq" + (mSeqId + 1), false);
        for (int i = 0; i < moveTweener.Length; i++)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                moveTweener[i].Kill(false);
                moveTweener[i] = null;
            }
        }
    }
}
