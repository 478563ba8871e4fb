/*
 * Detects a double click on the object it sits on. Clicks count only between StartClick and
 * StopClick. Two clicks at most 0.2 seconds apart invoke onDoubleClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxlaRio
{
    /// <summary>
    /// 卡牌兩下點擊
    /// </summary>
    internal sealed class Point3DCardClick : MonoBehaviour, IPointerClickHandler
    {
        internal System.Action onDoubleClick;
        private bool _bIsClickAvailable = false;
        private float _POINT_CLICK_CLIP_TIME_ = 0.2f;
        private float _lastPointTime = -1f;

        internal void StartClick()
        {
            _bIsClickAvailable = true;
            _lastPointTime = -1f;
        }

        internal void StopClick()
        {
            _bIsClickAvailable = false;
            _lastPointTime = -1f;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_bIsClickAvailable)
            {
                // -1 means no first click is pending. For example, clicks at 1.00 and 1.15 differ
                // by 0.15, which is within 0.2, so the callback fires and the pair is used up; a
                // third click at 1.30 only starts a new pair. A second click at 1.50 after 1.00 is
                // too late and becomes the new first click.
                if (_lastPointTime == -1f)
                {
                    _lastPointTime = Time.time;
                    return;
                }
                if (Time.time - _lastPointTime <= _POINT_CLICK_CLIP_TIME_)
                {
                    DoDoubleClick();
                    _lastPointTime = -1f;
                    return;
                }
                _lastPointTime = Time.time;
            }
        }

        private void DoDoubleClick()
        {
            if (onDoubleClick != null)
            {
                onDoubleClick.Invoke();
            }
        }
    }
}
