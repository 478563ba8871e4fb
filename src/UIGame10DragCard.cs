/*
 * Runs a card-peek gesture: the player drags a face card that follows the pointer with a damped,
 * clamped offset. Once the card moves far enough, the second card image is drawn and dragging
 * stops. Drag events set flags that FixedUpdate reads to ease the card back toward a start or back
 * anchor after release. cardNum holds the pair given by InitCard, cardFont tracks which one the
 * front card shows, and the rotate button flips between them with DOTween. RotateEnd finishes with
 * a flip that hides the dragged card and shows mCard2, while StartClick and ThisClick forward
 * clicks to a caller-supplied delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIGame10DragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    //共享数据
    public delegate void MThisClick();
    [SerializeField]
    private GameObject mCardGo;                       //拖拽物
    [SerializeField]
    private Transform mHandStartTf;            //初始状态手
    [SerializeField]
    private Transform mThumbStartTf;         //初始状态大拇指
    [SerializeField]
    private Button rotateCard;                       //点击翻转
    /// <summary>
    /// True while FixedUpdate is easing the card back; OnDrag clears it so the pointer takes over.
    /// </summary>
    private bool mIsDragBack;                        //是否过渡中
    /// <summary>
    /// Chooses the drag anchor: false uses mDragStartPtn and true uses mDragBackPtn.
    /// </summary>
    private bool mIsCardBack;
    public float mBackSpeed = 10f;                   //回退速度

    //正向拖拽用
    private Vector2 mDragBackPtn = new Vector2(126, 5);      //终点坐标点
    private Vector2 mDragStartPtn = new Vector2(0, 5);       //起始点坐标

    public Vector2 mHandBackPtn = new Vector2(197, -200);           //手坐标
    public Vector2 mThumbBackPtn = new Vector2(197, -200);          //大拇指坐标

    //逆向拖拽用
    private bool mIsDragCard = true;                                //是拖拽还是显示
    /// <summary>
    /// Picks FixedUpdate's easing target: true eases to mDragStartPtn and false eases to
    /// mDragBackPtn.
    /// </summary>
    private bool mIsBackStart = true;                               //表达返回动画起点
    [SerializeField]
    private GameObject mCard;
    [SerializeField]
    private GameObject mCard2;
    [SerializeField]
    private GameObject mCardMain;


    //增加拖拽距离
    private Vector2 moveOffset = new Vector2(0,0);                    //每一帧移动距离
    Vector2 mMoucePtn = new Vector2(0, 0);                            //拖拽开始位置
    public float mMoveModulus = 20;                                    //移动系数

    /// <summary>
    /// Pair of card values: index 0 is drawn on the front first and index 1 is the other card.
    /// Every reader indexes 0 and 1, so arrays need at least two entries.
    /// </summary>
    int[] cardNum = new int[] { 25, 36 };
    public static bool card2 = false;
    /// <summary>
    /// True while mCard shows cardNum[0]; reset on each enable.
    /// </summary>
    bool cardFont = true;       //正面为真
    public UIGame10DragCard()
    {

    }

    void Start()
    {

    }

    void OnDestroy()
    {

    }

    void OnEnable()
    {
        rotateCard.onClick.AddListener(RotateCard);
        cardFont = true;
    }

    void OnDisable()
    {
        rotateCard.onClick.RemoveListener(RotateCard);
    }

    void Update()
    {


    }

    void FixedUpdate()
    {
        //拖拽返回过渡期
        if (mIsDragBack)
        {
            // The target is the start anchor (0,5) while mIsBackStart is true, else the back
            // anchor (126,5). Easing runs in FixedUpdate, where Time.deltaTime is the fixed step;
            // with mBackSpeed 10 and a 0.02 s step, each step moves the card 20% of the remaining
            // way.
            Vector3 mTemDragStartPtn = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 mTemHandBackPtn = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 mTemThumbBackPtn = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;

            //去尾
            if (Mathf.Abs(mCardGo.transform.localPosition.x - mTemDragStartPtn.x) <= 0.1f)
            {
                // Lerp only approaches the target, so once x is within 0.1 the card snaps onto it
                // and the flag is cleared to end the easing.
                mCardGo.transform.GetComponent<RectTransform>().localPosition = mTemDragStartPtn; //进入选择状态
                //停止坐标更新
                mIsDragBack = false;
            }

            //坐标更新
            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, mTemDragStartPtn, mBackSpeed * Time.deltaTime);

        }
    }

    /// <summary>
    /// Stores the pair and draws num[0] on the front card, so cardFont's default of true matches
    /// what is shown.
    /// </summary>
    public void InitCard(int[] num)
    {
        cardNum = num;

        Debug.Log("进入 横版 卡牌偷看拼接 当前数字为" + cardNum[0] + " :" + cardNum[1]);
        UIGame10Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), num[0]);
        rotateCard.gameObject.SetActive(true);

    }

    public void OnDrag(PointerEventData eventData)
    {

        // Only drags started on an object with this GameObject's name are handled; the same check
        // guards the begin and end handlers.
        if (eventData.pointerDrag.name != gameObject.name)
            return;

        if (mIsDragCard)                                                                //显示状态响应滑动
        {
            // Stops any return easing so the pointer alone positions the card.
            mIsDragBack = false;

            Vector2 mActualPos = new Vector2();
            // Converts the pointer into the parent's local space, the same space mMoucePtn was
            // captured in at drag start, so mDifPtn is the offset since the drag began.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mActualPos))
            {
                Vector2 mDifPtn = mActualPos - mMoucePtn;
                Vector2 mCardPtn = Vector2.zero;

                Vector2 mThumbPtn = Vector2.zero;
                Vector2 mHandPtn = Vector2.zero;
                // Compares the offset with the previous call's offset. Movement left or up allows
                // ±80, while movement that is both right and down allows only ±65.
                if (mDifPtn.x - moveOffset.x <= 0 || mDifPtn.y - moveOffset.y >= 0)
                {
                    //计算增量系数;  
                    mDifPtn = (mDifPtn.normalized) * Mathf.Sqrt((Mathf.Abs(Vector2.Distance(new Vector2(mDifPtn.x, mDifPtn.y), Vector2.zero))) * mMoveModulus);
                    // Before clamping, the length is damped to sqrt(length × mMoveModulus) in the
                    // same direction: a 45-unit pull gives sqrt(900) = 30, and a 180-unit pull
                    // gives 60.
                    mDifPtn.x = Mathf.Clamp(mDifPtn.x, -80, 80);
                    mDifPtn.y = Mathf.Clamp(mDifPtn.y, -80f, 80);


                    mCardPtn = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                        // The damped offset is added to the anchor the card currently rests on.
                        mCardPtn = (!mIsCardBack) ? mDragStartPtn + mDifPtn : mDragBackPtn + mDifPtn;
                    mThumbPtn = mDifPtn + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                    mHandPtn = mDifPtn + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);
                   
                    // Stores the raw offset, not the damped one, for the next direction check.
                    moveOffset = mActualPos - mMoucePtn;
                }
                else
                {
                    //计算增量系数;  
                    mDifPtn = (mDifPtn.normalized) * Mathf.Sqrt((Mathf.Abs(Vector2.Distance(new Vector2(mDifPtn.x, mDifPtn.y), Vector2.zero))) * mMoveModulus);
                    mDifPtn.x = Mathf.Clamp(mDifPtn.x, -65, 65);
                    mDifPtn.y = Mathf.Clamp(mDifPtn.y, -65f, 65);


                    mCardPtn = !mIsCardBack ? mDragStartPtn + mDifPtn : mDragBackPtn + mDifPtn;
                    mThumbPtn = mDifPtn + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                    mHandPtn = mDifPtn + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);

                    moveOffset = mActualPos - mMoucePtn;
                }           

                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mCardPtn;


                // Peek threshold: at |y| ≥ 70 or |x| ≥ 60 the drag ends for good. From the start
                // anchor (0,5), a straight 180-unit pull to the right reaches x = 60 and triggers
                // it.
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 70 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 60)
                {
                    // Static flag raised on reveal so other code can read it; StopDrag(false) then
                    // draws mCard2, and the rotate button is hidden.
                    card2 = true;
                    StopDrag(false);
                    rotateCard.gameObject.SetActive(false);
                }
            }

        }
    }

    bool mIsDragNow;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
            return;

        ////进入拖拽状态
        moveOffset = Vector2.zero;
        // ThisClick ignores clicks while this is set.
        mIsDragNow = true;
        // Captures the drag origin in the parent's local space; every OnDrag offset is measured
        // from it.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
            return;
        ////停止拖拽
        if (mIsDragCard)
        {
            // Starts easing back on release. The target stays as it was unless the card ended at
            // |y| ≥ 100 or |x| ≥ 130, which switches both anchor and target to the back position.
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130)
            {
                mIsCardBack = true;
                mIsBackStart = false;
            }

        }

        mIsDragNow = false;
    }

    #region UIGame7MainPage接口
    //接收共享类
    public MThisClick mOnClick;

    //点击调用此处
    public void ThisClick()
    {
        // Clicks during a drag are dropped; otherwise the delegate set by StartClick is invoked.
        if (mIsDragNow)
            return;
        mOnClick();
    }

    //Card响应Start(复位)
    public void StartDrag()
    {
        ////开始逆向拖拽准备
        mIsDragCard = true;
        // Re-arms the peek: dragging is turned on, the card is anchored at the start and the
        // easing target is set to the start position.
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;

        ////开始正向拖拽准备
        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_SEE));
    }

    //Card响应Stop
    public void StopDrag(bool isRotate)
    {
        // A rotate stop changes nothing; only a non-rotate stop reveals the second card.
        if (isRotate)
        {
            return;
        }
        mIsDragCard = false;
        mIsDragBack = false;
        //设置成向里拖拽的开始位置
        mCardGo.transform.localPosition = mDragBackPtn;

        mIsCardBack = true;
        mIsDragNow = false;


        // mCard2 gets the value the front is not showing: with cardFont true the front shows
        // cardNum[0], so mCard2 gets cardNum[1].
        if (cardFont)
        {
            Debug.Log("当横版前第二场卡牌的数字为:" + cardNum[1]);
            UIGame10Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[1]);
        }
        else
        {
            Debug.Log("当横版前第二场卡牌的数字为:" + cardNum[1]);
            UIGame10Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[0]);
        }
        mCard2.SetActive(true);
    }

    //Card响应Click(左右互搏)
    public void StartClick(MThisClick args)
    {
        mOnClick = args;
        // Adds a listener on each call, so calling it twice invokes ThisClick twice per click;
        // RemoveAllClick clears them.
        transform.GetComponent<Button>().onClick.AddListener(ThisClick);
    }

    //结束使用必须移除所有监听事件Left/Right
    public void RemoveAllClick()
    {
        // Removes every listener on this Button, including any not added by StartClick.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }


    void RotateCard()
    {
        // Each flip turns the card edge-on (90° on Y) in 0.15 s and back in 0.15 s, swapping the
        // sprite when the second turn completes. cardFont toggles at once, before the animation
        // ends.
        Sequence seq = DOTween.Sequence();
        if (cardFont)
        {
            seq.Append(mCard.transform.DORotate(new Vector3(0, 90, 0), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 0), 0.15f).OnComplete(() =>
            {
                UIGame10Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[1]);

            }));
            cardFont = false;
        }
        else
        {
            seq.Append(mCard.transform.DORotate(new Vector3(0, 90, 0), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 0), 0.15f).OnComplete(() =>
            {

                UIGame10Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[0]);
            }));
            cardFont = true;
        }
    }
    public void RotateEnd(int[] num)
    {
        // Both branches pick the same index: num[1] while cardFont is true and num[0] otherwise.
        // In peek mode the card is first moved to (126,5), the back anchor.
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            RotateC(num, cardFont ? 1 : 0);
        }
        else
        {
            Debug.Log("打开了第二张牌");
            if (cardFont)
            {
                Debug.Log("右边显示");
                RotateC(num, 1);
            }
            else
            {
                Debug.Log("反面显示");
                RotateC(num, 0);
            }
        }
    }

    void RotateC(int[] num, int i)
    {
        Debug.Log("看牌结束 当前第二张牌显示为" + num[i]);
        Sequence seq = DOTween.Sequence();
        // After a 0.3 s turn to edge-on, the dragged card is hidden, and mCard2 is set edge-on,
        // drawn with num[i] and shown. mCard2 then turns on to 180° in another 0.3 s, since the
        // sequence runs the two steps in order.
        seq.Append(mCardGo.transform.DORotate(new Vector3(0, 90, 0), 0.3f).OnComplete(() =>
        {
            mCardGo.SetActive(false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            UIGame10Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), num[i]);
            mCard2.SetActive(true);
        }));
        seq.Append(mCard2.transform.DORotate(new Vector3(0, 180, 0), 0.3f));
    }

    #endregion
}
