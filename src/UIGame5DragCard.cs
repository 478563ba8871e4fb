/*
 * Lets the player peek at a card by dragging it, while a hand, a thumb and an optional finger
 * graphic move with it. OnBeginDrag records the press point in the parent's rect. OnDrag turns the
 * pointer delta into a compressed, clamped offset and adds it to either the start pose or the back
 * pose. OnEndDrag hands control to FixedUpdate, which eases every piece to a rest pose. Ending a
 * drag at the clamp edge switches to the back pose until StartDrag resets it, and StopDrag forces
 * the back pose and locks dragging.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// StartClick and RemoveAllClick need a Button on this GameObject, and the parent must have a
/// RectTransform because pointer positions are mapped into its local space.
/// </summary>
public class UIGame5DragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    [SerializeField] private GameObject mCardGo; //牌本体
    [SerializeField] private GameObject mHandGo; //手本体
    [SerializeField] private GameObject mThumbGo; //拇指本体
    [SerializeField] private GameObject mFingerGo; //手指本体（按出来的那个
    [SerializeField] private Transform mHandStartTf; //手的解锁位置
    [SerializeField] private Transform mThumbStartTf; //拇指的解锁位置
    [SerializeField] private RectTransform mFingerStartRtf; //手指的解锁位置
    public delegate void MThisClick();
    /// <summary>
    /// Stays null until StartClick sets it, and ThisClick calls it without a check, so StartClick
    /// must come first.
    /// </summary>
    public MThisClick mOnClick;
    public float mBackSpeed = 10; //自动返回的速比

    /// <summary>
    /// Set by StartDrag and cleared only by StopDrag; while false, OnDrag moves nothing and
    /// OnEndDrag starts no return.
    /// </summary>
    private bool mIsDragCard = true; //是否还能抽牌
    private bool mIsDragBack; //是否在自动返回
    /// <summary>
    /// Picks the base pose that OnDrag adds the offset to: false uses mDragStartPtn and the start
    /// transforms, true uses the *BackPtn values.
    /// </summary>
    private bool mIsCardBack; //牌是否返回了
    /// <summary>
    /// Picks FixedUpdate's return targets: true eases to the start pose, false to the back pose.
    /// </summary>
    private bool mIsBackStart = true; //是否已经返回起始点

    public float mDeviation = 0.02f; //偏移值
    public float mFarthestDistance = 200f; //最远距离
    public float mMoveModulus = 20f; //移动比（数值越大，小范围移动阈值越短
    public Vector2 mDragBackPtn = new Vector2(220, 5), mDragStartPtn = new Vector2(0, 5), mHandBackPtn = new Vector2(197, -200),
        mThumbBackPtn = new Vector2(197, -200), mFingerBackPtn = new Vector2(166, -83); //牌及手的回归位置与起始位置
    /// <summary>
    /// Raw pointer delta from the previous OnDrag, before compression; the new delta is compared
    /// with it to find this step's direction.
    /// </summary>
    private Vector2 moveOffset = new Vector2(0, 0); //偏移值

    /// <summary>
    /// Anchor in the parent's local space, set on drag start and shifted by OnDrag to absorb
    /// motion.
    /// </summary>
    private Vector2 mMoucePtn = new Vector2(0,0);

    private bool mIsDragNow; //是否在拖动 用于修复点击在拖拉



    void Start()
    {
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
    void Update()
    {
        //ディバッグ用
        if (Input.GetKeyDown(KeyCode.R))
        {
            StartDrag();
        }
    }
    /// <summary>
    /// Runs only while mIsDragBack is set, and the card's x alone decides when every piece snaps
    /// into place.
    /// </summary>
    private void FixedUpdate()
    {
        if (mIsDragBack)
        {
            Vector3 cardTarget = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 handTarget = mIsBackStart ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 thumbTarget = mIsBackStart ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;
            Vector3 fingerTarget = Vector3.one;
            // fingerTarget only matters when mFingerGo is set. If there is no finger start transform, it
            // stays at Vector3.one.
            if (mFingerStartRtf != null)
            {
                fingerTarget = mIsBackStart ? mFingerStartRtf.anchoredPosition : mFingerBackPtn;
            }

            // Once the card's x is within 0.1 of its target, all pieces snap and easing stops; the
            // Lerps below still run once on this step.
            if (Mathf.Abs(mCardGo.transform.localPosition.x - cardTarget.x) <= 0.1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = cardTarget;
                mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = handTarget;
                mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = thumbTarget;
                if (mFingerGo != null)
                {
                    mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = fingerTarget;
                }
                mIsDragBack = false;
            }

            // Each step closes mBackSpeed * deltaTime of the gap: with 10 and a 0.02 s step that
            // is 20%, so a 100-unit gap goes to 80, then 64.
            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, cardTarget, mBackSpeed * Time.deltaTime);
            mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition, thumbTarget, mBackSpeed * Time.deltaTime);
            if (mFingerGo != null)
            {
                mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition, fingerTarget, mBackSpeed * Time.deltaTime);
            }
            mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mHandGo.transform.GetComponent<RectTransform>().anchoredPosition, handTarget, mBackSpeed * Time.deltaTime);
        }
    }

    //ドラッグ移動中　
    public void OnDrag(PointerEventData eventData)
    {
        // Reacts only when the dragged object has this GameObject's name.
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        if (mIsDragCard)
        {
            // Stops any return still under way so it does not pull against the pointer.
            mIsDragBack = false;
            Vector2 localPtn = new Vector2();
            if(RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out localPtn))
            {
                Vector2 pt = localPtn - mMoucePtn;
                Vector2 cardPos = Vector2.zero;
                Vector2 thumbPos = Vector2.zero;
                Vector2 fingerPos = Vector2.zero;
                Vector2 handPos = Vector2.zero;
                // True when this step, measured against the previous delta, did not go right or
                // did not go down.
                if (pt.x - moveOffset.x <= 0 || pt.y - moveOffset.y >= 0)
                {
                    // Shrinks the delta to length sqrt(d * mMoveModulus) and then clamps each axis
                    // to ±65. With a modulus of 20, d = 20 stays 20 and d = 80 becomes 40. A
                    // straight-down d = 245 becomes 70 and is clamped to -65. A zero delta stays
                    // zero.
                    pt = pt.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(pt.x, pt.y), Vector2.zero)) * mMoveModulus);
                    pt.x = Mathf.Clamp(pt.x, -65, 65);
                    pt.y = Mathf.Clamp(pt.y, -65, 65);

                    cardPos = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    thumbPos = mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    if (mFingerGo != null)
                    {
                        fingerPos = mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    }
                    handPos = mHandGo.transform.GetComponent<RectTransform>().anchoredPosition;

                    // If the card is already left of -10 and above 15, it holds still and the
                    // anchor moves to localPtn - moveOffset, so the next delta restarts from the
                    // previous one.
                    if (cardPos.x < -10 && cardPos.y > 15)
                    {
                        cardPos = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                        thumbPos = mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition;
                        if (mFingerGo != null)
                        {
                            fingerPos = mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition;
                        }
                        handPos = mHandGo.transform.GetComponent<RectTransform>().anchoredPosition;
                        mMoucePtn = localPtn - moveOffset;
                    }
                    else
                    {
                        cardPos = mIsCardBack ? mDragBackPtn + pt : mDragStartPtn + pt;
                        thumbPos = pt + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                        if (mFingerStartRtf != null)
                        {
                            fingerPos = pt + (mIsCardBack ? mFingerBackPtn : mFingerStartRtf.anchoredPosition);
                        }
                        handPos = pt + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                        moveOffset = localPtn - mMoucePtn;
                    }
                }
                else
                {
                    // Movement right and down always follows the pointer.
                    pt = pt.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(pt.x, pt.y), Vector2.zero)) * mMoveModulus);
                    pt.x = Mathf.Clamp(pt.x, -65, 65);
                    pt.y = Mathf.Clamp(pt.y, -65, 65);
                    cardPos = mIsCardBack ? mDragBackPtn + pt : mDragStartPtn + pt;
                    thumbPos = pt + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    if (mFingerStartRtf != null)
                    {
                        fingerPos = pt + (mIsCardBack ? mFingerBackPtn : mFingerStartRtf.anchoredPosition);
                    }
                    handPos = pt + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                    moveOffset = localPtn - mMoucePtn;
                }

                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = cardPos;
                mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = thumbPos;
                if (mFingerGo != null)
                {
                    mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = fingerPos;
                }
                mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = handPos;
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) == 60 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) == 65)
                {
                    mIsDragBack = false;
                }
            }
        }
    }
    //ドラッグ開始
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        moveOffset = Vector2.zero; //偏移値を0に
        mIsDragNow = true; //ドラック中に
        // The anchor OnDrag measures from; clearing moveOffset first makes the first OnDrag
        // compare against zero.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.transform.parent.gameObject.GetComponent<RectTransform>(), 
            eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }
    //ドラッグ終了時
    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            // Only an exact edge value counts. From the start pose, y is 5 plus a clamped -65,
            // giving -60, and x is 0 ± 65, giving ±65. Pulling fully down or sideways therefore
            // switches to the back pose, and the return eases there instead of to the start pose.
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) == 60 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) == 65)
            {
                mIsCardBack = true;
                mIsBackStart = false;
            }
        }
        mIsDragNow = false;
    }


    public void ThisClick()
    {
        // Clicks are ignored between OnBeginDrag and OnEndDrag.
        if (mIsDragNow)
            return;
        mOnClick();
    }

    //開始
    public void StartDrag()
    {
        // Every piece is placed at its start pose directly, so FixedUpdate snaps on its first
        // step, where the card's x already equals 0, and clears mIsDragBack. The finger stays put
        // if either finger reference is missing.
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;
        mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = mThumbStartTf.GetComponent<RectTransform>().anchoredPosition;
        if (mFingerGo != null)
        {
            if (mFingerStartRtf != null)
            {
                mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = mFingerStartRtf.anchoredPosition;
            }
        }
        mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = mHandStartTf.GetComponent<RectTransform>().anchoredPosition;
        // Plays the peek sound through the shared managers on every call, including the R-key path
        // in Update.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_PEEP_CARD));

    }

    /// <summary>
    /// Puts every piece in the back pose at once and disables dragging; mIsBackStart is left
    /// unchanged.
    /// </summary>
    public void StopDrag()
    {
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;
        mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = mThumbBackPtn;
        if (mFingerGo != null)
        {
            mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = mFingerBackPtn;
        }
        mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = mHandBackPtn;
    }

    public void StartClick(MThisClick args)
    {
        mOnClick = args;
        // Each call adds another listener, so two calls make one click run mOnClick twice; the
        // callback itself is replaced, not combined.
        transform.GetComponent<Button>().onClick.AddListener(ThisClick);
    }

    public void RemoveAllClick()
    {
        // Clears every listener on the Button, including any added elsewhere, while mOnClick stays
        // assigned.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
}
