/*
 * Lets the player peek at two hole cards by dragging upward on a root panel, which scrubs a paused
 * "checkCard" animation to match the drag. OpenCheckCardPage sets the two card textures and an
 * auto-close deadline. The pointer handlers, wired onto the root's ButtonPointerDown in Start,
 * move mMoveNormalizedTime between 0 and 1. On release, Update either plays the clip on to its end
 * and pops the page, or plays it back to the start, at one normalized unit per real second. A
 * quick tap, or reaching the deadline, pops the page at once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UICheckCardPage : MonoBehaviour
{
    /// <summary>
    /// Used three ways: the seconds a press must last to count as a drag, the drag progress above
    /// which a release closes the page, and the extra time the page stays fully open before
    /// popping.
    /// </summary>
    public const float CLOSE_PAGE_SHOW_NORMALIZEDTIME = 0.5f;
    [SerializeField]
    private Animator ani;
    [SerializeField]
    private GameObject mRoot;
    [SerializeField]
    private Vector2 mTouchPoint;
    [SerializeField]
    private Material mCard1;
    [SerializeField]
    private Material mCard2;


    private float mMoveNormalizedTime;
    private bool isWillClosePage;
    
    private float mTouchTime;
    private Vector3 mStartLocalPosition;
    private Vector3 mStartLocalScale;
    private float mRootHeight;
    private float mCloseTime;

    /// <summary>
    /// Maps drag progress onto the clip: progress 1 plays it at 0.75 of its length, and progress
    /// 0.5 at 0.375.
    /// </summary>
    public const float OPEN_A = 0.75f;
    /// <summary>
    /// Real time of the last release, or -1 while pressed or dragging, which keeps Update from
    /// moving the clip.
    /// </summary>
    private float mStopSeeTime = -1;

    // Use this for initialization
    void Start()
    {
        mStartLocalPosition = mRoot.transform.localPosition;
        mStartLocalScale = mRoot.transform.localScale;
        mMoveNormalizedTime = 0.0f;
        // Speed 0 freezes the animator, so the clip only moves when Play is called with an
        // explicit normalized time.
        ani.speed = 0;
        ani.Play("checkCard", 0, mMoveNormalizedTime);

        Debug.LogError("width:" + Screen.width+":"+Screen.height);
        // On a 1080x1920 screen this gives 1920/1080*1136+1, about 2020.4, which OnDrag uses to
        // shift the root down as it grows.
        mRootHeight = ((float)Screen.height)/((float)Screen.width)*1136+1;

        mRoot.GetComponent<ButtonPointerDown>().onDrag = OnDrag;
        mRoot.GetComponent<ButtonPointerDown>().onPointDown = OnPointDown;
        mRoot.GetComponent<ButtonPointerDown>().onPointUp = OnPointUp;
    }

    // Update is called once per frame
    void Update()
    {
        // mCloseTime stays 0 until OpenCheckCardPage sets it, so that call has to come before the
        // first frame or the page pops at once.
        if (Time.realtimeSinceStartup > mCloseTime)
        {
            UGUITools.Pop(UGUITools.S_CHECKCARD);
            return;
        }


        if (mStopSeeTime > 0)
        {
            float useTime = Time.realtimeSinceStartup - mStopSeeTime;
            float timeShow = 0.0f;
            if (this.isWillClosePage)
            {
               // Released at 0.8, the clip reaches its end 0.2 s later, and the page pops once the
               // sum passes 1.5, which is 0.7 s after release.
               timeShow = useTime+mMoveNormalizedTime;
               if (timeShow > 1.0f + CLOSE_PAGE_SHOW_NORMALIZEDTIME)
               {
                   UGUITools.Pop(UGUITools.S_CHECKCARD);
                   return;
               }
               else if (timeShow > 1.0f)
               {
                   timeShow = 1.0f;
               }
            }
            else
            {
                // Released at 0.4, the clip returns to its start after 0.4 s and then stays there.
                timeShow = mMoveNormalizedTime-useTime;
                if (timeShow < 0)
                {
                    timeShow = 0;
                }
            }

            ani.Play("checkCard", 0, timeShow * OPEN_A);
        }
    }

    public void OpenCheckCardPage(int[] holeCard,int iCheckCardCd=6666)
    {
        // The duration is in milliseconds, so the default of 6666 closes the page 6.666 s later.
        mCloseTime = Time.realtimeSinceStartup + iCheckCardCd / 1000.0f;
        mCard1.mainTexture = UIGame4Config.GetPokerBigTexture(holeCard[0]);
        mCard2.mainTexture = UIGame4Config.GetPokerBigTexture(holeCard[1]);
        mStopSeeTime = -1;
        isWillClosePage = false;
        UGUITools.Pop(UGUITools.S_HISTORYPAGE);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isWillClosePage)
        {
            return;
        }
        Vector2 local;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),
                new Vector2(eventData.position.x,eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera,
                out local))
        {
            
        }
        else
        {
            Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+local);
            return;
        }

        // Progress is the upward distance from the press point, clamped over 300 units: 150 up
        // gives 0.5, and anything below the press point gives 0.
        float offset = local.y - mTouchPoint.y;
        if (offset < 0)
        {
            mMoveNormalizedTime = 0;
        }
        else if (offset > 300)
        {
            mMoveNormalizedTime = 1;

        }
        else
        {
            mMoveNormalizedTime = offset / 300;
        }
        mStopSeeTime = -1;
        mRoot.transform.localScale = new Vector3(mStartLocalScale.x + mMoveNormalizedTime / 10, mStartLocalScale.y + mMoveNormalizedTime / 10, mStartLocalScale.z + mMoveNormalizedTime / 10);
        // Moves the root down by half the added height relative to the starting scale: with
        // mRootHeight 2020.4, scale 1 and progress 1, the shift is 101.02 units.
        mRoot.transform.localPosition = new Vector3(mRoot.transform.localPosition.x, mStartLocalPosition.y - mRootHeight * (mMoveNormalizedTime / 10 / mStartLocalScale.y / 2), mRoot.transform.localPosition.z);
        ani.Play("checkCard", 0, mMoveNormalizedTime * OPEN_A);
    }

    public void OnPointDown(PointerEventData eventData)
    {
        if (isWillClosePage)
        {
            return;
        }
        Vector2 local;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),
                new Vector2(eventData.position.x,eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera,
                out local))
        {
            
        }
        else
        {
            Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+local);
            return;
        }

        Debug.LogError("toucDown:" + local);
        mTouchTime = Time.realtimeSinceStartup;
        mStopSeeTime = -1;
        mTouchPoint = local;

    }
    public void OnPointUp(PointerEventData eventData)
    {
        if (isWillClosePage)
        {
            return;
        }
        // A release within 0.5 s of the press counts as a tap and closes the page.
        if (mTouchTime + CLOSE_PAGE_SHOW_NORMALIZEDTIME > Time.realtimeSinceStartup)
        {
            UGUITools.Pop(UGUITools.S_CHECKCARD);
            return;
        }

        mStopSeeTime = Time.realtimeSinceStartup;
        // Only a release past the halfway point commits to closing, and isWillClosePage then
        // ignores further input.
        if (this.mMoveNormalizedTime > CLOSE_PAGE_SHOW_NORMALIZEDTIME)
        {
            isWillClosePage = true;
        }
        Debug.LogError("mMoveNormalizedTime:" + this.mMoveNormalizedTime);
    }
}
