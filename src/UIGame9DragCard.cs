/*
 * Lets the player peek at a face-down pair by dragging the top card. OnBeginDrag records where the
 * pointer starts, OnDrag moves mCardGo by a damped, clamped offset, and OnEndDrag hands the card
 * to FixedUpdate, which eases it back to either the start point or the reveal point. Pulling far
 * enough during a drag calls StopDrag, which locks dragging, parks the card at the reveal point
 * and shows the other value on mCard2. InitCard must run before any flip or reveal, since those
 * read cardNum. RotateEnd finally turns the pair over to show the chosen value on mCard2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UIGame9DragCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    private class UIGameRoot<T> where T : class
    {
        private T _instance;

        public UIGameRoot(T _instance)
        {
            this._instance = _instance;
        }
    }

    [SerializeField]
    private GameObject mCardGo;
    [SerializeField]
    private Transform mHandStartTf;
    [SerializeField]
    private Transform mThumbStartTf;
    [SerializeField]
    private Button rotateCard;
    [SerializeField]
    private GameObject mCard;
    [SerializeField]
    private GameObject mCard2;

    [SerializeField]
    private GameObject mCardMain;

    private bool mIsDragBack = false;  //是否回弹
    private bool mIsCardBack = false;  //牌是否背面
    public float mBackSpeed = 10.0f;    //拖拽弹回速度
    private Vector2 mDragBackPtn = new Vector2(126, 5);    //牌弹回初始位置
    private Vector2 mDragStartPtn = new Vector2(0, 5);     //牌拖拽初始位置
    public Vector2 mHandBackPtn = new Vector2(197, -200);    //手回弹位置
    public Vector2 mThumbBackPtn = new Vector2(197, -200);   //大拇指回弹位置
    private bool mIsDragCard = true;    //是否还能拖拽
    /// <summary>
    /// True while the return target is the start point; OnEndDrag clears it when the card should
    /// settle at the reveal point, and StartDrag sets it again.
    /// </summary>
    private bool mIsBackStart = true;
    private Vector2 moveOffset = new Vector2(0, 0);//鼠标移动偏移量
    private Vector2 mMoucePtn = new Vector2(0, 0);
    public float mMoveModulus = 20.0f; //跟随晃动偏移量

    public delegate void MThisClick();
    public MThisClick mOnClick;
    bool mIsDragNow = false;

    /// <summary>
    /// Replaced by InitCard: index 0 is the value first shown on mCard and index 1 the value first
    /// shown on mCard2.
    /// </summary>
    int[] cardNum = new[] { 25, 36 };

    /// <summary>
    /// True while mCard shows, or is turning back to, cardNum[0]; OnEnable resets it to true.
    /// </summary>
    private bool cardFont = true;
    /// <summary>
    /// Set true in OnDrag when the card is pulled past the threshold; nothing in this class clears
    /// it.
    /// </summary>
    public static bool card2 = false;

    private void Start()
    {
    }



    private void OnDestroy()
    {

    }
    private void OnEnable()
    {
        // Added in OnEnable and removed in OnDisable, so the listener is registered once per
        // enabled period.
        rotateCard.onClick.AddListener(RotateCard);
        cardFont = true;
    }

    private void OnDisable()
    {
        rotateCard.onClick.RemoveListener(RotateCard);
    }
    private void Update()
    {

    }
    /// <summary>
    /// Eases the card toward its target while mIsDragBack is set. Each step moves mBackSpeed *
    /// Time.deltaTime of the remaining distance: with 10 and a 0.02 s fixed step that is 20%, so a
    /// card 100 units away ends up 80 away. Once x is within 0.1 of the target it snaps there and
    /// easing stops.
    /// </summary>
    private void FixedUpdate()
    {
        if (mIsDragBack)
        {
            // The target is the start point while mIsBackStart holds, otherwise the reveal point.
            Vector3 vec = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 handVec = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 thumbVec = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;

            if (Mathf.Abs(mCardGo.transform.localPosition.x - vec.x) <= 0.1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = vec;
                mIsDragBack = false;
            }

            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, vec, mBackSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// num needs at least two entries; both sprites are set and the rotate button is shown.
    /// </summary>
    public void InitCard(int[] num)
    {
        cardNum = num;
        Debug.Log("当前我的卡牌为" + num[0] + " :" + num[1]);
        UIGame9Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), num[0]);
        UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), num[1]);
        rotateCard.gameObject.SetActive(true);
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name) return;       //解决拖拽卡牌弹回的途中再次拖拽导致偏移的问题

        if (mIsDragCard)
        {
            mIsDragBack = false;

            Vector2 pos = new Vector2();
            // Converts the pointer to the parent's local space; if that fails, the event does
            // nothing.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out pos))
            {
                // Offset from where the drag began, in the same space as mMoucePtn.
                Vector2 tPointOffset = pos - mMoucePtn;
                // The tighter ±65 clamp applies when x grew and y shrank since the previous event,
                // compared against moveOffset; any other direction allows ±80.
                if (tPointOffset.x - moveOffset.x > 0 && tPointOffset.y - moveOffset.y < 0)
                {
                    // Damps the offset by keeping its direction and setting its length to
                    // sqrt(length * mMoveModulus): a 45-unit drag with modulus 20 gives sqrt(900)
                    // = 30, before each axis is clamped.
                    tPointOffset = tPointOffset.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(tPointOffset.x, tPointOffset.y), Vector2.zero)) * mMoveModulus);
                    tPointOffset.x = Mathf.Clamp(tPointOffset.x, -65, 65);
                    tPointOffset.y = Mathf.Clamp(tPointOffset.y, -65, 65);
                }
                else
                {
                    tPointOffset = tPointOffset.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(tPointOffset.x, tPointOffset.y), Vector2.zero)) * mMoveModulus);
                    tPointOffset.x = Mathf.Clamp(tPointOffset.x, -80, 80);
                    tPointOffset.y = Mathf.Clamp(tPointOffset.y, -80, 80);
                }

                // The offset is added to the start point, or to the reveal point once mIsCardBack
                // is set.
                Vector2 targetPtn = !mIsCardBack ? mDragStartPtn + tPointOffset : mDragBackPtn + tPointOffset;
                Vector2 targetThumbPtn = tPointOffset + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                Vector2 targetHandPtn = tPointOffset + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);
                
                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = targetPtn;

                // Stores the raw, undamped offset for the next event's direction test.
                moveOffset = pos - mMoucePtn;

                // A card at 75 or more in x, or 100 in y, from the parent origin ends the peek:
                // the second card is revealed and the rotate button hidden. From the start point
                // at x 0 this needs an offset of at least 75, which only the ±80 clamp allows.
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 75)
                {
                    card2 = true;
                    StopDrag(false);
                    rotateCard.gameObject.SetActive(false);
                }
            }

        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name)
        {
            return;
        }
        // Clears the previous direction reference, so the first OnDrag compares against zero.
        moveOffset = new Vector2(0, 0);
        mIsDragNow = true;   //是否拖拽 

        // Records the pointer start in the parent's local space; OnDrag measures every offset from
        // it.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);

    }

    public void OnEndDrag(PointerEventData eventData)
    {

        if (eventData.pointerDrag.name != this.gameObject.name) return;
        if (mIsDragCard)
        {
            mIsDragBack = true;

            moveOffset = new Vector2(0, 0);

            // A release at |y| ≥ 100, |x| ≥ 130 or |x| ≤ 7 makes the card return to the reveal
            // point, and later drags start from there; any other release returns it to the start
            // point.
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 100 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) <= 7)
            {
                mIsCardBack = true;
                mIsBackStart = false;
            }

        }

        mIsDragNow = false;        //是否拖拽 
    }

    //this按钮
    public void ThisClick()
    {
        // Ignores taps while a drag is in progress, so the end of a drag is not treated as a
        // click. mOnClick must have been set by StartClick.
        if (mIsDragNow)
        {
            return;
        }
        mOnClick();
    }
    /// <summary>
    /// Resets every drag flag and snaps the card to the start point; x then already matches the
    /// target, so the next FixedUpdate ends the easing at once.
    /// </summary>
    public void StartDrag()
    {
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_PEEP_CARD));
    }

    /// <summary>
    /// A true argument returns without changing anything.
    /// </summary>
    public void StopDrag(bool isRotate)
    {
        if (isRotate)
        {
            return;
        }
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;
        Debug.Log("这是横版  停止拖拽后 当前cardFont"+ cardFont +"当前我的牌为" + cardNum[0] + " " + cardNum[1]);
        // mCard2 gets the value mCard is not showing: cardNum[1] while cardFont is true, else
        // cardNum[0].
        if (cardFont)
        {
            UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[1]);
        }
        else
        {
            UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[0]);
        }
        mCard2.SetActive(true);
        Debug.Log(mDragBackPtn+"    ");
    }

    /// <summary>
    /// Adds ThisClick to this object's Button; RemoveAllClick removes it together with every other
    /// listener on that button.
    /// </summary>
    public void StartClick(MThisClick args)
    {
        mOnClick = args;
        GetComponent<Button>().onClick.AddListener(ThisClick);
    }

    public void RemoveAllClick()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Turns mCard edge-on and back over 0.15 s each. The sprite changes only when the second tween
    /// completes, but cardFont flips at once, so the next press turns the card the other way.
    /// </summary>
    private void RotateCard()
    {
        Sequence rotateSeq = DOTween.Sequence();
        if (cardFont)
        {
            rotateSeq.Append(mCard.transform.DORotate(new Vector3(0, 90f, 0), 0.15f)).
            Append(mCard.transform.DORotate(new Vector3(0, 0f, 0), 0.15f).OnComplete(() =>
            {
                UIGame9Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[1]);
            }));
            cardFont = false;
        }
        else
        {
            rotateSeq.Append(mCard.transform.DORotate(new Vector3(0, 90f, 0), 0.15f)).
           Append(mCard.transform.DORotate(new Vector3(0, 0f, 0), 0.15f).OnComplete(() =>
           {
               UIGame9Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[0]);
           }));
            cardFont = true;
        }

    }

    /// <summary>
    /// 两张牌翻转大小逻辑判断
    /// </summary>
    /// <param name="num"></param>
    public void RotateEnd(int[] num)
    {
        // If the card was never revealed, it is snapped to the reveal point. Either way the value
        // follows the current flip state.
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            // (126, 5) equals the initial reveal point mDragBackPtn.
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

    /// <summary>
    /// Turns mCardGo edge-on over 0.3 s, then hides it and shows mCard2, already at 90° and set to
    /// num[i], turning on to 180°; the swap happens while both cards are edge-on. num needs at
    /// least i + 1 entries.
    /// </summary>
    private void RotateC(int[] num, int i)
    {
        Sequence rotateSeq = DOTween.Sequence();
        rotateSeq.Append(mCardGo.transform.DORotate(new Vector3(0, 90f, 0), 0.3f).OnComplete(() =>
        {
            mCardGo.SetActive(false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), num[i]);
            mCard2.SetActive(true);
        })).
            Append(mCard2.transform.DORotate(new Vector3(0, 180, 0), 0.3f));
    }
}
