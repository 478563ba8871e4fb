/*
 * Runs a two-card peek on a UI. The player drags a covering card image, which moves by a damped
 * and rotated offset. Once it passes a threshold, dragging locks and a second card image is
 * revealed. Unity's drag callbacks split the work: OnBeginDrag records the start point, OnDrag
 * moves the card and checks the reveal threshold, and OnEndDrag starts a glide back that
 * FixedUpdate runs. A rotate button flips which of the two InitCard values shows on the rotating
 * card, and cardFont tracks this so StopDrag and RotateEnd put the other value on the back card.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UIGame10DragCards : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    [SerializeField]
    private GameObject mCardGo; //隐藏牌
    [SerializeField]
    private Transform mHandStartTf;
    [SerializeField]
    private Transform mThumbStartTf;
    /// <summary>
    /// Fraction of the remaining gap the glide in FixedUpdate covers per physics step; with 10 and
    /// Unity's default 0.02 s fixed step, each step closes 20% of the distance.
    /// </summary>
    public float mBackSpeed = 10;
    /// <summary>
    /// Scales the square-root damping in OnDrag: a raw drag of 80 units with 20 becomes sqrt(80 *
    /// 20) = 40 units of card travel.
    /// </summary>
    public float mMoveModulus = 20;

    [SerializeField]
    private UnityEngine.UI.Button rotateCard;

    [SerializeField]
    private GameObject mCard; //旋转牌
    [SerializeField]
    private GameObject mCard2; //背面牌
    [SerializeField]
    private GameObject mCardMain;//正面牌
    /// <summary>
    /// Static, so it is shared by all instances; OnDrag sets it true when the reveal threshold is
    /// crossed, and this class never clears it.
    /// </summary>
    public static bool card2 = false;
    private Vector2 mDragBackPtn = new Vector2(126, 5); //牌到底下的坐标

    private Vector2 mDragStartPtn = new Vector2(0, 5); //拖拽的坐标

    public Vector2 mHandBackPtn = new Vector2(197, -200);

    public Vector2 mThumbBackPtn = new Vector2(197, -200);  //大拇指罚下的位置
    /// <summary>
    /// Cleared by StopDrag after the reveal; while it is false, OnDrag and OnEndDrag leave the card
    /// alone.
    /// </summary>
    bool mIsDragCard = true; //是否能被拖拽

    bool mIsDragBack; //是否为拖拽翻牌

    bool mIsCardBack;  //是否牌到了地下

    /// <summary>
    /// Chooses the glide target in FixedUpdate: true returns to mDragStartPtn, false goes to
    /// mDragBackPtn.
    /// </summary>
    bool mIsBackStart = true;  //是否为刚开始，牌还没拖起时

    /// <summary>
    /// True from OnBeginDrag until OnEndDrag or StopDrag, so ThisClick ignores clicks that arrive
    /// while a drag is under way.
    /// </summary>
    bool mIsDragNow;

    public delegate void MThisClick();

    public MThisClick mOnClick;
    /// <summary>
    /// Raw drag delta, stored only in OnDrag's else branch and reset to zero at the start and end
    /// of every drag.
    /// </summary>
    Vector2 moveOffset = new Vector2(0,0);//偏移量
    Vector2 mMoucePtn = new Vector2(0, 0);
    /// <summary>
    /// Index 0 is shown on mCard by InitCard and index 1 is the other card; InitCard replaces the
    /// whole array.
    /// </summary>
    int[] cardNum = new int[] { 12, 34 };

    /// <summary>
    /// True while mCard shows cardNum[0]; RotateCard toggles it and OnEnable resets it.
    /// </summary>
    bool cardFont = true;  //true为正面

    private void Start()
    {
        
    }
    private void OnDestroy()
    {

    }
    private void OnEnable()
    {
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
    private void FixedUpdate()
    {
        if (mIsDragBack)
        {
            Vector3 toPtn = mIsBackStart ? mDragStartPtn : mDragBackPtn;
            Vector3 threePtn = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
            Vector3 fourPtn = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;
            // Only x is compared, so the card snaps and the glide stops once x is within 0.1 of
            // the target.
            if (Mathf.Abs(mCardGo.transform.localPosition.x - toPtn.x) <= 0.1f)
            {
                mCardGo.transform.GetComponent<RectTransform>().localPosition = toPtn;
                mIsDragBack = false;
            }
            // Lerp covers a fixed fraction of the remaining gap each step, so the card eases in
            // and relies on the snap above to finish.
            mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition, toPtn, mBackSpeed * Time.deltaTime);
        }
    }

    public void InitCard(int[] num)
    {
       cardNum = num;
        UIGame10Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), num[0]);
        rotateCard.gameObject.SetActive(true);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Events whose dragged object has another name are ignored; the match is by name only.
        if (eventData.pointerDrag.name != this.gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            mIsDragBack = false; //拖拽时 取消返回动画
            Vector2 mMoucePos;
            mMoucePos = new Vector2();
            // Converted into the parent's local space, as OnBeginDrag did for mMoucePtn, so the
            // subtraction below gives the drag delta.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePos))
            {
                Vector2 movePos = mMoucePos - mMoucePtn;
                Vector2 finalPos = Vector2.zero;
                Vector2 finalPos2 = Vector2.zero;
                Vector2 finalPos3 = Vector2.zero;
                // Both branches damp and clamp alike; only the else branch is taken when the delta
                // grew in x and fell in y against moveOffset, and only it stores the raw delta.
                if (movePos.x - moveOffset.x <= 0 || movePos.y - moveOffset.y >= 0)
                {
                    // Keeps the direction and makes the length sqrt(distance * mMoveModulus), then
                    // clamps x to ±150 and y to ±100; a raw (0, -125) with 20 becomes (0, -50).
                    movePos = movePos.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(movePos.x, movePos.y), Vector2.zero)) * mMoveModulus);
                    movePos.x = Mathf.Clamp(movePos.x, -150f, 150f);
                    movePos.y = Mathf.Clamp(movePos.y, -100, 100f);

                    finalPos = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition;
                    // The offset is added to the back point once the card has been sent there,
                    // otherwise to the start point.
                    finalPos = mIsCardBack ? mDragBackPtn + movePos : mDragStartPtn + movePos;

                    finalPos2 = movePos + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    finalPos3 = movePos + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                }
                else
                {
                    movePos = movePos.normalized * Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(movePos.x, movePos.y), Vector2.zero)) * mMoveModulus);
                    movePos.x = Mathf.Clamp(movePos.x, -150f, 150f);
                    movePos.y = Mathf.Clamp(movePos.y, -100, 100f);

                    finalPos = mIsCardBack ? mDragBackPtn + movePos : mDragStartPtn + movePos;

                    finalPos2 = movePos + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
                    finalPos3 = movePos + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
                    moveOffset = mMoucePos - mMoucePtn;
                }
                Vector2 pos = finalPos;
                float length = pos.magnitude;//求模长
                float cos = pos.x / length;
                float sin = pos.y / length;
                // Rotates by -90 degrees, so (x, y) becomes (y, -x); the start point (0, 5) plus
                // (0, -50) is (0, -45), which becomes (-45, 0).
                finalPos = new Vector2((length * (cos * 0f - sin * 1f)), (length * (sin * 0f + cos * 1f))) * -1;
                mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = finalPos;
                // Reveal at 85 in y or 58 in x: StopDrag(false) locks dragging and shows the back
                // card, and hiding the rotate button freezes which card is shown.
                if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 85
                    || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 58)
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
        // Clears the stored offset and records where the drag began, for OnDrag to subtract.
        moveOffset = Vector2.zero;
        mIsDragNow = true;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out mMoucePtn);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.pointerDrag.name != this.gameObject.name)
        {
            return;
        }
        if (mIsDragCard)
        {
            mIsDragBack = true;
            moveOffset = Vector2.zero;
            // Beyond 200 in y or 110 in x, the glide target becomes the back point, and later
            // drags start from there.
            if (Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.y) >= 200
             || Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition.x) >= 110)
            {
                mIsCardBack = true;
                mIsBackStart = false;
            }
        }
        mIsDragNow = false;
    }
    public void ThisClick()
    {
        if (mIsDragNow)
        {
            return;
        }
        mOnClick();
    }
    public void StartDrag()
    {
        mIsDragCard = true;
        // The card is placed at mDragStartPtn below, so the next FixedUpdate snaps at once and
        // ends this glide.
        mIsDragBack = true;
        mIsCardBack = false;
        mIsBackStart = true;

        //拖拽图片初始未知
        mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;
        LMMonoSingleton<SoundManager>.GetInstance()
             .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_SEE));
    }
    public void StopDrag(bool isRotate)
    {
        // With isRotate true nothing changes.
        if (isRotate) {
            return;
        }
        mIsDragCard = false;
        mIsDragBack = false;
        mIsCardBack = true;
        mIsDragNow = false;
        // Parks the card at the back point; the glide is off so FixedUpdate leaves it there.
        mCardGo.transform.localPosition = mDragBackPtn;
        Debug.Log("结束拖拽了 当前cardFont" + cardFont);
        // The back card gets the value not on mCard: with cardFont true, mCard shows cardNum[0],
        // so mCard2 gets cardNum[1].
        if (cardFont)
        {
            UIGame10Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[1]);
        }
        else
        {
            UIGame10Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), cardNum[0]);
        }
        mCard2.SetActive(true);
        Debug.Log(mDragBackPtn + "    ");
    }
    public void StartClick(MThisClick args)
    {
        mOnClick = args;
        // Each call adds another listener, so calling twice runs ThisClick twice per click until
        // RemoveAllClick.
        transform.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(ThisClick));
    }
    public void RemoveAllClick()
    {
        // Also removes listeners that other code added to this Button.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
    private void RotateCard()
    {
        Sequence se = DOTween.Sequence();
        Debug.Log("当前及旋转按钮 偷看牌  cardFont" + cardFont);
        // The image is swapped before the tween runs; mCard turns edge-on over 0.15 s, then snaps
        // back flat with z 90 kept, and cardFont flips so the next press shows the other value.
        if (cardFont)  //左侧
        {
            UIGame10Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[1]);
            se.Append(mCard.transform.DORotate(new Vector3(90, 0, 90), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0).OnComplete(() =>
            {
                Debug.Log("111111现在底牌为" + cardNum[1]);
            }));
            Debug.Log("-----1111111---现在底牌为" + cardNum[1]);
            cardFont = false;

        }
        else      //右侧
        {
            UIGame10Root.GetInstance().SpliceCard(mCard.GetComponent<Image>(), cardNum[0]);
            se.Append(mCard.transform.DORotate(new Vector3(90, 0, 90), 0.15f)).Append(mCard.transform.DORotate(new Vector3(0, 0, 90), 0).OnComplete(() =>
            {
                Debug.Log("222222现在底牌为" + cardNum[0]);
            }));
            Debug.Log("--------222222现在底牌为" + cardNum[0]);
            cardFont = true;
        }
    }
    /// <summary>
    /// If the player never dragged far enough, the card is forced to the bottom position first. The
    /// index follows which card the rotate button left showing.
    /// </summary>
    public void RotateEnd(int[] num)
    {
        if (mIsDragCard)
        {
            Debug.Log("没打开第二张牌");
            mCardGo.transform.localPosition = new Vector3(126, 5, 0);
            // Same index rule as the else branch: 1 while cardFont is true, else 0.
            RotateC(num, cardFont ? 1 : 0);
        }
        else
        {
            Debug.Log("打开了第二张牌");
            Debug.Log("当前坐标背景" + mCardGo.transform.localPosition);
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

    private void RotateC(int[] num,int i)
    {
        Sequence se = DOTween.Sequence();
        // Both tweens take zero time; the OnComplete hides the covering card, puts num[i] on
        // mCard2 and shows it, and Join starts mCard2's rotation at the same moment.
        se.Append(mCardGo.transform.DORotate(new Vector3(0, 90, -90), 0).OnComplete(() =>
        {
            mCardGo.SetActive(false);
            mCard2.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, -90));
            UIGame10Root.GetInstance().SpliceCard(mCard2.GetComponent<Image>(), num[i]);
           
    
             mCard2.SetActive(true);
        })).Join(mCard2.transform.DORotate(new Vector3(0, 180, -90), 0));
    }

}
