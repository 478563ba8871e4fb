/*
 * Turns pointer down and up on one number button into the item's press and release callbacks, and
 * opens or closes the root's floating box at the pointer.
 */
using Game13;
using UnityEngine;
using UnityEngine.EventSystems;

// 翻牌桌 的按钮按下去的时候弹出浮框
public class UIGame13TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void OnTableChipsPress(int index);
    // 当前按钮的 index
    public int CurButtonIndex { get; set; }
    // 长按出现浮框
    public OnTableChipsPress onTableChipsPress = null;
    // 长按滑出
    public OnTableChipsPress onTableChipsExit = null;

    // 判断出按下还是抬起
    private bool IsClick = false;

    // 判断是横着还是竖着
    internal bool CUrIsVerticalButton { get; set; }

    // 按钮按下去的回调处理
    public void OnPointerDown(PointerEventData eventData)
    {
        // IsClick limits the press callback to one call per pointer-up, but the floating box opens
        // again on every down.
        if (IsClick == false)
        {
            if (onTableChipsPress != null)
            {
                onTableChipsPress(CurButtonIndex);
            }
            IsClick = true;
        }
        if (UIGame13Root.Instances)
        {
            var pos = new Vector3();
            // The screen point is projected onto the parent's RectTransform plane with the event
            // camera; if that fails, no box opens.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out pos))
            {
                UIGame13Root.Instances.OpenFLoatBoxWillChipsPressDown(CurButtonIndex, false, CUrIsVerticalButton, pos);
            }
        }
    }

    // 按钮抬起来了
    public void OnPointerUp(PointerEventData eventData)
    {
        // Release always fires the exit callback and closes the box, whether or not a press was
        // seen.
        IsClick = false;
        if (onTableChipsExit != null)
        {
            onTableChipsExit(CurButtonIndex);
        }
        if (UIGame13Root.Instances)
        {
            UIGame13Root.Instances.CloseFLoatBoxWillChipsPressUp();
        }
    }
}
