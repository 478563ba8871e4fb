/*
 * Represents one card in a looping carousel. It positions, scales and orders itself from curve
 * values that its InfiniteLoopView passes to UpdateItemStatus, shows or hides a "new" badge and
 * selection-only objects, and forwards drag and click input back to that view. SetLoopView has to
 * be called before input reaches the view. The drag handlers share _fStartDragTime so that a drag
 * held longer than the threshold does not also select the item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Dragon 5輪播圖的物件內容，外加滑動事件
/// </summary>
internal sealed class InfiniteLoopViewItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// 該輪播item在scrollrect中的位置
    /// Eg：每次瀏覽change new setting，index從0到4。用於初始化下註區域的賠率和顏色
    /// </summary>
    internal int Index { get; set; }

    /// <summary>
    /// 該輪播item在曲線陣列中的位置
    /// 由於曲線陣列始終從最中間外開始，故不等於index                      
    /// EG：index4{x0 y0 z0} index0{x1 y1 z1} index1{x2 y2 z2} index2{x3 y3 z3} index3{x4 y4 z4}
    /// 當輪播圖推到最右側   EG：index0{x0 y0 z0} index3{x1 y1 z1} index4{x2 y2 z2} index0{x3 y3 z3} index1{x4 y4 z4}
    /// </summary>
    internal int CurveIndex { get; set; }

    /// <summary>
    /// 該輪播item目前位置相當於正中的偏移程度，一般都是0
    /// </summary>
    internal float OffsetFromCenter { get; set; }

    /// <summary>
    /// dragon new ui顯示new圖示
    /// </summary>
    [SerializeField]
    RectTransform m_NewImageRT;

    /// <summary>
    /// Badge y used when the second text is empty or disabled. m_NewOnTwoLineTextY is used when
    /// that text has content and is enabled, and also when no Text can be found.
    /// </summary>
    [SerializeField]
    float m_NewOnOneLineTextY;

    [SerializeField]
    float m_NewOnTwoLineTextY = -36;

    /// <summary>
    /// Optional. If it is unassigned, SetNewIcon looks it up on the badge or its parents and caches
    /// what it finds.
    /// </summary>
    [SerializeField]
    Text m_SecondText;

    internal void SetNewIcon(bool isNew)
    {
        // Does nothing when no badge is assigned. Errors raised while placing the badge are logged
        // with this object's name instead of propagating.
        if (m_NewImageRT)
        {
            try
            {
                if (isNew)
                {
                    Vector2 anchoredPosition = m_NewImageRT.anchoredPosition;

                    if (m_SecondText == null)
                    {
                        m_SecondText = m_NewImageRT.GetComponentInParent<Text>();
                    }
                    // Example: if the second text is "", the badge takes m_NewOnOneLineTextY. If
                    // it is "Bonus" and enabled, the badge takes m_NewOnTwoLineTextY.
                    if (m_SecondText != null && (string.IsNullOrEmpty(m_SecondText.text) || !m_SecondText.enabled))
                    {
                        anchoredPosition.y = m_NewOnOneLineTextY;
                    }
                    else
                    {
                        anchoredPosition.y = m_NewOnTwoLineTextY;
                    }
                    m_NewImageRT.anchoredPosition = anchoredPosition;
                    m_NewImageRT.gameObject.SetActive(true);
                }
                else
                {
                    m_NewImageRT.gameObject.SetActive(false);
                }

            }
            catch (Exception ex)
            {
                Debug.LogError("error at init loop view item : " + name + " " + ex.Message);
            }

        }
    }

    /// <summary>
    /// Objects visible only while selected. m_OnlySelectHideGo holds the inverse set, and null
    /// slots in either array are skipped.
    /// </summary>
    [SerializeField]
    GameObject[] m_OnlySelectShowGo;

    [SerializeField]
    GameObject[] m_OnlySelectHideGo;

    internal void SetSelectState(bool isSelect)
    {
        if (m_OnlySelectShowGo != null)
        {
            for (int i = 0; i < m_OnlySelectShowGo.Length; i++)
            {
                if (m_OnlySelectShowGo[i] != null)
                {
                    m_OnlySelectShowGo[i].gameObject.SetActive(isSelect);
                }
            }
        }

        if (m_OnlySelectHideGo != null)
        {
            for (int i = 0; i < m_OnlySelectHideGo.Length; i++)
            {
                if (m_OnlySelectHideGo[i] != null)
                {
                    m_OnlySelectHideGo[i].gameObject.SetActive(!isSelect);
                }
            }
        }
    }

    private InfiniteLoopView _infiniteLoopView;

    internal void SetLoopView(InfiniteLoopView view)
    {
        _infiniteLoopView = view;
    }

    internal void UpdateItemStatus(float xValue, float yValue, float scaleValue, float depthCurveVale, int itemCount)
    {
        // The depth curve value is scaled by the item count and truncated. For example, 0.6 with 5
        // items gives 3. The same number sets local z and the sibling index, and a later sibling
        // draws on top of earlier ones.
        int depthValue = (int)(depthCurveVale * itemCount);
        transform.localPosition = new Vector3(xValue, yValue, (float)depthValue);
        transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
        transform.SetSiblingIndex(depthValue);
    }

    /// <summary>
    /// -1 means no drag start is recorded. OnEndDrag restores this value.
    /// </summary>
    private float _fStartDragTime = -1;

    /// <summary>
    /// Threshold in seconds, compared against differences of Time.time.
    /// </summary>
    private float _TOTAL_DRAG_VALID_TIME_ = 0.05f;

    #region EventSystem Event

    public void OnBeginDrag(PointerEventData eventData)
    {
        _fStartDragTime = Time.time;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_infiniteLoopView != null)
        {
            _infiniteLoopView.OnDragMove(eventData.delta);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Drags of 0.05 seconds or less never call OnDragMoveEnd, although OnDrag has already
        // forwarded their deltas.
        if (Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_ && _infiniteLoopView != null)
        {
            _infiniteLoopView.OnDragMoveEnd();
        }
        _fStartDragTime = -1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click is dropped only when a drag start is still recorded and is older than the
        // threshold. With no recorded drag, the item is selected.
        if (_fStartDragTime != -1 && Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_)
        {
            return;
        }
        _infiniteLoopView.SetSeletItem(this);
    }
    #endregion
}
