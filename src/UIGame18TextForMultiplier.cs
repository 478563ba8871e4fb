/*
 * Highlights one entry in a row of multiplier labels. The selected entry is drawn as "Middle", its
 * two neighbours as "Neighbor" and the rest as "Default". StartJump runs a coroutine that sweeps
 * the highlight window back and forth across the row and lands on the target, then leaves that
 * entry's background pulsing. StopJump or a new StartJump cancels the sweep and the pulse and
 * snaps the window to the stored current index. The label and background arrays are indexed
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 显示倍数系数字样的脚本
/// </summary>
internal sealed class UIGame18TextForMultiplier : MonoBehaviour
{
    /// <summary>
    /// 用于选择的文本行
    /// </summary>
    [SerializeField]
    private Text[] m_MultiplierTextAry;

    /// <summary>
    /// 文本的背后的底部框
    /// </summary>
    [SerializeField]
    private Image[] m_MultiplierTextImgArg;

    /// <summary>
    /// 文本处于状态
    /// </summary>
    private enum EnMultiplierTextStatus
    {
        Default = 0,
        Neighbor = 1,
        Middle = 2,
    }

    /// <summary>
    /// The sweep coroutine and the pulse tween are both stored so that StopJump can cancel them.
    /// </summary>
    private Coroutine _jumpCor = null;
    private Tweener _flickTw = null;
    /// <summary>
    /// The direction persists between jumps, so each sweep starts heading the way the previous one
    /// ended.
    /// </summary>
    private int _jumpDirection = 1;
    private int _curIndex = 1;

    private float _jumpClipTime = 0.05f;
    private float _flickTime = 0.2f;
    /// <summary>
    /// The number of end-to-end passes made before the sweep heads for the target, with one step
    /// every _jumpClipTime seconds.
    /// </summary>
    private int _jumpLaps = 4;

    internal void Init()
    {
        _curIndex = 1;
        _jumpDirection = 1;
        // This needs more than three labels. The highlight starts on index 1, with 0 and 2 as its
        // neighbours.
        if (m_MultiplierTextAry != null && m_MultiplierTextAry.Length > 3)
        {
            SetTextStatus(0, EnMultiplierTextStatus.Neighbor);
            SetTextStatus(1, EnMultiplierTextStatus.Middle);
            SetTextStatus(2, EnMultiplierTextStatus.Neighbor);
            for (int i = 3; i < m_MultiplierTextAry.Length; i++)
            {
                SetTextStatus(i, EnMultiplierTextStatus.Default);
            }
        }
    }

    internal void SetSpecialShow(int targetMultiplier)
    {
        // This repaints statically with no animation, and it does not update _curIndex or stop a
        // running sweep.
        if (0 <= targetMultiplier && targetMultiplier < m_MultiplierTextAry.Length)
        {
            EnMultiplierTextStatus enMultiplierTextStatus = EnMultiplierTextStatus.Default;
            if (m_MultiplierTextAry != null && m_MultiplierTextAry.Length > 3)
            {
                for (int i = 0; i < m_MultiplierTextAry.Length; i++)
                {
                    if (Mathf.Abs(targetMultiplier - i) == 1)
                    {
                        enMultiplierTextStatus = EnMultiplierTextStatus.Neighbor;
                    }
                    else if (targetMultiplier - i == 0)
                    {
                        enMultiplierTextStatus = EnMultiplierTextStatus.Middle;
                    }
                    else
                    {
                        enMultiplierTextStatus = EnMultiplierTextStatus.Default;
                    }
                    SetTextStatus(i, enMultiplierTextStatus);
                }
            }
        }
    }

    /// <summary>
    /// 开始跳动到 endMultiplier
    /// </summary>
    /// <param name="targetMutiplier"></param>
    internal void StartJump(int targetMutiplier)
    {
        // The call is ignored while the object is inactive, since Unity cannot start a coroutine
        // there.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Any sweep or pulse that is running is stopped first, so only one coroutine drives the
        // row at a time.
        StopJump();
        if (0 <= targetMutiplier && targetMutiplier < m_MultiplierTextAry.Length)
        {
            _jumpCor = StartCoroutine(IEMultiplierTextJump(targetMutiplier));
        }
    }

    internal void StopJump()
    {
        if (_jumpCor != null)
        {
            StopCoroutine(_jumpCor);
            _jumpCor = null;
        }
        if (_flickTw != null)
        {
            _flickTw.Kill();
            _flickTw = null;
        }
        if (m_MultiplierTextAry != null && m_MultiplierTextAry.Length > 3)
        {
            for (int i = 0; i < m_MultiplierTextAry.Length; i++)
            {
                EnMultiplierTextStatus enMultiplierTextStatus = EnMultiplierTextStatus.Default;
                // _curIndex was already set to the target when the sweep began, so stopping midway
                // snaps the row to the target.
                if (Mathf.Abs(_curIndex - i) == 1)
                {
                    enMultiplierTextStatus = EnMultiplierTextStatus.Neighbor;

                }
                else if (_curIndex - i == 0)
                {
                     enMultiplierTextStatus = EnMultiplierTextStatus.Middle;
                }
                else
                {
                    enMultiplierTextStatus = EnMultiplierTextStatus.Default;
                }
                SetTextStatus(i, enMultiplierTextStatus);
            }
        }
    }

    private IEnumerator IEMultiplierTextJump(int endMultiplier)
    {
        // moveRelay is the next turning point: the last index when moving forward and 0 when
        // moving backward. Once the passes are used up it becomes the target.
        int moveRelay = _jumpDirection > 0 ? m_MultiplierTextAry.Length - 1 : 0;
        int lastLaps = _jumpLaps;
        int tempIndex = _curIndex;
        _curIndex = endMultiplier;
        moveRelay = lastLaps > 0 ? moveRelay : endMultiplier;
        do
        {
            // A window of four cells is painted around the moving index: the cell two steps behind
            // is cleared, the trailing and leading neighbours are set, and the index itself
            // becomes Middle. Cells outside the row are ignored by SetTextStatus.
            SetTextStatus(tempIndex - _jumpDirection * 2, EnMultiplierTextStatus.Default);
            SetTextStatus(tempIndex - _jumpDirection, EnMultiplierTextStatus.Neighbor);
            SetTextStatus(tempIndex, EnMultiplierTextStatus.Middle);
            SetTextStatus(tempIndex + _jumpDirection, EnMultiplierTextStatus.Neighbor);
            // For example, with 6 labels, a start at 1 moving forward and target 3, the index
            // sweeps 1→5, 5→0, 0→5 and 5→0, using up the four passes. On the final leg 0→3 the
            // turning point is 3.
            if (tempIndex == moveRelay || tempIndex < 0 || tempIndex >= m_MultiplierTextAry.Length)
            {
                lastLaps--;
                _jumpDirection *= -1;
                moveRelay = _jumpDirection > 0 ? m_MultiplierTextAry.Length - 1 : 0;
                moveRelay = lastLaps > 0 ? moveRelay : endMultiplier;
                // When the index already stands on the target at the turn, lastLaps goes to -1, so
                // the loop ends after one more wait.
                if (tempIndex == moveRelay)
                {
                    lastLaps = -1;
                }
            }
            tempIndex += _jumpDirection;
            yield return new WaitForSeconds(_jumpClipTime);

        } while (lastLaps >= 0);

        // The background pulses to 1.3x over 0.2 s and loops forever until StopJump kills it.
        _flickTw = m_MultiplierTextImgArg[_curIndex].rectTransform.DOScale(1.3f, _flickTime).SetLoops(-1);
        _jumpCor = null;
    }

    /// <summary>
    /// Both arrays are indexed with the same index, so the image array must be at least as long as
    /// the label array.
    /// </summary>
    private void SetTextStatus(int index, EnMultiplierTextStatus enMultiplierTextStatus)
    {
        if (m_MultiplierTextAry == null || m_MultiplierTextImgArg == null)
        {
            return;
        }
        // Out-of-range indices are skipped, and the sweep relies on this when its window passes
        // the row's ends.
        if (index < 0 || m_MultiplierTextAry.Length <= index)
        {
            return;
        }
        Color fontColor = Color.white;
        Color fontBgColor = Color.white;
        switch (enMultiplierTextStatus)
        {
            case EnMultiplierTextStatus.Default:
                // Default uses a coloured font on a background with zero alpha. Neighbor uses
                // white text. Middle makes the text fully transparent and shows a white
                // background.
                fontColor = new Color(0x00 / 255f, 0x6d / 255f, 1f, 1f);
                fontBgColor = new Color(0x00 / 255f, 0x00 / 255f, 0x00 / 255f, 0x00 / 255f);
                break;
            case EnMultiplierTextStatus.Neighbor:
                fontColor = Color.white;
                fontBgColor = new Color(0x00 / 255f, 0x00 / 255f, 0x00 / 255f, 0x00 / 255f);
                break;
            case EnMultiplierTextStatus.Middle:
                fontColor = new Color(0x00 / 255f, 0x00 / 255f, 0x00 / 255f, 0x00 / 255f);
                fontBgColor = Color.white;
                break;
            default:
                break;
        }
        m_MultiplierTextAry[index].color = fontColor;
        m_MultiplierTextImgArg[index].color = fontBgColor;
        // Resetting the scale here is what cancels the pulse enlargement whenever a cell is
        // repainted.
        m_MultiplierTextImgArg[index].rectTransform.localScale = Vector3.one;

    }
}
