/*
 * Adds left and right page-turn buttons to a ScrollRect that scrolls along one axis. Every seventh
 * frame, Update measures how many viewport-sized pages the content spans. When that count changes,
 * it hides the buttons for a single page, or shows them and rebuilds a table of normalized scroll
 * positions, one per page. A button click first waits out a short cooldown. It then works out the
 * current page from the live scroll position, steps one page, clamps to the ends and jumps the
 * ScrollRect to that page's stored position.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIScrollTurnBtnScp : MonoBehaviour
{
    //--|滚动视窗
    [SerializeField]
    private ScrollRect m_ScrollRect;
    //--|左侧按钮
    [SerializeField]
    private Button m_LeftBtn;
    //--|右侧按钮
    [SerializeField]
    private Button m_RightBtn;


    //--|滚动视窗的RectTransform
    private RectTransform _scrollRectTF;
    //--|当前视窗的页码
    private int _pageIndex;
    //--|视窗内容条目的总页数
    private int _pageTotal;
    //--|放置在每一页上的滚动条数值
    private float[] _pageValInScroll = new float[1];
    //--|上次翻页的时间戳
    private float _lastClickTime;
    //--|翻页按钮点击冷却时间
    private float _clickColdTime = 0.1f;

    void Start ()
    {
        //--|获取滚动视窗对象的RetTransform
        _scrollRectTF = m_ScrollRect.transform.GetComponent<RectTransform>();

        //--|添加按钮的点击事件
        m_LeftBtn.onClick.AddListener(HandleLeftBtnClick);
        m_RightBtn.onClick.AddListener(HandleRIghtBtnClick);
    }

    void OnDestroy()
    {
        //--|移除按钮的点击事件
        m_LeftBtn.onClick.RemoveListener(HandleLeftBtnClick);
        m_RightBtn.onClick.RemoveListener(HandleRIghtBtnClick);
    }

    void Update ()
    {
        //--|经过一定帧进行一次检查
        if(Time.frameCount % 7 == 0)
        {
            // Gets -1 while the page count is unchanged, so the buttons and table are rebuilt only
            // on a size change; since _pageTotal starts at 0, the first nonzero count counts as a
            // change.
            int newPageTotal = GetContentPageWhenChanged();
            if(newPageTotal != -1)
            {
                if(newPageTotal == 1)
                {
                    HidePageBtn();
                    _pageIndex = 0;
                    _pageTotal = 1;
                }
                else
                {
                    ShowPageBtn();
                    CalcNewContentPageScrollVal(newPageTotal);
                    UpdatePageIndex();
                }
            }
        }
    }

    //--|获取内容可以显示的页数
    private int GetContentPageWhenChanged()
    {
        int newPage = 0;                

        if (m_ScrollRect.horizontal)
        {
            // A partly filled last page still counts: content 1000 wide in a 300-wide viewport
            // gives ceil(3.33) = 4 pages.
            newPage = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.x / _scrollRectTF.sizeDelta.x);
        }
        else if (m_ScrollRect.vertical)
        {
            newPage = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.y / _scrollRectTF.sizeDelta.y);
        }

        return newPage == _pageTotal ? -1 : newPage;
    }

    //--|计算每一页对应的滚动条数值
    private void CalcNewContentPageScrollVal(int page)
    {
        if(page <= 1)
        {
            return;
        }

        _pageTotal = page;
        _pageValInScroll = new float[_pageTotal];

        // Pages are spaced evenly from 0 to 1 by a step of 1/(page-1): 4 pages give 0, 1/3, 2/3,
        // 1. With 2 pages, entry 1 is both the step and the last entry, and the fill loop does not
        // run.
        _pageValInScroll[0] = 0;
        _pageValInScroll[1] = 1f / (page - 1);
        _pageValInScroll[_pageTotal - 1] = 1;

        for (int i = 2; i < _pageTotal - 1; i++)
        {
            _pageValInScroll[i] = _pageValInScroll[i - 1] + _pageValInScroll[1];
        }

        // A vertical ScrollRect is at 1 when at the top, so the table is mirrored: 4 pages become
        // 1, 2/3, 1/3, 0.
        if (m_ScrollRect.vertical)
        {
            for (int i = 0; i < _pageTotal; i++)
            {
                _pageValInScroll[i] = 1 - _pageValInScroll[i];
            }
        }
    }

    //--|更新目前视窗应该处于的页码
    private void UpdatePageIndex()
    {
        _pageIndex = _pageTotal - 1;
        for (int i = 0; i < _pageTotal; i++)
        {
            //--|对于横向ScrollView
            if (m_ScrollRect.horizontal)
            {
                // Takes the page before the first start value that lies past the current position.
                // If none lies past it, as at the very end, the index stays on the last page.
                if(m_ScrollRect.normalizedPosition.x < _pageValInScroll[i])
                {
                    _pageIndex = i - 1;
                    if (_pageIndex < 0)
                    {
                        _pageIndex = 0;
                    }
                    break;
                }
                
            }
            //--|如果列表是纵向的
            if (m_ScrollRect.vertical)
            {
                // The vertical table descends, so the first entry below the position ends the
                // search: with y = 0.5, the match is entry 1/3 at index 2, giving page 1; at y = 0
                // nothing matches and the last page stays.
                if (m_ScrollRect.normalizedPosition.y > _pageValInScroll[i])
                {
                    _pageIndex = i - 1;
                    if (_pageIndex < 0)
                    {
                        _pageIndex = 0;
                    }
                    break;
                }
            }
        }
    }

    //--|显示页面按钮
    private void ShowPageBtn()
    {
        m_LeftBtn.gameObject.SetActive(true);
        m_RightBtn.gameObject.SetActive(true);
    }

    //--|隐藏页面按钮
    private void HidePageBtn()
    {
        m_LeftBtn.gameObject.SetActive(false);
        m_RightBtn.gameObject.SetActive(false);
    }

    //--|左侧按钮的点击事件
    private void HandleLeftBtnClick()
    {
        if(!CheckColdTime())
        {
            return;
        }

        // The stored value is the time the cooldown ends, so clicks less than 0.1 s after an
        // accepted one fail CheckColdTime and are dropped.
        _lastClickTime = Time.time + _clickColdTime;
        DoPageChangeAndMoveContent(-1);
    }

    //--|右侧按钮的点击事件
    private void HandleRIghtBtnClick()
    {
        if (!CheckColdTime())
        {
            return;
        }

        _lastClickTime = Time.time + _clickColdTime;
        DoPageChangeAndMoveContent(1);
    }


    //--|检查冷却时间
    private bool CheckColdTime()
    {
        return _lastClickTime < Time.time;
    }

    //--|执行翻页，并且跳转到相应的页面
    private void DoPageChangeAndMoveContent(int pageChange)
    {
        // The page is read again first because the content may have been dragged since the last
        // update, so the step starts from the actual view.
        UpdatePageIndex();

        _pageIndex += pageChange;

        _pageIndex = Mathf.Clamp(_pageIndex, 0, _pageTotal - 1);

        //--|对于横向ScrollView
        if (m_ScrollRect.horizontal)
        {
            m_ScrollRect.normalizedPosition = new Vector2(_pageValInScroll[_pageIndex], m_ScrollRect.normalizedPosition.y);
        }
        //--|如果列表是纵向的
        else if (m_ScrollRect.vertical)
        {
            m_ScrollRect.normalizedPosition = new Vector2(m_ScrollRect.normalizedPosition.x, _pageValInScroll[_pageIndex]);
        }

        // Reading the index again after the jump settles it on the exact table value: x = 1/3 in a
        // four-page table is not less than 1/3 but is less than 2/3, giving index 1.
        UpdatePageIndex();
    }

}
