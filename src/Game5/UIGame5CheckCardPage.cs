/*
 * Lets the player peek at two hole cards by dragging up on them, scrubbing a paused "checkCard"
 * animation by hand. Start freezes the animator and wires the pointer callbacks. OnDrag maps
 * vertical drag to a 0–1 progress that drives the clip, scale and position, and OnPointUp starts a
 * timed release that Update animates back to 0 or on to closing. OpenCheckCardPage loads the card
 * textures and sets an absolute deadline after which Update pops the page regardless of input.
 */
using UnityEngine;
using Game5;
using UnityEngine.EventSystems;



namespace Game5
{
    public class UIGame5CheckCardPage : MonoBehaviour
    {
        public const float CLOSE_PAGE_SHOW_NORMALIZEDTIME = 0.50f;
        [SerializeField]
        private Animator ani;
        /// <summary>
        /// Scales progress into clip time, so full progress plays 75% of the checkCard clip.
        /// </summary>
        public const float OPEN_A = 0.75f;
        /// <summary>
        /// Realtime of the last release; -1 means no release animation is running, which holds
        /// while pressing or dragging.
        /// </summary>
        float mStopSeeTime = -1;

        [SerializeField]
        private GameObject mRoot;
        [SerializeField]
        private Vector2 mTouchPoint;
        [SerializeField]
        private Material mCard1;
        [SerializeField]
        private Material mCard2;

        /// <summary>
        /// Drag progress from 0 to 1, also the starting point of the release animation.
        /// </summary>
        float mMoveNormalizedTime;
        bool isWillClosePage = false;
        float mTouchTime;

        Vector3 mStartLocalPosition;
        Vector3 mStartLocalScale;
        float mRootHeight;
        float mCloseTime;

        // Use this for initialization
        void Start()
        {
            mStartLocalPosition = mRoot.transform.localPosition;
            mStartLocalScale = mRoot.transform.localScale;

            mMoveNormalizedTime = 0.0f;
            // Speed 0 stops the animator from advancing, so every pose comes from explicit Play
            // calls with a normalized time.
            ani.speed = 0;
            ani.Play("checkCard", 0, mMoveNormalizedTime);
            Debug.LogError("width:" + Screen.width + ":" + Screen.height);
            // Screen height in units of an 1136-wide layout, plus 1; a 1136×640 screen gives 641.
            mRootHeight = ((float)Screen.height / Screen.width) * 1136 + 1f;

            mRoot.GetComponent<ButtonPointerDown>().onDrag = OnDrag;
            mRoot.GetComponent<ButtonPointerDown>().onPointDown = OnPointDown;
            mRoot.GetComponent<ButtonPointerDown>().onPointUp = OnPointUp;

        }

        // Update is called once per frame
        void Update()
        {
            // mCloseTime starts at 0, so OpenCheckCardPage must run before the first Update or the
            // page pops straight away.
            if (Time.realtimeSinceStartup > mCloseTime)
            {
                UGUITools.Pop(UGUITools.S_CHECKCARD);
                return;
            }

            if (mStopSeeTime > 0)
            {
                float t = Time.realtimeSinceStartup - mStopSeeTime;


                float mt = 0;
                if (isWillClosePage)
                {
                    // Past half progress the release keeps opening: progress grows one unit per
                    // second from where the finger left, holds at 1 for the clip and pops past
                    // 1.5. Example: released at 0.8, the clip is full after 0.2 s and the page
                    // pops just after 0.7 s.
                    mt = (t + mMoveNormalizedTime);
                    if (mt > CLOSE_PAGE_SHOW_NORMALIZEDTIME + 1)
                    {
                        UGUITools.Pop(UGUITools.S_CHECKCARD);
                        return;
                    }
                    if (mt > 1.0f)
                    {
                        mt = 1;
                    }


                }
                else
                {
                    // Otherwise the card falls back at one unit per second; released at 0.4, it is
                    // closed after 0.4 s.
                    mt = (mMoveNormalizedTime - t);
                    if (mt < 0)
                    {
                        mt = 0;
                    }

                }
                ani.Play("checkCard", 0, mt * OPEN_A);
            }
        }

        public void OpenCheckCardPage(int[] holeCard, int iCheckCardCd)
        {
            // iCheckCardCd is in milliseconds, so 5000 sets the deadline 5 s ahead; holeCard must
            // hold at least two entries.
            mCloseTime = Time.realtimeSinceStartup + iCheckCardCd / 1000.0f;
            mCard1.mainTexture = UIGame5Config.GetPokerBigTexture(holeCard[0]);
            mCard2.mainTexture = UIGame5Config.GetPokerBigTexture(holeCard[1]);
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
            Vector2 vecMoveWord;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),
                new Vector2(eventData.position.x, eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera, out vecMoveWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+ vecMoveWord);
                return;
            }


            // Only upward movement from the touch-down point counts, and 300 local units map to
            // full progress; 150 up gives 0.5.
            float moveOffY = vecMoveWord.y - mTouchPoint.y;
            if (moveOffY < 0)
            {
                mMoveNormalizedTime = 0;
            }
            else if (moveOffY > 300)
            {
                mMoveNormalizedTime = 1;

            }
            else
            {
                mMoveNormalizedTime = moveOffY / 300;
            }
            mStopSeeTime = -1;
            // Scale grows by up to 0.1, and the root moves down by mRootHeight times the added
            // scale over the start scale, halved; at full progress with scale 1 and height 641
            // that is about 32 units.
            mRoot.transform.localScale = new Vector3(mStartLocalScale.x + mMoveNormalizedTime / 10, mStartLocalScale.y + mMoveNormalizedTime / 10, mStartLocalScale.z + mMoveNormalizedTime / 10);
            mRoot.transform.localPosition = new Vector3(mRoot.transform.localPosition.x, mStartLocalPosition.y - mRootHeight * ((mMoveNormalizedTime / 10) / mStartLocalScale.y / 2), mRoot.transform.localPosition.z);
            ani.Play("checkCard", 0, mMoveNormalizedTime * OPEN_A);
        }

        public void OnPointDown(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            Vector2 vecMoveWord;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(),
                new Vector2(eventData.position.x, eventData.position.y), gameObject.GetComponent<Canvas>().worldCamera, out vecMoveWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + vecMoveWord);
                return;
            }
            Debug.LogError("toucDown:" + vecMoveWord);
            mTouchTime = Time.realtimeSinceStartup;
            mStopSeeTime = -1f;
            mTouchPoint = vecMoveWord;

        }
        public void OnPointUp(PointerEventData eventData)
        {
            if (isWillClosePage)
            {
                return;
            }
            // A press shorter than 0.5 s counts as a tap and closes the page; the same constant
            // serves as seconds here and as a progress threshold below.
            if (mTouchTime + CLOSE_PAGE_SHOW_NORMALIZEDTIME > Time.realtimeSinceStartup)
            {
                UGUITools.Pop(UGUITools.S_CHECKCARD);
                return;
            }
            mStopSeeTime = Time.realtimeSinceStartup;
            // Releasing beyond half progress commits to closing; otherwise Update lets the card
            // fall back.
            if (mMoveNormalizedTime > CLOSE_PAGE_SHOW_NORMALIZEDTIME)
            {
                isWillClosePage = true;
            }
            Debug.LogError("mMoveNormalizedTime:" + mMoveNormalizedTime);
        }
    }

}
