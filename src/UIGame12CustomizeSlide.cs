/*
 * Keeps a separate Scrollbar and the ScrollRect on the same object in step along one chosen axis.
 * Awake caches the ScrollRect, which RequireComponent guarantees is present. Start locks scrolling
 * to that axis and adds one listener in each direction, so moving either control moves the other.
 * SetScrollBarValue lets other panels jump both controls to an end.
 */
using UnityEngine;
using UnityEngine.UI;
 
using UnityEngine.Events;
[RequireComponent(typeof(ScrollRect))]
public sealed class UIGame12CustomizeSlide : MonoBehaviour
{
    public enum enScrollForward
    {
        Horizontal, Vertical
    }

    [SerializeField]
    private Scrollbar m_ScrollBar;
    private ScrollRect m_ScrollRect;

    [SerializeField]
    private enScrollForward m_enScrollForward = enScrollForward.Vertical;

    [SerializeField]
    private float m_StartValue = 1f;
    private void OnDestroy()
    {
        m_ScrollBar = null;
        m_ScrollRect = null;
    }

    private void Awake()
    {
        m_ScrollRect = GetComponent<ScrollRect>();
    }

    // Use this for initialization
    void Start()
    {
        // Turns off the other axis so that dragging the content moves only along the axis the
        // scrollbar follows.
        switch (m_enScrollForward)
        {
            case enScrollForward.Horizontal:
                {
                    m_ScrollRect.horizontal = true;
                    m_ScrollRect.vertical = false;

                    break;
                }
            case enScrollForward.Vertical:
                {
                    m_ScrollRect.horizontal = false;
                    m_ScrollRect.vertical = true;
                    break;
                }
            default:
                break;
        }

        // The scrollbar value maps directly onto the normalized position of the chosen axis.
        m_ScrollBar.onValueChanged.AddListener(delegate (float x)
        {
            switch (m_enScrollForward)
            {
                case enScrollForward.Horizontal:
                    m_ScrollRect.horizontalNormalizedPosition = x;
                    break;
                case enScrollForward.Vertical:
                    m_ScrollRect.verticalNormalizedPosition = x;
                    break;
                default:
                    break;
            }
        });

        m_ScrollRect.onValueChanged.AddListener(delegate (Vector2 v2)
        {
            switch (m_enScrollForward)
            {
                case enScrollForward.Horizontal:
                    m_ScrollBar.value = v2.x;
                    break;
                case enScrollForward.Vertical:
                    m_ScrollBar.value = v2.y;
                    break;
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// Takes an int, so only the two ends can be reached: 1 is the top of a vertical view or the
    /// right end of a horizontal one, and 0 is the opposite end. Does nothing until Awake has
    /// cached the ScrollRect.
    /// </summary>
    public void SetScrollBarValue(int val)
    {
        if (m_ScrollRect == null || m_ScrollBar == null)
        {
            return;
        }

        // Sets both controls directly instead of relying on the listeners, which are only added in
        // Start.
        m_ScrollBar.value = val;
        switch (m_enScrollForward)
        {
            case enScrollForward.Horizontal:
                m_ScrollRect.horizontalNormalizedPosition = val;
                break;
            case enScrollForward.Vertical:
                m_ScrollRect.verticalNormalizedPosition = val;
                break;
            default:
                break;
        }
    }
}
