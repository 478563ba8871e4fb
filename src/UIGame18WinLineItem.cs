/*
 * Draws the win-line marks on one reel cell: a coloured light box, one of three short segments
 * under a short-line root, one of six long segments under a long-line root, and an optional count
 * label. SetWinLineItemShow stores the line type and turns on the parts for one type and position,
 * while ClearAll turns every part off and resets the type. A part switched on by a show call stays
 * on until ClearAll or a hide method runs, so a cell given several lines keeps every segment drawn
 * on it.
 */
using UnityEngine;
using UnityEngine.UI;

internal sealed class UIGame18WinLineItem : MonoBehaviour
{
    internal enum EnWinLineType
    {
        None,
        Box,
        LongLine,
    }

    /// <summary>
    /// The show methods draw a segment only for the Top, Mid and Bot entries; None and the four Max
    /// entries draw nothing.
    /// </summary>
    internal enum EnWinLineStatus
    {
        None,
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
    /// Holds the last line type passed to SetWinLineItemShow, whatever its name suggests; ClearAll
    /// resets it to None.
    /// </summary>
    private EnWinLineType _enWinLineStatus = EnWinLineType.None;

    [SerializeField]
    private Image m_LightBoxImg;

    [Space(10)]
    [Header("Line root")]
    [SerializeField] private GameObject m_BigLineRoot;
    [SerializeField] private GameObject m_SortLineRoot;

    [Space(10)]
    [Header("Sort line")]
    [SerializeField] private Image m_SortLineTopImg;
    [SerializeField] private Image m_SortLineMidImg;
    [SerializeField] private Image m_SortLineBotImg;

    [Space(10)]
    [Header("Long line")]
    [SerializeField] private Image m_LongLineLeftTopImg;
    [SerializeField] private Image m_LongLineLeftMidImg;
    [SerializeField] private Image m_LongLineLeftBotImg;
    [SerializeField] private Image m_LongLineRightTopImg;
    [SerializeField] private Image m_LongLineRightMidImg;
    [SerializeField] private Image m_LongLineRightBotImg;

    [Space(10)]
    [Header("Line count")]
    [SerializeField] private Text m_LineCountText;

    /// <summary>
    /// Resets the cell before new lines are drawn. The light box and both roots are used without
    /// null checks, so they must be assigned, while the segments and the count text may be left
    /// empty.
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
    /// Turns off the short-line root and its segments but keeps the light box and the stored type,
    /// so GetCurWinLineType still returns whatever type was stored before.
    /// </summary>
    internal void HideSortLineWinNextIsLongLine()
    {
        m_SortLineRoot.SetActive(false);
        HideBothSortLine();
    }

    /// <summary>
    /// Overwrites the stored type even for None, which draws nothing. lineCount defaults to -1,
    /// which leaves the count text as it was.
    /// </summary>
    internal void SetWinLineItemShow(Color lineColor, EnWinLineType enLineType, EnWinLineStatus enWinLineStatus = EnWinLineStatus.None, int lineCount = -1)
    {
        _enWinLineStatus = enLineType;
        switch (enLineType) 
        {
		    case EnWinLineType.None:
                break;

            case EnWinLineType.Box:
                // A box shows both the light box and a short segment, and leaves the long-line
                // root untouched.
                ShowLightBox(lineColor);
                SetSortLineItemShow(lineColor, enWinLineStatus);
                break;

            case EnWinLineType.LongLine:
                // A long line does not touch the light box, so a box drawn earlier on the same
                // cell stays lit.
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
    /// Activates the long-line root even when the status draws no segment, as with None or any Max
    /// status.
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
    /// Only the three right-side statuses draw a short segment, but the root is activated in every
    /// case.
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

            case EnWinLineStatus.None:
            case EnWinLineStatus.LeftTopMax:
            case EnWinLineStatus.LeftTop:
            case EnWinLineStatus.LeftMid:
            case EnWinLineStatus.LeftBot:
            case EnWinLineStatus.LeftBotMax:
            case EnWinLineStatus.RightTopMax:
            default:
                break;
        }
    }

    /// <summary>
    /// Unassigned images are skipped, so any segment field may be left empty in the scene.
    /// </summary>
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
}
