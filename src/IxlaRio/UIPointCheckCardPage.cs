/*
 * Lets the player peek at two cards by dragging upward, by scrubbing a frozen Animator clip by
 * hand. Start records the root's resting pose and hooks the ButtonPointerDown callbacks. A drag
 * maps upward distance to a 0–1 progress that scales, lowers and poses the card. On release, a
 * progress above 0.5 commits to closing; otherwise Update eases the card back down.
 */
using FenbeNex;
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxlaRio
{
	public class UIPointCheckCardPage : MonoBehaviour
	{
		private void Start()
		{
			this.mStartLocalPosition = this.mRoot.transform.localPosition;
			this.mStartLocalScale = this.mRoot.transform.localScale;
			this.mMoveNormalizedTime = 0f;
			// With speed 0 the animator stays frozen, so each Play call just poses the clip at the
			// given normalized time.
			this.ani.speed = 0f;
			this.ani.Play("checkCard", 0, this.mMoveNormalizedTime);
			Debug.LogError("width:" + Screen.width + ":" + Screen.height);
			// Expresses the screen height in units of a 1136-wide reference. For a 1920×1080
			// screen this is 1080/1920×1136+1 = 640.
			this.mRootHeight = (float)Screen.height / (float)Screen.width * 1136f + 1f;
			this.mRoot.GetComponent<ButtonPointerDown>().onDrag = new ButtonPointerDown.VoidDelegate(this.OnDrag);
			this.mRoot.GetComponent<ButtonPointerDown>().onPointDown = new ButtonPointerDown.VoidDelegate(this.OnPointDown);
			this.mRoot.GetComponent<ButtonPointerDown>().onPointUp = new ButtonPointerDown.VoidDelegate(this.OnPointUp);
		}

		private void Update()
		{
			if (this.mStopSeeTime > 0f)
			{
				// After release, progress moves one unit per real second from where the drag
				// stopped: up to 1 when closing, down to 0 otherwise. Example: released at 0.6,
				// after 0.2 s it reaches 0.8, giving clip time 0.6.
				float elapsed = Time.realtimeSinceStartup - this.mStopSeeTime;
				float progress = 0f;
				if (this.isWillClosePage)
				{
					progress = elapsed + this.mMoveNormalizedTime;
					if (progress > 1f)
					{
						progress = 1f;
					}
				}
				else
				{
					progress = this.mMoveNormalizedTime - elapsed;
					if (progress < 0f)
					{
						progress = 0f;
					}
				}
				this.ani.Play("checkCard", 0, progress * 0.75f);
			}
		}

		public void OpenCheckCardPage(int[] holeCard, int iCheckCardCd)
		{
			// The cooldown is in milliseconds, and only holeCard[0] and holeCard[1] are read.
			this.mCloseTime = Time.realtimeSinceStartup + iCheckCardCd / 1000f;
			this.mCard1.mainTexture = UIPointConfig.GetPokerBigTexture(holeCard[0]);
			this.mCard2.mainTexture = UIPointConfig.GetPokerBigTexture(holeCard[1]);
			this.mStopSeeTime = -1f;
			this.isWillClosePage = false;
			UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_HISTORYPAGE);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (this.isWillClosePage)
			{
				return;
			}
			Vector2 localPoint;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(base.gameObject.GetComponent<RectTransform>(), new Vector2(eventData.position.x, eventData.position.y), base.gameObject.GetComponent<Canvas>().worldCamera, out localPoint))
			{
				Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + localPoint);
				return;
			}
			// Only upward movement counts, and 300 units is a full peek, so 150 gives 0.5.
			float dragDistance = localPoint.y - this.mTouchPoint.y;
			if (dragDistance < 0f)
			{
				this.mMoveNormalizedTime = 0f;
			}
			else if (dragDistance > 300f)
			{
				this.mMoveNormalizedTime = 1f;
			}
			else
			{
				this.mMoveNormalizedTime = dragDistance / 300f;
			}
			this.mStopSeeTime = -1f;
			// A full peek grows the scale by 0.1 and lowers the root by mRootHeight × progress /
			// 10 / scale.y / 2. Example: progress 0.5, scale 1 and height 640 lower it by 16. The
			// clip pose stays within 0.75 of its length.
			this.mRoot.transform.localScale = new Vector3(this.mStartLocalScale.x + this.mMoveNormalizedTime / 10f, this.mStartLocalScale.y + this.mMoveNormalizedTime / 10f, this.mStartLocalScale.z + this.mMoveNormalizedTime / 10f);
			this.mRoot.transform.localPosition = new Vector3(this.mRoot.transform.localPosition.x, this.mStartLocalPosition.y - this.mRootHeight * (this.mMoveNormalizedTime / 10f / this.mStartLocalScale.y / 2f), this.mRoot.transform.localPosition.z);
			this.ani.Play("checkCard", 0, this.mMoveNormalizedTime * 0.75f);
		}

		public void OnPointDown(PointerEventData eventData)
		{
			if (this.isWillClosePage)
			{
				return;
			}
			Vector2 localPoint;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(base.gameObject.GetComponent<RectTransform>(), new Vector2(eventData.position.x, eventData.position.y), base.gameObject.GetComponent<Canvas>().worldCamera, out localPoint))
			{
				Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + localPoint);
				return;
			}
			Debug.LogError("toucDown:" + localPoint);
			this.mTouchTime = Time.realtimeSinceStartup;
			this.mStopSeeTime = -1f;
			this.mTouchPoint = localPoint;
		}

		public void OnPointUp(PointerEventData eventData)
		{
			if (this.isWillClosePage)
			{
				return;
			}
			this.mStopSeeTime = Time.realtimeSinceStartup;
			// Once closing is committed, all pointer input is ignored until OpenCheckCardPage
			// clears the flag.
			if (this.mMoveNormalizedTime > 0.5f)
			{
				this.isWillClosePage = true;
			}
			Debug.LogError("mMoveNormalizedTime:" + this.mMoveNormalizedTime);
		}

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

		public const float OPEN_A = 0.75f;

		private Vector3 mStartLocalPosition;

		private Vector3 mStartLocalScale;

		private float mRootHeight;

		private float mCloseTime;

		/// <summary>
		/// A value of -1 means not released; a positive value is the release time that Update
		/// counts from.
		/// </summary>
		private float mStopSeeTime = -1f;
	}
}
