/*
 * A UI card the player peels up by dragging, then turns to show one of two numbers. OnBeginDrag
 * records where the pointer started in the parent's local space. OnDrag turns the pointer offset
 * into a damped, clamped shift, turns that a quarter turn and places the card. OnEndDrag makes
 * FixedUpdate ease the card back, either to its start point or, after a far release, to the half
 * point. Lifting the card past a smaller limit during a drag calls StopDrag, which locks dragging
 * and shows mCard2. The rotate button toggles cardFont, which chooses the cardNum entry shown on
 * mCard, and RotateEnd/RotateC then replace mCardGo with mCard2 showing the chosen entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame9DragCards : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    //点击
    public MThisClick mOnClick;
    /// <summary>
    /// Callback type kept in mOnClick and called with no arguments by ThisClick.
    /// </summary>
    public delegate void MThisClick();

    //卡牌组件
    [SerializeField]
    private GameObject mCardGo;//卡牌对象
    /// <summary>
    /// Set by StartDrag and OnEndDrag, and cleared by OnDrag, StopDrag or the FixedUpdate snap;
    /// while it is true FixedUpdate moves the card toward its target.
    /// </summary>
    private bool mIsDragBack;//是否开始拖拽卡牌回位
    public float mBackSpeed = 10f;//卡牌归位速度
    public float mMoveModulus = 20f;//拖拽位移系数

    [SerializeField]
    private Transform mHandStartTf;//手起始坐标
    [SerializeField]
    private Transform mThumbStartTf;//大拇指起始坐标

    //顺时针方向转动90度
    [SerializeField]
    private Button rotateCard;

    
    private bool mIsDragCard = true;//是否可以拖拽卡片
    /// <summary>
    /// Resting point once the card counts as flipped or has been parked by StopDrag; RotateEnd
    /// writes the same (126, 5) directly.
    /// </summary>
    private Vector2 mDragBackPtn = new Vector2(126, 5);//拖拽到一半卡牌归位坐标
    private Vector2 mDragStartPtn = new Vector2(0, 5);//开始拖拽卡牌起始坐标
    /// <summary>
    /// Cleared only by a far release in OnEndDrag, which sends the card to the half point instead
    /// of the start.
    /// </summary>
    private bool mIsBackStart = true;//卡牌归位回起始坐标 还是归位回一半坐标
    public Vector2 mHandBackPtn = new Vector2(197, -200);//卡牌归位回起始坐标
    public Vector2 mThumbBackPtn = new Vector2(197, -200);//卡牌归位回起始坐标
    /// <summary>
    /// Chooses which base point OnDrag adds the drag shift to.
    /// </summary>
    private bool mIsCardBack;//判断当前是否是翻转卡牌
    private bool mIsDragNow;//判断是否是在拖拽卡片
    private Vector2 moveOffset = new Vector2(0, 0);//x，y的偏移距离
    /// <summary>
    /// Pointer position in the parent's local space at drag start; OnDrag measures every shift from
    /// it.
    /// </summary>
    private Vector2 mMoucePtn = new Vector2(0,0);//抓卡牌一开始计算点坐标

    [SerializeField]
    private GameObject mCard;//用来校验
    [SerializeField]
    private GameObject mCard2;//用来校验
    [SerializeField]
    private GameObject mCardMain;//用来校验
    /// <summary>
    /// Defaults until InitCard replaces the array; entries 0 and 1 are always read, so the array
    /// needs at least two.
    /// </summary>
    private int[] cardNum = new[] { 25 ,36};
    /// <summary>
    /// True while mCard shows cardNum[0], as InitCard leaves it; RotateCard toggles it and OnEnable
    /// resets it to true.
    /// </summary>
    bool cardFont = true;


    void Start()
    {
       
    }

    void OnDestroy()
    {
        
    }

    private void OnEnable()
    {
        // Added on enable and removed in OnDisable, so repeated enabling does not stack handlers.
        rotateCard.onClick.AddListener(RotateCard);
        cardFont = true;
    }

    private void OnDisable()
    {
        rotateCard.onClick.RemoveListener(RotateCard);
    }

    void Update()
    {
        
    }

    void FixedUpdate()
    {
        if (mIsDragBack)
        {
            Vector2 tagPtn = mIsBackStart ? mDragStartPtn : mDragBackPtn;//获取想要归位的坐标
            Vector2 tagHandPtn = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;//获取想要归位的坐标
            Vector2 tagThumbPtn = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;//获取想要归位的坐标
            //如果距离小于0.1的距离就直接归位到目标坐标
            if (Mathf.Abs(mCardGo.transform.localPosition.x - tagPtn.x) <= 0.1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = tagPtn;
                mIsDragBack = false;
            }
            //平滑移动到指定坐标来达到归位效果
            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, tagPtn, mBackSpeed * Time.deltaTime);
        }
    }

    //初始化卡牌传数字
    public void InitCard(int[] num)
    {
        // The array itself is kept, so StopDrag and RotateCard later read entries 0 and 1 from it.
        cardNum = num;
        UIGame9Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), num[0]);
        UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), num[1]);
        rotateCard.gameObject.SetActive(true);

    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drag events count only when the dragged object has this object's name.
        if (eventData.pointerDrag.name != gameObject.name)
            return;

        //是否可以拖拽水平卡牌
        if (mIsDragCard)
        {
            mIsDragBack = false;//停止归位
            Vector2 localMousePosition = new Vector2();//记录当前鼠标相对于卡牌转化的坐标
            // Converts the pointer into the same space as mMoucePtn; if the conversion fails, the
            // card does not move this frame.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out localMousePosition))
            {
                Vector2 directionPtn = localMousePosition - mMoucePtn;
                //先初始化
                Vector2 tagCardPtn = Vector2.zero;
                Vector2 tagThumbCardPtn = Vector2.zero;
                Vector2 tagHandCardPtn = Vector2.zero;

                //得到x,y的偏移量 
                //当单方向上(x,y)发生折返，就执行当前判断
                if (directionPtn.x - moveOffset.x <= 0 || directionPtn.y - moveOffset.y >= 0)
                {
                    //防止抓卡牌那有突变
                    directionPtn = directionPtn.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(directionPtn.x, directionPtn.y), Vector2.zero)) * mMoveModulus);
                    // Limits the shift to ±150 in x and ±100 in y before the base point is added.
                    directionPtn.x = Mathf.Clamp(directionPtn.x, -150, 150);
                    directionPtn.y = Mathf.Clamp(directionPtn.y, -100, 100);
                    tagCardPtn = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    tagCardPtn = !mIsCardBack ? mDragStartPtn + directionPtn : mDragBackPtn + directionPtn;
                    tagThumbCardPtn = directionPtn + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                    tagHandCardPtn = directionPtn + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);
                    moveOffset = localMousePosition - mMoucePtn;
                }
                else//不存在则正跑正的累积
                {
                    //防止抓卡牌那有突变
                    directionPtn = directionPtn.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(directionPtn.x, directionPtn.y), Vector2.zero)) * mMoveModulus);
                    directionPtn.x = Mathf.Clamp(directionPtn.x, -150, 150);
                    directionPtn.y = Mathf.Clamp(directionPtn.y, -100, 100);
                    tagCardPtn = !mIsCardBack ? mDragStartPtn + directionPtn : mDragBackPtn + directionPtn;
                    tagThumbCardPtn = directionPtn + (!mIsCardBack ? mThumbStartTf.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn);
                    tagHandCardPtn = directionPtn + (!mIsCardBack ? mHandStartTf.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn);
                    moveOffset = localMousePosition - mMoucePtn;
                }

                //防止手指拉倒上面那个牌是11  所以就直接翻转一下就行了
                Vector2 tagCardPtn2 = tagCardPtn;
                float len = tagCardPtn2.magnitude;
                float nx = tagCardPtn2.x / len;
                float ny = tagCardPtn2.y / len;
                tagCardPtn = new Vector2(0, 0);// 这里就是原始向量
                tagCardPtn.x = len * (nx * 0f - ny * 1f);
                tagCardPtn.y = len * (ny * 0f + nx * 1f);
                tagCardPtn = tagCardPtn * -1;


                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = tagCardPtn;

                //当提起超过一定范围就可以播放动效，并且回归原处
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 85 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 58)
                {
                    Debug.Log("当前卡牌已经被抬开");
                    // Static flag shared by every instance; nothing here clears it.
                    card2 = true;
                    StopDrag(false);
                    rotateCard.gameObject.SetActive(false);
                }
            }
        }
    }

    //进入实现开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
            return;

        // Resets the offset, so the first OnDrag compares against zero.
        moveOffset = Vector2.zero;//设置偏移为0
        mIsDragNow = true;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera,out mMoucePtn);//计算相对坐标
    }

    //退出时实现归位
    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != gameObject.name)
            return;

        //当水平能拖动放下则归位
        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;//设置偏移为0

            //如果牌抬起超过一定范围就翻转该牌
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 200 || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 130)
            {
                //让卡牌翻转到另一边去
                mIsCardBack = true;
                mIsBackStart = false;
            }
        }
        // Cleared even when dragging is locked, so ThisClick responds again.
        mIsDragNow = false;
    }

    //点击该卡牌
    public void ThisClick()
    {
        // A click that arrives while a drag is in progress is dropped.
        if (mIsDragNow)
            return;
        mOnClick();
    }
    public static bool card2 = false;
    #region 对外方法
    //开始拖拽
    public void StartDrag()
    {
        // Returns the card to its unlifted start state, places it at the start point and plays the
        // deal sound.
        mIsDragCard = true;
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;
        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;
        //发牌声
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_PEEP_CARD));
    }

    //停止拖拽
    public void StopDrag(bool isRotate)
    {
        // A true argument leaves every field unchanged.
        if (isRotate)
            return; 
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false; 
        mCardGo.transform.localPosition = mDragBackPtn;

        Debug.Log("这是竖版  停止拖拽后 当前cardFont"+ cardFont+ "当前我的牌为"+ cardNum[0]+" "+ cardNum[1]);
        // mCard2 gets the number mCard is not showing: with cardFont true mCard shows cardNum[0],
        // so mCard2 gets cardNum[1].
        if (cardFont)
        {
            UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[1]);
        }
        else
        {
            UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[0]);
        }
        mCard2.SetActive(true);
    }

    //实现该卡牌的点击
    public void StartClick(MThisClick args)
    {
        mOnClick = args;
        // Each call adds another listener; RemoveAllClick removes them together with any other
        // listeners on the Button.
        transform.GetComponent<Button>().onClick.AddListener(ThisClick);
    }

    //去除当前卡牌点击事件
    public void RemoveAllClick()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
    #endregion

    private class UIGameRoot<T> where T : class
    {
        private T _instance;

        public UIGameRoot(T _instance)
        {
            this._instance = _instance;
        }
    }
   

    //顺时针方向转动90度
    private void RotateCard()
    {
        // The image is swapped first, then the card turns to (90, 0, 90) and back to (0, 0, 90)
        // over 0.15 s each, so the new face appears during a 0.3 s flip; cardFont changes at once,
        // not when the tween ends.
        Sequence mySequence = DOTween.Sequence();
        if (cardFont)
        {
            UIGame9Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[1]);
            mySequence.Append(mCard.transform.DORotate(new Vector3(90,0,90), 0.15f)).Append(mCard.transform.DORotate(new Vector3( 0, 0, 90), 0.15f).OnComplete(() => {
                Debug.Log("当前mycard上面显示的是" + cardNum[1]);
            }));
            cardFont = false;
            Debug.Log("当前旋转到反面" + cardFont);
        }
        else
        {
            UIGame9Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[0]);
            mySequence.Append(mCard.transform.DORotate(new Vector3(90, 0, 90), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0.15f).OnComplete(() => {
                
            })); ;
            cardFont = true;
            Debug.Log("当前旋转到zheng面"+ cardFont);
        }
    }

    /// <summary>
    /// While dragging is still allowed the card has not been lifted, so it is first moved to the
    /// half position and shows the value the top card is not showing.
    /// </summary>
    public void RotateEnd(int[] num)
    {
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            // Index 1 while cardFont is true, so the revealed number is the one mCard is not
            // showing.
            RotateC(num, cardFont ? 1 : 0);
            return;
        }
        Debug.Log("打开了第二张牌");
        Debug.Log("当前坐标背景" + mCardGo.transform.localPosition);
        // Gives the same index as the unlifted case but leaves the card where StopDrag parked it.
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

    //旋转动画
    private void RotateC(int[] num,int i)
    {
        Sequence mySequence = DOTween.Sequence();
        // Tween durations are zero, so there is no visible turn. On completion mCardGo is hidden,
        // mCard2 takes its angle and num[i] and is shown, and the second step turns mCard2 to (0,
        // 180, −90).
        mySequence.Append(mCardGo.transform.DORotate(new Vector3(0, 90, -90), 0f).OnComplete(() => {
            mCardGo.SetActive(false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, -90));
            UIGame9Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), num[i]);
            mCard2.SetActive(true);
        })).Append(mCard2.transform.DORotate(new Vector3(0, 180, -90), 0f));
    }
}
