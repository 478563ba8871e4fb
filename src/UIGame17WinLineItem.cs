/*
 * Draws one win-line marker on the UI: a tinted light box, a three-segment short line, or a
 * six-segment long line, each under its own root, plus an optional count label. Callers reset it
 * with ClearAll, then call SetWinLineItemShow one or more times. Each call only enables images and
 * never hides any, so lit segments build up until the next ClearAll. The last type passed is kept
 * for GetCurWinLineType.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity calls on the light box and both roots have no null checks, so those must be assigned in
/// the Inspector. Segment images and the count text are null-checked and may be left empty.
/// </summary>
internal sealed class UIGame17WinLineItem : MonoBehaviour
{
    [SerializeField]
    private Image m_LightBoxImg;

    [Space(10f)]
    [Header("Line root")]
    [SerializeField]
    private GameObject m_BigLineRoot;
    [SerializeField]
    private GameObject m_SortLineRoot;

    [Space(10f)]
    [Header("Sort line")]
    [SerializeField]
    private Image m_SortLineTopImg;
    [SerializeField]
    private Image m_SortLineMidImg;
    [SerializeField]
    private Image m_SortLineBotImg;

    [Space(10f)]
    [Header("Long line")]
    [SerializeField]
    private Image m_LongLineLeftTopImg;
    [SerializeField]
    private Image m_LongLineLeftMidImg;
    [SerializeField]
    private Image m_LongLineLeftBotImg;
    [SerializeField]
    private Image m_LongLineRightTopImg;
    [SerializeField]
    private Image m_LongLineRightMidImg;
    [SerializeField]
    private Image m_LongLineRightBotImg;

    [Space(10f)]
    [Header("Line count")]
    [SerializeField]
    private Text m_LineCountText;

    /// <summary>
    /// Holds the type from the most recent SetWinLineItemShow call, or None after ClearAll.
    /// </summary>
    private EnWinLineType _enWinLineStatus;

    /// <summary>
    /// Puts the item back to its blank state by hiding the light box, both roots and all nine
    /// segment images, and emptying the count label.
    /// </summary>
    internal void ClearAll()
    {
        _enWinLineStatus = EnWinLineType.None;
        m_LightBoxImg.enabled = false;
        m_BigLineRoot.SetActive(false);
        m_SortLineRoot.SetActive(false);
        HideBothSortLine();
        HideBothLongLine();
        if (m_LineCountText != null)
        {
            m_LineCountText.text = string.Empty;
        }
    }

    internal EnWinLineType GetCurWinLineType()
    {
        return _enWinLineStatus;
    }

    /// <summary>
    /// Hides only the short-line root and its three segments. The light box and the stored type
    /// stay unchanged, so a long line can then be drawn while the box stays lit.
    /// </summary>
    internal void HideSortLineWinNextIsLongLine()
    {
        m_SortLineRoot.SetActive(false);
        HideBothSortLine();
    }

    /// <summary>
    /// With the default lineCount of -1, the label keeps its previous text. For example, passing 3
    /// makes it show "3", and passing 0 still writes "0".
    /// </summary>
    internal void SetWinLineItemShow(Color lineColor, EnWinLineType enLineType, EnWinLineStatus enWinLineStatus = EnWinLineStatus.None, int lineCount = -1)
    {
        // Stored before the switch, so a None call still overwrites the stored type even though
        // nothing is drawn.
        _enWinLineStatus = enLineType;
        switch (enLineType)
        {
            case EnWinLineType.None:
                break;
            // A Box call lights the box and also one short-line segment chosen by enWinLineStatus.
            case EnWinLineType.Box:
                 ShowLightBox(lineColor);
                SetSortLineItemShow(lineColor, enWinLineStatus);
                break;
            case EnWinLineType.LongLine:
                SetLoneLineItemShow(lineColor, enWinLineStatus);
                break;
            default:
                break;
        }

        if (m_LineCountText != null && lineCount >= 0)
        {
            m_LineCountText.text = lineCount.ToString();
        }
    }

    private void ShowLightBox(Color col)
    {
        m_LightBoxImg.enabled = true;
        m_LightBoxImg.color = col;
    }

    /// <summary>
    /// Activates the long-line root on every call. Only the six plain Left and Right values light a
    /// segment; None and the Max values leave the root active with nothing newly shown.
    /// </summary>
    private void SetLoneLineItemShow(Color lineColor, EnWinLineStatus enWinLineStatus = EnWinLineStatus.None)
    {
        m_BigLineRoot.SetActive(true);
        switch (enWinLineStatus)
        {
            case EnWinLineStatus.None:
                break;
            case EnWinLineStatus.LeftTop:
                if (m_LongLineLeftTopImg != null)
                {
                    m_LongLineLeftTopImg.enabled = true;
                    m_LongLineLeftTopImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.LeftMid:
                if (m_LongLineLeftMidImg != null)
                {
                    m_LongLineLeftMidImg.enabled = true;
                    m_LongLineLeftMidImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.LeftBot:
                if (m_LongLineLeftBotImg != null)
                {
                    m_LongLineLeftBotImg.enabled = true;
                    m_LongLineLeftBotImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.RightTop:
                if (m_LongLineRightTopImg != null)
                {
                    m_LongLineRightTopImg.enabled = true;
                    m_LongLineRightTopImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.RightMid:
                if (m_LongLineRightMidImg != null)
                {
                    m_LongLineRightMidImg.enabled = true;
                    m_LongLineRightMidImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.RightBot:
                if (m_LongLineRightBotImg != null)
                {
                    m_LongLineRightBotImg.enabled = true;
                    m_LongLineRightBotImg.color = lineColor;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Activates the short-line root on every call. Only RightTop, RightMid and RightBot map to a
    /// segment, so LeftTop, for example, shows the root with no segment lit.
    /// </summary>
    private void SetSortLineItemShow(Color lineColor, EnWinLineStatus enWinLineStatus = EnWinLineStatus.None)
    {
        m_SortLineRoot.SetActive(true);
        switch (enWinLineStatus)
        {
            case EnWinLineStatus.RightTop:
                if (m_SortLineTopImg != null)
                {
                    m_SortLineTopImg.enabled = true;
                    m_SortLineTopImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.RightMid:
                if (m_SortLineMidImg != null)
                {
                    m_SortLineMidImg.enabled = true;
                    m_SortLineMidImg.color = lineColor;
                }
                break;
            case EnWinLineStatus.RightBot:
                if (m_SortLineBotImg != null)
                {
                    m_SortLineBotImg.enabled = true;
                    m_SortLineBotImg.color = lineColor;
                }
                break;
            default:
                break;
        }
    }

    private void HideBothSortLine()
    {
        if (m_SortLineTopImg != null)
        {
            m_SortLineTopImg.enabled = false;
        }
        if (m_SortLineMidImg != null)
        {
            m_SortLineMidImg.enabled = false;
        }
        if (m_SortLineBotImg != null)
        {
            m_SortLineBotImg.enabled = false;
        }
    }

    private void HideBothLongLine()
    {
        if (m_LongLineLeftTopImg != null)
        {
            m_LongLineLeftTopImg.enabled = false;
        }
        if (m_LongLineLeftMidImg != null)
        {
            m_LongLineLeftMidImg.enabled = false;
        }
        if (m_LongLineLeftBotImg != null)
        {
            m_LongLineLeftBotImg.enabled = false;
        }
        if (m_LongLineRightTopImg != null)
        {
            m_LongLineRightTopImg.enabled = false;
        }
        if (m_LongLineRightMidImg != null)
        {
            m_LongLineRightMidImg.enabled = false;
        }
        if (m_LongLineRightBotImg != null)
        {
            m_LongLineRightBotImg.enabled = false;
        }
    }

    /// <summary>
    /// No switch in this class handles the Max members or None, so passing them enables no segment
    /// image. Members after None count up from 1 in the order listed.
    /// </summary>
    internal enum EnWinLineStatus
    {
        None = 0,
        LeftTopMax,
        LeftTop,
        LeftMid,
        LeftBot,
        LeftBotMax,
        RightTopMax,
        RightTop,
        RightMid,
        RightBot,
        RightBotMax,
    }

    /// <summary>
    /// None is 0, which is also the default value of the stored field before any call.
    /// </summary>
    internal enum EnWinLineType
    {
        None = 0,
        Box,
        LongLine,
    }
}
