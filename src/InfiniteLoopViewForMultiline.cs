/*
 * Extends the carousel to several parallel rows: each run of m_iConstraintCount consecutive items
 * shares one offset and therefore one column position, while GetYValue picks the cross-axis row
 * from the item index. Init, UpdateItemStatus, SortItem and GetMoveCurveFactorCount fall back to
 * the base behaviour when the row count is 1, and Init forces that when there are too few children
 * for a second column. Column ranks come from grouping sorted items with equal coordinates, and
 * button stepping skips items in the current column. When dragging is disabled or
 * m_bIsClickForOpen is set, a click opens the item directly instead of scrolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


internal sealed class InfiniteLoopViewForMultiline : InfiniteLoopView
{
	/// <summary>
	/// When set, a click opens the item at once with no scroll.
	/// </summary>
	[SerializeField]
	private bool m_bIsClickForOpen;
	/// <summary>
	/// Number of rows. Init raises values below 1 to 1.
	/// </summary>
	[SerializeField]
	private int m_iConstraintCount = 1;
	private bool _bCanDrag = true;
	/// <summary>
	/// Cross-axis coordinate per row, sorted from highest to lowest and built only once.
	/// </summary>
	private float[] _fYAxisValueForPerGroup;
	/// <summary>
	/// For example, with 3 rows item 7 uses row 1.
	/// </summary>
	private float GetYValue(int index)
	{
		return this._fYAxisValueForPerGroup[index % this.m_iConstraintCount];
	}
	private void CheckForDrag()
	{
		// Dragging needs more than two full columns of children, so 3 rows need at least 7.
		// Otherwise the buttons are hidden and nulled, so Init never wires them and the base
		// OnDestroy skips them.
		this._bCanDrag = (2 * this.m_iConstraintCount < base.transform.childCount);
		if (!this._bCanDrag)
		{
			if (this.m_LeftButton != null)
			{
				this.m_LeftButton.gameObject.SetActive(false);
			}
			if (this.m_RightButton != null)
			{
				this.m_RightButton.gameObject.SetActive(false);
			}
			this.m_LeftButton = null;
			this.m_RightButton = null;
		}
	}
	internal override void Init()
	{
		if (this.m_iConstraintCount <= 1)
		{
			this.m_iConstraintCount = 1;
		}
		this.CheckForDrag();
		if (this.m_iConstraintCount == 1)
		{
			base.Init();
			return;
		}
		if (base.transform.childCount <= this.m_iConstraintCount)
		{
			this.m_iConstraintCount = 1;
			// The single-row fallback uses a flat scale of 1 so that items do not shrink.
			this.m_ScaleCurve = new AnimationCurve(new Keyframe[]
			{
				new Keyframe(0f, 1f),
				new Keyframe(1f, 1f)
			});
			base.Init();
			return;
		}
		if (this._fYAxisValueForPerGroup == null)
		{
			float rowSpacing = 0f;
			float fixedValue = 0f;
			this._fYAxisValueForPerGroup = new float[this.m_iConstraintCount];
			Vector2 sizeDelta = base.GetComponent<RectTransform>().sizeDelta;
			if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
			{
				// Half of the view extent divided by the row count. For example, a height of 300
				// with 3 rows gives 50.
				rowSpacing = sizeDelta.y / this.m_iConstraintCount / 2f;
				fixedValue = this.m_fYFixedValue;
			}
			else
			{
				rowSpacing = sizeDelta.x / this.m_iConstraintCount / 2f;
				fixedValue = this.m_fXFixedValue;
			}
			int firstOffset = 1;
			int halfCount = this.m_iConstraintCount / 2;
			// An odd row count puts the fixed value in slot 0; each step then adds a pair at plus
			// and minus spacing. Three rows give f+50, f and f-50; two rows of spacing 75 give
			// f+75 and f-75.
			int slot = -1;
			if (this.m_iConstraintCount % 2 != 0)
			{
				slot = 0;
				this._fYAxisValueForPerGroup[0] = fixedValue;
			}
			for (int i = firstOffset; i <= halfCount; i++)
			{
				this._fYAxisValueForPerGroup[++slot] = fixedValue + rowSpacing * i;
				this._fYAxisValueForPerGroup[++slot] = fixedValue - rowSpacing * i;
			}
			Array.Sort<float>(this._fYAxisValueForPerGroup, delegate(float x, float y)
			{
				if (x > y)
				{
					return -1;
				}
				if (x == y)
				{
					return 0;
				}
				return 1;
			});
		}
		this.m_ItemLst.Clear();
		this.m_ItemLst.AddRange(base.GetComponentsInChildren<InfiniteLoopViewItem>());
		if (this.m_ItemLst.Count > 0)
		{
			this.SetItemForSpecial();
		}
		int slotCount = this.m_ItemLst.Count;
		if (slotCount <= 0)
		{
			return;
		}
		// An odd item count is padded to an even slot count. For example, 5 items in 2 rows use 6
		// slots, a factor of 0.1667 and _iCurIndex 2.
		if (this.m_iConstraintCount > 1 && slotCount % 2 != 0)
		{
			slotCount++;
		}
		this._fFactor = Mathf.RoundToInt(1f / slotCount * 10000f) * 0.0001f;
		this._iCurIndex = slotCount / 2;
		if (slotCount % 2 == 0)
		{
			this._iCurIndex = slotCount / 2 - 1;
		}
		int stepFromEnd = 0;
		for (int j = this.m_ItemLst.Count - 1; j >= 0; j--)
		{
			this.m_ItemLst[j].CurveIndex = j;
			this.m_ItemLst[j].OffsetFromCenter = this._fFactor * (this._iCurIndex - stepFromEnd);
			this.m_ItemLst[j].SetSelectState(false);
			this.m_ItemLst[j].SetLoopView(this);
			stepFromEnd++;
		}
		// Each group copies its first item's offset. With 5 items in 2 rows, items 0 and 1 share
		// -0.333, items 2 and 3 share 0, and item 4 keeps 0.333.
		if (this.m_iConstraintCount > 0)
		{
			int k = 0;
			while (k < this.m_ItemLst.Count)
			{
				for (int l = 0; l < this.m_iConstraintCount; l++)
				{
					if (k + l >= this.m_ItemLst.Count)
					{
						break;
					}
					this.m_ItemLst[k + l].OffsetFromCenter = this.m_ItemLst[k].OffsetFromCenter;
				}
				k += this.m_iConstraintCount;
			}
		}
		this.m_iStartIndex = Mathf.Clamp(this.m_iStartIndex, 0, this.m_ItemLst.Count - 1);
		this.m_ItemSortedLst = new List<InfiniteLoopViewItem>(this.m_ItemLst.ToArray());
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			// The width is spread over columns rather than items, for example 200 * 6 / 2 = 600.
			this._fTotalHorizontalWIdth = this.m_fXIntervalWidth * slotCount / this.m_iConstraintCount;
		}
		else
		{
			this._fTotalHorizontalWIdth = this.m_fYIntervalWidth * slotCount / this.m_iConstraintCount;
		}
		this._curItem = this.m_ItemLst[this.m_iStartIndex];
		this.m_fCurHorizontalValue = 0.5f - this._curItem.OffsetFromCenter;
		this.LerpTweenToTarget(0f, this.m_fCurHorizontalValue, false);
		// With only one column there is nothing to step to, so the buttons are hidden.
		if (this.m_ItemLst.Count <= this.m_iConstraintCount)
		{
			if (this.m_LeftButton != null)
			{
				this.m_LeftButton.gameObject.SetActive(false);
			}
			if (this.m_RightButton != null)
			{
				this.m_RightButton.gameObject.SetActive(false);
			}
		}
		else
		{
			if (this.m_LeftButton)
			{
				this.m_LeftButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnLeftBtnClick));
			}
			if (this.m_RightButton)
			{
				this.m_RightButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnRightBtnClick));
			}
		}
		// Sorting here makes the Index column ranks ready for the first button press or click.
		this.SortItem();
	}
	internal override void UpdateItemStatus(float value)
	{
		if (this.m_iConstraintCount == 1)
		{
			base.UpdateItemStatus(value);
			return;
		}
		for (int i = 0; i < this.m_ItemLst.Count; i++)
		{
			float xValue = this.GetXValue(value, this.m_ItemLst[i].OffsetFromCenter);
			// The row coordinate comes from the item's index instead of the fixed value; vertical
			// mode swaps the axes.
			float yValue = this.GetYValue(i);
			float scaleValue = this.GetScaleValue(value, this.m_ItemLst[i].OffsetFromCenter);
			float depthValue = this.GetDepthValue(value, this.m_ItemLst[i].OffsetFromCenter);
			if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
			{
				this.m_ItemLst[i].UpdateItemStatus(xValue, yValue, scaleValue, depthValue, this.m_ItemLst.Count);
			}
			else
			{
				this.m_ItemLst[i].UpdateItemStatus(yValue, xValue, scaleValue, depthValue, this.m_ItemLst.Count);
			}
		}
	}
	protected override int GetMoveCurveFactorCount(InfiniteLoopViewItem preItem, InfiniteLoopViewItem curItem)
	{
		if (this.m_iConstraintCount == 1)
		{
			return base.GetMoveCurveFactorCount(preItem, curItem);
		}
		// The rank difference is doubled. For example, one column step with a factor of 0.1667
		// scrolls by 0.333.
		return base.GetMoveCurveFactorCount(preItem, curItem) * 2;
	}
	protected override void SortItem()
	{
		if (this.m_iConstraintCount == 1)
		{
			base.SortItem();
			return;
		}
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			this.m_ItemSortedLst.Sort(new Comparison<InfiniteLoopViewItem>(this.CheckForPosition));
		}
		else
		{
			this.m_ItemSortedLst.Sort(new Comparison<InfiniteLoopViewItem>(this.CheckForPosition));
		}
		// Items whose slide-axis coordinates compare equal share a column Index, counted from 0.
		int columnIndex = 0;
		for (int i = 0; i < this.m_ItemSortedLst.Count; i++)
		{
			if (i > 0 && this.CheckForPosition(this.m_ItemSortedLst[i], this.m_ItemSortedLst[i - 1]) != 0)
			{
				columnIndex++;
			}
			this.m_ItemSortedLst[i].Index = columnIndex;
		}
	}
	private int CheckForPosition(InfiniteLoopViewItem itemA, InfiniteLoopViewItem itemB)
	{
		if (this.m_enSliderFace == InfiniteLoopView.EnSlideFace.Horizontal)
		{
			return itemA.transform.localPosition.x.CompareTo(itemB.transform.localPosition.x);
		}
		return itemA.transform.localPosition.y.CompareTo(itemB.transform.localPosition.y);
	}
	internal override void OnDragMove(Vector2 delta)
	{
		if (!this._bCanDrag)
		{
			return;
		}
		base.OnDragMove(delta);
	}
	internal override void OnDragMoveEnd()
	{
		if (!this._bCanDrag)
		{
			return;
		}
		base.OnDragMoveEnd();
	}
	/// <summary>
	/// Direct opening takes priority; otherwise a click within the current column counts as the
	/// current item and opens it when no tween is running.
	/// </summary>
	internal override void SetSeletItem(InfiniteLoopViewItem selectItem)
	{
		if (!this._bCanDrag)
		{
			this.m_bIsTweenNow = false;
			this.DoTopSelect(selectItem.gameObject.name);
			return;
		}
		if (this.m_bIsClickForOpen)
		{
			this.m_bIsTweenNow = false;
			this.DoTopSelect(selectItem.gameObject.name);
			return;
		}
		if (!this._bCanChangeItemStatus)
		{
			return;
		}
		if (this._curItem.Index == selectItem.Index)
		{
			if (!this.m_bIsTweenNow)
			{
				this.DoTopSelect(selectItem.gameObject.name);
			}
			return;
		}
		base.SetSeletItem(selectItem);
	}
	protected override void OnLeftBtnClick()
	{
		if (!this._bCanChangeItemStatus)
		{
			return;
		}
		int nextItemIndex = this.GetNextItemIndex(-1);
		if (nextItemIndex == -1)
		{
			return;
		}
		this.SetSeletItem(this.m_ItemLst[nextItemIndex]);
	}
	protected override void OnRightBtnClick()
	{
		if (!this._bCanChangeItemStatus)
		{
			return;
		}
		int nextItemIndex = this.GetNextItemIndex(1);
		if (nextItemIndex == -1)
		{
			return;
		}
		this.SetSeletItem(this.m_ItemLst[nextItemIndex]);
	}
	/// <summary>
	/// Walks the list from the current item in the given direction, wrapping at both ends, until it
	/// finds an item in a different column; it returns -1 after a full lap. For example, with item
	/// 2 current and item 3 in the same column, stepping +1 returns 4.
	/// </summary>
	private int GetNextItemIndex(int changeCount)
	{
		int nextIndex = this._curItem.CurveIndex + changeCount;
		while (true)
		{
			if (nextIndex < 0)
			{
				nextIndex = this.m_ItemLst.Count - 1;
			}
			if (nextIndex >= this.m_ItemLst.Count)
			{
				nextIndex = 0;
			}
			if (this.m_ItemLst[nextIndex].Index != this._curItem.Index)
			{
				break;
			}
			nextIndex += changeCount;
			if (nextIndex == this._curItem.CurveIndex)
			{
				nextIndex = -1;
				break;
			}
		}
		return nextIndex;
	}
}
