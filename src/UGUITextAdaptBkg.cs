/*
 * Resizes a Text and a background RectTransform so the background grows with the text along one
 * chosen axis. Start records how much larger the background minimum is than the text minimum.
 * FixedUpdate then polls on a real-time timer and reads the text's preferred size. When that size
 * has changed, it sets the text to it and the background to it plus the offset, never going below
 * the configured minimums.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text), typeof(RectTransform))]
[AddComponentMenu("UI/背景根据字体自适应", 777)]
public class UGUITextAdaptBkg : MonoBehaviour
{
    enum EnExpanDirection
    {
        Horizontal,     //--|横向拓展
        Vertical        //--|纵向拓展
    }

    #region Inspector设置参数
    [SerializeField]
    private RectTransform m_bkgRectTf;      //--|需要调整的文本背景RecTransform

    [SerializeField]
    [Tooltip("最小的文字框宽度")]
    private float m_MinTextWidthSize = 80;  //--|最小的文字框宽度

    [SerializeField]
    [Tooltip("最小的文字框高度")]
    private float m_MinTextHeightSize = 24; //--|最小的文字框高度

    [SerializeField]
    [Tooltip("最小的文字背景宽度")]
    private float m_MinBkgWidthSize = 100;  //--|最小的文字背景宽度

    [SerializeField]
    [Tooltip("最小的文字背景宽度")]
    private float m_MinBkgHeightSize = 24;  //--|最小的文字背景高度

    [SerializeField]
    [Tooltip("监控宽度变化的时间间隔")]
    [Range(0f, 1f)]
    private float m_MonitorTime = 0.5f;     //--|监控宽度变化的时间间隔

    [SerializeField]
    [Tooltip("文字框横向/竖向扩张")]
    private EnExpanDirection m_CurExpanDirectionType;     //--|文字框横向/竖向扩张
    #endregion

    private Text m_CurText;                 //--|该脚本所在文本
    private RectTransform m_CurRectTf;      //--|该脚本所在文本的RectTransform
    private float m_CurTime;                //--|监控文本宽度的定时器
    private float m_BkgOffsetValue;         //--|背景偏移值

    #region 监控挂接文本的宽高变化
    void Awake()
    {
        m_CurText = this.GetComponent<Text>();
        m_CurRectTf = this.GetComponent<RectTransform>();
    }

    void Start()
    {
        m_CurTime = Time.realtimeSinceStartup;

        if (m_CurExpanDirectionType == EnExpanDirection.Horizontal)
        {
            // With the defaults 100 and 80, the horizontal offset is 20, so text 150 wide gets a
            // 170-wide background; vertically both minimums are 24 and the offset is 0.
            m_BkgOffsetValue = m_MinBkgWidthSize - m_MinTextWidthSize;
        }
        else
        {
            m_BkgOffsetValue = m_MinBkgHeightSize - m_MinTextHeightSize;
        }
    }

    void FixedUpdate()
    {

        // Real time since startup keeps the interval independent of Time.timeScale; the timer is
        // reset before the checks, so an early return still waits a full interval.
        if (m_CurTime < Time.realtimeSinceStartup)
        {
            m_CurTime = Time.realtimeSinceStartup + m_MonitorTime;

            if (m_CurExpanDirectionType == EnExpanDirection.Horizontal)
            {
                float newWidth = m_CurText.preferredWidth;
                // Differences of 0.0375 units or less leave both rects untouched until the next
                // interval.
                if (Mathf.Abs(newWidth - m_CurText.rectTransform.sizeDelta.x) <= 0.0375f)
                    return;
                // Text at or under the minimum width resets both rects to their minimum sizes; in
                // either branch the cross axis stays at its minimum.
                if (newWidth <= m_MinTextWidthSize)
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
                    m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
                }
                else
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(newWidth, m_MinTextHeightSize);
                    m_bkgRectTf.sizeDelta = new Vector2(newWidth + m_BkgOffsetValue, m_MinBkgHeightSize);
                }
            }
            else
            {
                float newHeight = m_CurText.preferredHeight;
                if (Mathf.Abs(newHeight - m_CurText.rectTransform.sizeDelta.y) <= 0.0375f)
                    return;
                if (newHeight <= m_MinTextHeightSize)
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
                    m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
                }
                else
                {
                    // This branch mirrors the horizontal one: the width stays at the minimum and
                    // only the height follows the preferred height.
                    m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, newHeight);
                    m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, newHeight + m_BkgOffsetValue);
                }
            }
        }
    }
    #endregion
}
