/*
 * Lets the player drag a card to peek at it, then either springs it back or, past a threshold,
 * sends it to an opened position. OnBeginDrag records the pointer's start point, and OnDrag moves
 * the card on local X and Z by a damped offset from its anchor. OnEndDrag decides whether the card
 * opened and sets mIsDragBack, so FixedUpdate eases the card to the start or end anchor. StartDrag
 * and StopDrag reset flags and position, and clicks invoke onClick, which needs a double click
 * until the card is opened.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIPointDragCard : MonoBehaviour ,IDragHandler , IEndDragHandler ,IBeginDragHandler, IPointerClickHandler
{

    /// <summary>
    /// 开牌上下限
    /// </summary>
    [SerializeField]
    private float m_OpenCardX = 0.32f;
    /// <summary>
    /// Together with m_OpenCardX, the distance from the local origin on X or Z at which releasing
    /// the card counts as opening it.
    /// </summary>
    [SerializeField]
    private float m_OpenCardY = 0.19f;

    [SerializeField]
    private GameObject mCardGo;
    /// <summary>
    /// mBackSpeed scales each lerp step toward the anchor; mMoveModulus sets how strongly drag
    /// distance is compressed in OnDrag.
    /// </summary>
    public float mBackSpeed = 10;
    public float mMoveModulus = 20;

    /// <summary>
    /// mIsDragCard allows dragging. mIsDragBack makes FixedUpdate pull the card to an anchor, and
    /// mIsBackStart picks the start anchor over the end anchor for that pull. mIsCardBack makes
    /// drags measure from the end anchor.
    /// </summary>
    private bool mIsDragCard = true;
    private bool mIsDragBack = false;
    private bool mIsBackStart = true;
    private bool mIsCardBack = false;
    private bool mIsDragNow = false;

    [SerializeField]
    private Transform m_CardStartTf;
    [SerializeField]
    private Transform m_CardEndTf;
    [SerializeField]
    private float m_CardMoveMultiple;

    Vector2 moveOffset = new Vector2(0, 0);
    Vector2 mMoucePtn = new Vector2(0, 0);

    /// <summary>
    /// Bounds on the card's local X and Z while dragging.
    /// </summary>
    float _fHandMaxPstX = 0.46f;
    float _fHandMaxPstY = 0.38f;
    float _fHandMinPstX = -0.46f;
    float _fHandMinPstY = -0.38f;

    /// <summary>
    /// With the next field, marks a corner region (X at or below -0.1 and Z at or above 0.07) that
    /// a dragged card may not enter.
    /// </summary>
    float _fHandLimitLeftPstX = -0.1f;
    float _fHandLimitUpPstY = 0.07f;

    public System.Action onClick;         //点击回调

    /// <summary>
    /// At -1 this is more than 1 s before any Time.time value, so the first click can never count
    /// as the second half of a double click.
    /// </summary>
    float _fLastClickTime = -1;           //最后一次被点击的时间
    float _fDoubleClickTimeInterval = 0.4f;     //双击最小间隔时间

    // Use this for initialization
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

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        if (mIsDragBack)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so with mBackSpeed 10 and a
            // 0.02 s step the card covers 20% of the remaining gap per step. Once X and Z are both
            // within 0.00375 of the anchor, it snaps there and the pull stops; Y is not compared.
            Vector3 mLerpPos = mIsBackStart ? m_CardStartTf.localPosition : m_CardEndTf.localPosition;
            if ((Mathf.Abs(mCardGo.transform.localPosition.x - mLerpPos.x) <= 0.00375f)
                && (Mathf.Abs(mCardGo.transform.localPosition.z - mLerpPos.z) <= 0.00375f))
            {
                mCardGo.transform.localPosition = mLerpPos;
                mIsDragBack = false;
            }
            // 只在FixedUpdate中修改Transform.Position相关信息.在高帧数机器上差值加了.速度就很快了.需要时间统一修改成一样的
            mCardGo.transform.localPosition = Vector3.Lerp(mCardGo.transform.localPosition, mLerpPos, mBackSpeed * Time.deltaTime);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drag events proceed only when the dragged object's name equals this object's name; the
        // comparison is by name, not by reference.
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        if (mIsDragCard)
        {
            // Stops any spring-back so the drag and FixedUpdate do not both move the card.
            mIsDragBack = false;

            Vector2 mMoveOffset;
            mMoveOffset = new Vector2();
            //把点击位置转换为本地坐标
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoveOffset))
            {
                Vector2 mNum2;
                //计算偏移量
                mNum2 = mMoveOffset - mMoucePtn;

                Vector3 targetPst = Vector3.zero;
                Vector3 v3Temp = Vector3.zero;
                Vector3 mDragPst = Vector3.zero;

                //当超过牌滑动半径限制后成曲线
                mNum2 = mNum2.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(mNum2.x, mNum2.y), Vector2.zero)) * mMoveModulus);

                // The raw offset keeps its direction but its length L becomes sqrt(L ×
                // mMoveModulus), so larger drags move the card less and less: with modulus 20, a
                // length of 5 gives 10 and 80 gives 40. Screen X maps to local X and screen Y to
                // local Z, scaled by m_CardMoveMultiple and added to the anchor the card currently
                // uses.
                mDragPst = new Vector3(mNum2.x, 0, mNum2.y) * m_CardMoveMultiple;
                targetPst = mCardGo.transform.localPosition;
                targetPst = mIsCardBack ? m_CardEndTf.localPosition + mDragPst : m_CardStartTf.localPosition + mDragPst;
                targetPst.x = Mathf.Clamp(targetPst.x, _fHandMinPstX, _fHandMaxPstX);
                targetPst.z = Mathf.Clamp(targetPst.z, _fHandMinPstY, _fHandMaxPstY);

                // A clamped target inside the corner region is pushed to an edge. If the card
                // already sits left of the X limit, it slides along the Z limit; if it already
                // sits above the Z limit, it slides along the X limit; otherwise it moves by the
                // shorter distance. Example: target (-0.2, 0.1) gives distLeft 0.1 and distUp
                // 0.03, so Z becomes 0.07. Equal distances snap to the corner point.
                if (targetPst.x <= _fHandLimitLeftPstX && targetPst.z >= _fHandLimitUpPstY)
                {
                    if (mCardGo.transform.localPosition.x < _fHandLimitLeftPstX)
                    {
                        targetPst.z = _fHandLimitUpPstY;
                    }
                    else if (mCardGo.transform.localPosition.z > _fHandLimitUpPstY)
                    {
                        targetPst.x = _fHandLimitLeftPstX;
                    }
                    else
                    {
                        float distLeft = _fHandLimitLeftPstX - targetPst.x;
                        float distUp = targetPst.z - _fHandLimitUpPstY;
                        if (distLeft > distUp)
                        {
                            targetPst.z = _fHandLimitUpPstY;
                        }
                        else if (distLeft < distUp)
                        {
                            targetPst.x = _fHandLimitLeftPstX;
                        }
                        else
                        {
                            targetPst.x = _fHandLimitLeftPstX;
                            targetPst.z = _fHandLimitUpPstY;
                        }
                    }
                }

                moveOffset = mMoveOffset - mMoucePtn;
                mCardGo.transform.localPosition =  targetPst;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        moveOffset = Vector2.zero;
        mIsDragNow = true;
        //把点击位置转换为一个本地坐标
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
        {
            return;
        }

        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;

        // The threshold is tested on the card's absolute local position, not its offset from the
        // start anchor. Once the card opens, the spring-back target becomes the end anchor and
        // further drags are ignored until StartDrag.
        if (Mathf.Abs(mCardGo.transform.localPosition.x) >= m_OpenCardX
            || Mathf.Abs(mCardGo.transform.localPosition.z) >= m_OpenCardY)
        {
            //开牌
            mIsCardBack = true;
            mIsBackStart = false;
            mIsDragCard = false;
        }
    }

    mIsDragNow = false;
}

    /// <summary>
    /// Shows the card and its parent, places the card at the start anchor and re-enables dragging.
    /// mIsDragBack is set while the card already sits at that anchor, so FixedUpdate snaps it and
    /// clears the flag.
    /// </summary>
    public void StartDrag()
    {
        this.gameObject.SetActive(true);
        mCardGo.transform.parent.gameObject.SetActive(true);
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.transform.localPosition = m_CardStartTf.localPosition;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_PEEP_CARD));
    }

    /// <summary>
    /// Hides the card and its parent and leaves the card in the opened state at the end anchor,
    /// with dragging off.
    /// </summary>
    public void StopDrag()
    {
        this.gameObject.SetActive(false);
        mCardGo.transform.parent.gameObject.SetActive(false);
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.localPosition = m_CardEndTf.localPosition;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        float t = Time.time;         //当前时间
        // While the card can still be dragged, onClick fires only for a click within 0.4 s of the
        // previous one; after it opens, every click fires onClick. The time is recorded on every
        // click, including one that fired.
        if (mIsDragCard)
        {
            Debug.LogFormat("last : {0} ---- cur : {1} ---- : clip time : {2} ", _fLastClickTime, t, t - _fLastClickTime);
            if ((t - _fLastClickTime) < _fDoubleClickTimeInterval)
            {
                if (onClick != null) { onClick(); }
            }
        } 
        else
        {
            if (onClick != null) { onClick(); }
        }

        _fLastClickTime = t;   //刷新最后一次被点击的时间
    }
}
