/*
 * Represents one page in the ViewForDragons carousel. Init stores the page index, the click
 * callback and the item's starting anchored position. UpdatePosition, called by the carousel as it
 * scrolls, eases the item's Y rotation toward a tilt that depends on which side of the focused
 * page it lies, and eases its position back toward the start. A click reports the index through
 * the callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game17
{
    sealed class ViewForDragonsItem : MonoBehaviour, IPointerClickHandler
    {
        Vector2 _curLocalPtn = Vector2.zero;
        float _recoverSpeed = 4;
        onItemCallBack _callBack;
        int _index;
        RectTransform _itemRtf;
        /// <summary>
        /// 是否套用傾斜效果
        /// </summary>
        public bool IsChangeQuaternion = true;

        internal delegate void onItemCallBack(int index);

        internal void Init(int index, onItemCallBack callBcak)
        {
            _callBack = callBcak;
            _index = index;
            _itemRtf = GetComponent<RectTransform>();
            _curLocalPtn = _itemRtf.anchoredPosition;
        }
        /// <summary>
        /// 更新位置，并添加旋转特效
        /// </summary>
        /// <param name="index">对比的下标</param>
        /// <param name="proportion">hor比例，离中线越远越接近1，反之越接近0</param>
        internal void UpdatePosition(int index, float proportion)
        {
            float adjustedPosY = Mathf.Abs(index - _index) > 1 ? -50 : 0;
            // Example: with focused page 3, item 1 has index > _index and gets -8 degrees around
            // Y, item 4 gets +8, and the focused item returns to 0.
            float rotationionRangeY = (index != _index) ? (index > _index ? -8 : 8) : 0;

            if (IsChangeQuaternion == false)
            {
                adjustedPosY = 0;
                rotationionRangeY = 0;
            }

            // Lerping by 4 × deltaTime moves only part of the way per call, so the tilt settles
            // over several scroll updates rather than at once.
            Vector2 targetPosition = Vector2.Lerp(_itemRtf.anchoredPosition, new Vector3(_curLocalPtn.x, _curLocalPtn.y, adjustedPosY), _recoverSpeed * Time.deltaTime);
            Quaternion targetQuaternion = Quaternion.Lerp(_itemRtf.localRotation, Quaternion.Euler(0, rotationionRangeY, 0), _recoverSpeed * Time.deltaTime);
            _itemRtf.anchoredPosition = targetPosition;
            _itemRtf.localRotation = targetQuaternion;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The callback runs only when the object that received the press has the same name as
            // this item.
            if (eventData.pointerPress.name.CompareTo(gameObject.name) == 0)
            {
                if (_callBack != null)
                {
                    _callBack(_index);
                }
            }
        }
    }
}
