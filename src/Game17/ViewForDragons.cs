/*
 * Turns a horizontal ScrollRect into a paged carousel of ViewForDragonsItem children, with
 * optional page dots and left/right buttons. MyStart must be called before use: it hooks scroll
 * changes, lays out the content and evenly spaced normalized page stops in Init, and starts a
 * snap. Dragging, item clicks, dots and buttons all set _curIndex and raise _isDragEnd, after
 * which Update eases horizontalNormalizedPosition to that page's stop. While scrolling,
 * HandleScrollRectValueChanged picks the nearest page to tilt items and highlight a dot, without
 * changing _curIndex.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game17
{
    [RequireComponent(typeof(ScrollRect))]
    sealed class ViewForDragons : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Height given to the content when Init resizes it; the width comes from the item count.
        /// </summary>
        [SerializeField]
        float m_ContenHeight = 500f;
        [SerializeField]
        bool m_IsOpenRoomPage = true;
        [SerializeField]
        Button m_LeftPageButton;
        [SerializeField]
        Button m_RightPageButton;
        [SerializeField]
        GameObject m_PointBtnPrefab;

        ScrollRect _scrollRect;
        RectTransform _scrollContent;
        /// <summary>
        /// Normalized position when the current drag began, used by OnEndDrag to measure the drag.
        /// </summary>
        float _startX;

        /// <summary>
        /// Fraction of one page's spacing that a leftover drag must exceed to move one more page;
        /// see OnEndDrag.
        /// </summary>
        float _nextPageCount = 0.33f;
        /// <summary>
        /// Multiplied by Time.deltaTime to give the Lerp factor in Update.
        /// </summary>
        float _recoverSpeed = 4f;
        /// <summary>
        /// 方便重新打開不用重新計算當前值
        /// </summary>
        public int _curIndex = 0;
        /// <summary>
        /// Copied into _curIndex by MyStart, so the first snap goes to this page.
        /// </summary>
        public int _willIndex = 0;
        /// <summary>
        /// True while Update should ease toward the stop of _curIndex; it is cleared when close
        /// enough or when a new drag begins.
        /// </summary>
        bool _isDragEnd = false;
        int _totalCount = 0;
        ViewForDragonsItem[] _items;
        Button[] _pointBtns;
        /// <summary>
        /// Normalized horizontal position of each page, with index i at i ×
        /// _normalizedForOneOffset.
        /// </summary>
        float[] _normalizedForPage;
        float _normalizedForOneOffset;
        /// <summary>
        /// Must run once before any other member is used, since _scrollRect, the items and the page
        /// arrays are set only here.
        /// </summary>
        internal void MyStart()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollContent = _scrollRect.content;
            _scrollContent.anchoredPosition = Vector2.zero;
            _scrollRect.onValueChanged.AddListener(HandleScrollRectValueChanged);
            Init();
            _curIndex = _willIndex;
            _isDragEnd = true;
        }
        void OnEnable()
        {
            if (m_LeftPageButton != null)
            {
                m_LeftPageButton.onClick.AddListener(HandleLeftPageButtonClick);
            }
            if (m_RightPageButton != null)
            {
                m_RightPageButton.onClick.AddListener(HandleRightButtonClick);
            }
        }
        void OnDisable()
        {
            if (m_LeftPageButton != null)
            {
                // RemoveAllListeners clears every listener on these buttons, including any added
                // elsewhere, not only the two added in OnEnable.
                m_LeftPageButton.onClick.RemoveAllListeners();
            }
            if (m_RightPageButton != null)
            {
                m_RightPageButton.onClick.RemoveAllListeners();
            }
        }

        void Update()
        {
            if (_isDragEnd == true && _totalCount > 0)
            {
                _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
                // Example: at 60 fps the factor is 4 × 1/60 ≈ 0.067, so each frame covers about
                // 6.7% of the remaining gap, slowing as it closes.
                var currentX = Mathf.Lerp(_scrollRect.horizontalNormalizedPosition, _normalizedForPage[_curIndex], _recoverSpeed * Time.deltaTime);
                _scrollRect.horizontalNormalizedPosition = currentX;

                float tempOffset = Mathf.Abs(currentX - _normalizedForPage[_curIndex]);

                // Within this tolerance the snap ends by setting the stop exactly, so the Lerp
                // does not creep on indefinitely.
                if (tempOffset <= 0.00375f)
                {
                    _isDragEnd = false;
                    _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
                }
            }
        }

        void OnDestroy()
        {
            if (_scrollRect != null)
            {
                _scrollRect.onValueChanged.RemoveListener(HandleScrollRectValueChanged);
                _scrollRect = null;
            }

            // Dots exist only when m_PointBtnPrefab was set during Init, hence the null check.
            if (_pointBtns != null)
            {
                for (int i = 0; i < _pointBtns.Length; i++)
                {
                    _pointBtns[i].onClick.RemoveAllListeners();
                }
                _pointBtns = null;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Cancels any snap in progress, so Update does not fight the drag.
            _startX = _scrollRect.horizontalNormalizedPosition;
            _isDragEnd = false;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            float curSubX = _scrollRect.horizontalNormalizedPosition - _startX;
            // Whole pages are counted first, then the leftover. Example with 5 items (spacing
            // 0.25): a drag of +0.6 adds (int)2.4 = 2; the remainder 0.6 % 0.25 = 0.1 exceeds 0.25
            // × 0.33 = 0.0825, so one more page is added, 3 in all, and the result is clamped.
            if (Mathf.Abs(curSubX) > _normalizedForOneOffset)
            {
                _curIndex += (int)(curSubX / _normalizedForOneOffset);
            }
            curSubX = curSubX % _normalizedForOneOffset;
            float curLimit = _normalizedForOneOffset * _nextPageCount;
            if (Mathf.Abs(curSubX) > curLimit)
            {
                if (curSubX > 0)
                {
                    _curIndex++;
                }
                else if (curSubX < 0)
                {
                    _curIndex--;
                }
            }
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
            UpdatePointShow(_curIndex);
        }
        void Init()
        {
            // Only active children count as pages, in hierarchy order.
            _items = _scrollContent.GetComponentsInChildren<ViewForDragonsItem>(false);
            if (_items == null || _items.Length == 0)
            {
                // With no items _totalCount stays 0, which keeps Update idle.
                return;
            }
            _totalCount = _items.Length;
            // The content width uses the first item's width for every page.
            var cellOffset = _items[0].gameObject.GetComponent<RectTransform>().sizeDelta.x;
            _scrollContent.sizeDelta = new Vector2(_totalCount * cellOffset, m_ContenHeight);
            // Page stops are evenly spaced from 0 to 1; a single item keeps its stop at 0.
            _normalizedForOneOffset = _totalCount > 1 ? 1f / (_totalCount - 1) : 1f;
            _normalizedForPage = new float[_items.Length];
            for (int i = 0; i < _items.Length; i++)
            {
                _items[i].Init(i, HandleItemClick);
                // Example: 5 items give stops 0, 0.25, 0.5, 0.75 and 1.
                _normalizedForPage[i] = _normalizedForOneOffset * i;
            }
            _scrollRect.normalizedPosition = new Vector2(_normalizedForPage[0], 0);
            for (int i = 0; i < _items.Length; i++)
            {
                _items[i].UpdatePosition(0, 0);
            }

            if (m_PointBtnPrefab != null)
            {
                _pointBtns = new Button[_totalCount];
                for (int i = 0; i < _totalCount; i++)
                {
                    // Dots are cloned beside the prefab under its parent and named by their index,
                    // which UpdatePointClick parses back.
                    GameObject tempGo = GameObject.Instantiate(m_PointBtnPrefab, m_PointBtnPrefab.transform.parent);
                    tempGo.transform.localScale = Vector3.one;
                    tempGo.SetActive(true);
                    tempGo.name = i.ToString();
                    _pointBtns[i] = tempGo.GetComponent<Button>();
                    _pointBtns[i].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UpdatePointClick(tempGo.name);
                    });
                }
                UpdatePointShow(0);
            }
        }

        void HandleScrollRectValueChanged(Vector2 arg0)
        {
            float curValueX = arg0.x;
            //超出右端或左端時return
            if (curValueX <= 0 || curValueX >= 1)
            {
                return;
            }
            int newIndex = 0;
            float curProportion = 0;
            // Finds the segment (stop[i-1], stop[i]] that holds x and how far across it x lies.
            // Example with 5 items: x = 0.4 lies in (0.25, 0.5] with proportion 0.15 / 0.25 = 0.6,
            // which is not below 0.5555, so page 2 is chosen.
            for (int i = 1; i < _normalizedForPage.Length; i++)
            {
                if (_normalizedForPage[i - 1] < curValueX && curValueX <= _normalizedForPage[i])
                {
                    float curSubOffset = curValueX - _normalizedForPage[i - 1];
                    curProportion = curSubOffset / _normalizedForOneOffset;
                    //計算該邊換離左右誰的距離較近
                    if (curProportion < 0.5555f)
                    {
                        newIndex = i - 1;
                    }
                    else
                    {
                        newIndex = i;
                    }
                    break;
                }
            }
            // Every item is updated with the chosen page and proportion; _curIndex is left for
            // OnEndDrag and Update to manage.
            for (int i = 0; i < _items.Length; i++)
            {
                _items[i].UpdatePosition(newIndex, curProportion);
            }
            UpdatePointShow(newIndex);
        }

        void HandleItemClick(int index)
        {
            // A click on a page other than the current one scrolls to it; a click on the current
            // page is passed to UIRoomSlotMachine.OnGameItemClick.
            if (_curIndex != index)
            {
                index = Mathf.Clamp(index, 0, _totalCount);
                _curIndex = index;
                _isDragEnd = true;
            }
            else
            {
                if (UIRoomSlotMachine.GetInstance() != null)
                {
                    UIRoomSlotMachine.GetInstance().OnGameItemClick(index);
                }
            }
        }
        /// <summary>
        /// 點擊其中的點按鍵換頁
        /// </summary>
        void UpdatePointClick(string btnName)
        {
            int curIndex = 0;
            if (int.TryParse(btnName, out curIndex))
            {
                // Bounds are checked against the dots, of which there is one per page.
                if (0 <= curIndex && curIndex < _pointBtns.Length)
                {
                    UpdatePointShow(curIndex);
                    _curIndex = curIndex;
                    _isDragEnd = true;
                }
            }
        }

        void UpdatePointShow(int index)
        {
            if (_pointBtns != null && 0 <= index && index < _pointBtns.Length)
            {
                //把不是想要的都該小當小點
                for (int i = 0; i < _pointBtns.Length; i++)
                {
                    if (i != index)
                    {
                        // Only each dot's first child is scaled, so the dot itself stays visible
                        // and only the selected one shows its marker.
                        _pointBtns[i].transform.GetChild(0).transform.localScale = Vector3.zero;
                    }
                    else
                    {
                        _pointBtns[i].transform.GetChild(0).transform.localScale = Vector3.one;
                    }
                }
            }
        }

        void HandleLeftPageButtonClick()
        {
            // Steps one page left and lets Update animate the move; at page 0 the clamp keeps it
            // there.
            _curIndex--;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }
        void HandleRightButtonClick()
        {
            _curIndex++;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }

        internal void SetPageAtStart(int index)
        {
            // Jumps straight to the stop without animation, so Update finds itself already within
            // tolerance and stops. This needs MyStart to have found at least one item.
            _curIndex = Mathf.Clamp(index, 0, _totalCount - 1);
            _isDragEnd = true;
            _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
            UpdatePointShow(_curIndex);
        }

        internal int GetCurPageIndex()
        {
            return _curIndex;
        }
    }
}
