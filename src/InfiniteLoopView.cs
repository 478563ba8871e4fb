/*
 * Arranges child items on a looping carousel that is driven by one scroll value. Each item has a
 * fixed offset, and the scroll value plus that offset is run through the position, scale and depth
 * curves to place the item. On Start, tiles whose names do not match the player's game ids are
 * removed, and Init then runs after a short delay to gather the remaining children, assign their
 * offsets and snap to the start item. Buttons, drags and clicks then change the scroll value,
 * either at once or through a timed lerp that Update advances, and _bCanChangeItemStatus blocks
 * new selections until OnTweenOver marks the new current item. Clicking the item that is already
 * current opens its room through whichever lobby instance exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


internal class InfiniteLoopView : MonoBehaviour
{
	[HeaderAttribute("The slider face")]
	[SpaceAttribute(10f)]
	[SerializeField]
	protected InfiniteLoopView.EnSlideFace m_enSliderFace;
	[SerializeField]
	protected Button m_LeftButton;
	[SerializeField]
	protected Button m_RightButton;
	/// <summary>
	/// With the default keys, an input of 0.5 evaluates to 0, which is the carousel centre. Results
	/// are multiplied by _fTotalHorizontalWIdth in GetXValue.
	/// </summary>
	[SerializeField]
	private AnimationCurve m_PositionCurve = new AnimationCurve(new Keyframe[]
	{
		new Keyframe(0f, -0.5f),
		new Keyframe(1f, 0.5f)
	});
	/// <summary>
	/// With the default keys, scale rises from 0.5 at input 0 to 1 at the centre input 0.5.
	/// </summary>
	[SerializeField]
	protected AnimationCurve m_ScaleCurve = new AnimationCurve(new Keyframe[]
	{
		new Keyframe(0f, 0.5f),
		new Keyframe(0.5f, 1f)
	});
	/// <summary>
	/// With the default keys, depth peaks at 1 at the centre input 0.5 and falls to 0 at inputs 0
	/// and 1.
	/// </summary>
	[SerializeField]
	private AnimationCurve m_DepthCurve = new AnimationCurve(new Keyframe[]
	{
		new Keyframe(0f, 0f),
		new Keyframe(0.5f, 1f),
		new Keyframe(1f, 0f)
	});
	[SerializeField]
	protected float m_fXIntervalWidth = 200f;
	[SerializeField]
	protected float m_fYIntervalWidth = 250f;
	/// <summary>
	/// Recomputed in Init as the interval width times the item count (for example 200 * 3 = 600).
	/// </summary>
	protected float _fTotalHorizontalWIdth = 600f;
	[SerializeField]
	private float m_fLerpTime = 0.2f;
	/// <summary>
	/// While true, Update advances the timed lerp every frame.
	/// </summary>
	[SerializeField]
	protected bool m_bIsTweenNow = true;
	/// <summary>
	/// Cleared when a selection or drag-end tween starts and set again when it finishes, so buttons
	/// and clicks are ignored mid-tween.
	/// </summary>
	protected bool _bCanChangeItemStatus = true;
	/// <summary>
	/// Offset step between neighbouring items: 1/count rounded to four decimals, so 3 items give
	/// 0.3333.
	/// </summary>
	protected float _fFactor = 0.2f;
	[SerializeField]
	protected float m_fCurHorizontalValue = 0.5f;
	[SerializeField]
	private float m_fOriginHorizontalValue = 0.1f;
	[SerializeField]
	private float m_fMoveFactor = 0.005f;
	[SerializeField]
	protected int m_iStartIndex;
	[SerializeField]
	protected float m_fYFixedValue;
	[SerializeField]
	protected float m_fXFixedValue;
	private float _fCurDuringTime;
	protected int _iCurIndex;
	protected InfiniteLoopViewItem _curItem;
	private InfiniteLoopViewItem _preItem;
	/// <summary>
	/// Items in child order; an item's position here equals its CurveIndex.
	/// </summary>
	protected List<InfiniteLoopViewItem> m_ItemLst = new List<InfiniteLoopViewItem>();
	/// <summary>
	/// Copy of the item list, sorted by on-screen position, whose order sets each item's Index
	/// rank.
	/// </summary>
	protected List<InfiniteLoopViewItem> m_ItemSortedLst = new List<InfiniteLoopViewItem>();
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the most recently awakened view wins.
	/// </summary>
	internal static InfiniteLoopView Instance
	{
	
	
		get;
	
	
		private set;
	
	
	}
	private void Awake()
	{
		InfiniteLoopView.Instance = this;
	}
	private void Start()
	{
		this.CheckForLocalGameHave();
		// Unity defers Destroy, so tiles removed just above would still be found if Init ran
		// inside this call. Init is invoked after a short delay instead.
		base.Invoke("Init", 0.01f);
	}
	private void Update()
	{
        if (!this.m_bIsTweenNow)
        {
            return;
        }
        this.LerpTweenToTarget();
	}
	private void OnDestroy()
	{
		if (this.m_LeftButton)
		{
			// Removes the listeners that Init added.
			this.m_LeftButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnLeftBtnClick));
		}
		if (this.m_RightButton)
		{
			this.m_RightButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnRightBtnClick));
		}
		InfiniteLoopView.Instance = null;
	}
	private void CheckForLocalGameHave()
	{
		// With no id list, every tile is kept.
		if (LMMonoSingleton<LoginManager>.GetInstance().GameId == null || LMMonoSingleton<LoginManager>.GetInstance().GameId.Length == 0)
		{
			return;
		}
		InfiniteLoopViewItem[] tiles = base.GetComponentsInChildren<InfiniteLoopViewItem>();
		if (tiles != null)
		{
			bool isKept = false;
            int i = 0;
			while (i < tiles.Length)
			{
				// A tile with this name is kept when the id list contains any of the five ids
				// checked below, not only an id matching its own name.
				if (tiles[i].gameObject.name == "17")
				{
					isKept = false;
					for (int j = 0; j < LMMonoSingleton<LoginManager>.GetInstance().GameId.Length; j++)
					{
						if (LMMonoSingleton<LoginManager>.GetInstance().GameId[j] == 17 || LMMonoSingleton<LoginManager>.GetInstance().GameId[j] == 18 || LMMonoSingleton<LoginManager>.GetInstance().GameId[j] == 19 || LMMonoSingleton<LoginManager>.GetInstance().GameId[j] == 20 || LMMonoSingleton<LoginManager>.GetInstance().GameId[j] == 21)
						{
							isKept = true;
							break;
						}
					}
				}
				else if (tiles[i].gameObject.name != "4" && tiles[i].gameObject.name != "5" && tiles[i].gameObject.name != "6" && tiles[i].gameObject.name != "7" && !tiles[i].gameObject.name.EndsWith("_dontdestroy"))
				{
					isKept = false;
					for (int k = 0; k < LMMonoSingleton<LoginManager>.GetInstance().GameId.Length; k++)
					{
						if (LMMonoSingleton<LoginManager>.GetInstance().GameId[k].ToString().Equals(tiles[i].gameObject.name))
						{
							isKept = true;
							break;
						}
					}
				}
				else
				{
					isKept = true;
				}
				if (!isKept)
				{
					UnityEngine.Object.Destroy(tiles[i].gameObject);
				}
				i++;
			}
		}
	}
	private void LerpTweenToTarget()
	{
		// Guards the division below. A non-positive lerp time ends tweening without calling
		// OnTweenOver.
		if (this.m_fLerpTime <= 0f)
		{
			Debug.LogError("lerp time must more than 0");
			this.m_bIsTweenNow = false;
			return;
		}
		this._fCurDuringTime += Time.deltaTime;
		// Clamping keeps t at or below 1, so the last frame lands exactly on the target value.
		if (this._fCurDuringTime > this.m_fLerpTime)
		{
			this._fCurDuringTime = this.m_fLerpTime;
		}
		// For example, with a lerp time of 0.2 and 0.05 s elapsed, t = 0.25 and the items sit a
		// quarter of the way from origin to target.
		float t = this._fCurDuringTime / this.m_fLerpTime;
		float sliderValue = Mathf.Lerp(this.m_fOriginHorizontalValue, this.m_fCurHorizontalValue, t);
		this.UpdateItemStatus(sliderValue);
		// Finishing the tween unlocks selection and marks the current item as selected.
		if (this._fCurDuringTime >= this.m_fLerpTime)
		{
			this._bCanChangeItemStatus = true;
			this.m_bIsTweenNow = false;
			this.OnTweenOver();
		}
	}
	/// <summary>
	/// The instant path sorts, applies the target and finishes right away. It does not write
	/// m_fCurHorizontalValue, so callers set that first. The tween path only primes the origin,
	/// target and timer, and Update does the rest. Neither path sets _bCanChangeItemStatus.
	/// </summary>
	protected void LerpTweenToTarget(float originValue, float targetValue, bool needTween = false)
	{
		if (!needTween)
		{
			this.SortItem();
			this.m_fOriginHorizontalValue = targetValue;
			this.UpdateItemStatus(targetValue);
			this.OnTweenOver();
		}
		else
		{
			this.m_fOriginHorizontalValue = originValue;
			this.m_fCurHorizontalValue = targetValue;
			this._fCurDuringTime = 0f;
		}
		this.m_bIsTweenNow = needTween;
	}
	/// <summary>
	/// Reorders the sorted copy by current local position along the slide axis and writes each
	/// item's rank to Index, with the lowest coordinate getting 0.
	/// </summary>
	protected virtual void SortItem()
	{
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			this.m_ItemSortedLst.Sort(delegate(InfiniteLoopViewItem x, InfiniteLoopViewItem y)
			{
				return x.transform.localPosition.x.CompareTo(y.transform.localPosition.x);
			});
		}
		else
		{
			this.m_ItemSortedLst.Sort(delegate(InfiniteLoopViewItem x, InfiniteLoopViewItem y)
			{
				return x.transform.localPosition.y.CompareTo(y.transform.localPosition.y);
			});
		}
		for (int i = 0; i < this.m_ItemSortedLst.Count; i++)
		{
			this.m_ItemSortedLst[i].Index = i;
		}
	}
	private void OnTweenOver()
	{
		if (this.m_ItemLst == null)
		{
			return;
		}
		// Clears every item's selection mark before marking only the current item.
		for (int i = 0; i < this.m_ItemLst.Count; i++)
		{
			this.m_ItemLst[i].SetSelectState(false);
		}
		if (this._curItem != null)
		{
			this._curItem.SetSelectState(true);
		}
	}
	protected float GetXValue(float sliderValue, float offset)
	{
		// For example, with 3 items of width 200 the total is 600; slider 0.5 with offset 0
		// evaluates to 0 on the default curve, so x is 0.
		return this.m_PositionCurve.Evaluate(sliderValue + offset) * this._fTotalHorizontalWIdth;
	}
	protected float GetScaleValue(float sliderValue, float offset)
	{
		return this.m_ScaleCurve.Evaluate(sliderValue + offset);
	}
	protected float GetDepthValue(float sliderValue, float offset)
	{
		return this.m_DepthCurve.Evaluate(sliderValue + offset);
	}
	/// <summary>
	/// Re-sorts first so Index reflects the current layout, then returns the rank distance; Index
	/// values 1 and 3 give 2.
	/// </summary>
	protected virtual int GetMoveCurveFactorCount(InfiniteLoopViewItem preItem, InfiniteLoopViewItem curItem)
	{
		this.SortItem();
		int rankDiff = Mathf.Abs(curItem.Index) - Mathf.Abs(preItem.Index);
		return Mathf.Abs(rankDiff);
	}
	protected virtual void OnLeftBtnClick()
	{
		if (!this._bCanChangeItemStatus)
		{
			return;
		}
		// Steps to the previous item in list order and wraps to the last one. This relies on Init
		// having set _curItem.
		int prevIndex = this._curItem.CurveIndex - 1;
		if (prevIndex < 0)
		{
			prevIndex = this.m_ItemLst.Count - 1;
		}
		this.SetSeletItem(this.m_ItemLst[prevIndex]);
	}
	protected virtual void OnRightBtnClick()
	{
		if (!this._bCanChangeItemStatus)
		{
			return;
		}
		// Steps to the next item in list order and wraps to the first one.
		int nextIndex = this._curItem.CurveIndex + 1;
		if (nextIndex > this.m_ItemLst.Count - 1)
		{
			nextIndex = 0;
		}
		this.SetSeletItem(this.m_ItemLst[nextIndex]);
	}
	/// <summary>
	/// Example with 4 items: _fFactor = 0.25 and _iCurIndex = 1 (even counts take the lower
	/// middle). The loop runs from the last item, giving offsets 0.25, 0, -0.25 and -0.5 to items 3
	/// down to 0. The start item's offset is subtracted from 0.5 so its curve input becomes 0.5;
	/// start index 0 gives a scroll value of 1.0.
	/// </summary>
	internal virtual void Init()
	{
		this.m_ItemLst.Clear();
		this.m_ItemLst.AddRange(base.GetComponentsInChildren<InfiniteLoopViewItem>());
		if (this.m_ItemLst.Count > 0)
		{
			// Overwrites m_iStartIndex, possibly with -1; the clamp below then turns -1 into 0.
			this.SetItemForSpecial();
		}
		int count = this.m_ItemLst.Count;
		if (count <= 0)
		{
			return;
		}
		this._fFactor = Mathf.RoundToInt(1f / count * 10000f) * 0.0001f;
		this._iCurIndex = count / 2;
		if (count % 2 == 0)
		{
			this._iCurIndex = count / 2 - 1;
		}
		int stepFromEnd = 0;
		for (int i = count - 1; i >= 0; i--)
		{
			this.m_ItemLst[i].CurveIndex = i;
			this.m_ItemLst[i].OffsetFromCenter = this._fFactor * (this._iCurIndex - stepFromEnd);
			this.m_ItemLst[i].SetSelectState(false);
			this.m_ItemLst[i].SetLoopView(this);
			stepFromEnd++;
		}
		this.m_iStartIndex = Mathf.Clamp(this.m_iStartIndex, 0, this.m_ItemLst.Count - 1);
		// Sorting works on this copy so that m_ItemLst keeps list position equal to CurveIndex.
		this.m_ItemSortedLst = new List<InfiniteLoopViewItem>(this.m_ItemLst.ToArray());
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			this._fTotalHorizontalWIdth = this.m_fXIntervalWidth * count;
		}
		else
		{
			this._fTotalHorizontalWIdth = this.m_fYIntervalWidth * count;
		}
		this._curItem = this.m_ItemLst[this.m_iStartIndex];
		this.m_fCurHorizontalValue = 0.5f - this._curItem.OffsetFromCenter;
		// Places every item at once with no tween.
		this.LerpTweenToTarget(0f, this.m_fCurHorizontalValue, false);
		if (this.m_LeftButton)
		{
			this.m_LeftButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnLeftBtnClick));
		}
		if (this.m_RightButton)
		{
			this.m_RightButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnRightBtnClick));
		}
	}
	internal virtual void UpdateItemStatus(float value)
	{
		for (int i = 0; i < this.m_ItemLst.Count; i++)
		{
			// Each item's curve input is the shared value plus its own offset. The cross axis uses
			// the configured fixed coordinate.
			float xValue = this.GetXValue(value, this.m_ItemLst[i].OffsetFromCenter);
			float scaleValue = this.GetScaleValue(value, this.m_ItemLst[i].OffsetFromCenter);
			float depthValue = this.GetDepthValue(value, this.m_ItemLst[i].OffsetFromCenter);
			if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
			{
				this.m_ItemLst[i].UpdateItemStatus(xValue, this.m_fYFixedValue, scaleValue, depthValue, this.m_ItemLst.Count);
			}
			else
			{
				this.m_ItemLst[i].UpdateItemStatus(this.m_fXFixedValue, xValue, scaleValue, depthValue, this.m_ItemLst.Count);
			}
		}
	}
	internal virtual void SetSeletItem(InfiniteLoopViewItem selectItem)
	{
		if (!this._bCanChangeItemStatus)
		{
			return;
		}
		// Clicking the current item opens it, but only when no tween is running.
		if (this._curItem == selectItem)
		{
			if (!this.m_bIsTweenNow)
			{
				this.DoTopSelect(selectItem.gameObject.name);
			}
			return;
		}
		this._bCanChangeItemStatus = false;
		this._preItem = this._curItem;
		this._curItem = selectItem;
		// The coordinate of curve input 0.5, which is 0 with the default curve.
		float centerPos = this.m_PositionCurve.Evaluate(0.5f) * this._fTotalHorizontalWIdth;
		bool isPastCenter = false;
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			if (selectItem.transform.localPosition.x > centerPos)
			{
				isPastCenter = true;
			}
		}
		else if (selectItem.transform.localPosition.y > centerPos)
		{
			isPastCenter = true;
		}
		int moveCurveFactorCount = this.GetMoveCurveFactorCount(this._preItem, this._curItem);
		float moveDelta = 0f;
		if (isPastCenter)
		{
			// An item past the centre is brought back by lowering the value. For example, with a
			// factor of 0.25 and 2 ranks the value drops by 0.5; items before the centre raise it
			// by the same amount.
			moveDelta = -this._fFactor * moveCurveFactorCount;
		}
		else
		{
			moveDelta = this._fFactor * moveCurveFactorCount;
		}
		// The current value is captured as the tween origin before the target is computed from it.
		float fOriginHorizontalValue = this.m_fCurHorizontalValue;
		this.LerpTweenToTarget(fOriginHorizontalValue, this.m_fCurHorizontalValue + moveDelta, true);
	}
	/// <summary>
	/// Drag pixels are scaled and applied instantly. For example, delta.x 10 with a factor of 0.25
	/// and a move factor of 0.005 adds 0.0125. This does not check _bCanChangeItemStatus.
	/// </summary>
	internal virtual void OnDragMove(Vector2 delta)
	{
		float dragDelta = 0f;
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			dragDelta = delta.x;
		}
		else
		{
			dragDelta = delta.y;
		}
		if (Mathf.Abs(dragDelta) > 0f)
		{
			this.m_fCurHorizontalValue += dragDelta * this._fFactor * this.m_fMoveFactor;
			this.LerpTweenToTarget(0f, this.m_fCurHorizontalValue, false);
		}
	}
	/// <summary>
	/// Snaps to the item whose 0.5 minus offset is nearest the fractional part of the value,
	/// keeping the whole part. Example with 4 items at value 1.3: the fraction is 0.3, and
	/// candidates 0.25, 0.5, 0.75 and 1.0 give the nearest, 0.25, so the target is 1.25. Negative
	/// values use -0.5, because the int cast truncates toward zero and the fraction keeps the sign.
	/// </summary>
	internal virtual void OnDragMoveEnd()
	{
		int nearestIndex = 0;
		float fraction = this.m_fCurHorizontalValue - (int)this.m_fCurHorizontalValue;
		float minDistance = float.MaxValue;
		float halfPeriod = 0.5f * ((this.m_fCurHorizontalValue >= 0f) ? 1 : -1);
		for (int i = 0; i < this.m_ItemLst.Count; i++)
		{
			float distance = Mathf.Abs(Mathf.Abs(fraction) - Mathf.Abs(halfPeriod - this.m_ItemLst[i].OffsetFromCenter));
			if (distance < minDistance)
			{
				nearestIndex = i;
				minDistance = distance;
			}
		}
		this.m_fOriginHorizontalValue = this.m_fCurHorizontalValue;
		float fCurHorizontalValue = (int)this.m_fCurHorizontalValue + (halfPeriod - this.m_ItemLst[nearestIndex].OffsetFromCenter);
		this._preItem = this._curItem;
		this._curItem = this.m_ItemLst[nearestIndex];
		this.LerpTweenToTarget(this.m_fOriginHorizontalValue, fCurHorizontalValue, true);
		// The lock is set after starting the tween, and LerpTweenToTarget(true) does not touch it.
		this._bCanChangeItemStatus = false;
	}
	/// <summary>
	/// Stops the lerp without calling OnTweenOver, so _bCanChangeItemStatus and the selection marks
	/// stay as they are.
	/// </summary>
	internal void StopTween()
	{
		this.m_bIsTweenNow = false;
	}
	internal void DoTopSelect(string itemName)
	{
		if (this.m_bIsTweenNow)
		{
			return;
		}
		// The click sound plays before the room check, so it also plays when opening is refused.
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		if (!this.CheckIsHaveGameAtLocal(itemName))
		{
			return;
		}
		if (UILobby.GetInstance() != null)
		{
			UILobby.GetInstance().OpenRoomPageByRoomIndex(itemName);
		}
		else if (UILobbyForVerticalReal.GetInstance() != null)
		{
			UILobbyForVerticalReal.GetInstance().OpenRoomPageByRoomIndex(itemName);
		}
	}
	/// <summary>
	/// Refuses when the lobby names a room the player must stay in and gameName differs from it.
	/// The message box then shows that room's game name.
	/// </summary>
	private bool CheckIsHaveGameAtLocal(string gameName)
	{
		bool result = true;
		if (!string.IsNullOrEmpty(LMMonoSingleton<LobbyManager>.GetInstance().PlayerMustInRoomId) && gameName.CompareTo(LMMonoSingleton<LobbyManager>.GetInstance().PlayerMustInRoomId) != 0)
		{
			string tipText = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_STILL_AT_GAME);
			tipText = tipText.Replace("{GAMENAME}", GameConfig.GetGameNameByGameId(LMMonoSingleton<LobbyManager>.GetInstance().PlayerMustInRoomId));
			GameManager.ShowReasonType(tipText, GameManager.enMessageType.enType_Box, string.Empty);
			result = false;
		}
		return result;
	}
	/// <summary>
	/// Clears every new-icon flag, then sets it on items whose object name matches an id in
	/// NewIconGameId. It finally points m_iStartIndex at the item named after CenterGameId, or -1
	/// when there is none.
	/// </summary>
	protected void SetItemForSpecial()
	{
		this.m_ItemLst.ForEach(delegate(InfiniteLoopViewItem x)
		{
			x.SetNewIcon(false);
		});
		if (LMMonoSingleton<LoginManager>.GetInstance().NewIconGameId != null)
		{
			for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().NewIconGameId.Length; i++)
			{
				string tempId = LMMonoSingleton<LoginManager>.GetInstance().NewIconGameId[i].ToString();
				InfiniteLoopViewItem infiniteLoopViewItem = this.m_ItemLst.Find((InfiniteLoopViewItem x) => x.gameObject.name.CompareTo(tempId) == 0);
				if (infiniteLoopViewItem != null)
				{
					infiniteLoopViewItem.SetNewIcon(true);
				}
			}
		}
		string centerIdName = LMMonoSingleton<LoginManager>.GetInstance().CenterGameId.ToString();
		this.m_iStartIndex = this.m_ItemLst.FindIndex((InfiniteLoopViewItem x) => x.name.CompareTo(centerIdName) == 0);
	}
	/// <summary>
	/// Selects the local axis the carousel moves along; the other axis uses the matching fixed
	/// value.
	/// </summary>
	internal enum EnSlideFace
	{
		Horizontal,
		Vertical
	}
}
