using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A paged horizontal carousel on a ScrollRect: each active child of the content is a page, and the
/// page brought to the centre is CenterItem. Moves that are not immediate slide the content there
/// over the next frames.
/// </summary>
public class CenterView : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 10f;

    private RectTransform mContent;
    private List<RectTransform> mItemList = new List<RectTransform>();
    private int mCurIndex = 0;
    private Vector2 mTargetPosition;
    private bool mIsMoving = false;

    /// <summary>
    /// The centred page, or null before Init or when there are no pages.
    /// </summary>
    public RectTransform CenterItem
    {
        get { return (mCurIndex < mItemList.Count) ? mItemList[mCurIndex] : null; }
    }

    /// <summary>
    /// Collects the pages: the active children of the ScrollRect's content, in order.
    /// </summary>
    public void Init()
    {
        ScrollRect scrollRect = GetComponent<ScrollRect>();
        mContent = (scrollRect != null) ? scrollRect.content : transform as RectTransform;
        mItemList.Clear();
        mCurIndex = 0;
        if (mContent == null)
        {
            return;
        }
        for (int i = 0; i < mContent.childCount; i++)
        {
            RectTransform item = mContent.GetChild(i) as RectTransform;
            if (item != null && item.gameObject.activeSelf)
            {
                mItemList.Add(item);
            }
        }
    }

    /// <summary>
    /// Centres page index, clamped to the pages there are.
    /// </summary>
    public void GotoPage(int index, bool bImmediately)
    {
        if (mItemList.Count == 0)
        {
            return;
        }
        mCurIndex = Mathf.Clamp(index, 0, mItemList.Count - 1);
        mTargetPosition = new Vector2(-mItemList[mCurIndex].anchoredPosition.x, mContent.anchoredPosition.y);
        if (bImmediately)
        {
            mContent.anchoredPosition = mTargetPosition;
            mIsMoving = false;
        }
        else
        {
            mIsMoving = true;
        }
    }

    public bool HasPrevPage()
    {
        return mCurIndex > 0;
    }

    public void PrevPage()
    {
        GotoPage(mCurIndex - 1, false);
    }

    public bool HasNextPage()
    {
        return mCurIndex < mItemList.Count - 1;
    }

    public void NextPage()
    {
        GotoPage(mCurIndex + 1, false);
    }

    private void Update()
    {
        if (!mIsMoving)
        {
            return;
        }
        mContent.anchoredPosition = Vector2.Lerp(mContent.anchoredPosition, mTargetPosition, Mathf.Clamp01(Time.deltaTime * m_MoveSpeed));
        if (Vector2.Distance(mContent.anchoredPosition, mTargetPosition) < 1f)
        {
            mContent.anchoredPosition = mTargetPosition;
            mIsMoving = false;
        }
    }
}
